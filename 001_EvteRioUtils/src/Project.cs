/*
 * Keeps a documentation project as one XML document, built by reflecting over a set of assemblies.
 * Their namespaces, types and members are mirrored as nested XML nodes, and on loading the saved
 * document is reconciled with the assemblies as they are now. Editing methods attach summaries,
 * remarks, examples, exceptions and see-also references to those nodes, and each real change
 * raises the modified flag that Save clears. While nodes are created or reconciled, a parallel
 * tree of ExistingMember records notes which stored members the loaded assemblies still contain;
 * that tree is passed along when the namespace child nodes are built. Build methods read the
 * document back through lookup callbacks to write XML documentation, a help solution and a manual,
 * reporting progress through a handler stored only for the length of a build and stopping when a
 * callback asks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using System.CodeDom;

namespace EvteRio.Utils
{
	/// <summary>
	/// Acts as the root of the project tree. It accepts only conceptual topics as added children,
	/// refuses removal, renaming and moving, and reports its kind as Assembly.
	/// </summary>
	internal class Project: IProjectNode // Manages the help project.
	{
		/// <summary>
		/// Appended to the error raised when a required output folder is unset, so the message
		/// tells the user where to fix the setting.
		/// </summary>
		private const string cSetPropertyInProjectProperties = "Set this property in the project properties dialog first.";
		/// <summary>
		/// Root element wrapped around a topic's text while a manual is built. The same constant
		/// names the element that is looked up again after the text is parsed, so the two uses must
		/// stay equal.
		/// </summary>
		private const string cManualRootTextXmlNode = "text";
		/// <summary>
		/// Fallback used by GetHelpNamespaceNoEmpty when neither the HelpNamespace property nor a
		/// project file path is set.
		/// </summary>
		private const string cDefaultDocMounterHelpNamespace = "DocMounterDefaultHelpNamespace";
		/// <summary>
		/// Fallback used by GetHelpNameNoEmpty while the project has no file path, for example
		/// right after the public constructor.
		/// </summary>
		private const string cDefaultDocMounterHelpName = "DocMounterDefaultHelpName";
		/// <summary>
		/// Fallback used by GetManualNameNoEmpty for the manual's output file name while the
		/// project has no file path.
		/// </summary>
		private const string cDefaultDocMounterManualName = "DocMounterDefaultManualName";
		/// <summary>
		/// Subfolder of the help solution folder that holds the generated topic files;
		/// BuildHelpSolution deletes and recreates it on every run.
		/// </summary>
		private const string cConceptualTopicsXmlTempFolder = "TempBuild_MAMLs";
		/// <summary>
		/// Default output folders, relative to the project file's folder; the public constructor
		/// stores them and GetDirAsAbsolutePath resolves them when a build starts.
		/// </summary>
		private const string cDefaultDirXmlComplete = @".\CompleteXML\";
		private const string cDefaultDirHelpSolution = @".\HelpSolution\";
		private const string cDefaultDirManual = @".\Manual\";

		/// <summary>
		/// Written to the root's DocumentVersion attribute; ToString(2) keeps only major and minor,
		/// so the stored text is "2.0".
		/// </summary>
		private static readonly Version fProjectDocumentVersion = new Version(2, 0);
		/// <summary>
		/// The whole project. Every XmlNode handed to the internal methods must come from this
		/// document; RemoveMember and the Insert methods check OwnerDocument against it.
		/// </summary>
		private XmlDocument fDoc;
		/// <summary>
		/// Raised by every edit that changes the document. Within this class only Save clears it,
		/// after the document has been written.
		/// </summary>
		internal bool fModified;
		/// <summary>
		/// Assemblies in the order their library paths were processed. Load skips missing files, so
		/// this list can be shorter than LibPaths, and the build, description-loading and
		/// assembly-resolve code all walk it.
		/// </summary>
		private ArrayList fAssemblies;
		/// <summary>
		/// Set only for the duration of a build and reset in a finally block. The lookup callbacks
		/// and topic builders report through it, so they stay silent when called outside a build.
		/// </summary>
		private ProcessStepDelegate fCurrentProcessStepHandler;
		/// <summary>
		/// Set when SetLibPaths stores a different list; the assemblies are not reloaded here, so
		/// the flag tells the owner that the loaded set is now stale.
		/// </summary>
		private bool fNeedsReloading;

		/// <summary>
		/// Path of the project file. It is the base for every relative path and stays null for a
		/// new project until FullPathFileName is assigned.
		/// </summary>
		private string fFullPathFileName;

		/// <summary>
		/// Copy of the overrideCurValues argument of LoadDescXml or LoadDescAttrs. It is held in a
		/// field because the attribute callbacks PropDesc, EventDesc and FieldDesc have no
		/// parameter for it.
		/// </summary>
		private bool fOverrideCurValues;

		internal string GetDirAsAbsolutePath(string path) // Makes absolute path from the path that is relative to the project folder
		{
			// The relative path is resolved against the folder of the project file, not against
			// the process's current folder.
			return FileFolderManager.GetAbsolutePath(Path.GetDirectoryName(fFullPathFileName), path);
		} // GetDirAsAbsolutePath function

		/// <summary>
		/// Top-level ExistingMember records, one per namespace, each holding type records beneath
		/// it. AppendNamespaces fills it for a new project and ConfrontType fills it on load.
		/// </summary>
		private ArrayList fExistingMembers = new ArrayList();

		/// <summary>
		/// A name and kind with a list of child records, mirroring one documentable XML node that
		/// was matched to a member the loaded assemblies still contain.
		/// </summary>
		internal class ExistingMember
		{
			private string fName;
			private ProjectNodeTypes fType;
			private ArrayList fSubMembers;
			public ExistingMember(string name, ProjectNodeTypes type)
			{
				// An empty or null name is rejected, so every record in the tree has a usable
				// name; the return-value parameter record therefore relies on the label manager
				// returning a non-empty label for a null parameter.
				if (name == null) throw new ArgumentNullException("ExistingMember.#ctor(name)");
				if (name.Length == 0) throw new ArgumentException("ExistingMember.#ctor(name)");
				fName = name;
				fType = type;
			} // constructor

			public string Name { get { return fName; } }
			public ProjectNodeTypes Type { get { return fType; } }
			public ArrayList SubMembers
			{
				get
				{
					// Created on first access, so callers can add children without a null check,
					// and leaf records such as fields that never get children never allocate the
					// list.
					if (fSubMembers == null) fSubMembers = new ArrayList();
					return fSubMembers;
				}
			} // SubMembers property
		} // ExistingMember class

		internal ExistingMember FindExistingMember(ArrayList existingMembers, string name, ProjectNodeTypes type)
		{
			// Walks from the end, so when two records share a name and kind, the most recently
			// added one is returned. Both name and kind must match, so a namespace and a type with
			// the same name do not collide; the method returns null when nothing matches.
			for (int i = existingMembers.Count - 1; i >= 0; i--)
			{
				ExistingMember existingMember = existingMembers[i] as ExistingMember;
				if (existingMember.Name == name && existingMember.Type == type)
					return existingMember;
			} // i
			return null;
		} // FindExistingMember function

		private static BindingFlags GetBindingFlags()
		{
			// One set of flags serves every Get* reflection call during creation and
			// reconciliation, so both passes see the same members and a reloaded project matches
			// the nodes it saved.
			return ReflectionManager.GetBindingFlags();
		} // GetBindingFlags function

		private static bool IncludeMember(PropertyInfo prop)
		{
			// The IncludeMember overloads are the single filter deciding which members get nodes;
			// creation and reconciliation both go through them, so a member left out at creation
			// is also left out on load.
			return ReflectionManager.IsExternal(prop);
		} // IncludeMember function

		private static bool IncludeMember(MethodBase method)
		{
			return ReflectionManager.IsExternal(method);
		} // IncludeMember function

		private static bool IncludeMember(FieldInfo field)
		{
			return ReflectionManager.IsExternal(field);
		} // IncludeMember function

		private static bool IncludeMember(EventInfo @event)
		{
			return ReflectionManager.IsExternal(@event);
		} // IncludeMember function

		private static bool IncludeMember(Type type)
		{
			return ReflectionManager.IsExternal(type);
		} // IncludeMember function

		private static bool HasReturn(MemberInfo member)
		{
			// Properties count as returning a value whenever their type is not void. Methods count
			// only when their return type is not void, while constructors and types fall through
			// to false. For example, int Count { get; } and string Get(int a) get a return entry,
			// void Clear() gets none, and a delegate, passed in as its Type, gets none either.
			if (member.MemberType == MemberTypes.Property)
				{ if ((member as PropertyInfo).PropertyType != typeof(void)) return true; }
			else
			if (member.MemberType == MemberTypes.Method
				&& (member as MethodInfo).ReturnType != typeof(void)) return true;
			return false;
		} // HasReturn function

		public IProjectNode CreateProjectNode(ProjectNodeTypes type, string name) // Returns a project sub-node (child)
		{
			// Only conceptual topics can be created here. The returned node is detached, carries a
			// fresh Guid Id, and appears in the project only after it is passed to
			// AddSubProjectNode.
			if (type != ProjectNodeTypes.ConceptualTopic)
				throw new NotSupportedException("Project.CreateMember: Not supported.");
			return new ProjectNodeConceptualTopic(CreateNodeTopic(name), this);
		} // CreateProjectNode function

		private XmlNode DocumentStart(string[] libPaths)
		{
			// Replaces any previous document, so this must run before any CreateNode* call, since
			// they all create nodes through fDoc.
			fDoc = DocumentCreate();
			// Root
			XmlNode nodeRoot = CreateNodeRoot();
			fDoc.AppendChild(nodeRoot);
			// LibPaths
			XmlNode nodeLibPaths = CreateNodeLibPaths();
			nodeRoot.AppendChild(nodeLibPaths);
			// LibPath entries keep the constructor's order, which is also the order in which the
			// constructor loads the assemblies.
			foreach (string libPath in libPaths)
				nodeLibPaths.AppendChild(CreateNodeLibPath(libPath));
			// Project properties
			XmlNode nodeProjProps = CreateNodeProjProperties();
			// Namespaces are added later by AppendNamespaces, and ConceptualTopics only when the
			// first topic is added, so the initial root holds just LibPaths and Properties.
			nodeRoot.AppendChild(nodeProjProps);
			return nodeRoot;
		}

		private XmlDocument DocumentCreate()
		{
			// A separate document is built and returned rather than assigned, so DocumentStart
			// decides when fDoc is replaced.
			XmlDocument doc = new XmlDocument();
			XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
			doc.AppendChild(dec);
			return doc;
		} // DocumentCreate function

		private XmlNode CreateNodeRoot()
		{
			// Root element named DocMounterProject; FindRoot selects it by this exact name, so the
			// two strings must stay equal.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "DocMounterProject", null);
			XmlAttribute attribTmp;
			attribTmp = fDoc.CreateAttribute("DocumentVersion");
			attribTmp.Value = fProjectDocumentVersion.ToString(2);
			node.Attributes.Append(attribTmp);
			return node;
		} // CreateNodeRoot function

		private XmlNode CreateNodeLibPaths()
		{
			return fDoc.CreateElement("LibPaths");
		} // CreateNodeLibPaths function

		private XmlNode CreateNodeLibPath(string path)
		{
			// The path is stored exactly as given; Save later rewrites it relative to the project
			// file's folder.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "LibPath", null);
			node.AppendChild(fDoc.CreateTextNode(path));
			return node;
		} // CreateNodeLibPath function

		private XmlNode CreateNodeProjProperties()
		{
			return fDoc.CreateElement("Properties");
		} // CreateNodeProjProperties function

		private XmlNode CreateNodeNamespaces()
		{
			return fDoc.CreateElement("Namespaces");
		} // CreateNodeNamespaces function

		private XmlNode CreateNodeNamespace(string namespaceLabel, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// Every member node built by the CreateNode* methods carries the same three
			// attributes: Name as the lookup key, DisplayName for the tree, and Type naming the
			// kind as a ProjectNodeTypes value. For a namespace, the display label serves as both
			// Name and DisplayName, which is why FindNamespace searches by label.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Namespace", null);
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = namespaceLabel;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = namespaceLabel;
			node.Attributes.Append(attribName);
			// Attribute: Type
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.Namespace.ToString();
			node.Attributes.Append(attribName);
			// The new record is added to the caller's list and handed back through the out
			// parameter, so the caller can hang type records under it.
			existingMember = new ExistingMember(namespaceLabel, ProjectNodeTypes.Namespace);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeNamespace function

		private XmlNode CreateNodeTypes()
		{
			return fDoc.CreateElement("Types");
		} // CreateNodeTypes function

		private XmlNode CreateNodeType(Type type, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// The full type name is the Name key and the member kind from ReflectionManager is the
			// Type attribute. FindType matches both, so the record and the node use the same pair.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Type", null);
			// Attributes 
			string typeName = type.FullName;
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = typeName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = DisplayLabelManager.GetLabel(type, true);
			node.Attributes.Append(attribName);
			// Attribute: Type
			ProjectNodeTypes memberType = ReflectionManager.GetMemberType(type);
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = memberType.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(typeName, memberType);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeType function

		private XmlNode CreateNodeFields()
		{
			return fDoc.CreateElement("Fields");
		} // CreateNodeFields function

		private XmlNode CreateNodeField(FieldInfo field, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// A field's plain name is unique within its type, so it serves as the key without
			// further decoration.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Field", null);
			// Attributes 
			string fieldName = field.Name;
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = fieldName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = DisplayLabelManager.GetLabel(field, false);
			node.Attributes.Append(attribName);
			// Attribute: Type
			ProjectNodeTypes memberType = ReflectionManager.GetMemberType(field);
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = memberType.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(fieldName, memberType);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeField function

		private XmlNode CreateNodeMethods()
		{
			return fDoc.CreateElement("Methods");
		} // CreateNodeMethods function

		private XmlNode CreateNodeMethod(MethodBase method, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// The label built with GetLabel(method, true, false) is the key, and FindMethod
			// searches with the same call, so overloads stay apart only as far as that label tells
			// them apart.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Method", null);
			// Attributes 
			string methodName = DisplayLabelManager.GetLabel(method, true, false);
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = methodName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = DisplayLabelManager.GetLabel(method, false, false);
			node.Attributes.Append(attribName);
			// Attribute: Type
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.Method.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(methodName, ProjectNodeTypes.Method);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeMethod function

		private XmlNode CreateNodeProps()
		{
			return fDoc.CreateElement("Properties");
		} // CreateNodeProps function

		private XmlNode CreateNodeProp(PropertyInfo prop, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// As with methods, the lookup key is the label that FindProp recomputes with the same
			// arguments, which keeps indexers with different parameters apart only as far as the
			// label differs.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Property", null);
			// Attributes 
			string propName = DisplayLabelManager.GetLabel(prop, true, false);
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = propName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = DisplayLabelManager.GetLabel(prop, false, false);
			node.Attributes.Append(attribName);
			// Attribute: Type
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.Property.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(propName, ProjectNodeTypes.Property);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeProp function

		private XmlNode CreateNodeEvents()
		{
			return fDoc.CreateElement("Events");
		} // CreateNodeEvents function

		private XmlNode CreateNodeEvent(EventInfo @event, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// An event's plain name serves as key and display text alike, since events cannot be
			// overloaded.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Event", null);
			// Attributes 
			string eventName = @event.Name;
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = eventName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = @event.Name;
			node.Attributes.Append(attribName);
			// Attribute: Type
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.Event.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(eventName, ProjectNodeTypes.Event);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeEvent function

		private XmlNode CreateDescription(string descNodeName, string description)
		{
			// Builds a Summary, Remarks or Example element holding plain text; SetDescription
			// appends it only for a non-empty value.
			XmlNode nodeDescr = fDoc.CreateElement(descNodeName);
			nodeDescr.AppendChild(fDoc.CreateTextNode(description));
			return nodeDescr;
		} // CreateDescription function

		private XmlNode CreateNodeParams()
		{
			return fDoc.CreateElement("Parameters");
		} // CreateNodeParams function

		private XmlNode CreateNodeParam(ParameterInfo param, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// param may be null; AppendParams passes null to stand for the return value, and the
			// label manager turns that into the return entry's label.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Parameter", null);
			// Attributes 
			string paramName = DisplayLabelManager.GetLabel(param, true);
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = paramName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = DisplayLabelManager.GetLabel(param, false);
			node.Attributes.Append(attribName);
			// Attribute: Type
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.Param.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(paramName, ProjectNodeTypes.Param);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeParam function

		private XmlNode CreateNodeTypeParams()
		{
			return fDoc.CreateElement("TypeParameters");
		} // CreateNodeTypeParams function

		private XmlNode CreateNodeTypeParam(Type typeParam, ArrayList existingMembers, out ExistingMember existingMember)
		{
			// Type parameter names come from GetTypeParamLabel, and FindTypeParam searches with
			// the same call.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "TypeParameter", null);
			// Attributes 
			string paramName = DisplayLabelManager.GetTypeParamLabel(typeParam, true);
			// Attribute: Name
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = paramName;
			node.Attributes.Append(attribName);
			// Attribute: DisplayName
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = DisplayLabelManager.GetTypeParamLabel(typeParam, false);
			node.Attributes.Append(attribName);
			// Attribute: Type
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.TypeParam.ToString();
			node.Attributes.Append(attribName);
			existingMember = new ExistingMember(paramName, ProjectNodeTypes.TypeParam);
			existingMembers.Add(existingMember);
			return node;
		} // CreateNodeTypeParam function

		private XmlNode CreateNodeExceptions()
		{
			return fDoc.CreateElement("Exceptions");
		} // CreateNodeExceptions function

		private XmlNode CreateNodeExceptionByXmlMemberName(string name)
		{
			// name is in XML documentation member form, as read from XML comments; it is stored
			// unchanged and only the display label is derived from it. Exceptions and see-also
			// references get no ExistingMember records.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("Project.CreateNodeExceptionByXmlMemberName(name)");
			return CreateNodeException(name, DisplayLabelManager.GetLabelByXmlMemberName(name));
		} // CreateNodeExceptionByXmlMemberName function

		private XmlNode CreateNodeException(Type type)
		{
			if (type == null) throw new ArgumentNullException("Project.CreateNodeException(type)");
			// The type is converted to the same XML member form used by the by-name overload, so
			// an exception added from a Type and one read from XML comments compare equal.
			return CreateNodeException(XmlHelpNameManager.Get(type), DisplayLabelManager.GetLabel(type, true));
		} // CreateNodeException function

		private XmlNode CreateNodeException(string name, string displayName)
		{
			// Only the name is checked; displayName comes from the callers' label lookups.
			if (name == null) throw new ArgumentNullException("Project.CreateNodeException(name)");
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "Exception", null);
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = name;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = displayName;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.Exception.ToString();
			node.Attributes.Append(attribName);
			return node;
		} // CreateNodeException function

		private XmlNode CreateNodeSeeAlsos()
		{
			return fDoc.CreateElement("SeeAlsos");
		} // CreateNodeSeeAlsos function

		private XmlNode CreateNodeSeeAlso(string @namespace)
		{
			if (@namespace == null)
				throw new ArgumentNullException("Project.CreateNodeSeeAlso(namespace)");
			// The namespace is stored under its XML member name with its display label as text.
			return CreateNodeSeeAlso(XmlHelpNameManager.Get(@namespace), DisplayLabelManager.GetLabel(@namespace));
		} // CreateNodeSeeAlso function

		private XmlNode CreateNodeSeeAlsoByXmlMemberName(string name)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("Project.CreateNodeSeeAlsoByXmlMemberName(member)");
			return CreateNodeSeeAlso(name, DisplayLabelManager.GetLabelByXmlMemberName(name));
		} // CreateNodeSeeAlsoByXmlMemberName function
		
		private XmlNode CreateNodeSeeAlso(MemberInfo member)
		{
			if (member == null) throw new ArgumentNullException("Project.CreateNodeSeeAlso(member)");
			// A member is stored under its XML member name; FindSeeAlso(node, MemberInfo) converts
			// the same way, which is what lets duplicates be detected.
			return CreateNodeSeeAlso(XmlHelpNameManager.Get(member), DisplayLabelManager.GetLabel(member, false, true));
		} // CreateNodeSeeAlso function

		private XmlNode CreateNodeSeeAlso(ProjectNodeMemberSeeAlso member)
		{
			if (member == null) throw new ArgumentNullException("Project.CreateNodeSeeAlso(member)");
			// Copies name and display text from an existing see-also node wrapper unchanged.
			return CreateNodeSeeAlso(member.Name, member.DisplayName);
		} // CreateNodeSeeAlso function

		private XmlNode CreateNodeSeeAlso(string name, string displayName)
		{
			// Both strings are required because both are written as attributes.
			if (name == null) throw new ArgumentNullException("Project.CreateNodeSeeAlso(name)");
			if (displayName == null) throw new ArgumentNullException("Project.CreateNodeSeeAlso(displayName)");
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "SeeAlso", null);
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = name;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = displayName;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.SeeAlso.ToString();
			node.Attributes.Append(attribName);
			return node;
		} // CreateNodeSeeAlso function

		private XmlNode CreateNodeTopics()
		{
			return fDoc.CreateElement("ConceptualTopics");
		} // CreateNodeTopics function

		private XmlNode CreateNodeTopic(string name)
		{
			// Name and DisplayName start equal, and SetTopicNameAndDisplayName keeps them equal.
			// The Id is a fresh Guid, so two topics with the same name are still told apart.
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, "ConceptualTopic", null);
			XmlAttribute attribName = fDoc.CreateAttribute("Name");
			attribName.Value = name;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("DisplayName");
			attribName.Value = name;
			node.Attributes.Append(attribName);
			attribName = fDoc.CreateAttribute("Type");
			attribName.Value = ProjectNodeTypes.ConceptualTopic.ToString();
			node.Attributes.Append(attribName);
			// Id
			attribName = fDoc.CreateAttribute("Id");
			attribName.Value = Guid.NewGuid().ToString();
			node.Attributes.Append(attribName);
			return node;
		} // CreateNodeTopic function

		private void AppendNamespaces(XmlNode node, Assembly assembly)
		{
			// If some types cannot be loaded, Assembly.GetTypes throws
			// ReflectionTypeLoadException, which reaches the constructor's caller.
			Type[] types = assembly.GetTypes();
			// All assemblies share one Namespaces node, created with the first of them.
			XmlNode nodeNamespaces = FindNamespaces();
			if (nodeNamespaces == null)
			{
				nodeNamespaces = CreateNodeNamespaces();
				node.AppendChild(nodeNamespaces);
			}
			XmlNode nodeNamespace, nodeTypes;
			string namespaceN;
			ExistingMember existingMemberNamespace;
			foreach (Type type in types)
			{
				if (IncludeMember(type))
				{
					namespaceN = DisplayLabelManager.GetLabel(type.Namespace);
					// Namespaces are keyed by their display label, so all types whose namespace
					// maps to the same label share one Namespace node, and each label is created
					// once per project, also when several assemblies share it.
					nodeNamespace = FindNamespace(nodeNamespaces, type.Namespace);
					if (nodeNamespace == null)
					{
						nodeNamespace = CreateNodeNamespace(namespaceN, fExistingMembers, out existingMemberNamespace);
						nodeNamespaces.AppendChild(nodeNamespace);
						nodeTypes = CreateNodeTypes();
						nodeNamespace.AppendChild(nodeTypes);
					}
					else
					{
						// Relies on Types being the first child of a Namespace node; nodes built
						// in the branch above get it as their only initial child.
						nodeTypes = nodeNamespace.FirstChild;
						existingMemberNamespace = FindExistingMember(fExistingMembers, GetNameMember(nodeNamespace), ProjectNodeTypes.Namespace);
					}
					// The namespace's ExistingMember is looked up again by name, because the
					// document keeps only the XML node, not the ExistingMember created with it.
					AppendType(nodeTypes, type, existingMemberNamespace.SubMembers);
				} // if IncludeMember
			}
		} // AppendNamespaces fucntion

		/// <summary>
		/// Child groups are appended in a fixed order: TypeParameters, Fields, Methods (methods
		/// then constructors), Properties, Events. Each group is created only when it gets a first
		/// entry. A delegate gets only its type parameters and the parameters of its delegate
		/// method.
		/// </summary>
		private void AppendType(XmlNode node, Type type, ArrayList existingMember)
		{
			ExistingMember existingMemberType;
			XmlNode nodeType = CreateNodeType(type, existingMember, out existingMemberType);
			node.AppendChild(nodeType);
			if (ReflectionManager.IsDelegate(type))
				AppendDelegateMembers(nodeType, type, existingMemberType.SubMembers);
			else
			{
				if (type.ContainsGenericParameters)
					AppendTypeParams(nodeType, type.GetGenericArguments(), type, existingMemberType.SubMembers);
				AppendFields(nodeType, type.GetFields(GetBindingFlags()), existingMemberType.SubMembers);
				// Shared by reference across both AppendMethods calls, so constructors join the
				// same Methods element as ordinary methods instead of getting a second one.
				XmlNode nodeMethods = null;
				AppendMethods(nodeType, type.GetMethods(GetBindingFlags()), ref nodeMethods, existingMemberType.SubMembers);
				AppendMethods(nodeType, type.GetConstructors(GetBindingFlags()), ref nodeMethods, existingMemberType.SubMembers);
				AppendProps(nodeType, type.GetProperties(GetBindingFlags()), existingMemberType.SubMembers);
				AppendEvents(nodeType, type.GetEvents(GetBindingFlags()), existingMemberType.SubMembers);
			}
		} // AppendType function

		private void AppendDelegateMembers(XmlNode delegateNode, Type type, ArrayList existingMembers)
		{
			// Both arguments are required because the delegate's child groups are appended
			// directly to delegateNode.
			if (type == null || delegateNode == null)
				throw new ArgumentNullException("Project.AppendDelegateMembers(type, node)");
			if (type.ContainsGenericParameters)
				AppendTypeParams(delegateNode, type.GetGenericArguments(), type, existingMembers);
			// The delegate's parameters are taken from the method ReflectionManager returns; when
			// it returns null, the delegate node gets no Parameters element.
			MethodInfo delegateMethod = ReflectionManager.GetDelegateMethod(type);
			if (delegateMethod != null)
				AppendParams(delegateNode, delegateMethod.GetParameters(), type, existingMembers);
		} // AppendDelegateMembers funciton

		private void AppendFields(XmlNode node, FieldInfo[] fields, ArrayList existingMembers)
		{
			// The Fields element is created on the first included field, so a type without any
			// gets no Fields element, and FindFields returns null for it.
			XmlNode nodeFields = null;
			FieldInfo field;
			for (int i = 0; i < fields.Length; i++)
			{
				field = fields[i];
				if (IncludeMember(field))
				{
					if (nodeFields == null)
					{
						nodeFields = CreateNodeFields();
						node.AppendChild(nodeFields);
					}
					AppendField(nodeFields, field, existingMembers);
				} // if IncludeMember
			}
		} // AppendFields function

		private void AppendField(XmlNode node, FieldInfo field, ArrayList existingMembers)
		{
			ExistingMember existingMemberField;
			XmlNode nodeField = CreateNodeField(field, existingMembers, out existingMemberField);
			node.AppendChild(nodeField);
		} // AppendField function

		private void AppendMethods(XmlNode node, MethodBase[] methods, ref XmlNode nodeMethods, ArrayList existingMembers)
		{
			MethodBase method;
			// Entries keep the reflection order of the array passed in, and a method rejected by
			// IncludeMember gets no node at all.
			for (int i = 0; i < methods.Length; i++)
			{
				method = methods[i];
				if (IncludeMember(method))
				{
					if (nodeMethods == null)
					{
						nodeMethods = CreateNodeMethods();
						node.AppendChild(nodeMethods);
					}
					AppendMethod(nodeMethods, method, existingMembers);
				} // if IncludeMember
			}
		} // AppendMethods function

		private void AppendMethod(XmlNode node, MethodBase method, ArrayList existingMembers)
		{
			ExistingMember existingMemberMethod;
			XmlNode nodeMethod = CreateNodeMethod(method, existingMembers, out existingMemberMethod);
			node.AppendChild(nodeMethod);
			// Constructors cannot declare type parameters of their own, yet they report
			// ContainsGenericParameters when the declaring type is an open generic; those
			// parameters belong to the type node, so they are skipped here.
			if (method.ContainsGenericParameters && !method.IsConstructor)
				AppendTypeParams(nodeMethod, method.GetGenericArguments(), method, existingMemberMethod.SubMembers);
			AppendParams(nodeMethod, method.GetParameters(), method, existingMemberMethod.SubMembers);
		} // AppendMethod function

		private void AppendProps(XmlNode node, PropertyInfo[] props, ArrayList existingMembers)
		{
			// Created lazily, as for fields, so a type with no included properties gets no
			// Properties element.
			XmlNode nodeProps = null;
			PropertyInfo prop;
			for (int i = 0; i < props.Length; i++)
			{
				prop = props[i];
				if (IncludeMember(prop))
				{
					if (nodeProps == null)
					{
						nodeProps = CreateNodeProps();
						node.AppendChild(nodeProps);
					}
					AppendProp(nodeProps, prop, existingMembers);
				} // if IncludeMember
			}
		} // AppendProps function

		private void AppendProp(XmlNode node, PropertyInfo prop, ArrayList existingMembers)
		{
			ExistingMember existingMemberProp;
			XmlNode nodeProp = CreateNodeProp(prop, existingMembers, out existingMemberProp);
			node.AppendChild(nodeProp);
			// Type parameters and parameters of a property are obtained through ReflectionManager,
			// and the property itself goes to AppendParams so HasReturn adds a return entry for
			// it.
			if (ReflectionManager.ContainsGenericParameters(prop))
				AppendTypeParams(nodeProp, ReflectionManager.GetGenericArguments(prop), prop, existingMemberProp.SubMembers);
			AppendParams(nodeProp, ReflectionManager.GetParameters(prop), prop, existingMemberProp.SubMembers);
		} // AppendProp function

		private void AppendEvents(XmlNode node, EventInfo[] events, ArrayList existingMembers)
		{
			// Created lazily; events have no child nodes, so each event is a leaf.
			XmlNode nodeEvents = null;
			EventInfo @event;
			for (int i = 0; i < events.Length; i++)
			{
				@event = events[i];
				if (IncludeMember(@event))
				{
					if (nodeEvents == null)
					{
						nodeEvents = CreateNodeEvents();
						node.AppendChild(nodeEvents);
					}
					AppendEvent(nodeEvents, @event, existingMembers);
				} // if IncludeMember
			}
		} // AppendEvents function

		private void AppendEvent(XmlNode node, EventInfo @event, ArrayList existingMembers)
		{
			ExistingMember existingMemberEvent;
			XmlNode nodeEvent = CreateNodeEvent(@event, existingMembers, out existingMemberEvent);
			node.AppendChild(nodeEvent);
		} // AppendEvent function

		private void AppendParams(XmlNode node, ParameterInfo[] @params, MemberInfo declaredMember, ArrayList existingMembers)
		{
			// The Parameters element exists only when there is at least one parameter or a return
			// value. For string Get(int a, int b) it holds entries for a, b, then the return entry
			// with a null parameter; void Clear() gets no Parameters element at all.
			XmlNode nodeParams = null;
			ParameterInfo param;
			for (int i = 0; i < @params.Length; i++)
			{
				param = @params[i];
				AdjustNodeParams(node, ref nodeParams);
				AppendParam(nodeParams, param, existingMembers);
			}
			if (HasReturn(declaredMember))
			{
				AdjustNodeParams(node, ref nodeParams);
				AppendParam(nodeParams, null, existingMembers);
			}
		} // AppendParams function

		private void AdjustNodeParams(XmlNode node, ref XmlNode nodeParams)
		{
			// Creates the group element once and hands it back by reference, so later calls reuse
			// it.
			if (nodeParams == null)
			{
				nodeParams = CreateNodeParams();
				node.AppendChild(nodeParams);
			}
		} // AdjustNodeParams 

		private void AppendParam(XmlNode node, ParameterInfo param, ArrayList existingMembers)
		{
			ExistingMember existingMemberParam;
			XmlNode nodeParam = CreateNodeParam(param, existingMembers, out existingMemberParam);
			node.AppendChild(nodeParam);
		} // AppendParam function

		private void AppendTypeParams(XmlNode node, Type[] typeParams, MemberInfo declaredMember, ArrayList existingMembers)
		{
			// A null array means there are no type parameters, which lets reconciliation pass null
			// for non-generic members.
			if (typeParams == null) return;
			XmlNode nodeTypeParams = null;
			Type typeParam;
			for (int i = 0; i < typeParams.Length; i++)
			{
				typeParam = typeParams[i];
				// Only open generic parameters get entries; concrete type arguments in the array,
				// such as int in a partly closed type, are skipped.
				if (typeParam.IsGenericParameter)
				{
					AdjustNodeTypeParams(node, ref nodeTypeParams);
					AppendTypeParam(nodeTypeParams, typeParam, existingMembers);
				} // if
			}
		} // AppendTypeParams function

		private void AdjustNodeTypeParams(XmlNode node, ref XmlNode nodeTypeParams)
		{
			// Same create-once pattern as AdjustNodeParams, for the TypeParameters group.
			if (nodeTypeParams == null)
			{
				nodeTypeParams = CreateNodeTypeParams();
				node.AppendChild(nodeTypeParams);
			}
		} // AdjustNodeTypeParams funciton

		private void AppendTypeParam(XmlNode node, Type typeParam, ArrayList existingMembers)
		{
			ExistingMember existingMemberTypeParam;
			XmlNode nodeTypeParam = CreateNodeTypeParam(typeParam, existingMembers, out existingMemberTypeParam);
			node.AppendChild(nodeTypeParam);
		} // AppendTypeParam function

		internal XmlNode AppendExceptionByXmlMemberName(XmlNode node, string name)
		{
			// node must be an Exceptions element, as returned by GetNodeExceptions. A duplicate
			// name raises an exception, and the new node is returned so the caller can attach a
			// summary, as LoadDescXml does.
			if (node == null || string.IsNullOrEmpty(name))
				throw new ArgumentNullException("Project.AppendExceptionByXmlMemberName(node, name)");
			if (FindExceptionByXmlMemberName(node, name) != null)
				throw new Exception("Project.AppendExceptionByXmlMemberName: The exception already exists.");
			XmlNode nodeException = CreateNodeExceptionByXmlMemberName(name);
			node.AppendChild(nodeException);
			fModified = true;
			return nodeException;
		} // AppendExceptionByXmlMemberName function

		internal void AppendException(XmlNode node, Type name)
		{
			if (node == null || name == null)
				throw new ArgumentNullException("Project.AppendException(node, name)");
			// The duplicate check uses the same XML member form that CreateNodeException writes,
			// so the check and the stored Name agree.
			if (FindException(node, name) != null)
				throw new Exception("Project.AppendException: The exception already exists.");
			XmlNode nodeException = CreateNodeException(name);
			node.AppendChild(nodeException);
			fModified = true;
		} // AppendException function

		internal void AppendSeeAlsoByXmlMemberName(XmlNode node, string name)
		{
			if (node == null || string.IsNullOrEmpty(name))
				throw new ArgumentNullException("Project.AppendSeeAlsoByXmlMemberName(node, name)");
			// Duplicates are detected by the Name attribute exactly as written, so the same member
			// written in two different string forms would not be caught.
			if (FindSeeAlsoByXmlMemberName(node, name) != null)
				throw new Exception("Project.AppendSeeAlsoByXmlMemberName: The see also already exists.");
			XmlNode nodeSeeAlso = CreateNodeSeeAlsoByXmlMemberName(name);
			node.AppendChild(nodeSeeAlso);
			fModified = true;
		} // AppendSeeAlsoByXmlMemberName fucntion

		internal void AppendSeeAlso(XmlNode node, ProjectNodeMemberSeeAlso member)
		{
			if (node == null || member == null)
				throw new ArgumentNullException("Project.AppendSeeAlso(node, member)");
			// Checks by the wrapper's Name, which is also the Name the copied node will carry.
			if (FindSeeAlso(node, member.Name) != null)
				throw new Exception("Project.AppendSeeAlso: The see also already exists.");
			XmlNode nodeException = CreateNodeSeeAlso(member);
			node.AppendChild(nodeException);
			fModified = true;
		} // AppendSeeAlso function

		internal void AppendSeeAlso(XmlNode node, MemberInfo member)
		{
			if (node == null || member == null)
				throw new ArgumentNullException("Project.AppendSeeAlso(node, member)");
			// The member is converted to its XML member name for the check, matching what
			// CreateNodeSeeAlso(MemberInfo) writes.
			if (FindSeeAlso(node, member) != null)
				throw new Exception("Project.AppendSeeAlso: The see also already exists.");
			node.AppendChild(CreateNodeSeeAlso(member));
			fModified = true;
		} // AppendSeeAlso function

		internal void AppendSeeAlso(XmlNode node, string namespaceLabel)
		{
			if (node == null || namespaceLabel == null)
				throw new ArgumentNullException("Project.AppendSeeAlso(node, namespaceLabel)");
			// The argument is a display label, so it is mapped back to the namespace, and from
			// there to its XML member name, before checking for a duplicate.
			string @namespace = DisplayLabelManager.GetNamespace(namespaceLabel);
			if (FindSeeAlso(node, XmlHelpNameManager.Get(@namespace)) != null)
				throw new Exception("Project.AppendSeeAlso: The see also already exists.");
			node.AppendChild(CreateNodeSeeAlso(@namespace));
			fModified = true;
		} // AppendSeeAlso function

		void IProjectNode.AddSubProjectNode(IProjectNode member)
		{
			if (member == null)
				throw new ArgumentNullException("Project.AddSubMember(member)");
			// The topic must come from this project's CreateProjectNode, so its XmlNode belongs to
			// fDoc and can be appended here.
			if (member.Project != this)
				throw new ArgumentException("Project.AddSubMember(member): The member is created with another project.");
			if (!(member is ProjectNodeConceptualTopic))
				throw new ArgumentException("Project.AddSubMember(member): This type of member cannot be added to the project");
			XmlNode topicsRootXmlNode = (member as ProjectNode).Node;
			// A node that already has a parent is attached somewhere, so adding it again would
			// move it; that case is rejected instead.
			if (topicsRootXmlNode.ParentNode != null)
				throw new ArgumentException("Project.AddSubMember(member): The member is already added to this project.");
			// The ConceptualTopics element is created on the first topic and appended after the
			// root's existing children.
			XmlNode parentNode = FindConceptualTopicsRoot();
			if (parentNode == null)
			{
				parentNode = CreateNodeTopics();
				FindRoot().AppendChild(parentNode);
			}
			AddMember(parentNode, topicsRootXmlNode);
		} // AddMember function

		internal void AddMember(XmlNode parentNode, XmlNode nodeToAdd)
		{
			// Append and flag together, so any insertion through this method marks the project
			// unsaved.
			parentNode.AppendChild(nodeToAdd);
			fModified = true;
		} // AddMember function

		internal void ClearExceptions(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.ClearExceptions(node)");
			// RemoveAll drops every child and attribute of the Exceptions element; the modified
			// flag is left to the appends that follow in the callers.
			node.RemoveAll();
		} // ClearExceptions function

		internal void RemoveException(XmlNode node, string name)
		{
			if (node == null || name == null)
				throw new ArgumentNullException("Project.RemoveException(node, name)");
			// name is compared with the stored Name attribute as written, in XML member form.
			XmlNode nodeException = FindException(node, name);
			if (nodeException == null)
				throw new Exception("Project.RemoveException: The exception does not exist.");
			node.RemoveChild(nodeException);
			fModified = true;
		} // RemoveException function

		internal void ClearSeeAlsos(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.ClearSeeAlsos(node)");
			// Clears every see-also under the SeeAlsos element, leaving the empty element in
			// place; the modified flag is not touched here.
			node.RemoveAll();
		} // ClearSeeAlsos function

		internal void RemoveSeeAlso(XmlNode node, string name)
		{
			if (node == null || name == null)
				throw new ArgumentNullException("Project.RemoveSeeAlso(node, name)");
			// A missing see-also raises an exception rather than being ignored, so callers must
			// know the name is present.
			XmlNode nodeSeeAlso = FindSeeAlso(node, name);
			if (nodeSeeAlso == null)
				throw new Exception("Project.RemoveSeeAlso: The see also does not exists.");
			node.RemoveChild(nodeSeeAlso);
			fModified = true;
		} // RemoveException function

		internal void RemoveMember(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.RemoveMember(node)");
			// Removing a node of another document would change that document instead, so ownership
			// is checked first.
			if (node.OwnerDocument != fDoc)
				throw new ArgumentException("Project.RemoveMember: The node argument does not belong to the project.");
			node.ParentNode.RemoveChild(node);
			fModified = true;
		} // RemoveMember function

		internal void InsertMemberBeforeNode(XmlNode beforeNode, XmlNode node)
		{
			// The node must come from this document and still be detached, for example a topic
			// fresh from CreateProjectNode; it becomes the previous sibling of beforeNode.
			if (beforeNode != null && beforeNode.OwnerDocument != fDoc)
				throw new ArgumentException("Project.InsertMemberBeforeNode: The beforeNode argument does not belong to the project.");
			if (node == null)
				throw new ArgumentNullException("Project.InsertMemberBeforeNode(node)");
			if (node.OwnerDocument != fDoc)
				throw new ArgumentException("Project.InsertMemberBeforeNode: The node argument does not belong to the project.");
			if (node.ParentNode != null)
				throw new ArgumentException("Project.InsertMemberBeforeNode: The node argument has already been added to the project.");
			beforeNode.ParentNode.InsertBefore(node, beforeNode);
			fModified = true;
		} // InsertMemberBeforeNode function

		internal void InsertMemberAfterNode(XmlNode afterNode, XmlNode node)
		{
			// Same rules as InsertMemberBeforeNode, placing the node as the next sibling of
			// afterNode.
			if (afterNode != null && afterNode.OwnerDocument != fDoc)
				throw new ArgumentException("Project.InsertMemberAfterNode: The afterNode argument does not belong to the project.");
			if (node == null)
				throw new ArgumentNullException("Project.InsertMemberAfterNode(node)");
			if (node.OwnerDocument != fDoc)
				throw new ArgumentException("Project.InsertMemberAfterNode: The node argument does not belong to the project.");
			if (node.ParentNode != null)
				throw new ArgumentException("Project.InsertMemberAfterNode: The node argument has already been added to the project.");
			afterNode.ParentNode.InsertAfter(node, afterNode);
			fModified = true;
		} // InsertMemberAfterNode function

		private XmlNode FindRoot()
		{
			// The path is relative to the document, so this selects the root element by its name.
			return fDoc.SelectSingleNode("DocMounterProject");
		} // FindRoot function

		private XmlNode FindLibPathsNode()
		{
			// Used by SetLibPaths, which expects the element to exist as DocumentStart creates it.
			return FindRoot().SelectSingleNode("LibPaths");
		} // FindLibPathsNode function

		private XmlNodeList FindLibPaths()
		{
			// Returns null when the LibPaths element is missing and an empty list when it has no
			// entries; GetLibPaths treats both as no paths.
			XmlNode nodeLibPaths = FindRoot().SelectSingleNode("LibPaths");
			if (nodeLibPaths == null) return null;
			return nodeLibPaths.SelectNodes("LibPath");
		} // FindLibPaths function

		private XmlNode FindNamespaces()
		{
			// Returns null until AppendNamespaces has run for a new document.
			return FindRoot().SelectSingleNode("Namespaces");
		} // FindNamespaces function

		private XmlNode FindNamespace(XmlNode node, string @namespace)
		{
			// Takes the raw namespace and converts it to its display label before matching,
			// because CreateNodeNamespace stored the label as Name.
			return node.SelectSingleNode("Namespace[@Name='" + DisplayLabelManager.GetLabel(@namespace) + "']");
		} // FindNamespace

		private XmlNode FindConceptualTopicsRoot()
		{
			return FindRoot().SelectSingleNode("ConceptualTopics");
		} // FindConceptualTopicsRoot function

		private XmlNode FindTopics(XmlNode node)
		{
			// Looks for a nested ConceptualTopics element directly under a topic node; topics form
			// a tree through these nested elements.
			return node.SelectSingleNode("ConceptualTopics");
		} // FindTopics function

		private XmlNode FindTypes(XmlNode node)
		{
			return node.SelectSingleNode("Types");
		} // FindTypes function

		private XmlNode FindType(XmlNode node, Type type)
		{
			// Matches both the full name and the member kind that CreateNodeType wrote, so a
			// stored node whose kind differs from the current reflection result is not matched.
			return node.SelectSingleNode("Type[@Name='" + type.FullName + "' and @Type='" + ReflectionManager.GetMemberType(type).ToString() + "']");
		} // FindType function

		private XmlNode FindType(Type type)
		{
			// Walks Namespaces, Namespace, Types and Type, returning null as soon as a step is
			// missing.
			XmlNode nodeNamespaces = FindNamespaces();
			XmlNode nodeNamespace = FindNamespace(nodeNamespaces, type.Namespace);
			if (nodeNamespace == null) return null;
			XmlNode nodeTypes = FindTypes(nodeNamespace);
			if (nodeTypes == null) return null;
			return FindType(nodeTypes, type);
		} // FindType function

		private XmlNode FindFields(XmlNode node)
		{
			return node.SelectSingleNode("Fields");
		} // FindFields function

		private XmlNode FindFields(Type type)
		{
			XmlNode nodeType = FindType(type);
			if (nodeType == null) return null;
			return FindFields(nodeType);
		} // FindFields function

		private XmlNode FindField(XmlNode node, FieldInfo field)
		{
			return node.SelectSingleNode("Field[@Name='" + field.Name + "']");
		} // FindField function

		private XmlNode FindField(FieldInfo field)
		{
			// ReflectedType is the type the member was obtained through, which for an inherited
			// member is the derived type. The node was created under that same type, since
			// AppendType reflected through it.
			Type parentType = field.ReflectedType;
			if (parentType == null) return null;
			XmlNode nodeFields = FindFields(parentType);
			if (nodeFields == null) return null;
			return FindField(nodeFields, field);
		} // FindField function

		private XmlNode FindMethods(XmlNode node)
		{
			return node.SelectSingleNode("Methods");
		} // FindMethods function

		private XmlNode FindMethods(Type type)
		{
			XmlNode nodeType = FindType(type);
			if (nodeType == null) return null;
			return FindMethods(nodeType);
		} // FindMethods function

		private XmlNode FindMethod(XmlNode node, MethodBase method)
		{
			// Recomputes the same label that CreateNodeMethod stored as Name.
			return node.SelectSingleNode("Method[@Name='" + DisplayLabelManager.GetLabel(method, true, false) + "']");
		} // FindMethod function

		private XmlNode FindMethod(MethodBase method)
		{
			// As with fields, the reflected type decides which type node to search, so an
			// inherited method is found under the derived type.
			Type parentType = method.ReflectedType;
			if (parentType == null) return null;
			XmlNode nodeMethods = FindMethods(parentType);
			if (nodeMethods == null) return null;
			return FindMethod(nodeMethods, method);
		} // FindMethod function

		private XmlNode FindProps(XmlNode node)
		{
			return node.SelectSingleNode("Properties");
		} // FindProps function

		private XmlNode FindProps(Type type)
		{
			XmlNode nodeType = FindType(type);
			if (nodeType == null) return null;
			return FindProps(nodeType);
		} // FindProp function

		private XmlNode FindProp(XmlNode node, PropertyInfo prop)
		{
			// Recomputes the same label that CreateNodeProp stored as Name.
			return node.SelectSingleNode("Property[@Name='" + DisplayLabelManager.GetLabel(prop, true, false) + "']");
		} // FindMethod function

		private XmlNode FindProp(PropertyInfo prop)
		{
			// The property is found under the type it was reflected through, the same type its
			// node was created under.
			Type parentType = prop.ReflectedType;
			if (parentType == null) return null;
			XmlNode nodeProps = FindProps(parentType);
			if (nodeProps == null) return null;
			return FindProp(nodeProps, prop);
		} // FindProp function

		private XmlNode FindEvents(XmlNode node)
		{
			return node.SelectSingleNode("Events");
		} // FindEvents function

		private XmlNode FindEvents(Type type)
		{
			XmlNode nodeType = FindType(type);
			if (nodeType == null) return null;
			return FindEvents(nodeType);
		} // FindEvents function

		private XmlNode FindEvent(XmlNode node, EventInfo @event)
		{
			// Events are keyed by plain name, as CreateNodeEvent wrote them.
			return node.SelectSingleNode("Event[@Name='" + @event.Name + "']");
		} // FindEvent function

		private XmlNode FindEvent(EventInfo @event)
		{
			// Looks the event up under the type it was reflected through; returns null when that
			// type or its Events group is absent.
			Type parentType = @event.ReflectedType;
			if (parentType == null) return null;
			XmlNode nodeEvents = FindEvents(parentType);
			if (nodeEvents == null) return null;
			return FindEvent(nodeEvents, @event);
		} // FindEvent function

		internal XmlNode FindSummary(XmlNode node)
		{
			// Looks only at the direct child, so a Summary nested deeper, for example under a
			// parameter, is not returned.
			return FindDescription(node, "Summary");
		} // CreateSummary function

		internal XmlNode FindDescription(XmlNode node, string descNodeName)
		{
			// descNodeName is an element name such as Summary, Remarks or Example, matched among
			// direct children.
			return node.SelectSingleNode(descNodeName);
		} // FindDescription function

		internal XmlNode FindExceptions(XmlNode node)
		{
			return node.SelectSingleNode("Exceptions");
		} // FindExceptions function

		internal XmlNode FindSeeAlsos(XmlNode node)
		{
			return node.SelectSingleNode("SeeAlsos");
		} // FindSeeAlsos function

		internal XmlNode FindExceptionByXmlMemberName(XmlNode node, string name)
		{
			// Expects a name already in XML member form, as read from XML comments.
			return node.SelectSingleNode("Exception[@Name='" + name + "']");
		} // FindExceptionByXmlMemberName function

		internal XmlNode FindException(XmlNode node, Type name)
		{
			// Converts the Type to the XML member form the stored nodes use, then searches by
			// name.
			return FindException(node, XmlHelpNameManager.Get(name));
		} // FindException function

		internal XmlNode FindException(XmlNode node, string name)
		{
			// Searches by name as written; node is the Exceptions element, not the member node.
			return node.SelectSingleNode("Exception[@Name='" + name + "']");
		} // FindException function

		internal XmlNode FindSeeAlsoByXmlMemberName(XmlNode node, string name)
		{
			return node.SelectSingleNode("SeeAlso[@Name='" + name + "']");
		} // FindSeeAlsoByXmlMemberName function

		internal XmlNode FindSeeAlso(XmlNode node, MemberInfo member)
		{
			// Converts the member to its XML member name before searching, matching what
			// CreateNodeSeeAlso(MemberInfo) wrote.
			return node.SelectSingleNode("SeeAlso[@Name='" + XmlHelpNameManager.Get(member) + "']");
		} // FindSeeAlso function

		internal XmlNode FindSeeAlso(XmlNode node, string name)
		{
			return node.SelectSingleNode("SeeAlso[@Name='" + name + "']");
		} // FindSeeAlso function

		private XmlNode FindParams(XmlNode node)
		{
			return node.SelectSingleNode("Parameters");
		} // FindParams function

		private XmlNode FindParams(MethodBase method)
		{
			// Returns null when the method node or its Parameters group is missing.
			XmlNode nodeMethod = FindMethod(method);
			if (nodeMethod == null) return null;
			return FindParams(nodeMethod);
		} // FindParams function

		private XmlNode FindParams(Type type)
		{
			// Used for delegates, whose Parameters group hangs directly under the type node.
			XmlNode nodeType = FindType(type);
			if (nodeType == null) return null;
			return FindParams(nodeType);
		} // FindParams function

		private XmlNode FindParams(PropertyInfo prop)
		{
			// Returns null when the property node or its Parameters group is missing.
			XmlNode nodeProp = FindProp(prop);
			if (nodeProp == null) return null;
			return FindParams(nodeProp);
		} // FindParams function

		private XmlNode FindParam(XmlNode node, ParameterInfo param)
		{
			// A null param searches for the return entry, because CreateNodeParam computed the
			// label from null in the same way.
			return node.SelectSingleNode("Parameter[@Name='" + DisplayLabelManager.GetLabel(param, true) + "']");
		} // FindParam function

		private XmlNode FindParam(ParameterInfo param, MemberInfo declareMember)
		{
			XmlNode nodeParams;
			// Chooses where to look from the kind of declaring member: a property node, a type
			// node for delegate parameters, or otherwise a method or constructor node.
			if (declareMember.MemberType == MemberTypes.Property)
				nodeParams = FindParams(declareMember as PropertyInfo);
			else
			if (declareMember.MemberType == MemberTypes.TypeInfo || declareMember.MemberType == MemberTypes.NestedType)
				nodeParams = FindParams(declareMember as Type);
			else
				nodeParams = FindParams(declareMember as MethodBase);
			if (nodeParams == null)
				return null;
			return FindParam(nodeParams, param);
		} // FindParam function

		private XmlNode FindTypeParams(XmlNode node)
		{
			// node is a member node; only its direct TypeParameters child is returned.
			return node.SelectSingleNode("TypeParameters");
		} // FindTypeParams function

		private XmlNode FindTypeParams(MethodBase method)
		{
			// Returns null when the method node or its TypeParameters group is missing.
			XmlNode nodeMethod = FindMethod(method);
			if (nodeMethod == null) return null;
			return FindTypeParams(nodeMethod);
		} // FindTypeParams funciton

		private XmlNode FindTypeParams(Type type)
		{
			// Type parameters of a generic type hang directly under its type node.
			XmlNode nodeType = FindType(type);
			if (nodeType == null) return null;
			return FindTypeParams(nodeType);
		} // FindTypeParams funciton

		private XmlNode FindTypeParams(PropertyInfo prop)
		{
			// Returns null when the property node or its TypeParameters group is missing.
			XmlNode nodeProp = FindProp(prop);
			if (nodeProp == null) return null;
			return FindTypeParams(nodeProp);
		} // FindTypeParams funciton

		private XmlNode FindTypeParam(Type typeParam, MemberInfo declareMember)
		{
			XmlNode nodeTypeParam;
			// Same dispatch as FindParam: a type or nested type, a property, or otherwise a
			// method.
			if (declareMember.MemberType == MemberTypes.TypeInfo || declareMember.MemberType == MemberTypes.NestedType)
				nodeTypeParam = FindTypeParams(declareMember as Type);
			else
			if (declareMember.MemberType == MemberTypes.Property)
				nodeTypeParam = FindTypeParams(declareMember as PropertyInfo);
			else
				nodeTypeParam = FindTypeParams(declareMember as MethodBase);
			if (nodeTypeParam == null)
				return null;
			return FindTypeParam(nodeTypeParam, typeParam);
		} // FindTypeParam function

		private XmlNode FindTypeParam(XmlNode typeParamsNode, Type typeParam)
		{
			// Recomputes the label that CreateNodeTypeParam stored as Name.
			return typeParamsNode.SelectSingleNode("TypeParameter[@Name='" + DisplayLabelManager.GetTypeParamLabel(typeParam, true) + "']");
		} // FindTypeParam function

		internal XmlNode GetNodeExceptions(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetNodeExceptions(node)");
			// Get-or-create, so callers always receive an Exceptions element. Creating it does not
			// raise the modified flag.
			XmlNode nodeExceptions = FindExceptions(node);
			if (nodeExceptions == null)
			{                        // Create Exceptions sub-node
				nodeExceptions = CreateNodeExceptions();
				node.AppendChild(nodeExceptions);
			} // if FindExceptions child node
			return nodeExceptions;
		} // GetNodeExceptions function

		internal XmlNodeList GetNodesExceptions(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetNodesExceptions(node)");
			// Returns the Exception nodes under the member's Exceptions group in document order;
			// the list is empty, not null, when there are none.
			return node.SelectNodes("Exceptions/Exception");
		} // GetNodesExceptions

		private void GetExceptions(XmlNode node, out string[] names, out string[] summaries)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetExceptions(node)");
			names = null;
			summaries = null;
			XmlNodeList nodesExceptions = GetNodesExceptions(node);
			// Outputs stay null when there are no exceptions. Otherwise they are parallel arrays
			// whose summaries hold null where an exception has no Summary; two exceptions with one
			// summary give names of length 2 and summaries {text, null}.
			if (nodesExceptions != null && nodesExceptions.Count > 0)
			{
				names = new string[nodesExceptions.Count];
				summaries = new string[nodesExceptions.Count];
				for (int i = 0; i < nodesExceptions.Count; i++)
				{
					names[i] = nodesExceptions.Item(i).Attributes["Name"].Value;
					summaries[i] = GetSummary(nodesExceptions.Item(i));
				} // i
			} // if exceptions
		} // GetExceptions fucntion

		internal XmlNode GetNodeSeeAlsos(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetNodeSeeAlsos(node)");
			// Get-or-create, like GetNodeExceptions; creating the element does not raise the
			// modified flag.
			XmlNode nodeSeeAlsos = FindSeeAlsos(node);
			if (nodeSeeAlsos == null)
			{                        // Create SeeAlsos sub-node
				nodeSeeAlsos = CreateNodeSeeAlsos();
				node.AppendChild(nodeSeeAlsos);
			} // if FindSeeAlsos child node
			return nodeSeeAlsos;
		} // GetNodeSeeAlsos function

		internal XmlNodeList GetNodesSeeAlsos(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetNodesSeeAlsos(node)");
			// The path reaches through the SeeAlsos group, so only entries under the member's own
			// group are returned.
			return node.SelectNodes("SeeAlsos/SeeAlso");
		} // GetNodesSeeAlsos function

		internal string[] GetSeeAlsos(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetSeeAlsos(node)");
			XmlNodeList nodesSeeAlsos = GetNodesSeeAlsos(node);
			// Returns null rather than an empty array when there are no entries; callers test for
			// both.
			if (nodesSeeAlsos != null && nodesSeeAlsos.Count > 0)
			{
				string[] seeAlsos = new string[nodesSeeAlsos.Count];
				for (int i = 0; i < nodesSeeAlsos.Count; i++)
					seeAlsos[i] = nodesSeeAlsos.Item(i).Attributes["Name"].Value;
				return seeAlsos;
			} // if see alsos
			return null;
		} // GetSeeAlsos function

		private string GetNameMember(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetNameMember(node)");
			// Reads the Name key written by every CreateNode* method.
			return node.Attributes["Name"].Value;
		} // GetNameMember function

		private ProjectNodeTypes GetTypeMember(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetTypeMember(node)");
			// Parses case-insensitively, so the stored kind text maps back to ProjectNodeTypes
			// regardless of letter case.
			return (ProjectNodeTypes) Enum.Parse(typeof(ProjectNodeTypes), node.Attributes["Type"].Value, true);
		} // GetTypeMember function

		internal void SetTopicNameAndDisplayName(XmlNode node, string name)
		{
			if (node == null)
				throw new ArgumentNullException("Project.SetTopicNameAndDisplayName(node)");
			// Returns early when nothing changes, so merely confirming a name does not mark the
			// project as modified.
			if (node.Attributes["Name"].Value == name && node.Attributes["DisplayName"].Value == name)
				return;
			node.Attributes["Name"].Value = name;
			node.Attributes["DisplayName"].Value = name;
			fModified = true;
		} // SetTopicNameAndDisplayName function

		internal void SetTopicId(XmlNode node, string id)
		{
			if (node == null)
				throw new ArgumentNullException("Project.SetTopicId(node)");
			// Skipped when unchanged, for the same reason as with the name.
			if (node.Attributes["Id"].Value == id)
				return;
			node.Attributes["Id"].Value = id;
			fModified = true;
		} // SetTopicId function

		internal string GetDescription(XmlNode node, string descNodeName)
		{
			XmlNode nodeDescr = FindDescription(node, descNodeName);
			// Stored text is non-empty and trimmed whenever it came through SetDescription, so
			// null is the usual sign that no description exists.
			if (nodeDescr != null) return nodeDescr.InnerText;
			return null;
		} // GetDescription function

		internal void SetDescription(XmlNode node, string descNodeName, string value)
		{
			// Values are trimmed, and null and empty are treated as one state. An absent element
			// with "   " returns early, "abc" against " abc " returns early, and "abc" against ""
			// removes the element. Past the early return, every path changes the document, so
			// raising the flag before the change is correct.
			if (value != null) value = value.Trim();
			string curValue = GetDescription(node, descNodeName);
			if (curValue == value || (curValue == null && value != null && value.Length == 0) || (value == null && curValue != null && curValue.Length == 0))
				return;
			fModified = true;
			XmlNode nodeDescr = FindDescription(node, descNodeName);
			if (nodeDescr == null)
			{
				// A new element is appended only for non-empty text, so an empty description never
				// leaves an empty element behind.
				if (value != null && value.Length > 0)
					node.AppendChild(CreateDescription(descNodeName, value));
			}
			else
			{
				if (value == null || value.Length == 0)
					node.RemoveChild(nodeDescr);
				else nodeDescr.InnerText = value;
			}
		} // SetDescription function

		internal string GetSummary(XmlNode node)
		{
			// The Summary element is the one the build callbacks and description loaders read and
			// write.
			return GetDescription(node, "Summary");
		} // GetSummary function

		internal void SetSummary(XmlNode node, string value)
		{
			// Summary is set through SetDescription, so trimming and empty-means-absent apply here
			// too.
			SetDescription(node, "Summary", value);
		} // SetSummary function

		internal string GetRemarks(XmlNode node)
		{
			// The Remarks element holds text that only complete builds export.
			return GetDescription(node, "Remarks");
		} // GetRemarks function

		internal void SetRemarks(XmlNode node, string value)
		{
			// Remarks are set through SetDescription, so trimming and empty-means-absent apply.
			SetDescription(node, "Remarks", value);
		} // SetRemarks function

		internal string GetExample(XmlNode node)
		{
			// Returns null when the member has no Example element.
			return GetDescription(node, "Example");
		} // GetExample function

		internal void SetExample(XmlNode node, string value)
		{
			// Examples are set through SetDescription, so trimming and empty-means-absent apply.
			SetDescription(node, "Example", value);
		} // SetExample function

		private void ConfrontNamespaces(ArrayList assemblies)
		{
			// Reconciliation only adds: nodes for members the assemblies no longer contain stay in
			// the document, but they get no ExistingMember record, since records are made only for
			// members found by reflection.
			XmlNode nodeNamespaces = FindNamespaces();
			foreach (Assembly asm in assemblies)
			{
				Type[] types = asm.GetTypes();
				foreach (Type type in types)
					ConfrontType(nodeNamespaces, type);
			} // foreach assembly
		} // ConfrontNamespaces function

		private void ConfrontType(XmlNode node, Type type)
		{
			// Excluded types are skipped entirely, as they were when the document was first built.
			if (!IncludeMember(type)) return;
			string @namespace = type.Namespace;
			// Find namespace node
			XmlNode nodeNamespaceN = FindNamespace(node, @namespace);
			ExistingMember existingMemberNamespace;
			// A namespace that first appears in an updated assembly gets a new node, appended
			// after the existing namespaces.
			if (nodeNamespaceN == null)
			{
				nodeNamespaceN = CreateNodeNamespace(DisplayLabelManager.GetLabel(@namespace), fExistingMembers, out existingMemberNamespace);
				node.AppendChild(nodeNamespaceN);
			}
			else
			{
				existingMemberNamespace = FindExistingMember(fExistingMembers, GetNameMember(nodeNamespaceN), ProjectNodeTypes.Namespace);
				// fExistingMembers starts empty on load, so the first type of each stored
				// namespace creates that namespace's record, and later types reuse it.
				if (existingMemberNamespace == null)
				{
					existingMemberNamespace = new ExistingMember(GetNameMember(nodeNamespaceN), ProjectNodeTypes.Namespace);
					fExistingMembers.Add(existingMemberNamespace);
				}
			}
			// Find Types node
			XmlNode nodeTypes = FindTypes(nodeNamespaceN);
			// Recreates a missing Types group, since AppendType needs one to append into.
			if (nodeTypes == null)
			{
				nodeTypes = CreateNodeTypes();
				nodeNamespaceN.AppendChild(nodeTypes);
			}
			// Find Type node
			XmlNode nodeType = FindType(nodeTypes, type);
			// A type not yet in the document is appended whole, with all its members; no
			// member-level comparison is needed.
			if (nodeType == null)
			{
				AppendType(nodeTypes, type, existingMemberNamespace.SubMembers);
				return;
			}
			// The record takes its name and kind from the stored node, not from reflection, so it
			// matches what the tree will show.
			ExistingMember existingMemberType = new ExistingMember(GetNameMember(nodeType), GetTypeMember(nodeType));
			existingMemberNamespace.SubMembers.Add(existingMemberType);
			ConfrontTypeMembers(nodeType, type, existingMemberType.SubMembers);
		} // ConfrontType function

		private void ConfrontTypeMembers(XmlNode node, Type type, ArrayList existingMembers)
		{
			// Type parameters are reconciled first, for delegates and other types alike; null
			// stands for a non-generic type.
			ConfrontTypeParams(node, type.ContainsGenericParameters ? type.GetGenericArguments() : null, type, existingMembers);
			if (ReflectionManager.IsDelegate(type))
			{
				MethodInfo method = ReflectionManager.GetDelegateMethod(type);
				if (method != null)
					ConfrontParams(node, method.GetParameters(), type, existingMembers);
			}
			else
			{
				// Fields
				XmlNode nodeFields = FindFields(node);
				FieldInfo[] fields = type.GetFields(GetBindingFlags());
				// Each member group follows the same rule: a missing group is built from scratch,
				// an existing one is compared entry by entry so stored descriptions are kept.
				if (nodeFields == null)
					AppendFields(node, fields, existingMembers);
				else
					ConfrontFields(nodeFields, fields, existingMembers);
				// Methods
				XmlNode nodeMethods = FindMethods(node);
				MethodInfo[] methods = type.GetMethods(GetBindingFlags());
				ConstructorInfo[] constructors = type.GetConstructors(GetBindingFlags());
				// Methods and constructors share one Methods group, so both are appended or
				// compared against that single element.
				if (nodeMethods == null)
				{
					AppendMethods(node, methods, ref nodeMethods, existingMembers);
					AppendMethods(node, constructors, ref nodeMethods, existingMembers);
				}
				else
				{
					ConfrontMethods(nodeMethods, methods, existingMembers);
					ConfrontMethods(nodeMethods, constructors, existingMembers);
				} // if
				// Properties
				XmlNode nodeProps = FindProps(node);
				PropertyInfo[] props = type.GetProperties(GetBindingFlags());
				if (nodeProps == null)
					AppendProps(node, props, existingMembers);
				else
					ConfrontProps(nodeProps, props, existingMembers);
				// Events
				XmlNode nodeEvents = FindEvents(node);
				EventInfo[] events = type.GetEvents(GetBindingFlags());
				if (nodeEvents == null)
					AppendEvents(node, events, existingMembers);
				else
					ConfrontEvents(nodeEvents, events, existingMembers);
			} // if
		} // ConfrontTypeMembers function

		private void ConfrontFields(XmlNode node, FieldInfo[] fields, ArrayList existingMembers)
		{
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo field = fields[i];
				if (IncludeMember(field))
				{
					// Matched by plain name; a found node keeps its descriptions and gets a fresh
					// record, and a missing one is appended.
					XmlNode nodeField = FindField(node, field);
					if (nodeField == null)
						AppendField(node, field, existingMembers);
					else
					{
						ExistingMember existingMemberField = new ExistingMember(GetNameMember(nodeField), GetTypeMember(nodeField));
						existingMembers.Add(existingMemberField);
						ConfrontField(nodeField, field, existingMemberField.SubMembers);
					}
				} // if IncludeMember
			}
		} // ConfrontFields function

		private void ConfrontField(XmlNode node, FieldInfo field, ArrayList existingMembers)
		{
		} // ConfrontField function

		private void ConfrontMethods(XmlNode node, MethodBase[] methods, ArrayList existingMembers)
		{
			for (int i = 0; i < methods.Length; i++)
			{
				MethodBase method = methods[i];
				if (IncludeMember(method))
				{
					// Matched by the same label that was stored, so an overload whose label
					// changed shows up as a new node beside the old one.
					XmlNode nodeMethod = FindMethod(node, method);
					if (nodeMethod == null)
						AppendMethod(node, method, existingMembers);
					else
					{
						// The kind is fixed as Method rather than read from the node, because
						// CreateNodeMethod always writes Method.
						ExistingMember existingMemberMethod = new ExistingMember(GetNameMember(nodeMethod), ProjectNodeTypes.Method);
						existingMembers.Add(existingMemberMethod);
						ConfrontMethod(nodeMethod, method, existingMemberMethod.SubMembers);
					}
				} // if IncludeMember
			}
		} // ConfrontMethods function

		private void ConfrontMethod(XmlNode node, MethodBase method, ArrayList existingMembers)
		{
			// Constructors again skip type parameters, since those belong to the declaring type.
			ConfrontTypeParams(node, method.ContainsGenericParameters && !method.IsConstructor ? method.GetGenericArguments() : null, method, existingMembers);
			ConfrontParams(node, method.GetParameters(), method, existingMembers);
		} // ConfrontMethod function

		private void ConfrontProps(XmlNode node, PropertyInfo[] props, ArrayList existingMembers)
		{
			for (int i = 0; i < props.Length; i++)
			{
				PropertyInfo prop = props[i];
				if (IncludeMember(prop))
				{
					// Matched by the stored label; a missing property is appended with its
					// parameters and type parameters.
					XmlNode nodeProp = FindProp(node, prop);
					if (nodeProp == null)
						AppendProp(node, prop, existingMembers);
					else
					{
						ExistingMember existingMemberProp = new ExistingMember(GetNameMember(nodeProp), ProjectNodeTypes.Property);
						existingMembers.Add(existingMemberProp);
						ConfrontProp(nodeProp, prop, existingMemberProp.SubMembers);
					}
				} // if IncludeMember
			}
		} // ConfrontProps function

		private void ConfrontProp(XmlNode node, PropertyInfo prop, ArrayList existingMembers)
		{
			// Type parameters and parameters of the property are compared in the same way as for
			// methods.
			ConfrontTypeParams(node, ReflectionManager.ContainsGenericParameters(prop) ? ReflectionManager.GetGenericArguments(prop) : null, prop, existingMembers);
			ConfrontParams(node, ReflectionManager.GetParameters(prop), prop, existingMembers);
		} // ConfrontProp function

		private void ConfrontEvents(XmlNode node, EventInfo[] events, ArrayList existingMembers)
		{
			for (int i = 0; i < events.Length; i++)
			{
				EventInfo @event = events[i];
				if (IncludeMember(@event))
				{
					// Matched by plain name; found events get a record, missing ones are appended.
					XmlNode nodeEvent = FindEvent(node, @event);
					if (nodeEvent == null)
						AppendEvent(node, @event, existingMembers);
					else
					{
						ExistingMember existingMemberEvent = new ExistingMember(GetNameMember(nodeEvent), ProjectNodeTypes.Event);
						existingMembers.Add(existingMemberEvent);
						ConfrontEvent(nodeEvent, @event, existingMemberEvent.SubMembers);
					}
				} // if IncludeMember
			}
		} // ConfrontEvents function

		private void ConfrontEvent(XmlNode node, EventInfo @event, ArrayList existingMembers)
		{
		} // ConfrontEvent function

		private void ConfrontParams(XmlNode node, ParameterInfo[] @params, MemberInfo declaredMember, ArrayList existingMembers)
		{
			// A member without a Parameters group gets one built by AppendParams; otherwise each
			// parameter, and then the return entry, is matched by label and appended only if
			// missing.
			XmlNode nodeParams = FindParams(node);
			if (nodeParams == null)
				AppendParams(node, @params, declaredMember, existingMembers);
			else
			{
				for (int i = 0; i < @params.Length; i++)
				{
					ParameterInfo param = @params[i];
					XmlNode nodeParam = FindParam(nodeParams, param);
					if (nodeParam == null)
						AppendParam(nodeParams, param, existingMembers);
					else
					{
						ExistingMember existingMemberParam = new ExistingMember(GetNameMember(nodeParam), ProjectNodeTypes.Param);
						existingMembers.Add(existingMemberParam);
					}
				}
				if (HasReturn(declaredMember))
				{
					// A null parameter looks up the return entry, matching how it was created.
					XmlNode nodeParam = FindParam(nodeParams, null);
					if (nodeParam == null)
						AppendParam(nodeParams, null, existingMembers);
					else
					{
						ExistingMember existingMemberParam = new ExistingMember(GetNameMember(nodeParam), ProjectNodeTypes.Param);
						existingMembers.Add(existingMemberParam);
					}
				} // if HasReturn
			}
		} // CofrontParams function

		private void ConfrontTypeParams(XmlNode node, Type[] typeParams, MemberInfo declaredMember, ArrayList existingMembers)
		{
			// Without a TypeParameters group, AppendTypeParams builds one, and it accepts null;
			// otherwise each entry is matched by label.
			XmlNode nodeTypeParams = FindTypeParams(node);
			if (nodeTypeParams == null)
				AppendTypeParams(node, typeParams, declaredMember, existingMembers);
			else
			{
				for (int i = 0; i < typeParams.Length; i++)
				{
					Type typeParam = typeParams[i];
					XmlNode nodeTypeParam = FindTypeParam(nodeTypeParams, typeParam);
					if (nodeTypeParam == null)
						AppendTypeParam(nodeTypeParams, typeParam, existingMembers);
					else
					{
						ExistingMember existingMemberTypeParam = new ExistingMember(GetNameMember(nodeTypeParam), ProjectNodeTypes.TypeParam);
						existingMembers.Add(existingMemberTypeParam);
					}
				} // i
			}
		} // ConfrontTypeParams function

		private string GetLibPath(XmlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("Project.GetLibPath(node)");
			// Returns the stored text as is, which after Save is relative to the project file's
			// folder.
			return node.InnerText;
		} // GetLibPath function

		private string[] GetLibPaths()
		{
			XmlNodeList nodeLibPaths = FindLibPaths();
			// Both a missing LibPaths element and an empty one return null; Load rejects that
			// case.
			if (nodeLibPaths == null || nodeLibPaths.Count == 0)
				return null;
			string[] libPaths = new string[nodeLibPaths.Count];
			for (int i = 0; i < nodeLibPaths.Count; i++)
				libPaths[i] = GetLibPath(nodeLibPaths[i]);
			return libPaths;
		} // GetLibPaths function

		private void SetLibPath(XmlNode node, string value)
		{
			if (node == null)
				throw new ArgumentNullException("Project.SetLibPath(node)");
			// Replaces the whole text of the entry.
			node.InnerText = value;
		} // SetLibPath function

		private void SetLibPaths(string[] libPaths)
		{
			if (libPaths == null)
				throw new ArgumentNullException("Project.SetLibPaths(libPaths)");
			if (libPaths.Length == 0)
				throw new ArgumentException("Project.SetLibPaths(libPaths)");
			XmlNode nodeLibPaths = FindLibPathsNode();
			// Compared position by position. ["a.dll","b.dll"] against the same stored list
			// returns without change, while ["b.dll","a.dll"] differs at the first entry and
			// triggers a rebuild.
			if (libPaths.Length == nodeLibPaths.ChildNodes.Count)
			{
				bool found = false;
				for (int i = 0; i < libPaths.Length; i++)
					if (libPaths[i] != GetLibPath(nodeLibPaths.ChildNodes[i]))
					{
						found = true;
						break;
					}
				if (!found) return;
			}
			// Rebuild LibPaths node
			nodeLibPaths.RemoveAll();
			for (int i = 0; i < libPaths.Length; i++)
				nodeLibPaths.AppendChild(CreateNodeLibPath(libPaths[i]));
			fNeedsReloading = true;
			fModified = true;
		} // SetLibPaths function

		public Project(string[] libPaths): this()
		{
			// At least one library path is required; Assembly.LoadFile also requires each path to
			// be absolute.
			if (libPaths == null || libPaths.Length == 0)
				throw new ArgumentNullException("Project.#ctor(libPaths)");
			// The document is started before any assembly is loaded, because AppendNamespaces
			// appends into its root.
			XmlNode nodeRoot = DocumentStart(libPaths);
			fAssemblies = new ArrayList();
			Assembly asm; 
			foreach (string libPath in libPaths)
			{
				// The assemblies are loaded in path order, and each one's namespaces are merged
				// into the shared Namespaces element as it loads.
				asm = Assembly.LoadFile(libPath);
				fAssemblies.Add(asm);
				AppendNamespaces(nodeRoot, asm);
			} // foreach
			// The defaults are relative and resolve against the project file's folder, which
			// exists only once FullPathFileName has been set.
			OutDirXmlComplete = cDefaultDirXmlComplete;
			OutDirHelpSolution = cDefaultDirHelpSolution;
			OutDirManual = cDefaultDirManual;
			// A new project has never been saved, so it starts as modified.
			fModified = true;
		} // constructor

		public void Save()
		{
			// Paths are rewritten relative to the project file before the writer truncates the
			// existing file, so a path that cannot be made relative leaves the file as it was. The
			// saved file can move along with its libraries; the in-memory document keeps the
			// relative form afterwards.
			SetRelativePaths();
			// The writer truncates any existing file and writes UTF-8; the flag is cleared only
			// after fDoc.Save returns, so a failed write leaves the project marked modified.
			StreamWriter writer = new StreamWriter(fFullPathFileName, false, Encoding.UTF8);
			try
			{
				fDoc.Save(writer);
				fModified = false;
			}
			finally
			{
				writer.Close();
			}
		} // Save funciton

		public static Project Load(string path, Control messagesOwnerControl)
		{
			// The private constructor hooks the assembly resolver before any library is loaded.
			Project project = new Project();
			// fFullPathFileName is the base for resolving the stored relative library paths below.
			project.fFullPathFileName = path; // Must be assigned before calling methods involving relative/absolute paths recalculations.
			project.fDoc = new XmlDocument();
			// With no resolver, loading does not fetch external resources referenced by the file.
			project.fDoc.XmlResolver = null;
			project.fDoc.Load(path);
			string[] libPaths = project.GetLibPaths();
			if (libPaths == null || libPaths.Length == 0)
				throw new Exception("Library paths are not specified.");
			project.fAssemblies = new ArrayList();
			string libPath;
			foreach (string nextLibPath in libPaths)
			{
				// Stored paths are usually relative after a save, so they are resolved against the
				// project file's folder first.
				libPath = project.GetDirAsAbsolutePath(nextLibPath);
				if (!File.Exists(libPath))
				{
					// Answering No stops the loop, so the remaining paths are not tried and the
					// project is returned with the assemblies loaded so far; Yes skips only the
					// missing one.
					if (MessagesManager.ShowQuestion(messagesOwnerControl, "Cannot find assembly\n\r" + nextLibPath + ".\n\rContinue to load project?", MessageBoxButtons.YesNo) == DialogResult.No)
						break;
					else continue;
				} // if file exists
				try
				{
					project.fAssemblies.Add(Assembly.LoadFile(libPath));
				}
				catch (Exception e)
				{
					// Only the original exception's message is kept in the new exception's text.
					throw new Exception(string.Format("Cannot load assembly\n\r{0}\n\rException info:\n\r{1}.", nextLibPath, e.Message));
				} // try..catch
			} // foreach
			// Reconciles the stored tree with the assemblies that did load, adding nodes for new
			// members and building the ExistingMember records.
			project.ConfrontNamespaces(project.fAssemblies);
			return project;
		} // Load function

		// Exception TaskStoppedException
		private ConceptualTopic[] BuildConceptualTopicsXmlNoHandleStoppedException(string outputDir, Func<bool> shouldStopCallback)
		{
			// Returns null when the project has no ConceptualTopics element; otherwise returns the
			// top-level topics with their children nested, and lets TaskStoppedException reach the
			// caller.
			if (fCurrentProcessStepHandler != null)
				fCurrentProcessStepHandler("Building XML descriptions for conceptual topics...", false);
			// The output folder is created if needed, before any topic file is written.
			if (!Directory.Exists(outputDir))
				Directory.CreateDirectory(outputDir);
			XmlNode nodeTopics = FindConceptualTopicsRoot();
			if (nodeTopics != null)
			{
				XmlNodeList nodesTopic = nodeTopics.SelectNodes("ConceptualTopic");
				if (nodesTopic != null)
				{
					List<ConceptualTopic> conceptualTopics = new List<ConceptualTopic>();
					BuildConceptualTopicsXmlNoHandleStoppedException(conceptualTopics, nodesTopic, outputDir, shouldStopCallback);
					return conceptualTopics.ToArray();
				} // if nodesTopic != null
			} // if nodeTopics != null
			return null;
		} // BuildConceptualTopicsXmlNoHandleStoppedException function

		// Exception TaskStoppedException
		private void BuildConceptualTopicsXmlNoHandleStoppedException(List<ConceptualTopic> topicList, XmlNodeList topicNodes, string outputDir, Func<bool> shouldStopCallback)
		{
			// Writes one topic file per topic, depth first, checking the stop callback before each
			// topic. A topic without an Id gets a fresh Guid for this build only; it is not
			// written back to the document.
			if (topicNodes == null)
				throw new ArgumentNullException("Project.BuildConceptualTopicsXml(topicNodes)");
			if (topicList == null)
				throw new ArgumentNullException("Project.BuildConceptualTopicsXml(topicList)");
			foreach (XmlNode topicNode in topicNodes)
			{
				if (shouldStopCallback != null && shouldStopCallback())
					throw new TaskStoppedException();
				XmlAttribute attribId = topicNode.Attributes["Id"];
				string id = attribId == null ? Guid.NewGuid().ToString() : attribId.Value;
				XmlAttribute attribMember = topicNode.Attributes["Name"];
				string name;
				if (attribMember == null)
					name = string.Empty;
				else
					name = attribMember.Value;
				XmlNode nodeSummary = topicNode.SelectSingleNode("Summary");
				string summary;
				if (nodeSummary == null)
					summary = string.Empty;
				else
					summary = nodeSummary.InnerText.Trim();
				XmlNode nodeTopicsChild = FindTopics(topicNode);
				XmlNodeList nodesTopicChild;
				if (nodeTopicsChild != null)
					nodesTopicChild = nodeTopicsChild.SelectNodes("ConceptualTopic");
				else nodesTopicChild = null;
				bool hasChildren = nodesTopicChild != null && nodesTopicChild.Count > 0;
				if (fCurrentProcessStepHandler != null)
					fCurrentProcessStepHandler(name, true);
				string filePathName;
				// A file is skipped only for a topic that has children and an empty summary. For
				// example, a grouping topic with two children and no summary gets a null file
				// path, while a leaf with an empty summary still gets a file.
				if (string.IsNullOrEmpty(summary) && hasChildren)
					filePathName = null;
				else
					filePathName = XmlHelpBuilder.CreateMamlXmlTopic(outputDir, name, id, summary);
				ConceptualTopic conceptualTopic = new ConceptualTopic(id, name, filePathName);
				topicList.Add(conceptualTopic);
				// Children are added to the new topic's own ChildTopics list, so the result keeps
				// the document's nesting.
				if (hasChildren)
					BuildConceptualTopicsXmlNoHandleStoppedException(conceptualTopic.ChildTopics, nodesTopicChild, outputDir, shouldStopCallback);
			} // foreach topic node
		} // BuildConceptualTopicsXmlNoHandleStoppedException function

		public void BuildXmlSummaries(ProcessStepDelegate processStep, Func<bool> shouldStopCallback)
		{
			// The handler is stored for the lookup callbacks and cleared in the finally block even
			// when the build fails.
			fCurrentProcessStepHandler = processStep;
			try
			{
				try
				{
					if (fCurrentProcessStepHandler != null)
						fCurrentProcessStepHandler("Building XML summaries...", false);
					// The summary-only callbacks fill just Summary for types and members, but full
					// data for parameters and type parameters.
					DataXmlHelpManager dataXmlHelpManager = new DataXmlHelpManager(GetTypeXmlHelpDataSummaryOnly,
						GetPropertyXmlHelpDataSummaryOnly, GetMethodXmlHelpDataSummaryOnly, GetFieldXmlHelpDataSummaryOnly,
						GetEventXmlHelpDataSummaryOnly, GetParamXmlHelpData, GetTypeParamXmlHelpData);
					string outputDir;
					foreach (Assembly asm in fAssemblies)
					{
						// Resolved for each assembly; when the resolved path is null, each
						// assembly's XML goes next to its own file.
						outputDir = GetDirAsAbsolutePath(OutDirXmlSummaries);
						if (outputDir == null)
							outputDir = Path.GetDirectoryName(asm.Location);
						if (!Directory.Exists(outputDir))
							Directory.CreateDirectory(outputDir);
						// One assembly is built per call, so each output can go to that assembly's
						// own folder.
						XmlHelpBuilder.CreateXmlHelpNoHandleStoppedException(new Assembly[] { asm }, outputDir, dataXmlHelpManager, shouldStopCallback);
					} // foreach assembly
				}
				catch (TaskStoppedException) { return; }
			}
			finally
			{
				fCurrentProcessStepHandler = null;
			}
		} // BuildXmlSummaries function

		public void BuildXmlComplete(ProcessStepDelegate processStep, Func<bool> shouldStopCallback)
		{
			// A stop request ends the build quietly; any other exception still reaches the caller
			// after the handler is cleared.
			fCurrentProcessStepHandler = processStep;
			try
			{
				try
				{                
					BuildXmlCompleteNoHandleStoppedException(shouldStopCallback);
				}
				catch (TaskStoppedException) { return; }
			}
			finally
			{
				fCurrentProcessStepHandler = null;
			}
		} // BuildXmlComplete function

		// Exception TaskStoppedException
		private string[,] BuildXmlCompleteNoHandleStoppedException(Func<bool> shouldStopCallback)
		{
			// Returns one row per assembly: column 0 is the assembly's file location and column 1
			// the i-th file path returned by the builder, so the builder must return the files in
			// assembly order.
			if (shouldStopCallback != null && shouldStopCallback())
				throw new TaskStoppedException();
			if (fCurrentProcessStepHandler != null)
				fCurrentProcessStepHandler("Building complete XML...", false);
			string dirOutput = GetDirAsAbsolutePath(OutDirXmlComplete);
			// The complete XML folder is required, unlike the summaries folder, which falls back
			// to each assembly's folder.
			if (string.IsNullOrWhiteSpace(dirOutput))
				throw new Exception("The complete xml path is not specified.\r\n");
			if (!Directory.Exists(dirOutput))
				Directory.CreateDirectory(dirOutput);
			// Build XML
			DataXmlHelpManager dataXmlHelpManager = new DataXmlHelpManager(GetTypeXmlHelpDataComplete,
				GetPropertyXmlHelpDataComplete, GetMethodXmlHelpDataComplete, GetFieldXmlHelpDataComplete,
				GetEventXmlHelpDataComplete, GetParamXmlHelpData, GetTypeParamXmlHelpData);
			string[] namespacesFilepathNames = XmlHelpBuilder.CreateXmlHelpNoHandleStoppedException(fAssemblies.ToArray(typeof(Assembly)) as Assembly[], dirOutput, dataXmlHelpManager, shouldStopCallback);
			// Prepare namespaces to return
			string[,] namespaces = new string[fAssemblies.Count, 2];
			for (int i = 0; i < fAssemblies.Count; i++)
			{
				namespaces[i, 0] = (fAssemblies[i] as Assembly).Location;
				namespaces[i, 1] = namespacesFilepathNames[i];
			} // i
			return namespaces;
		} // BuildXmlCompleteNoHandleStoppedException function

		/// <summary>
		/// Order matters: complete XML first, then the temporary topic folder is rebuilt and
		/// filled, then the help is built. A stop during the first two steps returns before the
		/// help builder runs.
		/// </summary>
		public void BuildHelpSolution(ProcessStepDelegate processStepCallback, Func<bool> shouldStopCallback)
		{
			string helpSolutionFolder = GetDirAsAbsolutePath(OutDirHelpSolution);
			if (string.IsNullOrWhiteSpace(helpSolutionFolder))
				throw new Exception("The help solution path is not specified.\r\n" + cSetPropertyInProjectProperties);
			// Set only after the folder check, so a missing setting fails before any handler is
			// stored.
			fCurrentProcessStepHandler = processStepCallback;
			string conceptualTopicsXmlTempFolder;
			string[,] namespaces;
			ConceptualTopic[] topics;
			try
			{
				namespaces = BuildXmlCompleteNoHandleStoppedException(shouldStopCallback);
				conceptualTopicsXmlTempFolder = Path.Combine(helpSolutionFolder, cConceptualTopicsXmlTempFolder);
				// Deleted and recreated so topic files from an earlier run do not carry over.
				if (Directory.Exists(conceptualTopicsXmlTempFolder))
					Directory.Delete(conceptualTopicsXmlTempFolder, true);
				Directory.CreateDirectory(conceptualTopicsXmlTempFolder);
				// Exception TaskStoppedException
				topics = BuildConceptualTopicsXmlNoHandleStoppedException(conceptualTopicsXmlTempFolder, shouldStopCallback);
			}
			catch (TaskStoppedException) { return; }
			finally
			{
				// The handler is cleared before the help builder runs; the builder receives the
				// callback directly instead.
				fCurrentProcessStepHandler = null;
			}
			string dirMedia = null;
			// An unset media folder passes null to the builder rather than resolving an empty
			// path.
			if (!string.IsNullOrWhiteSpace(DirMedia))
				dirMedia = GetDirAsAbsolutePath(DirMedia);
			HelpBuilder.BuildHelp(namespaces, helpSolutionFolder, dirMedia, GetHelpNamespaceNoEmpty(), GetHelpNameNoEmpty(), Title, Company, Version, FeedbackEmail, DocSetList, topics, conceptualTopicsXmlTempFolder, processStepCallback, shouldStopCallback);
			// Clean temp directory with maml xml files
			if (Properties.Settings.Default.OptionDeleteIntermediateFiles)
				Directory.Delete(conceptualTopicsXmlTempFolder, true);
		} // BuildHelpSolution function

		private string GetHelpNameNoEmpty()
		{
			// The help file is named after the project file without extension; "Sample.xml" gives
			// "Sample".
			if (fFullPathFileName != null)
				return Path.GetFileNameWithoutExtension(fFullPathFileName);
			else return cDefaultDocMounterHelpName;
		} // GetHelpNameNoEmpty function

		private string GetManualNameNoEmpty()
		{
			// Same rule as the help name, with its own fallback constant.
			if (fFullPathFileName != null)
				return Path.GetFileNameWithoutExtension(fFullPathFileName);
			else return cDefaultDocMounterManualName;
		} // GetHelpNameNoEmpty function		

		public bool CheckToolsToBuildAndViewHxS(Control messagesOwnerControl, bool viewHxSAfterBuild)
		{
			// The help builder is shared by every project and created on first access.
			IHelpBuilder helpBuilder = HelpBuilder;
			if (helpBuilder == null)
				throw new InvalidOperationException("Project.CheckToolsToBuildAndViewHxS: Cannot get the help builder.");
			string message;
			if (!helpBuilder.CheckToolsToBuildHelp(out message))
			{
				MessagesManager.ShowError(messagesOwnerControl, message);
				return false;
			}
			// Checking the viewing tools is skipped when the result will not be viewed after the
			// build.
			if (viewHxSAfterBuild && !helpBuilder.CheckToolsToViewResult(out message))
			{
				MessagesManager.ShowError(messagesOwnerControl, message);
				return false;
			}
			return true;
		} // CheckToolsToBuildAndViewHxS function

		public void ViewHelpSolution(Control messagesOwnerControl)
		{
			// Each failed check shows its own error message and returns without viewing.
			IHelpBuilder helpBuilder = HelpBuilder;
			if (helpBuilder == null)
				throw new InvalidOperationException("Project.ViewHelpSolution: Cannot get the help builder.");
			string message;
			if (!helpBuilder.CheckToolsToViewResult(out message))
			{
				MessagesManager.ShowError(messagesOwnerControl, message);
				return;
			}
			string helpSolutionFolder = GetDirAsAbsolutePath(OutDirHelpSolution);
			// Looks for the output under the same folder and name BuildHelpSolution used.
			if (!helpBuilder.CanViewResult(helpSolutionFolder, GetHelpNameNoEmpty()))
			{
				MessagesManager.ShowError(messagesOwnerControl, "The help solution result HxS file is absent.");
				return;
			}
			helpBuilder.ViewResult(helpSolutionFolder, GetHelpNameNoEmpty(), HelpNamespace);
		} // ViewHelpSolution function

		public void SetGlobalParameters()
		{
			// Copies the application settings into static members of the shared builder, so all
			// projects use the same tool paths.
			HelpBuilder.GlobalHxToolsPath = Properties.Settings.Default.OptionHxToolsPath;
			HelpBuilder.GlobalDExplorePath = Properties.Settings.Default.OptionDExplorePath;
			HelpBuilder.GlobalDeleteIntermediateFiles = Properties.Settings.Default.OptionDeleteIntermediateFiles;
		} // SetGlobalParameters function

		private void SetRelativePaths()
		{
			// Library paths are rewritten in the document nodes. Output folders go through
			// SetPropValueByName, which raises the modified flag only when a value really changes;
			// a path that cannot be made relative throws, since exceptions are not caught for
			// library paths.
			string pathBase = Path.GetDirectoryName(fFullPathFileName);
			// Lib paths
			XmlNodeList nodesLibPath = FindLibPaths();
			foreach (XmlNode nodeLibPath in nodesLibPath)
			{
				SetRelativePath(nodeLibPath, pathBase, false);
			} // foreach
			SetPropValueByName("OutDirXmlSummaries", FileFolderManager.GetRelativePath(pathBase, OutDirXmlSummaries));
			SetPropValueByName("OutDirXmlComplete", FileFolderManager.GetRelativePath(pathBase, OutDirXmlComplete));
			SetPropValueByName("OutDirManual", FileFolderManager.GetRelativePath(pathBase, OutDirManual));
			SetPropValueByName("OutDirHelpSolution", FileFolderManager.GetRelativePath(pathBase, OutDirHelpSolution));
			SetPropValueByName("DirMedia", FileFolderManager.GetRelativePath(pathBase, DirMedia));
		} // SetRelativePaths function

		/// <summary>
		/// With catchExceptions set, an entry whose path cannot be converted is removed instead of
		/// failing; otherwise the exception is rethrown.
		/// </summary>
		private void SetRelativePath(XmlNode node, string pathBase, bool catchExceptions)
		{
			if (node != null)
			{
				try
				{
					node.InnerText = FileFolderManager.GetRelativePath(pathBase, node.InnerText);
				}
				catch (Exception e)
				{
					if (catchExceptions)
						node.ParentNode.RemoveChild(node);
					else throw e;
				}
			}
		} // SetRelativePath function

		/// <summary>
		/// Shared by the public constructor and Load. It subscribes the resolver so that
		/// dependencies of the loaded libraries can be found in their folders.
		/// </summary>
		private Project()
		{
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
		} // constructor
		
		~Project()
		{
			AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
		} // destructor

		private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// Keeps the simple name before the first comma: a request for "Lib.Core,
			// Culture=neutral" looks for "Lib.Core.dll". A name with no comma is used whole.
			int pos = args.Name.IndexOf(",");
			if (pos < 0)
				pos = args.Name.Length;
			string libPathName;
			// The loaded assemblies' folders are tried in list order, and the first existing file
			// is loaded; null lets the runtime report the failure as usual.
			foreach (Assembly asm in fAssemblies)
			{
				libPathName = Path.GetDirectoryName(asm.Location) + @"\" + args.Name.Substring(0, pos) + ".dll";
				if (System.IO.File.Exists(libPathName))
				{
					Assembly assembly = Assembly.LoadFile(libPathName);
					return assembly;
				}
			}
			return null;
		} // CurrentDomain_AssemblyResolve function

		// Exception TaskStoppedException
		public void BuildManual(ProcessStepDelegate processStep, Func<bool> shouldStopCallback)
		{
			// Resolved before the handler is stored, so a missing setting throws with no handler
			// left behind.
			string outputDir = GetDirAsAbsolutePath(OutDirManual);
			if (string.IsNullOrWhiteSpace(outputDir))
				throw new Exception("The manual path is not specified.\r\n" + cSetPropertyInProjectProperties);
			fCurrentProcessStepHandler = processStep;
			try
			{
				try {
					if (!Directory.Exists(outputDir))
						Directory.CreateDirectory(outputDir);
					// Clean Media folder inside, because it can contain previous images
					string mediaOutputDir = System.IO.Path.Combine(outputDir, "Media");
					if (Directory.Exists(mediaOutputDir))
						Directory.Delete(mediaOutputDir, true);
					if (fCurrentProcessStepHandler != null)
						fCurrentProcessStepHandler("Building Manual...", false);
					XmlNode topicsNode = FindConceptualTopicsRoot();
					// Without a ConceptualTopics element, no manual file is written at all.
					if (topicsNode != null)
					{
						// The manager is disposed when the block ends, including when a stop
						// request ends the build early.
						using (ManagerManual manager = new ManagerManual())
						{
							XmlNodeList topicNodes = topicsNode.SelectNodes("ConceptualTopic");
							if (topicNodes != null)
								BuildManualSections(manager, topicNodes, outputDir, GetDirAsAbsolutePath(DirMedia), shouldStopCallback);
							manager.Flush(Path.Combine(outputDir, GetManualNameNoEmpty()));
						}
					} // if topicsNode != null
				}
				catch (TaskStoppedException) { return; }
			}
			finally
			{
				fCurrentProcessStepHandler = null;
			}
		} // BuildManual function

		// Exception TaskStoppedException
		private void BuildManualSections(ManagerManual manager, XmlNodeList topicNodes, string outputDir, string mediaPath, Func<bool> shouldStopCallback)
		{
			// Each topic becomes a section, and child topics become nested sections inside it.
			// EndSection runs in a finally block, so sections stay paired even when a stop request
			// is thrown from a nested topic.
			if (topicNodes == null)
				throw new ArgumentNullException("Project.BuildManualSections(topicNodes)");
			foreach (XmlNode topicNode in topicNodes)
			{
				if (shouldStopCallback != null && shouldStopCallback())
					throw new TaskStoppedException();
				XmlAttribute attribMember = topicNode.Attributes["Name"];
				string name;
				if (attribMember == null)
					name = string.Empty;
				else
					name = attribMember.Value;
				XmlNode nodeSummary = topicNode.SelectSingleNode("Summary");
				string summary;
				if (nodeSummary == null)
					summary = string.Empty;
				else
					summary = nodeSummary.InnerText;
				if (fCurrentProcessStepHandler != null)
					fCurrentProcessStepHandler(name, true);
				manager.StartSection(name);
				try
				{
					// The summary is written as XML into memory under a root element, then parsed
					// back so the manager receives a node; the Seek is needed because writing
					// leaves the stream's position at its end.
					MemoryStream textStream = new MemoryStream();
					try
					{
						XmlTextWriter textXml = new XmlTextWriter(textStream, Encoding.UTF8);
						textXml.Formatting = Formatting.Indented;

						textXml.WriteStartDocument();
						textXml.WriteStartElement(cManualRootTextXmlNode);
						textXml.WriteAttributeString("xmlns:xlink", "http://www.w3.org/1999/xlink");
						XmlHelpBuilder.WriteTopic(textXml, summary);
						textXml.WriteEndElement();
						textXml.WriteEndDocument();
						textXml.Flush();
						textStream.Seek(0, SeekOrigin.Begin);
						XmlDocument textDoc = new XmlDocument();
						textDoc.Load(textStream);
						manager.WriteSectionText(textDoc.SelectSingleNode(cManualRootTextXmlNode), mediaPath, outputDir);
					}
					finally
					{
						if (textStream != null)
							textStream.Dispose();
					}
					// Children are written inside the parent's section, before it is closed in the
					// finally block.
					XmlNode nodeTopicsChild = FindTopics(topicNode);
					if (nodeTopicsChild != null)
					{
						XmlNodeList nodeTopicsChildList = nodeTopicsChild.SelectNodes("ConceptualTopic");
						if (nodeTopicsChildList != null)
							BuildManualSections(manager, nodeTopicsChildList, outputDir, mediaPath, shouldStopCallback);
					}
				}
				finally
				{
					manager.EndSection();
				}
			} // foreach topic node
		} // BuildManualSections function

		public bool CanViewHelpSolution()
		{
			// Checks for output under the same folder and name that ViewHelpSolution uses.
			if (HelpBuilder == null) return false;
			return HelpBuilder.CanViewResult(GetDirAsAbsolutePath(OutDirHelpSolution), GetHelpNameNoEmpty());
		} // CanViewHelpSolution property

		public void FillEmptyConceptualTopicIds()
		{
			// Assigns lasting Ids where topics lack them, unlike the build, which generates
			// throwaway ones.
			XmlNode topicsNode = FindConceptualTopicsRoot();
			FillEmptyConceptualTopicIds(topicsNode);
		} // FillEmptyConceptualTopicIds function


		private void FillEmptyConceptualTopicIds(XmlNode topicsNode)
		{
			// Walks the topic tree depth first. A missing Id attribute is added and an empty one
			// filled, each with a fresh Guid, and the modified flag is raised only when something
			// was filled.
			if (topicsNode != null)
			{
				XmlNodeList nodesTopic = topicsNode.SelectNodes("ConceptualTopic");
				XmlAttribute attribId;
				foreach (XmlNode nodeTopic in nodesTopic)
				{
					attribId = nodeTopic.Attributes["Id"];
					if (attribId == null)
					{
						attribId = fDoc.CreateAttribute("Id");
						attribId.Value = Guid.NewGuid().ToString();
						nodeTopic.Attributes.Append(attribId);
						fModified = true;
					}
					else if (string.IsNullOrEmpty(attribId.Value))
					{
						attribId.Value = Guid.NewGuid().ToString();
						fModified = true;
					}
					FillEmptyConceptualTopicIds(nodeTopic.SelectSingleNode("ConceptualTopics"));
				} // foreach
			} // if topicsNode != null
		} // FillEmptyConceptualTopicIds function

		private string GetHelpNamespaceNoEmpty()
		{
			// Precedence is the HelpNamespace property, then the project file's name without
			// extension, then the constant.
			if (!string.IsNullOrWhiteSpace(HelpNamespace))
				return HelpNamespace;
			else
			if (!string.IsNullOrWhiteSpace(fFullPathFileName))
				return System.IO.Path.GetFileNameWithoutExtension(fFullPathFileName);
			return cDefaultDocMounterHelpNamespace;
		} // GetHelpNamespaceNoEmpty function

		private void GetTypeXmlHelpData(DataXmlHelpType data, bool summaryOnly)
		{
			// Reports progress per type. A type without a node leaves the data object untouched,
			// so the builder keeps whatever it already held.
			if (fCurrentProcessStepHandler != null)
				fCurrentProcessStepHandler(data.Type.Name, true);
			XmlNode node = FindType(data.Type);
			if (node != null)
			{
				data.Summary = GetSummary(node);
				if (!summaryOnly)
				{
					data.Remarks = GetRemarks(node);
					data.Example = GetExample(node);
					data.SeeAlso = GetSeeAlsos(node);
				} //  if !summaryOnly
			} // if node != null
		} // GetTypeMaybeCompleteXmlHelpData function

		private void GetFieldXmlHelpData(DataXmlHelpField data, bool summaryOnly)
		{
			XmlNode node = FindField(data.Field);
			if (node != null)
			{
				data.Summary = GetSummary(node);
				// Enum fields receive only their summary, even in a complete build.
				if (!data.IsEnumField && !summaryOnly)
				{
					data.Remarks = GetRemarks(node);
					data.Example = GetExample(node);
					data.SeeAlso = GetSeeAlsos(node);
				} // if !summaryOnly
			} // if node != null
		} // GetFieldMaybeCompleteXmlHelpData function

		private void GetMethodXmlHelpData(DataXmlHelpMethod data, bool summaryOnly)
		{
			XmlNode node = FindMethod(data.Method);
			if (node != null)
			{
				// Basic fields
				data.Summary = GetSummary(node);
				// Complete builds also copy exceptions, remarks, example and see-also references;
				// summary-only builds stop after Summary.
				if (!summaryOnly)
				{
					// Exceptions
					GetExceptions(node, out data.ExceptionsNames, out data.ExceptionsSummaries);
					// Other fields
					data.Remarks = GetRemarks(node);
					data.Example = GetExample(node);
					data.SeeAlso = GetSeeAlsos(node);
				} // if
			} // if node != null
		} // GetMethodMaybeCompleteXmlHelpData function

		private void GetPropertyXmlHelpData(DataXmlHelpProperty data, bool summaryOnly)
		{
			XmlNode node = FindProp(data.Property);
			if (node != null)
			{
				// Basic fields
				data.Summary = GetSummary(node);
				// Properties carry exceptions like methods, copied only in complete builds.
				if (!summaryOnly)
				{
					// Exceptions
					GetExceptions(node, out data.ExceptionsNames, out data.ExceptionsSummaries);
					// Other fields
					data.Remarks = GetRemarks(node);
					data.Example = GetExample(node);
					data.SeeAlso = GetSeeAlsos(node);
				} // if !summaryOnly
			} // if node != null
		} // GetPropertyMaybeCompleteXmlHelpData function

		private void GetEventXmlHelpData(DataXmlHelpEvent data, bool summaryOnly)
		{
			XmlNode node = FindEvent(data.Event);
			if (node != null)
			{
				data.Summary = GetSummary(node);
				// Events get the same fields as types, minus exceptions.
				if (!summaryOnly)
				{
					data.Remarks = GetRemarks(node);
					data.Example = GetExample(node);
					data.SeeAlso = GetSeeAlsos(node);
				} // if !summaryOnly
			} // if node != nothing
		} // GetEventXmlHelpData function

		private void GetParamXmlHelpData(DataXmlHelpParam data)
		{
			// Parameters and type parameters always receive their summary, in both build modes.
			XmlNode node = FindParam(data.Param, data.DeclareMember);
			if (node != null)
				data.Summary = GetSummary(node);
		} // GetParamXmlHelpData function

		private void GetTypeParamXmlHelpData(DataXmlHelpTypeParam data)
		{
			XmlNode node = FindTypeParam(data.TypeParam, data.DeclareMember);
			if (node != null)
				data.Summary = GetSummary(node);
		} // GetTypeParamXmlHelpData function

		private void GetTypeXmlHelpDataSummaryOnly(DataXmlHelpType data)
		{
			// These wrappers fix the summaryOnly argument so the methods match the callback
			// signatures DataXmlHelpManager takes.
			GetTypeXmlHelpData(data, true);
		} // GetTypeXmlHelpDataSummaryOnly function

		private void GetFieldXmlHelpDataSummaryOnly(DataXmlHelpField data)
		{
			GetFieldXmlHelpData(data, true);
		} // GetFieldXmlHelpDataSummaryOnly function

		private void GetMethodXmlHelpDataSummaryOnly(DataXmlHelpMethod data)
		{
			GetMethodXmlHelpData(data, true);
		} // GetMethodXmlHelpDataSummaryOnly function

		private void GetPropertyXmlHelpDataSummaryOnly(DataXmlHelpProperty data)
		{
			GetPropertyXmlHelpData(data, true);
		} // GetPropertyXmlHelpDataSummaryOnly function

		private void GetEventXmlHelpDataSummaryOnly(DataXmlHelpEvent data)
		{
			GetEventXmlHelpData(data, true);
		} // GetEventXmlHelpDataSummaryOnly function

		private void GetTypeXmlHelpDataComplete(DataXmlHelpType data)
		{
			// The complete variants pass false, so every description field is copied.
			GetTypeXmlHelpData(data, false);
		} // GetTypeXmlHelpDataComplete function

		private void GetFieldXmlHelpDataComplete(DataXmlHelpField data)
		{
			GetFieldXmlHelpData(data, false);
		} // GetFieldXmlHelpDataComplete function

		private void GetMethodXmlHelpDataComplete(DataXmlHelpMethod data)
		{
			GetMethodXmlHelpData(data, false);
		} // GetMethodXmlHelpDataComplete function

		private void GetPropertyXmlHelpDataComplete(DataXmlHelpProperty data)
		{
			GetPropertyXmlHelpData(data, false);
		} // GetPropertyXmlHelpDataComplete function

		private void GetEventXmlHelpDataComplete(DataXmlHelpEvent data)
		{
			GetEventXmlHelpData(data, false);
		} // GetEventXmlHelpDataComplete function

		public void LoadDescXml(bool overrideCurValues)
		{
			// Reads each module's XML documentation file and copies descriptions into nodes that
			// already exist; nothing new is created. Without override, a value is filled only
			// where none is stored; with override, a null value from the loader removes the stored
			// text.
			fOverrideCurValues = overrideCurValues;
			string xmlPathName;
			DescrFromXmlDocLoader loader;
			XmlNode nodeType, nodeMethods, nodeMethod, nodeExceptions;
			DataXmlHelpType typeData;
			string[] curSeeAlsos;
			XmlNode nodeSeeAlsos, nodeTypeParams, nodeTypeParam;
			Type[] typeParams;
			DataXmlHelpTypeParam typeTypeParamData;
			XmlNode nodeProps, nodeProp, nodeParams, nodeParam;
			string[] curMethodExceptionsNames, curMethodExceptionsSummaries;
			int i;
			XmlNode nodeTypeParamsAppend, nodeParamsAppend, nodeExceptionsAppend, nodeExceptin;
			DataXmlHelpMethod methodData;
			DataXmlHelpProperty propData;
			string[] curPropExceptionsNames, curPropExceptionsSummaries;
			ParameterInfo[] paramsInfo;
			DataXmlHelpParam typeParamData;
			XmlNode nodeReturnParam;
			DataXmlHelpParam returnParamData;
			XmlNode nodeFields, nodeField;
			DataXmlHelpField fieldData;
			XmlNode nodeEvents, nodeEvent;
			DataXmlHelpEvent eventData;
			foreach (Assembly asm in fAssemblies)
				foreach (Module mod in asm.GetModules(false))
				{
					// The documentation file sits next to the module with an .xml extension:
					// Libs\Foo.dll gives Libs\Foo.xml.
					xmlPathName = Path.GetDirectoryName(mod.FullyQualifiedName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(mod.FullyQualifiedName) + ".xml";
					loader = new DescrFromXmlDocLoader(xmlPathName);
					foreach (Type type in mod.GetTypes())
					{
						#region Type
						nodeType = FindType(type);
						// Types excluded from the project have no node and are skipped, together
						// with all their members.
						if (nodeType == null) continue; // The type must exist
						typeData = loader.GetTypeDescription(type);
						if (typeData != null)
						{
							if (fOverrideCurValues || GetSummary(nodeType) == null) // If node Summary does not exist or it's empty
								SetSummary(nodeType, typeData.Summary);
							if (fOverrideCurValues || GetRemarks(nodeType) == null)
								SetRemarks(nodeType, typeData.Remarks);
							if (fOverrideCurValues || GetExample(nodeType) == null)
								SetExample(nodeType, typeData.Example);
							// See-also references are replaced as a whole, never merged: the list
							// is cleared and refilled from the loader when overriding or when none
							// are stored.
							curSeeAlsos = GetSeeAlsos(nodeType);
							if (fOverrideCurValues || curSeeAlsos == null || curSeeAlsos.Length == 0)
							{
								nodeSeeAlsos = GetNodeSeeAlsos(nodeType);
								ClearSeeAlsos(nodeSeeAlsos);
								if (typeData.SeeAlso != null)
									foreach (string seeAlso in typeData.SeeAlso)
										AppendSeeAlsoByXmlMemberName(nodeSeeAlsos, seeAlso);
							} // if fOverrideCurValues or cur SeeAlsos == null or SeeAlso.Length == 0
						} // if typeData != null
						// Generic type params
						if (type.ContainsGenericParameters)
						{
							nodeTypeParams = FindTypeParams(type);
							if (nodeTypeParams != null)
							{
								typeParams = type.GetGenericArguments();
								foreach (Type typeParam in typeParams)
								{
									typeTypeParamData = loader.GetTypeParamDescription(typeParam, type);
									if (typeTypeParamData != null)
									{
										nodeTypeParam = FindTypeParam(nodeTypeParams, typeParam);
										if (nodeTypeParam != null)
											if (fOverrideCurValues || GetSummary(nodeTypeParam) == null)
												SetSummary(nodeTypeParam, typeTypeParamData.Summary);
									} // if typeTypeParamData != null
								} // foreach typeParams
							} // if nodeTypeParams != null
						} // if type.ContainsGenericParameters
						#endregion Type

						#region Methods
						nodeMethods = FindMethods(type);
						if (nodeMethods != null)
						{
							foreach (MethodInfo method in type.GetMethods())
							{
								methodData = loader.GetMethodDescription(method);
								if (methodData == null) continue;
								nodeMethod = FindMethod(nodeMethods, method);
								if (nodeMethod == null) continue;
								if (fOverrideCurValues || GetSummary(nodeMethod) == null)
									SetSummary(nodeMethod, methodData.Summary);
								if (fOverrideCurValues || GetRemarks(nodeMethod) == null)
									SetRemarks(nodeMethod, methodData.Remarks);
								if (fOverrideCurValues || GetExample(nodeMethod) == null)
									SetExample(nodeMethod, methodData.Example);
								curSeeAlsos = GetSeeAlsos(nodeMethod);
								if (fOverrideCurValues || curSeeAlsos == null || curSeeAlsos.Length == 0)
								{
									nodeSeeAlsos = GetNodeSeeAlsos(nodeMethod);
									ClearSeeAlsos(nodeSeeAlsos);
									if (methodData.SeeAlso != null)
										foreach (string seeAlso in methodData.SeeAlso)
											AppendSeeAlsoByXmlMemberName(nodeSeeAlsos, seeAlso);
								} // if fOverrideCurValues or curSeeAlsos == null or SeeAlso.Length == 0
								// Exceptions follow the same rule as see-also references; each
								// summary is paired with its name by array index.
								GetExceptions(nodeMethod, out curMethodExceptionsNames, out curMethodExceptionsSummaries);
								if (fOverrideCurValues || curMethodExceptionsNames == null || curMethodExceptionsNames.Length == 0)
								{
									nodeExceptions = GetNodeExceptions(nodeMethod);
									ClearExceptions(nodeExceptions);
									if (methodData.ExceptionsNames != null)
									{
										for (i = 0; i < methodData.ExceptionsNames.Length; i++)
										{
											nodeExceptin = AppendExceptionByXmlMemberName(nodeExceptions, methodData.ExceptionsNames[i]);
											SetSummary(nodeExceptin, methodData.ExceptionsSummaries[i]);
										}
									} // if MethodData.ExceptionSummaries = null
								} // if fOverrideCurValues or cur exceptions = null or length = 0
								// Generic method params
								if (method.ContainsGenericParameters && !method.IsConstructor)
								{
									// Method type parameters are filled only when the method node
									// has a TypeParameters group, which constructors never get.
									nodeTypeParamsAppend = FindTypeParams(method);
									if (nodeTypeParamsAppend != null)
									{
										typeParams = method.GetGenericArguments();
										foreach (Type typeParam in typeParams)
										{
											typeTypeParamData = loader.GetTypeParamDescription(typeParam, method);
											if (typeTypeParamData != null)
											{
												nodeTypeParam = FindTypeParam(nodeTypeParamsAppend, typeParam);
												if (nodeTypeParam != null)
													if (fOverrideCurValues || GetSummary(nodeTypeParam) == null)
														SetSummary(nodeTypeParam, typeTypeParamData.Summary);
											} // if methodTypeParamData != null
										} // foreach typeParams
									} // if nodeTypeParamsAppend != null
								} // if method.ContainsGenericParameters
								// Params
								nodeParamsAppend = FindParams(method);
								// Parameter summaries are filled only for entries the document
								// already holds.
								if (nodeParamsAppend != null)
								{
									paramsInfo = method.GetParameters();
									foreach (ParameterInfo param in paramsInfo)
									{
										typeParamData = loader.GetParamDescription(param, method);
										if (typeParamData != null)
										{
											nodeParam = FindParam(nodeParamsAppend, param);
											if (nodeParam != null)
												if (fOverrideCurValues || GetSummary(nodeParam) == null)
													SetSummary(nodeParam, typeParamData.Summary);
										} // if typeParamData != null
									} // foreach params
									// return
									if (HasReturn(method))
									{
										// The return value's description is requested with a null
										// parameter, matching how the return entry was created and
										// how FindParam finds it.
										returnParamData = loader.GetParamDescription(null, method);
										if (returnParamData != null)
										{
											nodeReturnParam = FindParam(nodeParamsAppend, null);
											if (nodeReturnParam != null)
												if (fOverrideCurValues || GetSummary(nodeReturnParam) == null)
													SetSummary(nodeReturnParam, returnParamData.Summary);
										} // if returnParamData != null
									} // if HasReturn
								} // if nodeParamsAppend != null
							} // foreach methods
						} // if nodeMethods != null
						#endregion Methods

						#region Properties
						// Properties follow the same steps as methods: descriptions, see-also
						// references, exceptions, type parameters, parameters and return value.
						nodeProps = FindProps(type);
						if (nodeProps != null)
						{
							foreach (PropertyInfo prop in type.GetProperties())
							{
								propData = loader.GetPropertyDescription(prop);
								if (propData != null)
								{
									nodeProp = FindProp(nodeProps, prop);
									if (nodeProp != null)
									{
										if (fOverrideCurValues || GetSummary(nodeProp) == null)
											SetSummary(nodeProp, propData.Summary);
										if (fOverrideCurValues || GetRemarks(nodeProp) == null)
											SetRemarks(nodeProp, propData.Remarks);
										if (fOverrideCurValues || GetExample(nodeProp) == null)
											SetExample(nodeProp, propData.Example);
										curSeeAlsos = GetSeeAlsos(nodeProp);
										if (fOverrideCurValues || curSeeAlsos == null || curSeeAlsos.Length == 0)
										{
											nodeSeeAlsos = GetNodeSeeAlsos(nodeProp);
											ClearSeeAlsos(nodeSeeAlsos);
											if (propData.SeeAlso != null)
												foreach (string seeAlso in propData.SeeAlso)
													AppendSeeAlsoByXmlMemberName(nodeSeeAlsos, seeAlso);
										} // if fOverrideCurValues or curSeeAlsos == null or SeeAlso.Length == 0
										GetExceptions(nodeProp, out curPropExceptionsNames, out curPropExceptionsSummaries);
										if (fOverrideCurValues || curPropExceptionsNames == null || curPropExceptionsNames.Length == 0)
										{
											nodeExceptions = GetNodeExceptions(nodeProp);
											ClearExceptions(nodeExceptions);
											if (propData.ExceptionsNames != null)
											{
												for (i = 0; i < propData.ExceptionsNames.Length; i++)
												{
													nodeExceptionsAppend = AppendExceptionByXmlMemberName(nodeExceptions, propData.ExceptionsNames[i]);
													SetSummary(nodeExceptionsAppend, propData.ExceptionsSummaries[i]);
												}
											} // if MethodData.ExceptionSummaries = null
										} // if fOverrideCurValues or cur exceptions = null or length = 0
										// Generic type params
										if (ReflectionManager.ContainsGenericParameters(prop))
										{
											nodeTypeParams = FindTypeParams(prop);
											if (nodeTypeParams != null)
											{
												typeParams = ReflectionManager.GetGenericArguments(prop);
												foreach (Type typeParam in typeParams)
												{
													typeTypeParamData = loader.GetTypeParamDescription(typeParam, prop);
													if (typeTypeParamData != null)
													{
														nodeTypeParam = FindTypeParam(nodeTypeParams, typeParam);
														if (nodeTypeParam != null)
															if (fOverrideCurValues || GetSummary(nodeTypeParam) == null)
																SetSummary(nodeTypeParam, typeTypeParamData.Summary);
													} // if propTypeParamData != null
												} // foreach typeParams
											} // if nodeTypeParams != null
										} // if prop.ContainsGenericParameters
										// Params
										nodeParams = FindParams(prop);
										if (nodeParams != null)
										{
											paramsInfo = ReflectionManager.GetParameters(prop);
											foreach (ParameterInfo param in paramsInfo)
											{
												typeParamData = loader.GetParamDescription(param, prop);
												if (typeParamData != null)
												{
													nodeParam = FindParam(nodeParams, param);
													if (nodeParam != null)
														if (fOverrideCurValues || GetSummary(nodeParam) == null)
															SetSummary(nodeParam, typeParamData.Summary);
												} // if typeParamData != null
											} // foreach params
											if (HasReturn(prop))
											{
												returnParamData = loader.GetParamDescription(null, prop);
												if (returnParamData != null)
												{
													nodeReturnParam = FindParam(nodeParams, null);
													if (nodeReturnParam != null)
														if (fOverrideCurValues || GetSummary(nodeReturnParam) == null)
															SetSummary(nodeReturnParam, returnParamData.Summary);
												} // if returnParamData != null
											} // if HasReturn
										} // if nodeParams != null
									} // if nodeProp != null
								} // if propData != null
							} // foreach props
						} // if nodeProps != null
						#endregion Properties

						#region Fields
						// Fields take descriptions and see-also references only; they have no
						// exceptions or parameters.
						nodeFields = FindFields(type);
						if (nodeFields != null)
						{
							foreach (FieldInfo field in type.GetFields())
							{
								fieldData = loader.GetFieldDescription(field);
								if (fieldData != null)
								{
									nodeField = FindField(nodeFields, field);
									if (nodeField != null)
									{
										if (fOverrideCurValues || GetSummary(nodeField) == null)
											SetSummary(nodeField, fieldData.Summary);
										if (fOverrideCurValues || GetRemarks(nodeField) == null)
											SetRemarks(nodeField, fieldData.Remarks);
										if (fOverrideCurValues || GetExample(nodeField) == null)
											SetExample(nodeField, fieldData.Example);
										curSeeAlsos = GetSeeAlsos(nodeField);
										if (fOverrideCurValues || curSeeAlsos == null || curSeeAlsos.Length == 0)
										{
											nodeSeeAlsos = GetNodeSeeAlsos(nodeField);
											ClearSeeAlsos(nodeSeeAlsos);
											if (fieldData.SeeAlso != null)
												foreach (string seeAlso in fieldData.SeeAlso)
													 AppendSeeAlsoByXmlMemberName(nodeSeeAlsos, seeAlso);
										} // if fOverrideCurValues or curSeeAlsos == null or SeeAlso.Length == 0
									} // if nodeField != null
								} // if fieldData != null
							} // foreach fields
						} // if nodeFields != nothing
						#endregion Fields

						#region Events
						// Events take the same fields as fields do.
						nodeEvents = FindEvents(type);
						if (nodeEvents != null)
						{
							foreach (EventInfo @event in type.GetEvents())
							{
								eventData = loader.GetEventDescription(@event);
								if (eventData != null)
								{
									nodeEvent = FindEvent(nodeEvents, @event);
									if (nodeEvent != null)
									{
										if (fOverrideCurValues || GetSummary(nodeEvent) == null)
											SetSummary(nodeEvent, eventData.Summary);
										if (fOverrideCurValues || GetRemarks(nodeEvent) == null)
											SetRemarks(nodeEvent, eventData.Remarks);
										if (fOverrideCurValues || GetExample(nodeEvent) == null)
											SetExample(nodeEvent, eventData.Example);
										curSeeAlsos = GetSeeAlsos(nodeEvent);
										if (fOverrideCurValues || curSeeAlsos == null || curSeeAlsos.Length == 0)
										{
											nodeSeeAlsos = GetNodeSeeAlsos(nodeEvent);
											ClearSeeAlsos(nodeSeeAlsos);
											if (eventData.SeeAlso != null)
												foreach (string seeAlso in eventData.SeeAlso)
													AppendSeeAlsoByXmlMemberName(nodeSeeAlsos, seeAlso);
										} // if fOverrideCurValues or curSeeAlsos == null or SeeAlso.Length == 0
									} // if nodeEvent != null
								} // if eventDara != null
							} // foreach events
						} // if nodeEvents != null
						#endregion Events

					} // foreach types
				} // foreach mods
		} // LoadDescXml function

		public void LoadDescAttrs(bool overrideCurValues)
		{
			// The flag is stored before loading, because the attribute callbacks read it from the
			// field.
			fOverrideCurValues = overrideCurValues;
			// One callback each for property, event and field descriptions; each writes only to an
			// existing node.
			DescrFromAsmAttrData attrData = new DescrFromAsmAttrData(PropDesc, EventDesc, FieldDesc);
			foreach (Assembly asm in fAssemblies)
				DescrFromAsmAttrLoader.Load(asm, attrData);
		} // LoadDescAttrs function

		private void PropDesc(PropertyInfo prop, string desc)
		{
			// Writes the summary only when overriding or when none is stored.
			XmlNode propNode = FindProp(prop);
			if (propNode != null)
			{
				if (fOverrideCurValues || GetSummary(propNode) == null) // If node Summary does not exist or it's empty
					SetSummary(propNode, desc);
			}			
		} // PropDesc function

		private void EventDesc(EventInfo @event, string desc)
		{
			// Same rule as for properties, applied to the event's node.
			XmlNode propNode = FindEvent(@event);
			if (propNode != null)
			{
				if (fOverrideCurValues || GetSummary(propNode) == null) // If node Summary does not exist or it's empty
					SetSummary(propNode, desc);
			}
		} // EventDesc function

		private void FieldDesc(FieldInfo field, string desc)
		{
			// Same rule, applied to the field's node.
			XmlNode fieldNode = FindField(field);
			if (fieldNode != null)
			{
				if (fOverrideCurValues || GetSummary(fieldNode) == null) // If node Summary does not exist or it's empty
					SetSummary(fieldNode, desc);
			}
		} // FieldDescr function

		/// <summary>
		/// The root offers no editing features.
		/// </summary>
		public IProjectNodeEditFeatures EditFeatures { get { return null; } }

		/// <summary>
		/// Shows the Title property, which is null while unset.
		/// </summary>
		public string DisplayName { get { return Title; } }

		public IProjectNode[] ProjectNodes
		{
			get
			{
				XmlNode root = FindRoot();
				// Namespace nodes receive the ExistingMember tree, and topic nodes receive none.
				IProjectNode[] namespaces = ProjectNode.GetMembers(root, "Namespaces", "Namespace", ProjectNodeMemberNamespace.CreateFromXmlNode, typeof(ProjectNodeMemberNamespace), this, fExistingMembers) as ProjectNodeMemberNamespace[];
				IProjectNode[] topics = ProjectNode.GetMembers(root, "ConceptualTopics", "ConceptualTopic", ProjectNodeConceptualTopic.CreateFromXmlNode, typeof(ProjectNodeConceptualTopic), this, null) as ProjectNodeConceptualTopic[];
				// Topics come first, then namespaces: with two topics and three namespaces, slots
				// 0 and 1 hold topics and 2 to 4 hold namespaces.
				IProjectNode[] members = new IProjectNode[namespaces.Length + topics.Length];
				int len = 0;
				topics.CopyTo(members, len);
				len = topics.Length;
				namespaces.CopyTo(members, len);
				len += namespaces.Length;
				return members;
			} // get
		} // ProjectNodes property

		public ProjectNodeTypes Type { get { return ProjectNodeTypes.Assembly; } }

		public bool Modified { get { return fModified; } }

		/// <summary>
		/// Returns a new array, so callers cannot change the project's list through it.
		/// </summary>
		public Assembly[] Assemblies { get { return fAssemblies.ToArray(typeof(Assembly)) as Assembly[]; } }

		ProjectNodeTypes IProjectNode.AllowedToAddProjectNodeTypes { get { return ProjectNodeTypes.ConceptualTopic; } }

		/// <summary>
		/// Reading returns null when no paths are stored, and setting goes through SetLibPaths,
		/// which rejects null and empty arrays.
		/// </summary>
		public string[] LibPaths { get { return GetLibPaths(); } set { SetLibPaths(value); } }

		/// <summary>
		/// Raised by SetLibPaths when the stored list changes; nothing in this class clears it.
		/// </summary>
		public bool NeedsReloading { get { return fNeedsReloading; } }

		/// <summary>
		/// Reading this creates the shared builder if it does not exist yet.
		/// </summary>
		public static bool CanBuildHelpSolution { get { return HelpBuilder != null; } }

		/// <summary>
		/// Shared by all projects and created on first access through HelpBuilder.
		/// </summary>
		private static IHelpBuilder fHelpBuilder;
		private static IHelpBuilder HelpBuilder
		{
			get
			{
				if (fHelpBuilder == null)
					fHelpBuilder = new SandCastleHelpBuilder.SandCastleHelpBuilder();
				return fHelpBuilder;
			}
		} // HelpBuilder property

		public string FullPathFileName
		{
			get { return fFullPathFileName; }
			// Changing the path also changes the base that relative paths resolve against and the
			// names of the help outputs.
			set { fFullPathFileName = value; }
		} // FullPathFileName function

		public bool IsSavedToFile
		{
			// True as soon as a path is assigned, whether or not a file has been written there.
			get { return !string.IsNullOrWhiteSpace(fFullPathFileName); }
		} // IsSavedToFile

		void IProjectNode.Remove()
		{
			// The root cannot be removed, renamed, given an Id or moved; these members refuse with
			// exceptions or return false.
			throw new InvalidOperationException("Project.Remove: Not supported.");
		} // Remove function
		
		void IProjectNode.SetName(string newName)
		{
			throw new NotSupportedException("Project.SetName: Not supported.");
		} // SetName function

		void IProjectNode.SetTopicId(string newId)
		{
			throw new NotSupportedException("Project.SetTopicId: Not supported.");
		} // SetTopicId function

		bool IProjectNode.CanPlaceBefore(IProjectNode member, IProjectNode prevSiblingMember)
		{
			// Nothing can be placed beside the root, so both placement checks return false.
			return false;
		} // CanPlaceBefore function

		bool IProjectNode.CanPlaceAfter(IProjectNode member, IProjectNode prevSiblingMember)
		{
			return false;
		} // CanPlaceAfter function

		bool IProjectNode.CanMove { get { return false; } }

		void IProjectNode.PlaceBefore(IProjectNode member, IProjectNode prevSiblingMember)
		{
			throw new InvalidOperationException("Project.PlaceBefore: Not supported.");
		} // PlaceBefore function

		void IProjectNode.PlaceAfter(IProjectNode member, IProjectNode prevSiblingMember)
		{
			throw new InvalidOperationException("Project.PlaceAfter: Not supported.");
		} // PlaceAfter function

		string IProjectNode.GetNameToEdit()
		{
			throw new NotSupportedException("Project.GetNameToEdit: Not supported.");
		} // GetNameToEdit function

		bool IProjectNode.IsObsolete { get { return false; } }

		string[] IProjectNode.TypeParams { get { return null; } }

		string[] IProjectNode.Params { get { return null; } }

		ProjectNodeEditorPages IProjectNode.BlankProps { get { return ProjectNodeEditorPages.None; } }

		bool IProjectNode.CanRemove { get { return false; } }

		Project IProjectNode.Project { get { return this; } }

		#region Properties

		#region Base
		private XmlNode FindPropXmlNode(string propName)
		{
			// Selects by path from the root, so the project's Properties element cannot be
			// confused with the Properties groups of types, which sit deeper under Namespaces.
			return FindRoot().SelectSingleNode("Properties/" + propName);
		} // FindPropXmlNode funciton

		private XmlNode CreatePropXmlNode(string propName, string value)
		{
			XmlNode node = fDoc.CreateNode(XmlNodeType.Element, propName, null);
			node.InnerText = value;
			// Appended to the root's Properties element, which DocumentStart created.
			FindRoot().SelectSingleNode("Properties").AppendChild(node);
			return node;
		} // CreatePropXmlNode function

		private string GetPropValueByName(string propName)
		{
			XmlNode node = FindPropXmlNode(propName);
			// A missing element reads as null, which is how an unset property is represented.
			if (node == null) return null;
			return node.InnerText;
		} // GetPropValueByName function

		private void SetPropValueByName(string propName, string value)
		{
			// Values are trimmed and a blank value becomes null; "  Help  " is stored as "Help",
			// and "   " removes the element.
			if (value != null)
			{
				value = value.Trim();
				if (value.Length == 0)
					value = null;
			}
			// Returns early when nothing changes, so the modified flag is raised only by real
			// changes.
			if (value == GetPropValueByName(propName)) return;
			XmlNode node = FindPropXmlNode(propName);
			// When no element exists yet and the value is not null, one is created before the text
			// is set.
			if (node == null)
				node = CreatePropXmlNode(propName, value);
			if (value == null)
				node.ParentNode.RemoveChild(node);
			else node.InnerText = value;
			fModified = true;
		} // SetPropValueByName function
		#endregion Base

		public string Title
		{
			// Each public string property maps to a child element of the same name under
			// Properties, reads null when absent, and is set through SetPropValueByName.
			get { return GetPropValueByName("Title"); }
			set { SetPropValueByName("Title", value); }
		} // Title property
		
		public string Company
		{
			get { return GetPropValueByName("Company"); }
			set { SetPropValueByName("Company", value); }
		} // Company property
		
		public string FeedbackEmail
		{
			get { return GetPropValueByName("FeedbackEmail"); }
			set { SetPropValueByName("FeedbackEmail", value); }
		} // FeedbackEmail property
		
		public string DocSetList
		{
			get { return GetPropValueByName("DocSetList"); }
			set { SetPropValueByName("DocSetList", value); }
		} // DocSetList property
		
		public string Version
		{
			get { return GetPropValueByName("Version"); }
			set { SetPropValueByName("Version", value); }
		} // Version property
		
		public string DirMedia
		{
			get { return GetPropValueByName("DirMedia"); }
			set { SetPropValueByName("DirMedia", value); }
		} // DirMedia property
		
		public string HelpNamespace
		{
			get { return GetPropValueByName("HelpNamespace"); }
			set { SetPropValueByName("HelpNamespace", value); }
		} // HelpNamespace property
		
		/// <summary>
		/// The output folder properties hold paths relative to the project file after Save; builds
		/// resolve them with GetDirAsAbsolutePath.
		/// </summary>
		public string OutDirXmlSummaries
		{
			get { return GetPropValueByName("OutDirXmlSummaries"); }
			set { SetPropValueByName("OutDirXmlSummaries", value); }
		} // OutDirXmlSummaries property
		
		public string OutDirXmlComplete
		{
			get { return GetPropValueByName("OutDirXmlComplete"); }
			set { SetPropValueByName("OutDirXmlComplete", value); }
		} // OutDirXmlComplete property

		public string OutDirHelpSolution
		{
			get { return GetPropValueByName("OutDirHelpSolution"); }
			set { SetPropValueByName("OutDirHelpSolution", value); }
		} // OutDirHelpSolution property
		
		public string OutDirManual
		{
			get { return GetPropValueByName("OutDirManual"); }
			set { SetPropValueByName("OutDirManual", value); }
		} // OutDirManual property

		/// <summary>
		/// Stored and read through the same Properties mechanism as the other settings.
		/// </summary>
		public string CustomDictionary
		{
			get { return GetPropValueByName("CustomDictionary"); }
			set { SetPropValueByName("CustomDictionary", value); }
		} // CustomDictionary property

		#endregion Properties
	} // Project class
} // EvteRio.Utils namespace
