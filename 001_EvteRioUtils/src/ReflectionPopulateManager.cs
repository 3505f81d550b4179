/*
 * Fills a Windows Forms tree view lazily with the namespaces, types and members that reflection
 * finds in a set of assemblies. Attach builds a manager for one tree view, which adds only
 * namespace nodes at first and hooks BeforeExpand, then records the manager in a static table
 * keyed by the tree view; Detach undoes this. An expandable node carries a null Tag and one empty
 * placeholder child. On first expansion the handler replaces that child with real nodes and sets
 * Tag to true. maxLevel limits depth: namespaces expand only above 0, and types only above 1.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace EvteRio.Utils
{
  /// <summary>
  /// Populates a tree view with reflection members.
  /// </summary>
  internal class ReflectionPopulateManager
  {
    #region ManagerPopulateReflection fields (5 fields)

    private System.Windows.Forms.TreeView fTreeView;

    private System.Reflection.Assembly[] fAssemblies;

    /// <summary>
    /// Shared by all instances, this table maps each attached tree view to its manager. It lets a
    /// view be attached only once, and lets Detach find the handler to unhook. It is created on the
    /// first Attach.
    /// </summary>
    private static Hashtable fControlsAttached;

    private int fMaxLevel;

    /// <summary>
    /// Optional predicate applied to every type and member before a node is made. When null,
    /// everything that ReflectionManager.IsExternal accepts is shown.
    /// </summary>
    private DelegateFilterMember Filter;

    #endregion ManagerPopulateReflection fields

    #region ManagerPopulateReflection methods (18 methods)

    #region ManagerPopulateReflection methods ( static 3 methods)

    /// <summary>
    ///  Populate the <c>TreeView</c> <paramref name="treeView"/> with the 
    ///  given <paramref name="assemblies"/>.
    /// </summary>
    public static void Attach(System.Windows.Forms.TreeView treeView,
      System.Reflection.Assembly[] assemblies,
      DelegateFilterMember filter,
      int maxLevel,
      bool showReferencedAssemblies)
    {
      // These argument checks repeat the constructor's, except maxLevel, which only the
      // constructor checks. Any failure throws before the tree view is registered.
      if (treeView == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.Attach(treeView)");
      }
      if (assemblies == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.Attach(assemblies)");
      }
      if (assemblies.Length == 0)
      {
        throw new ArgumentException("ManagerPopulateReflection.Attach(assemblies)");
      }
      foreach (Assembly a in assemblies)
      {
        if (a == null)
        {
          throw new ArgumentException("ManagerPopulateReflection.Attach(assemblies)");
        }
      }
      // A tree view can be attached again only after Detach removes its entry.
      if ((fControlsAttached != null)
        && (fControlsAttached.ContainsKey(treeView)))
      {
        throw new Exception("ManagerPopulateReflection.Attach: The tree view has already been attached.");
      }
      // The constructor already subscribes to BeforeExpand and adds the namespace nodes before the
      // manager is recorded.
      ReflectionPopulateManager man = new ReflectionPopulateManager(treeView,
        assemblies, filter, maxLevel, showReferencedAssemblies);
      AdjustControlsAttached();
      fControlsAttached.Add(treeView, man);
      // Image indexes set by TreeNodeReflectionMember refer to this shared image list.
      treeView.ImageList = HelpNodeImagesManager.ImageList;
    }

    /// <summary>
    /// Remove the <c>ReflectionPopulateManager</c> linked to the <c>TreeView</c>
    /// <paramref name="treeView"/>.
    /// </summary>
    public static  void Detach(System.Windows.Forms.TreeView treeView)
    {
      if (treeView == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.Detach(treeView)");
      }
      if ((fControlsAttached == null)
        || (!fControlsAttached.ContainsKey(treeView)))
      {
        throw new Exception("ManagerPopulateReflection.Detach: The tree view has not been attached.");
      }
      // Clearing the nodes, unhooking the stored manager's handler and removing the entry lets the
      // same tree view be attached again.
      treeView.Nodes.Clear();
      treeView.BeforeExpand -= (fControlsAttached[treeView] as ReflectionPopulateManager).fTreeView_BeforeExpand;
      treeView.ImageList = null;
      fControlsAttached.Remove(treeView);
    }

    private static  void AdjustControlsAttached()
    {
      if (fControlsAttached == null)
      {
        fControlsAttached = new Hashtable();
      }
    }

    #endregion ManagerPopulateReflection methods

    #region ManagerPopulateReflection constructors ( 1 constructors)

    private ReflectionPopulateManager(System.Windows.Forms.TreeView treeView,
      System.Reflection.Assembly[] assemblies,
      DelegateFilterMember filter,
      int maxLevel,
      bool showReferencedAssemblies)
    {
      if (treeView == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.#ctor(treeView)");
      }
      if (assemblies == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.#ctor(assemblies)");
      }
      if (assemblies.Length == 0)
      {
        throw new ArgumentException("ManagerPopulateReflection.#ctor(assemblies)");
      }
      foreach (Assembly a in assemblies)
      {
        if (a == null)
        {
          throw new ArgumentException("ManagerPopulateReflection.#ctor(assemblies)");
        }
      }
      // maxLevel 0 is allowed and yields namespace nodes that cannot expand.
      if (maxLevel < 0)
      {
        throw new ArgumentOutOfRangeException("ManagerPopulateReflection.#ctor(maxLevel)");
      }

      this.fTreeView = treeView;
      this.fAssemblies = assemblies;
      // Filter starts null, so adding the delegate simply assigns it. A null filter leaves it
      // null, which means no filtering.
      if (filter != null)
      {
        Filter += filter;
      }
      this.fMaxLevel = maxLevel;

      // This handler drives all later filling; only Detach removes it.
      this.fTreeView.BeforeExpand += this.fTreeView_BeforeExpand;

      this.AddNamespaces(assemblies, showReferencedAssemblies);
    }

    #endregion ManagerPopulateReflection constructors

    #region ManagerPopulateReflection methods (15 methods)

    /// <summary>
    /// Adds one root node per distinct namespace of the given assemblies and, when requested, of
    /// the assemblies they reference. The work runs inside BeginUpdate and EndUpdate so the view
    /// redraws once.
    /// </summary>
    private  void AddNamespaces(System.Reflection.Assembly[] assembliesToCome,
      bool showReferencedAssemblies)
    {
      this.fTreeView.BeginUpdate();
      try
      {
        foreach (Assembly ass in assembliesToCome)
        {
          // Adds namespaces of the given assemby.
          this.AddAssemblyNamespaces(ass);

          if (showReferencedAssemblies)
          {
            // It adds any referenced assemblies.
            AssemblyName[] referencedAssemblies = ass.GetReferencedAssemblies();
            foreach (AssemblyName name in referencedAssemblies)
            {
              // A referenced assembly that fails to load is reported and skipped, and the loop
              // goes on with the next one.
              try
              {
                Assembly ass2 = Assembly.Load(name);
                AddAssemblyNamespaces(ass2);
              }
              catch (Exception e)
              {
                MessagesManager.ShowError(this.fTreeView.FindForm(), e.Message);
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        // Any other failure, such as GetTypes throwing, is reported and ends the loop over the
        // remaining assemblies; the finally block still calls EndUpdate.
        MessagesManager.ShowError(this.fTreeView.FindForm(), e.Message);
      }
      finally
      {
        this.fTreeView.EndUpdate();
      }
    }

    private  void AddAssemblyNamespaces(System.Reflection.Assembly assemblyToCome)
    {
      // Types are kept only if IsExternal and the filter accept them. Their namespace gets a root
      // node unless one with the same label exists, so a namespace found in several assemblies
      // appears once.
      Type[] typesToCome = assemblyToCome.GetTypes();
      foreach (Type type in typesToCome)
      {
        if (ReflectionManager.IsExternal(type))
        {
          if ((Filter == null) || (Filter(type)))
          {
            string namesp = type.Namespace;
            if (GetNodeNamespace(namesp) == null)
            {
              AddNodeNamespace(namesp);
            }
          }
        }
      }
    }

    private void AddNodeNamespace(string @namespace)
    {
      System.Windows.Forms.TreeNode node = new TreeNodeReflectionMember(@namespace);
      // Level 1 is the namespace level; with maxLevel 0 the namespaces cannot be expanded.
      if (fMaxLevel > 0)
      {
        node.Tag = null;
        // The empty placeholder child gives the node an expand button. BeforeExpand sees the null
        // Tag and replaces the child with the namespace's types.
        node.Nodes.Add(string.Empty);
      }
      this.fTreeView.Nodes.Add(node);
    }

    // Returns the node in treeView that belongs to the given type.
    // If the type is not found, null is returned.
    private  System.Windows.Forms.TreeNode GetNodeType(Type type)
    {
      // The type's namespace node is found by label, then its children are scanned for a node
      // wrapping this exact Type object. Callers use this to avoid adding a type twice when
      // several assemblies are searched.
      System.Windows.Forms.TreeNode nodeNamespace = GetNodeNamespace(type.Namespace);
      if (nodeNamespace == null)
      {
        return null;
      }
      for (int i = nodeNamespace.Nodes.Count - 1; i >= 0; i--)
      {
        TreeNodeReflectionMember node = nodeNamespace.Nodes[i] as TreeNodeReflectionMember;
        if ((node != null) && (node.Member == type))
        {
          return node;
        }
      }
      return null;
    }

    // Returns the node in treeView whose type is namespace
    // and whose label matches the given namespace.
    // If node is not found, null is returned.
    private  System.Windows.Forms.TreeNode GetNodeNamespace(string @namespace)
    {
      // Labels are compared rather than raw namespace names because namespace nodes store only the
      // label made by this same GetLabel call.
      @namespace = DisplayLabelManager.GetLabel(@namespace);
      for (int i = this.fTreeView.Nodes.Count - 1; i >= 0; i--)
      {
        TreeNodeReflectionMember node = this.fTreeView.Nodes[i] as TreeNodeReflectionMember;
        if ((node != null) && (node.NamespaceLabel == @namespace))
        {
          return node;
        }
      }
      return null;
    }

    /// <summary>
    /// Fills a namespace node with its types on first expansion.
    /// </summary>
    private  void AddNodesNamespaceTypes(TreeNodeReflectionMember node)
    {
      if (node == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.AddNodesNamespaceTypes(node)");
      }
      if (!node.IsNamespace)
      {
        throw new ArgumentException("ManagerPopulateReflection.AddNodesNamespaceTypes(node)");
      }
      // The display label is turned back into the namespace name that is matched against
      // Type.Namespace.
      string @namespace = DisplayLabelManager.GetNamespace(node.NamespaceLabel);
      this.fTreeView.BeginUpdate();
      // Removes the empty placeholder child before the real type nodes are added.
      node.Nodes.Clear();
      try
      {
        foreach (Assembly ass in this.fAssemblies)
        {
          AddNodesNamespaceTypes(node, ass, @namespace);

          // Referenced assemblies are searched here whatever showReferencedAssemblies was at
          // attach time, since that flag is not stored. A reference whose load fails is reported
          // and skipped.
          AssemblyName[] referencedAssemblies = ass.GetReferencedAssemblies();
          foreach (AssemblyName name in referencedAssemblies)
          {
            try
            {
              Assembly ass2 = Assembly.Load(name);
              AddNodesNamespaceTypes(node, ass2, @namespace);
            }
            catch (Exception e)
            {
              MessagesManager.ShowError(this.fTreeView.FindForm(), e.Message);
            }
          }
        }
      }
      catch (Exception e)
      {
        MessagesManager.ShowError(this.fTreeView.FindForm(), e.Message);
      }
      finally
      {
        this.fTreeView.EndUpdate();
      }
    }
    
    /// <summary>
    /// Adds to node each accepted type of the assembly whose namespace equals the given one and
    /// that has no node yet.
    /// </summary>
    private  void AddNodesNamespaceTypes(System.Windows.Forms.TreeNode node,
      Assembly assemblyToCome, string @namespace)
    {
      Type[] typesToCome = assemblyToCome.GetTypes();
      System.Windows.Forms.TreeNode newNode;
      foreach (Type type in typesToCome)
      {
        if (ReflectionManager.IsExternal(type))
        {
          if ((Filter == null) || (Filter(type)))
          {
            if ((type.Namespace == @namespace)
              && (GetNodeType(type) == null))
            {
              newNode = CreateNodeType(type);
              // Only non-delegate types get a placeholder child, and only when maxLevel is above
              // 1. For example, maxLevel 2 lets a class expand into its members, while maxLevel 1
              // stops at the type.
              if (!ReflectionManager.IsDelegate(type) && (fMaxLevel > 1))
              {
                newNode.Tag = null;
                newNode.Nodes.Add(string.Empty);
              }
              node.Nodes.Add(newNode);
            }
          }
        }
      }
    }

    private TreeNodeReflectionMember CreateNodeType(System.Type type)
    {
      return new TreeNodeReflectionMember(type);
    }

    // Creates a new node for the given System.Reflection.EventInfo event.
    private TreeNodeReflectionMember CreateNodeEvent(System.Reflection.EventInfo @event)
    {
      return new TreeNodeReflectionMember(@event);
    }

    // Creates a new node for the given System.Reflection.FieldInfo field.
    private  TreeNodeReflectionMember CreateNodeField(System.Reflection.FieldInfo field)
    {
      return new TreeNodeReflectionMember(field);
    }

    // Creates a new node for the given System.Reflection.MethodBase method.
    private  TreeNodeReflectionMember CreateNodeMethod(System.Reflection.MethodBase method)
    {
      return new TreeNodeReflectionMember(method);
    }

    // Creates a new node for the given System.Reflection.PropertyInfo prop.
    private  TreeNodeReflectionMember CreateNodeProp(System.Reflection.PropertyInfo prop)
    {
      return new TreeNodeReflectionMember(prop);
    }

    /// <summary>
    /// Fills a type node with its members on first expansion. A member node whose Member is not a
    /// Type ends up with no children.
    /// </summary>
    private void AddNodesMemberMembers(TreeNodeReflectionMember node)
    {
      if (node == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.AddNodesMemberMembers(node)");
      }
      if (!node.IsMember)
      {
        throw new ArgumentException("ManagerPopulateReflection.AddNodesMemberMembers(node)");
      }
      this.fTreeView.BeginUpdate();
      // Clears the placeholder child first.
      node.Nodes.Clear();
      try
      {
        Type type = node.Member as Type;
        if (type != null)
        {
          AddNodesTypeMembers(node, type);
        }
      }
      catch (Exception e)
      {
        // Errors are reported and swallowed, so the EndUpdate below still runs.
        MessagesManager.ShowError(this.fTreeView.FindForm(), e.Message);
      }
      this.fTreeView.EndUpdate();
    }

    private void AddNodesTypeMembers(System.Windows.Forms.TreeNode node, Type type)
    {
      if (type == null)
      {
        throw new ArgumentNullException("ManagerPopulateReflection.AddNodesTypeMembers(node)");
      }
      // Members come from GetMembers with the binding flags chosen by ReflectionManager. Each one
      // must pass the filter and is classified by GetMemberType. It gets a node only if it is an
      // event, field, enum field, method or property that IsExternal accepts; any other kind
      // leaves newNode null and is skipped.
      MemberInfo[] members = type.GetMembers(ReflectionManager.GetBindingFlags());
      foreach (MemberInfo member in members)
      {
        if ((Filter == null) || (Filter(member)))
        {
          ProjectNodeTypes projectNodeType = ReflectionManager.GetMemberType(member);
          TreeNodeReflectionMember newNode = null;
          switch (projectNodeType)
          {
            case ProjectNodeTypes.Event:
              System.Reflection.EventInfo evt = member as System.Reflection.EventInfo;
              if (ReflectionManager.IsExternal(evt))
              {
                newNode = CreateNodeEvent(evt);
              }
              break;
            case ProjectNodeTypes.EnumField:
            case ProjectNodeTypes.Field:
              System.Reflection.FieldInfo field = member as System.Reflection.FieldInfo;
              if (ReflectionManager.IsExternal(field))
              {
                newNode = CreateNodeField(field);
              }
              break;
            case ProjectNodeTypes.Method:
              System.Reflection.MethodBase method = member as System.Reflection.MethodBase;
              if (ReflectionManager.IsExternal(method))
              {
                newNode = CreateNodeMethod(method);
                newNode.Tag = null;
              }
              break;
            case ProjectNodeTypes.Property:
              System.Reflection.PropertyInfo prop = member as System.Reflection.PropertyInfo;
              if (ReflectionManager.IsExternal(prop))
              {
                newNode = CreateNodeProp(prop);
              }
              break;
          }

          if (newNode != null)
          {
            node.Nodes.Add(newNode);
          }
        }
      }
    }

    // Occurs when a tree node is being expanded.
    private void fTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
      // Tag becomes true after the first fill, so later expansions keep the existing children
      // instead of rebuilding them.
      if (e.Node.Tag != null)
      {
        return;
      }
      TreeNodeReflectionMember node = e.Node as TreeNodeReflectionMember;
      if (node.IsNamespace)
      {
        AddNodesNamespaceTypes(node);
      }
      else if (node.IsMember)
      {
        AddNodesMemberMembers(node);
      }
      // Set even when the fill reported an error, so the node is not filled again on the next
      // expansion.
      e.Node.Tag = true;
    }

    #endregion ManagerPopulateReflection methods

    #endregion ManagerPopulateReflection methods
  }

  /// <summary>
  /// Encapsulates a System.Reflection.MemberInfo or a namespace.
  /// </summary>
  internal class TreeNodeReflectionMember : System.Windows.Forms.TreeNode
  {
    #region TreeNodeReflectionMember fields (2 fields)

    // Identifies the namespace node.
    private string fNamespaceLabel;

    // Identifies the member node.
    private System.Reflection.MemberInfo fMember;

    #endregion TreeNodeReflectionMember fields

    #region TreeNodeReflectionMember constructors (2 constructors)

    /// <summary>
    /// Wraps a member. Nested types are flagged to GetLabel, and the image is chosen from the
    /// member kind that GetMemberType returns.
    /// </summary>
    public TreeNodeReflectionMember(System.Reflection.MemberInfo member)
    {
      if (member == null)
      {
        throw new ArgumentNullException("TreeNodeReflectionMember.#ctor(member)");
      }
      this.fMember = member;
      bool isNestedType = (member.MemberType == MemberTypes.NestedType);
      this.Text = DisplayLabelManager.GetLabel(member, false, isNestedType);

      // Sets the node images.
      this.ImageIndex = SelectedImageIndex = HelpNodeImagesManager.GetProjectNodeTypeImageIndex(
        ReflectionManager.GetMemberType(member));
    }

    /// <summary>
    /// Wraps a namespace. The stored label and the node text both come from GetLabel, which is the
    /// value GetNodeNamespace compares against.
    /// </summary>
    public TreeNodeReflectionMember(string @namespace)
    {
      this.fNamespaceLabel = DisplayLabelManager.GetLabel(@namespace);
      this.Text = this.fNamespaceLabel;

      // Sets the node images.
      this.ImageIndex = SelectedImageIndex = HelpNodeImagesManager.GetProjectNodeTypeImageIndex(
        ProjectNodeTypes.Namespace);
    }

    #endregion TreeNodeReflectionMember constructors

    #region TreeNodeReflectionMember properties (4 properties)

    public System.Reflection.MemberInfo Member
    {
      get
      {
        return this.fMember;
      }
    }

    public string NamespaceLabel
    {
      get
      {
        return this.fNamespaceLabel;
      }
    }

    /// <summary>
    /// A node from the namespace constructor never has a member, and one from the member
    /// constructor never has a namespace label.
    /// </summary>
    public bool IsNamespace
    {
      get
      {
        return this.fNamespaceLabel != null;
      }
    }

    public bool IsMember
    {
      get
      {
        return this.fMember != null;
      }
    }

    #endregion TreeNodeReflectionMember properties
  }
}
