using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
  /// <summary>Represents manager dragging and dropping event arguments.</summary>
  internal class ManagerTreeViewDragAndDropCanDropToEventArgs : EventArgs
  {
    /// <summary>Draggged tree node.</summary>
    public readonly TreeNode DraggedNode;
    /// <summary>Target tree node.</summary>
    public readonly TreeNode TargetNode;
    /// <summary>Mouse button used to select the dragged tree node.</summary>
    public readonly MouseButtons MouseButton;

    /// <summary>Indicates if the dragged node can be dropped on the target node.</summary>
    public bool CanDrop;

    /// <summary>Represents manager dragging and dropping event arguments.</summary>
    /// <param name="draggedNode">Dragged node.</param>
    /// <param name="targetNode">Target node.</param>
    /// <param name="mouseButton">Mouse button used to select the dragged tree node.</param>
    public ManagerTreeViewDragAndDropCanDropToEventArgs(TreeNode draggedNode, TreeNode targetNode, MouseButtons mouseButton)
    {
       // The node references are stored as given, with no null check, so handlers must allow for a
       // null target.
       DraggedNode = draggedNode;
       TargetNode = targetNode;
       MouseButton = mouseButton;
       // Drops are allowed unless a handler sets this to false, so an event with no subscribers
       // permits every drop.
       CanDrop = true;
    }
  }

  /// <summary>Represents manager dragging and dropping event arguments.</summary>
  internal class ManagerTreeViewDragAndDropDropEventArgs : EventArgs
  {
    /// <summary>Dragged node.</summary>
    public readonly TreeNode DraggedNode;
    /// <summary>Target tree node.</summary>
    public readonly TreeNode TargetNode;
    /// <summary>Mouse button used to select the dragged tree node.</summary>
    public readonly MouseButtons MouseButton;

    /// <summary>Represents manager dragging and dropping event arguments.</summary>
    /// <param name="draggedNode">Dragged node.</param>
    /// <param name="targetNode">Target node.</param>
    /// <param name="mouseButton">Mouse button used to select the dragged tree node.</param>
    public ManagerTreeViewDragAndDropDropEventArgs(TreeNode draggedNode, TreeNode targetNode, MouseButtons mouseButton)
    {
      // This event carries no CanDrop flag; whether the drop is allowed has to be settled before
      // it is raised.
      DraggedNode = draggedNode;
      TargetNode = targetNode;
      MouseButton = mouseButton;
    }
  }

  /// <summary>Represents manager dragging and dropping event arguments.</summary>
  internal class ManagerTreeViewDragAndDropBeginDragEventArgs : EventArgs
  {
    /// <summary>Dragged node.</summary>
    public readonly TreeNode DraggedNode;

    /// <summary>Set this flag to true to start the default initiate drag procedure. Otherwise, you must initiate the manager dragging and dropping process by yourself.</summary>
    public bool DoDefault = true;

    /// <summary>Represents manager dragging and dropping event arguments.</summary>
    /// <param name="draggedNode">Dragged node.</param>
    public ManagerTreeViewDragAndDropBeginDragEventArgs(TreeNode draggedNode)
    {
      // DoDefault is already true when this runs, so the default drag start happens unless a
      // handler clears it and starts the drag itself.
      DraggedNode = draggedNode;
    }
  }
}
