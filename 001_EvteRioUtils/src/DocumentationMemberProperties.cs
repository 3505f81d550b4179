/*
 * Wraps the XML elements of a documentation project as tree nodes: types, fields, methods,
 * properties, events, parameters, type parameters, exceptions, see-also entries, namespaces and
 * conceptual topics. Each class supplies a static factory matching CreateFromXmlNodeDelegate, and
 * parents pass these factories to the base GetMembers, together with a container name and an
 * element name, to build their child nodes. Type, method and property nodes build their children
 * on first read and keep the result, even a null one. Namespaces keep only a non-null result, and
 * conceptual topics read their children again on every get. Each class also reports which editor
 * pages apply to it. Conceptual topics can be added, renamed and reordered, and they leave every
 * XML change to the Project.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// Node for a type; its children are its type parameters, followed either by delegate
	/// parameters or by its fields, methods, properties and events.
	/// </summary>
	internal class ProjectNodeMemberType : ProjectNode
	{
		public ProjectNodeMemberType(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		/// <summary>
		/// Matches CreateFromXmlNodeDelegate, so GetMembers can create type nodes when a namespace
		/// lists its types.
		/// </summary>
		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberType(node, proj, existingMembers);
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				// The flag, not fMembers, marks the cache, because null in fMembers is also the
				// valid result for a type with no children; setting the flag before building means
				// an empty type is not rebuilt on later gets.
				if (fIsMembersInitialized)
					return fMembers;

				fIsMembersInitialized = true;
				MemberTypeParam[] aMTParam = GetMembers(Node, "TypeParameters", "TypeParameter",
					new CreateFromXmlNodeDelegate(MemberTypeParam.CreateFromXmlNode),
					typeof(MemberTypeParam), Project, ExistingSubMembers) as MemberTypeParam[];

				ProjectNodeMemberParam[] aParam;
				ProjectNodeMemberField[] aField;
				ProjectNodeMethod[] aMethod;
				ProjectNodeMemberProperty[] aProperty;
				ProjectNodeMemberEvent[] aEvent;
				// A delegate node contributes only Parameters; every other type kind contributes
				// Fields, Methods, Properties and Events and no Parameters, so exactly one of the
				// two groups stays null.
				if (Type == ProjectNodeTypes.Delegate)
				{
					aParam = GetMembers(Node, "Parameters", "Parameter",
					new CreateFromXmlNodeDelegate(ProjectNodeMemberParam.CreateFromXmlNode),
						typeof(ProjectNodeMemberParam), Project, ExistingSubMembers) as ProjectNodeMemberParam[];
					aField = null;
					aMethod = null;
					aProperty = null;
					aEvent = null;
				}
				else
				{
					aParam = null;
					aField = GetMembers(Node, "Fields", "Field",
						new CreateFromXmlNodeDelegate(ProjectNodeMemberField.CreateFromXmlNode),
						typeof(ProjectNodeMemberField), Project, ExistingSubMembers) as ProjectNodeMemberField[];
					aMethod = GetMembers(Node, "Methods", "Method",
						new CreateFromXmlNodeDelegate(ProjectNodeMethod.CreateFromXmlNode),
						typeof(ProjectNodeMethod), Project, ExistingSubMembers) as ProjectNodeMethod[];
					aProperty = GetMembers(Node, "Properties", "Property",
						new CreateFromXmlNodeDelegate(ProjectNodeMemberProperty.CreateFromXmlNode),
						typeof(ProjectNodeMemberProperty), Project, ExistingSubMembers) as ProjectNodeMemberProperty[];
					aEvent = GetMembers(Node, "Events", "Event",
						new CreateFromXmlNodeDelegate(ProjectNodeMemberEvent.CreateFromXmlNode),
						typeof(ProjectNodeMemberEvent), Project, ExistingSubMembers) as ProjectNodeMemberEvent[];
				}

				// A null group adds nothing; for example 2 type parameters, 3 fields and 1 method
				// give nCount = 2 + 0 + 3 + 1 + 0 + 0 = 6.
				int nCount = 0;
				nCount += (aMTParam == null) ? 0 : aMTParam.Length;
				nCount += (aParam == null) ? 0 : aParam.Length;
				nCount += (aField == null) ? 0 : aField.Length;
				nCount += (aMethod == null) ? 0 : aMethod.Length;
				nCount += (aProperty == null) ? 0 : aProperty.Length;
				nCount += (aEvent == null) ? 0 : aEvent.Length;

				// An empty member list is returned as null rather than as a zero-length array, so
				// callers of ProjectNodes must check for null.
				if (nCount == 0)
				{
					fMembers = null;
					return fMembers;
				}

				// The groups are packed in a fixed order; with the example above, type parameters
				// fill indices 0 to 1, fields 2 to 4 and the method 5, and n is the next free slot
				// after each copy.
				fMembers = new IProjectNode[nCount];
				int n = 0;
				if (aMTParam != null) { aMTParam.CopyTo(fMembers, n); n += aMTParam.Length; }
				if (aParam != null) { aParam.CopyTo(fMembers, n); n += aParam.Length; }
				if (aField != null) { aField.CopyTo(fMembers, n); n += aField.Length; }
				if (aMethod != null) { aMethod.CopyTo(fMembers, n); n += aMethod.Length; }
				if (aProperty != null) { aProperty.CopyTo(fMembers, n); n += aProperty.Length; }
				if (aEvent != null) { aEvent.CopyTo(fMembers, n); n += aEvent.Length; }

				return fMembers;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.All;
			}
		}

		private bool fIsMembersInitialized;
		private IProjectNode[] fMembers;
	}

	internal class ProjectNodeMemberField : ProjectNode
	{
		public ProjectNodeMemberField(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberField(node, proj, existingMembers);
		}

		/// <summary>
		/// The same static instance is returned to every field node, and Member is re-pointed to
		/// this node on each get, so an object obtained earlier now refers to whichever field asked
		/// last.
		/// </summary>
		public override IProjectNodeEditFeatures EditFeatures
		{
			get
			{
				fMemberProps.Member = this;
				return fMemberProps;
			}
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				return null;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				// Only a node whose Type is Field gets every page; any other Type wrapped by this
				// class gets only the Summary page.
				if (Type == ProjectNodeTypes.Field)
					return ProjectNodeEditorPages.All;
				else
					return ProjectNodeEditorPages.Summary;
			}
		}

		/// <summary>
		/// Shared by all field nodes, and kept apart from the instance used by event nodes.
		/// </summary>
		private static ProjectNodeEditFeatures fMemberProps = new ProjectNodeEditFeatures();
	}

	internal class ProjectNodeMethod : ProjectNode
	{
		public ProjectNodeMethod(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMethod(node, proj, existingMembers);
		}

		/// <summary>
		/// Follows the same caching rule as the type node: type parameters come first, then
		/// parameters, and an empty result is stored as null.
		/// </summary>
		public override IProjectNode[] ProjectNodes
		{
			get
			{
				if (fIsMembersInitialized)
					return fMembers;

				fIsMembersInitialized = true;
				MemberTypeParam[] aMTParam = GetMembers(Node, "TypeParameters", "TypeParameter",
					new CreateFromXmlNodeDelegate(MemberTypeParam.CreateFromXmlNode),
					typeof(MemberTypeParam), Project, ExistingSubMembers) as MemberTypeParam[];
				ProjectNodeMemberParam[] aParam = GetMembers(Node, "Parameters", "Parameter",
					new CreateFromXmlNodeDelegate(ProjectNodeMemberParam.CreateFromXmlNode),
					typeof(ProjectNodeMemberParam), Project, ExistingSubMembers) as ProjectNodeMemberParam[];

				int nCount = 0;
				nCount += (aMTParam == null) ? 0 : aMTParam.Length;
				nCount += (aParam == null) ? 0 : aParam.Length;

				if (nCount == 0)
				{
					fMembers = null;
					return fMembers;
				}

				fMembers = new IProjectNode[nCount];
				int n = 0;
				if (aMTParam != null) { aMTParam.CopyTo(fMembers, n); n += aMTParam.Length; }
				if (aParam != null) { aParam.CopyTo(fMembers, n); n += aParam.Length; }

				return fMembers;
			}
		}

		/// <summary>
		/// Filters the cached children for type parameters. It returns null when there are no
		/// children at all, but returns an empty array when the method has parameters and no type
		/// parameters.
		/// </summary>
		public override string[] TypeParams
		{
			get
			{
				IProjectNode[] aIPN = ProjectNodes;
				if ((aIPN == null) || (aIPN.Length == 0))
					return null;

				// The list is sized for all the children because the number of type parameters is
				// not known before the loop.
				System.Collections.Generic.List<string> alTParams = new System.Collections.Generic.List<string>(aIPN.Length);
				for (int i = 0; i < aIPN.Length; i++)
				{
					MemberTypeParam aMTP = aIPN[i] as MemberTypeParam;
					if (aMTP != null)
						alTParams.Add(aMTP.CoreName);
				}

				return alTParams.ToArray();
			}
		}

		/// <summary>
		/// The mirror of TypeParams; a method with only type parameters yields an empty array here,
		/// not null.
		/// </summary>
		public override string[] Params
		{
			get
			{
				IProjectNode[] aIPN = ProjectNodes;
				if ((aIPN == null) || (aIPN.Length == 0))
					return null;

				System.Collections.Generic.List<string> alParams = new System.Collections.Generic.List<string>(aIPN.Length);
				for (int i = 0; i < aIPN.Length; i++)
				{
					ProjectNodeMemberParam aMP= aIPN[i] as ProjectNodeMemberParam;
					if (aMP != null)
						alParams.Add(aMP.CoreName);
				}

				return alParams.ToArray();
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				// Methods get a fixed set of five pages: Summary, Remarks, Example, SeeAlso and
				// Exceptions.
				return (ProjectNodeEditorPages.Summary | ProjectNodeEditorPages.Remarks | ProjectNodeEditorPages.Example
					| ProjectNodeEditorPages.SeeAlso | ProjectNodeEditorPages.Exceptions);
			}
		}

		private bool fIsMembersInitialized;
		private IProjectNode[] fMembers;
	}

	/// <summary>
	/// Node for a property; it builds type parameters and parameters exactly as ProjectNodeMethod
	/// does, but it does not expose the TypeParams or Params lists.
	/// </summary>
	internal class ProjectNodeMemberProperty : ProjectNode
	{
		public ProjectNodeMemberProperty(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberProperty(node, proj, existingMembers);
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				if (fIsMembersInitialized)
					return fMembers;

				// The flag is set before GetMembers runs, so a property with neither group caches
				// null and skips the lookup on later gets.
				fIsMembersInitialized = true;
				MemberTypeParam[] aMTParam = GetMembers(Node, "TypeParameters", "TypeParameter",
					new CreateFromXmlNodeDelegate(MemberTypeParam.CreateFromXmlNode),
					typeof(MemberTypeParam), Project, ExistingSubMembers) as MemberTypeParam[];
				ProjectNodeMemberParam[] aParam = GetMembers(Node, "Parameters", "Parameter",
					new CreateFromXmlNodeDelegate(ProjectNodeMemberParam.CreateFromXmlNode),
					typeof(ProjectNodeMemberParam), Project, ExistingSubMembers) as ProjectNodeMemberParam[];

				int nCount = 0;
				nCount += (aMTParam == null) ? 0 : aMTParam.Length;
				nCount += (aParam == null) ? 0 : aParam.Length;

				if (nCount == 0)
				{
					fMembers = null;
					return fMembers;
				}

				fMembers = new IProjectNode[nCount];
				int n = 0;
				if (aMTParam != null) { aMTParam.CopyTo(fMembers, n); n += aMTParam.Length; }
				if (aParam != null) { aParam.CopyTo(fMembers, n); n += aParam.Length; }

				return fMembers;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return (ProjectNodeEditorPages.Summary | ProjectNodeEditorPages.Remarks | ProjectNodeEditorPages.Example
					| ProjectNodeEditorPages.SeeAlso | ProjectNodeEditorPages.Exceptions);
			}
		}

		private bool fIsMembersInitialized;
		private IProjectNode[] fMembers;
	}

	internal class ProjectNodeMemberEvent : ProjectNode
	{
		public ProjectNodeMemberEvent(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberEvent(node, proj, existingMembers);
		}

		/// <summary>
		/// Uses the same shared-instance pattern as field nodes, with its own static instance, so
		/// Member always names the event that asked last.
		/// </summary>
		public override IProjectNodeEditFeatures EditFeatures
		{
			get
			{
				fMemberProps.Member = this;
				return fMemberProps;
			}
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				return null;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				// Unlike a field, an event gets every page whatever its Type.
				return ProjectNodeEditorPages.All;
			}
		}

		private static ProjectNodeEditFeatures fMemberProps = new ProjectNodeEditFeatures();
	}

	/// <summary>
	/// Leaf node for a parameter; it has no children and only a Summary page.
	/// </summary>
	internal class ProjectNodeMemberParam : ProjectNode
	{
		public ProjectNodeMemberParam(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberParam(node, proj, existingMembers);
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Passes the stored Name through DisplayLabelManager.GetParamName;
		/// ProjectNodeMethod.Params collects this value.
		/// </summary>
		public string CoreName
		{
			get
			{
				return DisplayLabelManager.GetParamName(Name);
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.Summary;
			}
		}
	}

	/// <summary>
	/// Leaf node for a type parameter, listed first among the children of types, methods and
	/// properties.
	/// </summary>
	internal class MemberTypeParam : ProjectNode
	{
		public MemberTypeParam(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new MemberTypeParam(node, proj, existingMembers);
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Passes the stored Name through DisplayLabelManager.GetTypeParamName;
		/// ProjectNodeMethod.TypeParams collects this value.
		/// </summary>
		public string CoreName
		{
			get
			{
				return DisplayLabelManager.GetTypeParamName(Name);
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.Summary;
			}
		}

	}

	internal class ProjectNodeMemberException : ProjectNode
	{
		
		/// <summary>
		/// The constructor is protected and passes null existing members to the base, so these
		/// nodes can only come from the factory, which ignores its existingMembers argument.
		/// </summary>
		protected ProjectNodeMemberException(System.Xml.XmlNode node, Project proj)
			: base(node, proj, null)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberException(node, proj);
		}

		/// <summary>
		/// Exception nodes have no edit features, no children and no editor pages.
		/// </summary>
		public override IProjectNodeEditFeatures EditFeatures
		{
			get
			{
				return null;
			}
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				return null;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.None;
			}
		}
	}
	
	/// <summary>
	/// Leaf node for a see-also entry; like exception nodes, it is built without existing members
	/// and has no edit features or pages.
	/// </summary>
	internal class ProjectNodeMemberSeeAlso : ProjectNode
	{
		protected ProjectNodeMemberSeeAlso(System.Xml.XmlNode node, Project proj)
			: base(node, proj, null)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberSeeAlso(node, proj);
		}

		/// <summary>
		/// CloneNode(true) copies the whole element subtree, so the clone shares no XML with the
		/// original and has no parent until someone inserts it.
		/// </summary>
		public ProjectNodeMemberSeeAlso Clone()
		{
			return new ProjectNodeMemberSeeAlso(Node.CloneNode(true), this.Project);
		}

		public override IProjectNodeEditFeatures EditFeatures
		{
			get
			{
				return null;
			}
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				return null;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.None;
			}
		}
	}

	/// <summary>
	/// Node for a namespace; its children are its types, each built by
	/// ProjectNodeMemberType.CreateFromXmlNode.
	/// </summary>
	internal class ProjectNodeMemberNamespace : ProjectNode
	{
		public ProjectNodeMemberNamespace(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
			: base(node, proj, existingMembers)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeMemberNamespace(node, proj, existingMembers);
		}

		public override IProjectNode[] ProjectNodes
		{
			get
			{
				// The cache test is on null, so a namespace with no types keeps no result and
				// repeats the GetMembers call on every get.
				if (fMembers == null)
					fMembers = GetMembers(Node, "Types", "Type",
						new CreateFromXmlNodeDelegate(ProjectNodeMemberType.CreateFromXmlNode),
						typeof(ProjectNodeMemberType), Project, ExistingSubMembers) as ProjectNodeMemberType[];
				return fMembers;
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.None;
			}
		}

		private IProjectNode[] fMembers;
	}

	internal class ProjectNodeConceptualTopic : ProjectNode
	{
		/// <summary>
		/// Topics ignore existing members and always pass null to the base.
		/// </summary>
		public ProjectNodeConceptualTopic(System.Xml.XmlNode node, Project proj)
			: base(node, proj, null)
		{
		}

		internal static ProjectNode CreateFromXmlNode(System.Xml.XmlNode node, Project proj, System.Collections.ArrayList existingMembers)
		{
			return new ProjectNodeConceptualTopic(node, proj);
		}

		public string Id
		{
			get
			{
				// Returns null when the element has no Id attribute.
				System.Xml.XmlAttribute attribId = Node.Attributes["Id"];
				return attribId == null ? null : attribId.Value;
			}
		}

		public override void AddSubProjectNode(IProjectNode projectNode)
		{
			// The checks run in order: a null argument, a node from another project, a non-topic
			// node, and finally a node that already has a parent.
			if (projectNode == null)
				throw new ArgumentNullException("ProjectNodeConceptualTopic.AddSubProjectNode(projectNode)");
			if (projectNode.Project != this.Project)
				throw new ArgumentException("ProjectNodeConceptualTopic.AddSubProjectNode: The member is created with another project.");
			ProjectNodeConceptualTopic topic = projectNode as ProjectNodeConceptualTopic;
			if (topic == null)
				throw new ArgumentException("ProjectNodeConceptualTopic.AddSubProjectNode: This type of member cannot be added to the topic.");
			// Only a detached node may be added.
			if (topic.Node.ParentNode != null)
				throw new ArgumentException("ProjectNodeConceptualTopic.AddSubProjectNode: The member is already added to this project.");
			// The container is created on first use so an empty topic carries no empty element.
			System.Xml.XmlNode nodeTopics = Node.SelectSingleNode("ConceptualTopics");
			if (nodeTopics == null)
			{
				nodeTopics = Node.OwnerDocument.CreateElement("ConceptualTopics");
				Node.AppendChild(nodeTopics);
			}
			// The topic element is inserted through Project.AddMember, not by a plain AppendChild.
			Project.AddMember(nodeTopics, topic.Node);
		}

		public override string GetNameToEdit()
		{
			return Name;
		}

		public override void SetName(string newName)
		{
			// Renaming goes through Project.SetTopicNameAndDisplayName, so this class does not
			// touch the XML itself.
			Project.SetTopicNameAndDisplayName(Node, newName);
		}

		public override void SetTopicId(string newId)
		{
			Project.SetTopicId(Node, newId);
		}

		/// <summary>
		/// A child that is not a topic becomes null through the as cast, and CanPlaceBeside then
		/// relies on the sibling alone.
		/// </summary>
		public override bool CanPlaceBefore(IProjectNode projectNode, IProjectNode prevSiblingProjectNode)
		{
			if (projectNode == null)
				throw new ArgumentNullException("ProjectNodeConceptualTopic.CanPlaceBefore(projectNode)");
			return CanPlaceBeside(projectNode as ProjectNodeConceptualTopic, prevSiblingProjectNode as ProjectNodeConceptualTopic);
		}

		public override bool CanPlaceAfter(IProjectNode projectNode, IProjectNode nextSiblingProjectNode)
		{
			if (projectNode == null)
				throw new ArgumentNullException("ProjectNodeConceptualTopic.CanPlaceAfter(projectNode)");
			return CanPlaceBeside(projectNode as ProjectNodeConceptualTopic, nextSiblingProjectNode as ProjectNodeConceptualTopic);
		}

		/// <summary>
		/// A topic cannot be placed beside itself, nor beside its own descendants.
		/// </summary>
		private bool CanPlaceBeside(ProjectNodeConceptualTopic target, ProjectNodeConceptualTopic sibling)
		{
			// At least one of the two must be a topic to give a position.
			if (target == null && sibling == null)
				return false;
			// The && binds tighter than ||, so this reads as target is this node, or sibling is
			// this node.
			if (target != null && Node == target.Node || sibling != null && Node == sibling.Node)
				return false;
			if (target != null)
			{
				// Walks up from the target's parent; if this node is an ancestor of the target,
				// moving it beside the target would place it inside its own subtree.
				for (System.Xml.XmlNode parent = target.Node.ParentNode; parent != null; parent = parent.ParentNode)
				{
					if (parent == Node)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// PlaceBefore goes through the same check first, so any call that passes here has a
		/// non-null target or a topic sibling.
		/// </summary>
		public override void PlaceBefore(IProjectNode projectNode, IProjectNode prevSiblingProjectNode)
		{
			if (!CanPlaceBefore(projectNode, prevSiblingProjectNode))
				throw new ArgumentException("ProjectNodeConceptualTopic.PlaceBefore");
			ProjectNodeConceptualTopic target = projectNode as ProjectNodeConceptualTopic;
			// The node is removed before it is inserted, so it is never attached in two places;
			// when there is no target topic, placing it before the target means inserting it after
			// the previous sibling.
			Project.RemoveMember(Node);
			if (target != null)
				Project.InsertMemberBeforeNode(target.Node, Node);
			else
				Project.InsertMemberAfterNode((prevSiblingProjectNode as ProjectNodeConceptualTopic).Node, Node);
		}

		public override void PlaceAfter(IProjectNode projectNode, IProjectNode nextSiblingProjectNode)
		{
			if (!CanPlaceAfter(projectNode, nextSiblingProjectNode))
				throw new ArgumentException("ProjectNodeConceptualTopic.PlaceAfter");
			ProjectNodeConceptualTopic target = projectNode as ProjectNodeConceptualTopic;
			// The mirror of PlaceBefore: with no target topic, placing it after the target means
			// inserting it before the next sibling.
			Project.RemoveMember(Node);
			if (target != null)
				Project.InsertMemberAfterNode(target.Node, Node);
			else
				Project.InsertMemberBeforeNode((nextSiblingProjectNode as ProjectNodeConceptualTopic).Node, Node);
		}

		/// <summary>
		/// Read fresh on every call, so moves in the tree show without a cache reset.
		/// </summary>
		public override IProjectNode[] ProjectNodes
		{
			get
			{
				// The class's own factory and a null existing-members list are passed, so nested
				// ConceptualTopics elements become topic nodes at every depth.
				return GetMembers(Node, "ConceptualTopics", "ConceptualTopic",
					new CreateFromXmlNodeDelegate(CreateFromXmlNode),
					typeof(ProjectNodeConceptualTopic), Project, null) as ProjectNodeConceptualTopic[];
			}
		}

		public override ProjectNodeEditorPages EditorPages
		{
			get
			{
				return ProjectNodeEditorPages.Summary;
			}
		}

		/// <summary>
		/// Topics report fixed flags: they are never obsolete, and they can always be removed and
		/// moved.
		/// </summary>
		public override bool IsObsolete
		{
			get { return false; }
		}

		public override bool CanRemove
		{
			get { return true; }
		}

		/// <summary>
		/// Only conceptual topics may be added under a topic, which matches the type check in
		/// AddSubProjectNode.
		/// </summary>
		public override ProjectNodeTypes AllowedToAddProjectNodeTypes
		{
			get { return ProjectNodeTypes.ConceptualTopic; }
		}

		public override bool CanMove
		{
			get { return true; }
		}
	}
}
