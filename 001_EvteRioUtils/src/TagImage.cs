using System;
using System.Linq;
using System.Windows.Forms;

namespace EvteRio.Utils
{
  /// <summary>
  /// Tag image
  /// </summary>
  internal class TagImage : ITag
  {
    /// <summary>
    /// Name of the tag
    /// </summary>
    private const string cName = "Image";

    /// <summary>
    /// string.Format pattern for generating tag
    /// </summary>
    private const string cFormat = "<img src=\"{0}\" />";

    /// <summary>
    /// Control for convenient management by user
    /// </summary>
    private ControlTagImage fControl;

    /// <summary>
    /// Folder the image control lists files from; kept only to pass to the control in the
    /// constructor.
    /// </summary>
    private string fMediaFolderPath;

    /// <summary>
    /// Project node, to which Tag belongs
    /// </summary>
    private IProjectNode fMember;

    /// <summary>
    /// Counstructor.
    /// </summary>
    /// <param name="mediaFolderPath">folder, which images can be selected from</param>
    public TagImage(string mediaFolderPath)
    {
      fMediaFolderPath = mediaFolderPath;

      // The control is built eagerly here, unlike the see-member tag, so ITag.Control never
      // returns null for this tag.
      fControl = new ControlTagImage(fMediaFolderPath);
      fControl.PathChanged += new EventHandler(PathChanged);
      fControl.ItemDoubleClicked += new MethodInvoker(fControl_ItemDoubleClicked);
    }

    /// <summary>
    /// An item of the control has been double clicked
    /// </summary>
    private void fControl_ItemDoubleClicked()
    {
      // Double click only completes the tag when a file name is chosen; an empty selection is
      // ignored silently.
      if (IsValid && ValueEntered != null)
        ValueEntered();
    }

    /// <summary>
    /// An overridden method.
    /// </summary>
    /// <returns>string of the tag</returns>
    public override string ToString()
    {
      // Returns an empty string rather than a half-built tag when no image is chosen, so callers
      // can insert the result unconditionally.
      if (IsValid)
      {
        string imgFile = fControl.ImageFileName;
        return string.Format(cFormat, imgFile);
      }
      else
        return string.Empty;
    }

    /// <summary>
    /// Raises IsValidChanged event.
    /// </summary>
    private void OnIsValidChanged()
    {
      if (IsValidChanged != null)
        IsValidChanged();
    }

    /// <summary>
    /// IProjectNode is linked to TAG.
    /// It allows to get advantage of information about containing project and its elements, like POneNamespace.
    /// </summary>
    /// <param name="member">linked to tag project node</param>
    public void SetMember(IProjectNode member)
    {
      this.fMember = member;
    }

    #region Handlers

    /// <summary>
    /// Path of image was changed.
    /// </summary>
    private void PathChanged(object sender, EventArgs e)
    {
      // Raised on every path change, even when validity stays the same, so listeners must tolerate
      // repeated notifications.
      OnIsValidChanged();
    }

    #endregion

    #region ITag Members

    /// <summary>
    /// Name of the tag, wich will be shown to user in insert tag dialog
    /// (e.g. "see", "see member", if it is not clear from context, which member)
    /// </summary>
    public string Name
    {
      get { return cName; }
    }

    /// <summary>
    /// Control for convenient managing of this tag by user.
    /// </summary>
    Control ITag.Control
    {
      get { return this.fControl; }
    }

    /// <summary>
    /// Indicates wether this TAG has correct parameters.
    /// </summary>
    public bool IsValid
    {
      get
      {
        // Whitespace-only names count as no selection, matching the check in ToString.
        if(string.IsNullOrWhiteSpace(fControl.ImageFileName))
          return false;

        return true;
      }
    }

    /// <summary>
    /// Raise, when IsValid property changes.
    /// </summary>
    public event DelegateIsValidChanged IsValidChanged;

    /// <summary>
    /// Event is raised, when user done entering data for this tag.
    /// Usually on the "ok" click, or like this.
    /// </summary>
    public event System.Windows.Forms.MethodInvoker ValueEntered;

    #endregion

  }
}
