/*
 * Keeps an editable list of term and description pairs in a tree view, and the selected pair is
 * edited in two text boxes. Each node's Tag holds a TermDesc. Edits stay in the text boxes until
 * SaveItem copies them into the node at fOldSelectedIndex, which happens before a selection change
 * and before Terms or Descriptions are read. Adding, removing and clearing move the selection and
 * raise ItemCountChanged, so a host can react to the new count.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal partial class ControlTagTableItems: System.Windows.Forms.UserControl
	{
		private class TermDesc
		{
			public string Term;
			public string Desc;
			public TermDesc(string term, string desc)
			{
				Term = term;
				Desc = desc;
			}
			public override string ToString()
			{
				return Term;
			}
		};

		/// <summary>
		/// Set while SaveItem writes back, so that any selection event raised by that write is
		/// ignored by OnSelectedIndexChanged instead of saving again.
		/// </summary>
		private bool fLockSelectedIndexChanged = false;
		/// <summary>
		/// Index of the node whose values are shown in the text boxes, or -1 when there is none;
		/// SaveItem writes nothing while it is -1.
		/// </summary>
		private int fOldSelectedIndex = -1;

		public void Clear()
		{
			ClearItems();
		}

		public string[] Descriptions
		{
			get
			{
				// Saves first, so the returned array includes edits that are still only in the
				// text boxes.
				SaveItem();
				string[] list = new string[fTreeViewItems.Nodes.Count];
				for(int i = 0; i < fTreeViewItems.Nodes.Count; i++)
					list[i] = ((TermDesc)(fTreeViewItems.Nodes[i].Tag)).Desc;
				return list;
			}
		}

		public string[] Terms
		{
			get
			{
				SaveItem();
				string[] list = new string[fTreeViewItems.Nodes.Count];
				for(int i = 0; i < fTreeViewItems.Nodes.Count; i++)
					list[i] = ((TermDesc)(fTreeViewItems.Nodes[i].Tag)).Term;
				return list;
			}
		}

		public int ItemCount
		{
			get
			{
				return fTreeViewItems.Nodes.Count;
			}
		}

		public event EventHandler ItemCountChanged;

		private void SaveItem()
		{
			if(fOldSelectedIndex < 0)
				return;

			fLockSelectedIndexChanged = true;
			try
			{
				TermDesc term = (TermDesc)(fTreeViewItems.Nodes[fOldSelectedIndex].Tag);
				term.Term = fTextBoxTermItem.Text;
				term.Desc = fTextBoxDescItem.Text;
				TreeNode node = fTreeViewItems.Nodes[fOldSelectedIndex];
				node.Text = term.Term;
				node.Tag = term;
			}
			finally
			{
				fLockSelectedIndexChanged = false;
			}
		}

		private void fTreeViewItems_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			OnSelectedIndexChanged();
		}

		private void OnSelectedIndexChanged()
		{
			if(fLockSelectedIndexChanged)
				return;

			// The old item must be saved before the new selection is loaded, because loading
			// overwrites the text boxes that SaveItem reads.
			SaveItem();
			if(fTreeViewItems.SelectedNode != null)
			{
				TermDesc term = (TermDesc)(fTreeViewItems.SelectedNode.Tag);
				fButtonRemove.Enabled = true;
				fTextBoxTermItem.Enabled = true;
				fTextBoxTermItem.Text = term.Term;
				fTextBoxDescItem.Enabled = true;
				fTextBoxDescItem.Text = term.Desc;
				fOldSelectedIndex = fTreeViewItems.SelectedNode.Index;
			}
			else
			{
				fButtonRemove.Enabled = false;
				fTextBoxTermItem.Enabled = false;
				fTextBoxTermItem.Text = string.Empty;
				fTextBoxDescItem.Enabled = false;
				fTextBoxDescItem.Text = string.Empty;
				fOldSelectedIndex = -1;
			}
		}

		private void AddItem()
		{
			TermDesc term = new TermDesc("NewTerm", string.Empty);
			TreeNode node = fTreeViewItems.Nodes.Add(term.Term);
			node.Tag = term;
			// Selecting the new node raises AfterSelect, which saves the previous item and loads
			// this one into the text boxes.
			fTreeViewItems.SelectedNode = node;
			OnItemCountChanged();
		}

		private void RemoveItem()
		{
			if(fTreeViewItems.SelectedNode != null)
			{
				// Reset before the removal so that the following selection change does not save
				// the text boxes into whatever node now sits at the old index.
				fOldSelectedIndex = -1;
				int index = fTreeViewItems.SelectedNode.Index;
				fTreeViewItems.Nodes.RemoveAt(index);
				// Selects the node that moved into the removed slot, or else the new last node:
				// removing index 1 of 3 selects the former third node, and removing index 2 of 3
				// selects index 1.
				if(fTreeViewItems.Nodes.Count > index)
					fTreeViewItems.SelectedNode = fTreeViewItems.Nodes[index];
				else if(fTreeViewItems.Nodes.Count > 0)
					fTreeViewItems.SelectedNode = fTreeViewItems.Nodes[fTreeViewItems.Nodes.Count - 1];

				// Called directly so that the text boxes and the Remove button follow the new
				// selection, including when the list is now empty.
				OnSelectedIndexChanged();
				OnItemCountChanged();
			}
		}

		private void ClearItems()
		{
			fOldSelectedIndex = -1;
			fTreeViewItems.Nodes.Clear();
			OnSelectedIndexChanged();
			OnItemCountChanged();
		}

		private void OnItemCountChanged()
		{
			if(ItemCountChanged != null)
				ItemCountChanged(this, new EventArgs());
		}

		private void fButtonAdd_Click(object sender, System.EventArgs e)
		{
			AddItem();
		}

		private void fButtonRemove_Click(object sender, System.EventArgs e)
		{
			RemoveItem();
		}
	}
}
