/*
 * A tree view that turns Ctrl+N and Delete into the AddNewMember and RemoveSelectedMember events,
 * leaving the actual adding and removing to whoever handles them.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class MainMembersTreeView: TreeView
	{
		public MainMembersTreeView()
		{
		}

		#region Overriden members

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			// Ctrl+N is caught as a command key, and returning true marks it as handled.
			if(keyData == (Keys.Control | Keys.N))
			{
				OnAddNewMember(EventArgs.Empty);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Declaring Delete an input key lets it reach OnKeyDown.
			if(keyData == Keys.Delete)
				return true;
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyData == Keys.Delete)
			{
				if(this.SelectedNode != null)
				{
					IMember member = SelectedNode.Tag as IMember;
					// The event is raised only when the selected node's member allows removal and
					// the user answers Yes.
					if(member.CanRemove && 
							(ManagerMessages.ShowQuestion(this, string.Format("Remove the '{0}' member?", member.DisplayName), MessageBoxButtons.YesNo) == DialogResult.Yes))
						OnRemoveSelectedMember(EventArgs.Empty);
				}
			}
			else
				base.OnKeyDown(e);
		}

		#endregion //Overriden members

		#region Events

		public event EventHandler AddNewMember;
		public event EventHandler RemoveSelectedMember;
		protected virtual void OnAddNewMember(EventArgs e)
		{
			if(AddNewMember != null)
				AddNewMember(this, e);
		}

		protected virtual void OnRemoveSelectedMember(EventArgs e)
		{
			if(RemoveSelectedMember != null)
				RemoveSelectedMember(this, e);
		}

		#endregion
	}
}
