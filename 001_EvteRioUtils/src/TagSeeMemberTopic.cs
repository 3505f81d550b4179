using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace EvteRio.Utils
{
  /// <summary>
  /// Tag see to seeMemberTopic
  /// </summary>
  internal class TagSeeMemberTopic : ITag
  {
    /// <summary>
    /// Name of the tag
    /// </summary>
    private const string cName = "Member Topic";

    /// <summary>
    /// string.Format pattern for generating tag
    /// </summary>
    private const string cFormat = "<see cref=\"{0}\" />";

    /// <summary>
    /// Control for convenient management by user
    /// </summary>
    private ControlTagSeeMemberTopic fControl;

    /// <summary>
    /// Selected memer
    /// </summary>
    private MemberInfo fMember;

    /// <summary>
    /// Selected namespace
    /// </summary>
    private string fNamespace;

    /// <summary>
    /// Assemblies, which namespaces must be listed
    /// </summary>
    private Assembly[] fAssemblies;

    /// <summary>
    /// Counstructor.
    /// </summary>
    /// <param name="assemblies">assemblies, which namespaces must be listed</param>
    /// <exception cref="ArgumentNullException">If assemblies == null</exception>
    /// <exception cref="ArgumentException">If assemblies.Length == 0, or contains nulls</exception>
    public TagSeeMemberTopic(Assembly[] assemblies)
    {
      // At least one non-null assembly is required because the member picker lists namespaces from
      // these assemblies.
      if (assemblies == null)
        throw new ArgumentNullException();
      if (assemblies.Length == 0)
        throw new ArgumentException();
      foreach (Assembly ass in assemblies)
        if (ass == null)
          throw new ArgumentException();
      fAssemblies = assemblies;
    }

    /// <summary>
    /// An overridden method.
    /// </summary>
    /// <returns>string of the tag</returns>
    public override string ToString()
    {
      // A member takes precedence over a namespace, though the selection handlers keep at most one
      // of them set.
      if(fMember != null)
        return string.Format(cFormat, XmlHelpNameManager.Get(fMember));
      if(fNamespace != null)
        return string.Format(cFormat, XmlHelpNameManager.Get(fNamespace));

      return string.Empty;
    }

    /// <summary>
    /// New namespace is selected.
    /// </summary>
    private void fControl_NamespaceSelected(string @namespace)
    {
      bool wasValid = IsValid;
      // An empty namespace from the control means no selection, so it is stored as null and the
      // tag becomes invalid.
      if(@namespace == string.Empty)
        fNamespace = null;
      else
        fNamespace = @namespace;
      // Selecting a namespace clears any member, keeping the two selections mutually exclusive.
      fMember = null;
      // IsValidChanged is raised only on a real change, unlike the image tag which raises on every
      // edit.
      if(wasValid != IsValid)
        OnIsValidChanged();
    }

    /// <summary>
    /// New member is selected.
    /// </summary>
    private void fControl_MemberSelected(MemberInfo member)
    {
      bool wasValid = IsValid;
      fMember = member;
      // A null member here clears the selection entirely and may turn the tag invalid.
      fNamespace = null;
      if (wasValid != IsValid)
        OnIsValidChanged();
    }

    /// <summary>
    /// An item of the value control has been double clicked
    /// </summary>
    private void fControl_ItemDoubleClicked()
    {
      if (IsValid && ValueEntered != null)
        ValueEntered();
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
    }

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
    public Control Control
    {
      get 
      {
        // The picker is created on first access, so its selection events are only wired once the
        // control is requested; until then the tag stays invalid.
        if (fControl == null)
        {
          fControl = new ControlTagSeeMemberTopic(fAssemblies);
          fControl.NamespaceSelected
            += new ControlTagSeeMemberTopic.DelegateNamespaceSelected(fControl_NamespaceSelected);
          fControl.MemberSelected 
            += new ControlTagSeeMemberTopic.DelegateMemberSelected(fControl_MemberSelected);
          fControl.ItemDoubleClicked += new MethodInvoker(fControl_ItemDoubleClicked);
        }
        return fControl; 
      }
    }

    /// <summary>
    /// Indicates wether this TAG has correct parameters.
    /// </summary>
    public bool IsValid
    {
      get { return (fMember != null) || (fNamespace != null); }
    }

    /// <summary>
    /// Raise, when IsValid property changes.
    /// </summary>
    public event DelegateIsValidChanged IsValidChanged;

    /// <summary>
    /// Event is raised, when user done entering data for this tag.
    /// Usually on the "ok" click, or like this.
    /// </summary>
    public event MethodInvoker ValueEntered;

    #endregion

  }
}
