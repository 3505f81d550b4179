using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;

namespace EvteRio.Utils
{
	///	<summary>
	///	Utility methods for initializing and adjusting the tree view for <see cref="ManagerHTMLHelp.ModeReflection"/> mode.
	///	</summary>
	///	<remarks>
	///	The class is made up of static methods that provide the ability to initialize and adjust the tree view for
	///	<see cref="ManagerHTMLHelp.ModeReflection"/> mode.
	///	Note that many of these methods run on event handlers. The purpose of them is to increase the performance of
	///	<see cref="ManagerHTMLHelp.ModeReflection"/> mode by initialy loading the tree view with a minimal node structure. The
	///	event handlers add additional nodes as the user presses on the plus signs in the tree view nodes.
	///	</remarks>
	internal class ManagerPopulateReflection
	{
	///////
	/// Public
	///////

		///	<summary>
		///	Initializes the <see cref="System.Windows.Forms.TreeView"/> control for <see cref="ManagerHTMLHelp.ModeReflection"/> mode.
		///	</summary>
		///	<remarks>
		///	Initializes a <see cref="System.Windows.Forms.TreeView"/> control for
		///	<see cref="ManagerHTMLHelp.ModeReflection"/> mode. The <see cref="ManagerPopulateReflection"/> will automaticaly call
		///	it for a <see cref="System.Windows.Forms.TreeView"/> control that was added to the
		///	<see cref="ManagerHTMLHelp.TreeViews"/> collection while in <see cref="ManagerHTMLHelp.ModeReflection"/> mode.
		///	</remarks>
		///	<param name="treeView">The <see cref="System.Windows.Forms.TreeView"/> control to initialize.</param>
		///	<param name="assemblies">The array of assemblies to use for initialization.</param>
		///	<param name="maxLevel">
		///	Reflection mode is extra sensitive to the value of <see cref="ManagerHTMLHelp.MaxLevel"/>. The
		///	<see cref="ManagerHTMLHelp.ModeReflection"/> mode does not use this property in the same way the manual mode does.
		///	This method uses this value as the decision to expand or not expand the first node level in
		///	<see cref="ManagerHTMLHelp.ModeReflection"/> mode. The <see cref="ManagerPopulateReflection"/> will automaticaly
		///	call it with this value for a <see cref="System.Windows.Forms.TreeView"/> control that was added to the
		///	<see cref="ManagerHTMLHelp.TreeViews"/> collection while in <see cref="ManagerHTMLHelp.ModeReflection"/> mode.
		///	</param>
		///	<exception cref="System.ArgumentNullException">
		///		if <paramref name="treeView"/> is <b>null</b>.
		///		<para>if <paramref name="assemblies"/> is <b>null</b>.</para>
		///	</exception>
		///	<exception cref="System.ArgumentOutOfRangeException">if <paramref name="maxLevel"/> is less than zero.</exception>
		///	<exception cref="System.ArgumentException">
		///		if the <paramref name="assemblies"/> array is empty.
		///		<para>if one of the elements in <paramref name="assemblies"/> is <b>null</b>.</para>
		///	</exception>
		///	<exception cref="System.Exception">if the <paramref name="treeView"/> was already initialized.</exception>
		///	<seealso cref="ManagerHTMLHelp.ModeReflection"/>
		public static void Attach(TreeView treeView, Assembly[] assemblies, DelegateFilterMember filter, int maxLevel)
		{
			if (treeView == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.Attach(treeView)");
			}
			if (assemblies == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.Attach(assemblies)");
			}
			if (assemblies.Length == 0) {
				throw new ArgumentException("ManagerPopulateReflection.Attach(assemblies)");
			}
			foreach (Assembly assembly in assemblies) {
				if (assembly == null) {
					throw new ArgumentException("ManagerPopulateReflection.Attach(assemblies)");
				}
			}
			// Each tree view may be attached only once; the map holds the instance whose
			// BeforeExpand handler Detach must later unhook.
			if (fControlsAttached != null && fControlsAttached.ContainsKey(treeView)) {
				throw new Exception("ManagerPopulateReflection.Attach: The tree view has already been attached.");
			}
			else {
				// The constructor checks its arguments again and also rejects a negative maxLevel,
				// which Attach does not check itself; it hooks BeforeExpand and fills the root
				// nodes before the tree view is recorded.
				ManagerPopulateReflection managerPopulateReflection = 
					new ManagerPopulateReflection(treeView, assemblies, filter, maxLevel);
				// The map is created lazily, on the first Attach, so Detach and the check above
				// must allow it to be null.
				AdjustControlsAttached();
				fControlsAttached.Add(treeView, managerPopulateReflection);
				treeView.ImageList = ManagerImages.ImageList;
			}
		}

		///	<summary>
		///	Terminates the <see cref="System.Windows.Forms.TreeView"/> control use of <see cref="ManagerHTMLHelp.ModeReflection"/>
		///	mode.
		///	</summary>
		///	<remarks>
		///	Terminates the <see cref="System.Windows.Forms.TreeView"/> control use of
		///	<see cref="ManagerHTMLHelp.ModeReflection"/> mode.
		///	</remarks>
		///	<param name="treeView">The <see cref="System.Windows.Forms.TreeView"/> instance.</param>
		///	<exception cref="System.ArgumentNullException">if treeView is <b>null</b>.</exception>
		///	<exception cref="System.Exception">if the tree view has already been detached.</exception>
		public static void Detach(TreeView treeView)
		{
			if (treeView == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.Detach(treeView)");
			}
			if (fControlsAttached == null || !fControlsAttached.ContainsKey(treeView)) {
				throw new Exception("ManagerPopulateReflection.Detach: The tree view has not been attached.");
			}
			treeView.Nodes.Clear();
			// The same instance that was subscribed in the constructor has to be used for the
			// unsubscribe, otherwise the handler stays attached.
			treeView.BeforeExpand -=
				(fControlsAttached[treeView] as ManagerPopulateReflection).fTreeView_BeforeExpand;
			treeView.ImageList = null;
			// Removing the entry allows the same tree view to be attached again later.
			fControlsAttached.Remove(treeView);
		}

/////////////////////////
// Constructors
/////////////////////////

		private ManagerPopulateReflection(TreeView treeView, Assembly[] assemblies, DelegateFilterMember filter, int maxLevel)
		{
			if (treeView == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.#ctor(treeView)");
			}
			if (assemblies == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.#ctor(assemblies)");
			}
			if (assemblies.Length == 0) {
				throw new ArgumentException("ManagerPopulateReflection.#ctor(assemblies)");
			}
			foreach (Assembly assembly in assemblies) {
				if (assembly == null) {
					throw new ArgumentException("ManagerPopulateReflection.#ctor(assemblies)");
				}
			}
			if (maxLevel < 0) {
				throw new ArgumentOutOfRangeException("ManagerPopulateReflection.#ctor(maxLevel)");
			}
			fTreeView = treeView;
			fAssemblies = assemblies;
			// A null filter leaves the Filter field null, which every loader reads as "show
			// everything".
			if (filter != null) {
				this.Filter += filter;
			}
			fMaxLevel = maxLevel;
			fTreeView.BeforeExpand += 
				new TreeViewCancelEventHandler(fTreeView_BeforeExpand);
			AddNamespaces(assemblies);
		}

	///////
	/// Private
	///////

	////////////////
	// Fields       
	////////////////

		private TreeView fTreeView;

		/// <summary>
		/// Kept so that expanding a namespace can look through the same assemblies and their
		/// references again.
		/// </summary>
		private Assembly[] fAssemblies;

		/// <summary>
		/// Shared by all instances and keyed by tree view; it keeps each manager alive while its
		/// tree view is attached.
		/// </summary>
		private static Hashtable fControlsAttached;

		private int fMaxLevel;

		private DelegateFilterMember Filter;

/////////////////////////////
// Private static methods
////////////////////////////

		///	<summary>
		///	Called for initializing the fControlsAttached member.
		///	</summary>
		private static void AdjustControlsAttached()
		{
			if (fControlsAttached == null) 
			{
				fControlsAttached = new Hashtable();
			}
		}

/////////////////////////
// Misc
/////////////////////////

		///	<summary>
		///	Adds one node for each namespace in the assemblies array.
		///	</summary>
		///	<param name="assemblies">The assemblies to use.</param>
		private void AddNamespaces(Assembly[] assemblies)
		{
			fTreeView.BeginUpdate();
			try {
				foreach (Assembly assembly in assemblies) {
					AddAssemblyNamespaces(assembly);
					AssemblyName[] names = assembly.GetReferencedAssemblies();
					foreach (AssemblyName name in names) {
						// A referenced assembly that fails to load is reported and skipped, so the
						// rest of the references and assemblies are still loaded.
						try {
							AddAssemblyNamespaces(Assembly.Load(name));
						}
						catch (Exception exception) {
							ManagerMessages.ShowError(fTreeView.FindForm(),
								exception.Message);
						}
					}
				}
			}
			catch (Exception exception) {
				ManagerMessages.ShowError(fTreeView.FindForm(),
					exception.Message);
			}
			finally {
				// EndUpdate sits in finally so the tree repaints again even after an error has
				// been shown.
				fTreeView.EndUpdate();
			}
		}
		///	<summary>
		///	Adds a node for each namespace of the given assembly.
		///	</summary>
		///	<param name="assembly">The assembly to extract the namespaces from.</param>
		private void AddAssemblyNamespaces(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes()) {
				if (AssistantReflection.IsExternal(type)) {
					if ((Filter == null) || Filter(type)) {
						string @namespace = type.Namespace;
						// Namespaces are collected from many assemblies, so the lookup keeps each
						// namespace to a single root node even when it spans several assemblies.
						if (GetNodeNamespace(@namespace) == null) {
							AddNodeNamespace(@namespace);
						}
					}
				}
			}
		}
		///	<summary>
		///	Gets the node for a tagged type.
		///	</summary>
		///	<param name="type">The type to process.</param>
		///	<returns>
		///	The type tagged node. If none exists null will be returned.
		///	</returns>
		private TreeNode GetNodeType(Type type)
		{
			TreeNode nodeNamespace = GetNodeNamespace(type.Namespace);
			if (nodeNamespace == null) {
				return null;
			}
			for (int i = nodeNamespace.Nodes.Count - 1; i >= 0; i--) {
				TreeNodeReflectionMember node = nodeNamespace.Nodes[i] as TreeNodeReflectionMember;
				// Only the simple name is compared, so two types whose names match only by simple
				// name within one namespace node are treated as the same node.
				if (node != null && node.Member.Name == type.Name) {
					return node;
				}
			}
			return null;
		}
		///	<summary>
		///	Gets the node for a tagged namespace.
		///	</summary>
		///	<param name="source">The namespace to process.</param>
		///	<returns>
		///	The namespace tagged node. If none exists null will be returned.
		///	</returns>
		private TreeNode GetNodeNamespace(string source)
		{
			// Namespaces are compared by their label rather than the raw name, so the lookup has
			// to convert the name the same way the node stores it in NamespaceLabel.
			string @namespace = ManagerLabel.GetLabel(source);
			for (int i = fTreeView.Nodes.Count - 1; i >= 0; i--) {
				TreeNodeReflectionMember node =
					fTreeView.Nodes[i] as TreeNodeReflectionMember;
				if (node != null && node.NamespaceLabel == @namespace) {
					return node; 
				}
			}
			return null;
		}
		///	<summary>
		///	Adds a namespace node.
		///	</summary>
		///	<param name="source">The namespace to use for the node data.</param>
		private void AddNodeNamespace(string source)
		{
			TreeNodeReflectionMember node = new TreeNodeReflectionMember(source);
			// With a maxLevel of zero the namespace node cannot be expanded; any value above zero
			// gives each namespace a placeholder for lazy loading.
			if (fMaxLevel > 0) {
				node.Tag = null;
				// An empty child only makes the plus sign appear; it is removed by Nodes.Clear
				// when the node is first expanded and the real types are loaded.
				node.Nodes.Add(String.Empty);
			}
			fTreeView.Nodes.Add(node);
		}
		///	<summary>
		///	Adds nodes of a namespace.
		///	</summary>
		///	<param name="node">The parent node.</param>
		///	<remarks>
		///	The parent node is a member of a namespace.
		///	</remarks>
		private void AddNodesNamespaceTypes(TreeNodeReflectionMember node)
		{
			if (node == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.AddNodesNamespaceTypes(node)");
			}
			if (!node.IsNamespace) {
				throw new ArgumentException("ManagerPopulateReflection.AddNodesNamespaceTypes(node)");
			}
			// Converts the stored label back to a namespace name, so it can be compared with
			// Type.Namespace while the types are being filtered.
			string @namespace = ManagerLabel.GetNamespace(node.NamespaceLabel);
			fTreeView.BeginUpdate();
			// Clearing here drops the placeholder child added when the node was created, before
			// the real children are loaded.
			node.Nodes.Clear();
			try {
				foreach (Assembly assembly in fAssemblies) {
					AddNodesNamespaceTypes(node, assembly, @namespace);
					AssemblyName[] names = assembly.GetReferencedAssemblies();
					foreach (AssemblyName name in names) {
						try {
							AddNodesNamespaceTypes(node, Assembly.Load(name), @namespace);
						}
						catch (Exception exception) {
							ManagerMessages.ShowError(fTreeView.FindForm(),
								exception.Message);
						}
					}
				}
			}
			catch (Exception exception) {
				ManagerMessages.ShowError(fTreeView.FindForm(),
					exception.Message);
			}
			finally {
				fTreeView.EndUpdate();
			}
		}
		///	<summary>
		///	Adds nodes of a namespace for a given assembly.
		///	</summary>
		///	<param name="node">The parent node.</param>
		///	<param name="assembly">The assembly to extract information from.</param>
		///	<param name="namespace">The namespace.</param>
		///	<remarks>
		///	The parent node is a member of a namespace.
		///	</remarks>
		private void AddNodesNamespaceTypes(
			TreeNode node, Assembly assembly, string @namespace)
		{
			TreeNode nodeType;
			foreach (Type type in assembly.GetTypes()) {
				if (AssistantReflection.IsExternal(type)) {
					if ((Filter == null) || Filter(type)) {
						// GetNodeType stops a type from being added twice when both a chosen
						// assembly and a referenced one, or two chosen assemblies, hold the same
						// type in this namespace.
						if (type.Namespace == @namespace && GetNodeType(type) == null) {
							nodeType = CreateNodeType(type);
							// Delegates get no placeholder and so cannot be expanded; other types
							// get one only when fMaxLevel is above 1, so a maxLevel of 1 shows
							// namespaces and types but no members.
							if (!AssistantReflection.IsDelegate(type) && fMaxLevel > 1) {
								nodeType.Tag = null;
								nodeType.Nodes.Add(String.Empty);
							}
							node.Nodes.Add(nodeType);
						}
					}
				}
			}
		}

		// The create methods	
		private TreeNodeReflectionMember CreateNodeType(Type type)
		{
			return new TreeNodeReflectionMember(type);
		}
		private TreeNodeReflectionMember CreateNodeEvent(EventInfo @event)
		{
			return new TreeNodeReflectionMember(@event);
		}
		private TreeNodeReflectionMember CreateNodeField(FieldInfo field)
		{
			return new TreeNodeReflectionMember(field);
		}
		private TreeNodeReflectionMember CreateNodeMethod(MethodBase method)
		{
			return new TreeNodeReflectionMember(method);
		}
		private TreeNodeReflectionMember CreateNodeProp(PropertyInfo prop)
		{
			return new TreeNodeReflectionMember(prop);
		}
		///	<summary>
		///	Adds nodes of a member's members.
		///	</summary>
		///	<param name="node">The parent node.</param>
		///	<remarks>
		///	The parent node is a member of a namespace.
		///	</remarks>
		private void AddNodesMemberMembers(TreeNodeReflectionMember node)
		{
			if (node == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.AddNodesMemberMembers(node)");
			}
			if (!node.IsMember) {
				throw new ArgumentException("ManagerPopulateReflection.AddNodesMemberMembers(node)");
			}
			fTreeView.BeginUpdate();
			node.Nodes.Clear();
			try {
				Type type = node.Member as Type;
				if (type != null) {
					AddNodesTypeMembers(node, type);
				}
			}
			catch (Exception exception) {
				ManagerMessages.ShowError(fTreeView.FindForm(),
					exception.Message);
			}
			// EndUpdate comes after the catch, so it only runs when no exception escapes the
			// handler; the other loaders use finally for the same step.
			fTreeView.EndUpdate();
		}
		///	<summary>
		///	Adds nodes of a type.
		///	</summary>
		///	<param name="node">The parent node.</param>
		///	<param name="type">The type to use.</param>
		private void AddNodesTypeMembers(TreeNode node, Type type)
		{
			if (type == null) {
				throw new ArgumentNullException("ManagerPopulateReflection.AddNodesTypeMembers(node)");
			}
			MemberInfo[] members = type.GetMembers(AssistantReflection.GetBindingFlags());
			MemberTypes memberType;
			TreeNodeReflectionMember nodeMember;
			// temporary variables
			EventInfo @event;
			FieldInfo field;
			MethodBase method;
			PropertyInfo prop;
			foreach (MemberInfo member in members) {
				// The filter is checked before member visibility, and the same delegate is used
				// for types and members, so it must accept both Type and MemberInfo arguments.
				if ((Filter == null) || Filter(member)) {
					memberType = AssistantReflection.GetMemberType(member);
					nodeMember = null;
					switch (memberType) {
						case MemberTypes.Event:
							if (AssistantReflection.IsExternal(@event = member as EventInfo)) {
								nodeMember = CreateNodeEvent(@event);
							}
							break;
						case MemberTypes.EnumField:
						case MemberTypes.Field:
							// EnumField and Field share this branch because both are FieldInfo
							// members.
							if (AssistantReflection.IsExternal(field = member as FieldInfo)) {
								nodeMember = CreateNodeField(field);
							}
							break;
						case MemberTypes.Method:
							if (AssistantReflection.IsExternal(method = member as MethodBase)) {
								nodeMember = CreateNodeMethod(method);
								// A method node has no children, so its Tag stays null and
								// expanding it just clears it and adds nothing.
								nodeMember.Tag = null;
							}
							break;
						case MemberTypes.Prop:
							if (AssistantReflection.IsExternal(prop = member as PropertyInfo)) {
								nodeMember = CreateNodeProp(prop);
							}
							break;
					}
					if (nodeMember != null) {
						node.Nodes.Add(nodeMember);
					}
				}
			}
		}

	///////
	/// Events handlers
	///////

		///	<summary>
		///	Adds the child nodes when the user expands a node.
		///	</summary>
		///	<remarks>
		///	Reflection nodes are populates when the user expands them. This extends performance.
		///	</remarks>
		private void fTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Tag serves as the "already populated" flag: null means the children are still the
			// empty placeholder, so any non-null Tag skips reloading and keeps nodes built on an
			// earlier expand.
			if (e.Node.Tag != null) {
				return;
			}
			TreeNodeReflectionMember node = e.Node as TreeNodeReflectionMember;
			if (node.IsNamespace) {
				AddNodesNamespaceTypes(node);
			}
			else if (node.IsMember) {
				AddNodesMemberMembers(node);
			}
			// Set after populating so that collapsing and expanding again does not clear and
			// rebuild the children; the placeholder nodes added below have a null Tag and load on
			// their own first expand.
			e.Node.Tag = true; // Just to avoid multiple calls of this method.
		}

	}
	
}
