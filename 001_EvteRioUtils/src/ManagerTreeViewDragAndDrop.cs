/*
 * Adds drag-and-drop of nodes within a single TreeView, but leaves the actual move or copy to
 * subscribers. Init hooks six TreeView events to static handlers. MouseDown and ItemDrag select
 * the node and start a Move drag, and ItemDrag first lets BeginDrag veto it. DragEnter and
 * DragOver accept only a TreeNode from the same view, and DragOver also asks CanDropTo about the
 * node under the pointer. DragDrop raises Drop with the dragged node, the target and the
 * remembered mouse button, while GiveFeedback swaps in a cursor drawn from the node's text. All
 * state is static, so every initialized TreeView shares the handlers, the recorded button and the
 * cached cursor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace EvteRio.Utils
{
    //
    // This class make a TreeView with drag and drop able.
    // TreeNode can be moved and copy-destination TreeNode can be specified.
    //
    // How to Use
    //    1. Initialize TreeView by calling ManagerTreeViewDragAndDrop.Init.
    //    2. Set event handler for Drop and CanDropTo.
    //
    // Example:
    //    ManagerTreeViewDragAndDrop.Init(myTreeView);
    //    ManagerTreeViewDragAndDrop.Drop += new ManagerTreeViewDragAndDropDropEventHandler(DragAndDropDrop);
    //    ManagerTreeViewDragAndDrop.CanDropTo += new ManagerTreeViewDragAndDropCanDropToEventHandler(DragAndDropCanDropTo);
    //

    internal class TreeViewDragAndDropManager
    {
        /// <summary>
        /// Subscribers for the three public events, kept in static fields so every initialized
        /// TreeView raises the same handlers.
        /// </summary>
        private static ManagerTreeViewDragAndDropDropEventHandler fDropHandler;
        private static ManagerTreeViewDragAndDropCanDropToEventHandler fCanDropToHandler;
        private static ManagerTreeViewDragAndDropBeginDragEventHandler fBeginDragHandler;

        /// <summary>
        /// Node passed to the last DoDragDrop; GiveFeedback reads it from here because its event
        /// arguments carry no data object.
        /// </summary>
        private static TreeNode fDraggedTreeNode;
        /// <summary>
        /// Cursor cached by CursorFromText together with the text it was drawn from, and rebuilt
        /// only when that text changes.
        /// </summary>
        private static Cursor fDragCursor;
        private static string fDragCursorText;
        /// <summary>
        /// Button that started the current drag, recorded in ItemDrag and passed to CanDropTo and
        /// Drop so subscribers can tell a left drag from a right drag.
        /// </summary>
        private static MouseButtons fMouseButton;

        //
        // Initialize a TreeView.
        //
        public static void Init(TreeView treeView)
        {
            // Each call adds another set of handlers, so calling Init twice on the same view makes
            // every handler run twice per event.
            if (treeView == null)
            {
                throw new ArgumentNullException(
                    "ManagerTreeViewDragAndDrop.Init(treeView)");
            }

            // Without AllowDrop the view never raises DragEnter, DragOver or DragDrop.
            treeView.AllowDrop = true;
            treeView.MouseDown += new MouseEventHandler(treeView_MouseDown);
            treeView.ItemDrag += new ItemDragEventHandler(treeView_ItemDrag);
            treeView.DragEnter += new DragEventHandler(treeView_DragEnter);
            treeView.DragOver += new DragEventHandler(treeView_DragOver);
            treeView.DragDrop += new DragEventHandler(treeView_DragDrop);
            treeView.GiveFeedback += new GiveFeedbackEventHandler(treeView_GiveFeedback);
        }


        //
        // Occurs when a node is copied or moved.
        //
        public static event ManagerTreeViewDragAndDropDropEventHandler Drop
        {
            // Synchronized on a static accessor locks on the type, so concurrent subscribe and
            // unsubscribe calls cannot lose a delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                fDropHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                fDropHandler -= value;
            }
        }


        //
        // Occurs when checking if node is copied or moved.
        //
        public static event ManagerTreeViewDragAndDropCanDropToEventHandler CanDropTo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                fCanDropToHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                fCanDropToHandler -= value;
            }
        }


        //
        // Occurs before drag starts allowing acceptance or rejection of the drag.
        //
        public static event ManagerTreeViewDragAndDropBeginDragEventHandler BeginDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                fBeginDragHandler += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                fBeginDragHandler -= value;
            }
        }

        //
        // Mouse Down TreeView
        //
        private static void treeView_MouseDown(
            object sender,
            MouseEventArgs e)
        {
            TreeView view = sender as TreeView;

            if (view == null) return;

            // Selects whatever node is under the pointer on any button press, so the node about to
            // be dragged is already the selected one.
            TreeNode node = view.GetNodeAt(e.Location);

            if (node != null)
            {
                view.SelectedNode = node;
            }
        }


        //
        // Drag starts.
        //
        private static void treeView_ItemDrag(
            object sender,
            ItemDragEventArgs e)
        {
            TreeView view = sender as TreeView;

            if (view == null) return;

            // Only left and right drags are handled; the middle or extra buttons start nothing.
            if (e.Button != MouseButtons.Left &&
                e.Button != MouseButtons.Right)
            {
                return;
            }

            TreeNode node = e.Item as TreeNode;

            // Items that are not nodes of this view are rejected, so a node can only be dragged
            // within the tree that owns it.
            if (node == null || node.TreeView != view) return;

            // Recorded before BeginDrag runs, so the button is stored even when the drag is then
            // refused.
            fMouseButton = e.Button;

            view.SelectedNode = node;

            //
            // Create event arguments for this event.
            //
            if (fBeginDragHandler!=null)
            {
                ManagerTreeViewDragAndDropBeginDragEventArgs ea =
                    new ManagerTreeViewDragAndDropBeginDragEventArgs(node);
    
                //
                // Fire event.
                //
                fBeginDragHandler(sender, ea);
    
                //
                // If dragging is not allowed, then return.
                //
                if (!ea.DoDefault)
                {
                    return;
                }
            }

            // Stored only once the drag is allowed, because GiveFeedback draws the cursor from
            // this node.
            fDraggedTreeNode = node;

            // DoDragDrop blocks until the drop ends or is cancelled, and the DragOver, DragDrop
            // and GiveFeedback handlers run during this call. Only Move is offered, so any copy is
            // up to the Drop subscriber, which can use the recorded button to decide.
            view.DoDragDrop(node, DragDropEffects.Move);
        }


        //
        // DragEnter TreeView.
        //
        private static void treeView_DragEnter(
            object sender,
            DragEventArgs e)
        {
            // The effect starts as None so every early return refuses the drop.
            e.Effect = DragDropEffects.None;

            TreeView view = sender as TreeView;

            if (view == null) return;

            TreeNode draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

            // Data from another TreeView, or data that is not a TreeNode, is refused.
            if (draggedNode == null || draggedNode.TreeView != view) return;

            e.Effect = DragDropEffects.Move;
        }


        //
        // DragOver TreeView.
        //
        private static void treeView_DragOver(
            object sender,
            DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            TreeView view = sender as TreeView;

            if (view == null) return;

            TreeNode draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

            if (draggedNode == null || draggedNode.TreeView != view) return;

            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before hit-testing.
            TreeNode targetNode = view.GetNodeAt(view.PointToClient(new Point(e.X, e.Y)));

            if (targetNode == null) return;

            // Selecting the hovered node highlights the candidate target during the drag, even
            // when the drop is then refused.
            view.SelectedNode = targetNode;

            // Dropping a node onto itself is never allowed, and CanDropTo is not asked about it.
            if (targetNode == draggedNode) return;

            //
            // Check if dragged node can be copied at target node
            //
            if (fCanDropToHandler != null)
            {
                ManagerTreeViewDragAndDropCanDropToEventArgs ea =
                    new ManagerTreeViewDragAndDropCanDropToEventArgs(
                    draggedNode,
                    targetNode,
                    fMouseButton);
    
                fCanDropToHandler(sender, ea);
                if (!ea.CanDrop)
                {
                    return;
                }
            }

            //
            // Drop is allowed
            //
            if (targetNode != null)
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        //
        // Drop TreeView.
        //
        private static void treeView_DragDrop(object sender, DragEventArgs e)
        {
            TreeView view = sender as TreeView;

            if (view == null) return;

            TreeNode draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

            if (draggedNode == null || draggedNode.TreeView != view) return;

            // The target is hit-tested again from the drop point rather than taken from the
            // selection.
            TreeNode targetNode = view.GetNodeAt(view.PointToClient(new Point(e.X, e.Y)));

            if (targetNode == null) return;

            // No node is moved here; the tree changes only if a Drop subscriber changes it.
            if (fDropHandler != null)
            {
                fDropHandler(sender, new ManagerTreeViewDragAndDropDropEventArgs(
                    draggedNode,
                    targetNode,
                    fMouseButton));
            }
        }

        //
        // Give feedback TreeView.
        //
        private static void treeView_GiveFeedback(
            object sender,
            GiveFeedbackEventArgs e)
        {
            // When the drop is refused, the system cursors show instead of the text cursor.
            if (e.Effect == DragDropEffects.None)
            {
                e.UseDefaultCursors = true;

                return;
            }

            TreeView view = sender as TreeView;

            if (view == null) return;

            TreeNode draggedTreeNode = fDraggedTreeNode;

            // If the recorded node belongs to another view, or no drag has been recorded, the
            // cursor is left as it is.
            if (draggedTreeNode == null || draggedTreeNode.TreeView != view)
            {
                return;
            }

            if (draggedTreeNode.Text == null)
            {
                return;
            }

            //
            // Change drag cursor
            //
            e.UseDefaultCursors = false;

            //
            // Create Cursor
            //
            Cursor dragCursor = CursorFromText(draggedTreeNode.Text, view.Font);

            if (dragCursor != null)
            {
                Cursor.Current = dragCursor;
            }
        }


        //
        // Create a "drag" cursor image from text.
        //
        private static Cursor CursorFromText(string text, Font font)
        {
            if (text == null)
            {
                throw new ArgumentNullException(
                    "ManagerTreeViewDragAndDrop.CursorFromText(text)");
            }
            if (font == null)
            {
                throw new ArgumentNullException(
                    "ManagerTreeViewDragAndDrop.CursorFromText(font)");
            }

            // GiveFeedback fires repeatedly while the mouse moves, so the cursor is rebuilt only
            // for a different text, and the old one is disposed first.
            if (fDragCursor == null || text != fDragCursorText)
            {
                if (fDragCursor != null)
                {
                    fDragCursor.Dispose();
                    fDragCursor = null;
                }

                const int paddingWidth = 2;

                SizeF textSize;
                // The 1x1 bitmap only supplies a Graphics object to measure the text with the
                // given font.
                using (Bitmap dummyImage = new Bitmap(1, 1))
                {
                    using (Graphics dummyG = Graphics.FromImage(dummyImage))
                    {
                        textSize = dummyG.MeasureString(text, font);
                    }
                }

                // The image is twice the text width plus padding; the left half is left unpainted
                // and the box fills the right half. For text measuring 50.7 by 15.2, the image is
                // 2*50+4 = 104 by 15+4 = 19, the box starts at x = 50 and is 54 wide, and the text
                // is drawn at (52, 2).
                using (Bitmap cursorImage = new Bitmap(
                    2*(int)(textSize.Width) + 2*paddingWidth,
                    (int) (textSize.Height) + 2*paddingWidth))
                {
                    using (Graphics g = Graphics.FromImage(cursorImage))
                    {
                        //
                        // Draw shadow box
                        //
                        using (Brush shadowBrush = new SolidBrush(
                            Color.FromArgb(230, 200, 200, 255)))
                        {
                            g.FillRectangle(
                                shadowBrush,
                                (int) (textSize.Width),
                                0,
                                (int) (textSize.Width) + 2*paddingWidth,
                                cursorImage.Height);
                        }
                        // One pixel is taken off the width and height because the outline drawn by
                        // DrawRectangle extends one pixel past the given size.
                        g.DrawRectangle(Pens.Black,
                            (int) (textSize.Width),
                            0,
                            (int) (textSize.Width) + 2*paddingWidth -1,
                            cursorImage.Height -1);

                        //
                        // Draw text
                        //
                        g.DrawString(text, font, Brushes.Black, (float) ((int) (textSize.Width) + paddingWidth), (float) paddingWidth);
                    }
                    fDragCursorText = text;
                    // The icon handle from GetHicon becomes the cursor, and the bitmap itself is
                    // disposed when the using block ends.
                    fDragCursor = new Cursor(cursorImage.GetHicon());
                }
            }

            return fDragCursor;
        }
    }
}
