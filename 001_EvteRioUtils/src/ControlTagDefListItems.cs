/*
 * A user control for editing an ordered list of term/description pairs. A tree view shows one root
 * node per pair, with the pair held in the node's Tag. The two text boxes show the selected pair.
 * Edits in the text boxes are not written to the pair while typing. They are written back only
 * when the selection moves (through AfterSelect) or when Terms or Descriptions is read.
 * fOldSelectedIndex records which node those pending edits belong to. Add, Remove and Clear change
 * the node list and raise ItemCountChanged so a host can react to the count.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class ControlTagDefListItems : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.GroupBox fGroupBoxItems;
        private System.Windows.Forms.Button fButtonAdd;
        private System.Windows.Forms.TextBox fTextBoxDescItem;
        private System.Windows.Forms.TextBox fTextBoxTermItem;
        private System.Windows.Forms.Label fLabelDescItem;
        private System.Windows.Forms.Label fLabelTermItem;
        private System.Windows.Forms.TreeView fTreeViewItems;
        private System.Windows.Forms.Panel fPanelDescItem;
        private System.Windows.Forms.Panel fPanelTermItem;
        private System.Windows.Forms.Button fButtonRemove;
        /// <summary>
        /// Pair stored in each node's Tag. AddItem and SaveItem keep the node's Text equal to Term.
        /// </summary>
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
        }
        public ControlTagDefListItems()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
        }
        public void Clear()
        {
            this.ClearItems();
        }
        /// <summary>
        /// Index among the root nodes of the pair whose values the text boxes show and will write
        /// back. -1 means no pair is pending, so SaveItem does nothing.
        /// </summary>
        private int fOldSelectedIndex = -1;
        /// <summary>
        /// Commits the text box contents into the pending pair and refreshes that node's caption.
        /// Until this runs, typed text exists only in the text boxes.
        /// </summary>
        private void SaveItem()
        {
            if (this.fOldSelectedIndex < 0)
                return;
            // While the flag is set, OnSelectedIndexChanged returns at once, so a selection event
            // raised during the write-back cannot re-enter SaveItem.
            this.fLockSelectedIndexChanged = true;
            try
            {
                TermDesc desc = this.fTreeViewItems.Nodes[this.fOldSelectedIndex].Tag as TermDesc;
                desc.Term = this.fTextBoxTermItem.Text;
                desc.Desc = this.fTextBoxDescItem.Text;
                TreeNode node = this.fTreeViewItems.Nodes[this.fOldSelectedIndex];
                node.Text = desc.Term;
                node.Tag = desc;
            }
            finally
            {
                this.fLockSelectedIndexChanged = false;
            }
        }
        private bool fLockSelectedIndexChanged = false;

        private void fTreeViewItems_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            this.OnSelectedIndexChanged();
        }
        /// <summary>
        /// Runs on every AfterSelect and after Remove and Clear. It first commits the previous
        /// pair, then loads the new selection into the editors. With no selection it empties and
        /// disables the editors.
        /// </summary>
        private void OnSelectedIndexChanged()
        {
            if (this.fLockSelectedIndexChanged)
                return;
            // This must come before the text boxes are overwritten below; otherwise the previous
            // pair's unsaved edits would be lost.
            this.SaveItem();
            if (this.fTreeViewItems.SelectedNode != null)
            {
                TermDesc td = this.fTreeViewItems.SelectedNode.Tag as TermDesc;
                this.fButtonRemove.Enabled = true;
                this.fTextBoxTermItem.Enabled = true;
                this.fTextBoxTermItem.Text = td.Term;
                this.fTextBoxDescItem.Enabled = true;
                this.fTextBoxDescItem.Text = td.Desc;
                // Remembers the new node so that the next selection change or Terms/Descriptions
                // read saves the edits into it.
                this.fOldSelectedIndex = this.fTreeViewItems.SelectedNode.Index;
            }
            else
            {
                this.fButtonRemove.Enabled = false;
                this.fTextBoxTermItem.Enabled = false;
                this.fTextBoxTermItem.Text = string.Empty;
                this.fTextBoxDescItem.Enabled = false;
                this.fTextBoxDescItem.Text = string.Empty;
                this.fOldSelectedIndex = -1;
            }
        }
        private void AddItem()
        {
            // New pairs start with the placeholder term "NewTerm" and an empty description.
            TermDesc td = new TermDesc("NewTerm", string.Empty);
            TreeNode node = this.fTreeViewItems.Nodes.Add(td.Term);
            node.Tag = td;
            // Setting SelectedNode raises AfterSelect, which saves the previously selected pair
            // and loads this new one into the editors.
            this.fTreeViewItems.SelectedNode = node;
            this.OnItemCountChanged();
        }
        private void RemoveItem()
        {
            if (this.fTreeViewItems.SelectedNode == null)
                return;
            // Cleared before the removal so SaveItem cannot write the text boxes into the removed
            // slot, or into the node that shifts into it.
            this.fOldSelectedIndex = -1;
            int index = this.fTreeViewItems.SelectedNode.Index;
            this.fTreeViewItems.Nodes.RemoveAt(index);
            // Selects the node that moved into the removed slot, or the new last node. For
            // example, removing index 2 of 3 leaves 2 nodes, so index 1 is selected; removing
            // index 0 of 3 selects the former index 1, now at 0.
            if (this.fTreeViewItems.Nodes.Count > index)
                this.fTreeViewItems.SelectedNode = this.fTreeViewItems.Nodes[index];
            else if (this.fTreeViewItems.Nodes.Count > 0)
                this.fTreeViewItems.SelectedNode = this.fTreeViewItems.Nodes[this.fTreeViewItems.Nodes.Count - 1];

            // Called directly because an emptied list selects nothing and raises no AfterSelect,
            // yet the editors still need disabling.
            this.OnSelectedIndexChanged();
            this.OnItemCountChanged();
        }
        private void ClearItems()
        {
            // Reset first; otherwise SaveItem would index into the emptied collection.
            this.fOldSelectedIndex = -1;
            this.fTreeViewItems.Nodes.Clear();
            
            this.OnSelectedIndexChanged();
            this.OnItemCountChanged();
        }
        public string[] Descriptions
        {
            get
            {
                // Commits the pending edit first so the result includes text still in the text
                // boxes. The array's order matches Terms index for index.
                this.SaveItem();
                string[] desc = new string[this.fTreeViewItems.Nodes.Count];
                for (int i = 0; i < this.fTreeViewItems.Nodes.Count; i++)
                {
                    desc[i] = ((TermDesc)this.fTreeViewItems.Nodes[i].Tag).Desc;
                }
                return desc;
            }
        }
        public string[] Terms
        {
            get
            {
                // Same commit step as Descriptions, so both arrays reflect the same state.
                this.SaveItem();
                string[] terms = new string[this.fTreeViewItems.Nodes.Count];
                for (int i = 0; i < this.fTreeViewItems.Nodes.Count; i++)
                {
                    terms[i] = ((TermDesc)this.fTreeViewItems.Nodes[i].Tag).Term;
                }
                return terms;
            }
        }
        public event System.EventHandler ItemCountChanged;
        /// <summary>
        /// Raised after Add, Remove and Clear; not raised when a term or description is edited.
        /// </summary>
        private void OnItemCountChanged()
        {
            if (this.ItemCountChanged != null)
                this.ItemCountChanged(this, EventArgs.Empty);
        }
        public int ItemCount
        {
            get { return this.fTreeViewItems.Nodes.Count; }
        }
        private void fButtonAdd_Click(object sender, System.EventArgs e)
        {
            this.AddItem();
        }
        private void fButtonRemove_Click(object sender, System.EventArgs e)
        {
            this.RemoveItem();
        }
        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.fGroupBoxItems = new System.Windows.Forms.GroupBox();
            this.fPanelDescItem = new System.Windows.Forms.Panel();
            this.fTextBoxDescItem = new System.Windows.Forms.TextBox();
            this.fPanelTermItem = new System.Windows.Forms.Panel();
            this.fTextBoxTermItem = new System.Windows.Forms.TextBox();
            this.fTreeViewItems = new System.Windows.Forms.TreeView();
            this.fButtonAdd = new System.Windows.Forms.Button();
            this.fLabelDescItem = new System.Windows.Forms.Label();
            this.fLabelTermItem = new System.Windows.Forms.Label();
            this.fButtonRemove = new System.Windows.Forms.Button();
            this.fGroupBoxItems.SuspendLayout();
            this.fPanelDescItem.SuspendLayout();
            this.fPanelTermItem.SuspendLayout();
            this.SuspendLayout();
            // 
            // fGroupBoxItems
            // 
            this.fGroupBoxItems.Controls.Add(this.fPanelDescItem);
            this.fGroupBoxItems.Controls.Add(this.fPanelTermItem);
            this.fGroupBoxItems.Controls.Add(this.fTreeViewItems);
            this.fGroupBoxItems.Controls.Add(this.fButtonAdd);
            this.fGroupBoxItems.Controls.Add(this.fLabelDescItem);
            this.fGroupBoxItems.Controls.Add(this.fLabelTermItem);
            this.fGroupBoxItems.Controls.Add(this.fButtonRemove);
            this.fGroupBoxItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fGroupBoxItems.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fGroupBoxItems.Location = new System.Drawing.Point(0, 0);
            this.fGroupBoxItems.Name = "fGroupBoxItems";
            this.fGroupBoxItems.Size = new System.Drawing.Size(336, 352);
            this.fGroupBoxItems.TabIndex = 0;
            this.fGroupBoxItems.TabStop = false;
            this.fGroupBoxItems.Text = "Items";
            // 
            // fPanelDescItem
            // 
            this.fPanelDescItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fPanelDescItem.Controls.Add(this.fTextBoxDescItem);
            this.fPanelDescItem.Location = new System.Drawing.Point(6, 284);
            this.fPanelDescItem.Name = "fPanelDescItem";
            this.fPanelDescItem.Size = new System.Drawing.Size(322, 59);
            this.fPanelDescItem.TabIndex = 4;
            // 
            // fTextBoxDescItem
            // 
            this.fTextBoxDescItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fTextBoxDescItem.Enabled = false;
            this.fTextBoxDescItem.Location = new System.Drawing.Point(0, 0);
            this.fTextBoxDescItem.Multiline = true;
            this.fTextBoxDescItem.Name = "fTextBoxDescItem";
            this.fTextBoxDescItem.Size = new System.Drawing.Size(322, 59);
            this.fTextBoxDescItem.TabIndex = 0;
            // 
            // fPanelTermItem
            // 
            this.fPanelTermItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fPanelTermItem.Controls.Add(this.fTextBoxTermItem);
            this.fPanelTermItem.Location = new System.Drawing.Point(6, 204);
            this.fPanelTermItem.Name = "fPanelTermItem";
            this.fPanelTermItem.Size = new System.Drawing.Size(322, 56);
            this.fPanelTermItem.TabIndex = 2;
            // 
            // fTextBoxTermItem
            // 
            this.fTextBoxTermItem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fTextBoxTermItem.Enabled = false;
            this.fTextBoxTermItem.Location = new System.Drawing.Point(0, 0);
            this.fTextBoxTermItem.Multiline = true;
            this.fTextBoxTermItem.Name = "fTextBoxTermItem";
            this.fTextBoxTermItem.Size = new System.Drawing.Size(322, 56);
            this.fTextBoxTermItem.TabIndex = 0;
            // 
            // fTreeViewItems
            // 
            this.fTreeViewItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fTreeViewItems.FullRowSelect = true;
            this.fTreeViewItems.HideSelection = false;
            this.fTreeViewItems.Location = new System.Drawing.Point(6, 22);
            this.fTreeViewItems.Name = "fTreeViewItems";
            this.fTreeViewItems.ShowLines = false;
            this.fTreeViewItems.ShowPlusMinus = false;
            this.fTreeViewItems.Size = new System.Drawing.Size(234, 148);
            this.fTreeViewItems.TabIndex = 0;
            this.fTreeViewItems.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeViewItems_AfterSelect);
            // 
            // fButtonAdd
            // 
            this.fButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonAdd.Location = new System.Drawing.Point(246, 22);
            this.fButtonAdd.Name = "fButtonAdd";
            this.fButtonAdd.Size = new System.Drawing.Size(81, 24);
            this.fButtonAdd.TabIndex = 5;
            this.fButtonAdd.Text = "Add";
            this.fButtonAdd.Click += new System.EventHandler(this.fButtonAdd_Click);
            // 
            // fLabelDescItem
            // 
            this.fLabelDescItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fLabelDescItem.Location = new System.Drawing.Point(6, 264);
            this.fLabelDescItem.Name = "fLabelDescItem";
            this.fLabelDescItem.Size = new System.Drawing.Size(256, 16);
            this.fLabelDescItem.TabIndex = 3;
            this.fLabelDescItem.Text = "Description:";
            // 
            // fLabelTermItem
            // 
            this.fLabelTermItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fLabelTermItem.Location = new System.Drawing.Point(6, 184);
            this.fLabelTermItem.Name = "fLabelTermItem";
            this.fLabelTermItem.Size = new System.Drawing.Size(256, 16);
            this.fLabelTermItem.TabIndex = 1;
            this.fLabelTermItem.Text = "Term:";
            // 
            // fButtonRemove
            // 
            this.fButtonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonRemove.Enabled = false;
            this.fButtonRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonRemove.Location = new System.Drawing.Point(246, 52);
            this.fButtonRemove.Name = "fButtonRemove";
            this.fButtonRemove.Size = new System.Drawing.Size(81, 24);
            this.fButtonRemove.TabIndex = 6;
            this.fButtonRemove.Text = "Remove";
            this.fButtonRemove.Click += new System.EventHandler(this.fButtonRemove_Click);
            // 
            // ControlTagDefListItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.fGroupBoxItems);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Name = "ControlTagTableItems";
            this.Size = new System.Drawing.Size(336, 352);
            this.fGroupBoxItems.ResumeLayout(false);
            this.fPanelDescItem.ResumeLayout(false);
            this.fPanelDescItem.PerformLayout();
            this.fPanelTermItem.ResumeLayout(false);
            this.fPanelTermItem.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
