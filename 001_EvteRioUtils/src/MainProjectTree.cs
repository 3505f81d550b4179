/*
 * Tree view that turns the Insert and Delete keys into AddNewMember and RemoveSelectedMember
 * events for its owner to handle. IsInputKey claims both keys so they reach OnKeyDown. There,
 * Delete raises its event only when the selected node's tag reports CanRemove, and every other key
 * goes to the base TreeView.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;

namespace EvteRio.Utils
{
    class MainProjectTree : TreeView
    {
        private EventHandler Event_AddNewMember;
        private EventHandler Event_RemoveSelectedMember;

        public MainProjectTree() {}

        /// <summary>
        /// Returning true marks Delete and Insert as input keys, so they go to the control's key
        /// events rather than being treated as preprocessed keys.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Delete || keyData == Keys.Insert)
                return true;

            return base.IsInputKey(keyData);
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // KeyData includes modifier bits, so Shift+Delete or Ctrl+Insert match no case here
            // and fall through to the base handler.
            switch (e.KeyData)
            {
                case Keys.Delete:
                    if (this.SelectedNode != null)
                    {
                        // The node's data object is kept in Tag, and it decides whether removal is
                        // allowed.
                        IProjectNode node = SelectedNode.Tag as IProjectNode;
                        if (node.CanRemove)
                        {
                            OnRemoveSelectedMember(EventArgs.Empty);
                        }
                    }
                    break;

                case Keys.Insert:
                    // Insert fires whatever is selected; handlers decide where the new member
                    // goes.
                    OnAddNewMember(EventArgs.Empty);
                    break;

                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected virtual void OnAddNewMember(EventArgs e)
        {
            if (Event_AddNewMember != null)
            {
                Event_AddNewMember(this, e);
            }
        }
        
        protected virtual void OnRemoveSelectedMember(EventArgs e)
        {
            if (Event_RemoveSelectedMember != null)
            {
                Event_RemoveSelectedMember(this, e);
            }
        }
        
        public event EventHandler AddNewMember
        {
            add
            {
                // Handlers are stored in a private delegate field, which the On... methods invoke
                // in subscription order.
                Event_AddNewMember = (EventHandler)Delegate.Combine(Event_AddNewMember, value);
            }
            remove
            {
                Event_AddNewMember = (EventHandler)Delegate.Remove(Event_AddNewMember, value);
            }
        }

        public event EventHandler RemoveSelectedMember
        {
            add
            {
                Event_RemoveSelectedMember = (EventHandler)Delegate.Combine(Event_RemoveSelectedMember, value);
            }
            remove
            {
                Event_RemoveSelectedMember = (EventHandler)Delegate.Remove(Event_RemoveSelectedMember, value);
            }
        }

    } // MainProjectTree
}
