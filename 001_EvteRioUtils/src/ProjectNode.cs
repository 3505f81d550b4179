/*
 * Base for documentation-project entries, each backed by one XML element inside a Project. Name,
 * DisplayName and Type are read live from that element's attributes. Summary, Remarks and Example
 * are read and written through Project using the element. SeeAlso and Exceptions are built lazily
 * from child elements and cached; each Append or Remove call on them clears its cache so the next
 * read rebuilds it. At construction the node is matched against a list of existing members; no
 * match marks it obsolete, which by default is also what permits Remove. Editing and reordering
 * operations fail by default until a subclass overrides them.
 */
using System;
using System.Xml;
using System.Collections;
using System.Reflection;

namespace EvteRio.Utils
{
    internal abstract class ProjectNode : IProjectNode
    {
        private XmlNode fNode;
        private Project fProject;
        /// <summary>
        /// Lazy caches of child entries; null means rebuild from the XML on next access.
        /// </summary>
        private ProjectNodeMemberException[] fExceptions;
        private ProjectNodeMemberSeeAlso[] fSeeAlsos;
        internal delegate ProjectNode CreateFromXmlNodeDelegate(XmlNode node, Project proj, ArrayList existingMembers);
        /// <summary>
        /// Match found at construction. It stays null when no match exists or when existingMembers
        /// was null, and a null value makes IsObsolete true.
        /// </summary>
        private Project.ExistingMember fExistingMember = null;
        /// <summary>
        /// One instance shared by every ProjectNode. EditFeatures rebinds its Member on each read,
        /// so an object obtained earlier points at whichever node was read last.
        /// </summary>
        private static ProjectNodeEditFeatures fProjectNodeEditFeatures = new ProjectNodeEditFeatures();
        public abstract IProjectNode[] ProjectNodes
        {
            get;
        }
        public abstract ProjectNodeEditorPages EditorPages
        {
            get;
        }
        #region Konstruktor
        /// <summary>
        /// fNode must be assigned before the lookup, because Name and Type read their attributes
        /// from it. Those reads throw if the Name or Type attribute is missing, or if Type holds an
        /// unknown value.
        /// </summary>
        protected ProjectNode(XmlNode node, Project proj, ArrayList existingMembers)
        {
            if (node == null || proj == null)
                throw new ArgumentNullException("ProjectNode.#ctor(node, proj)");
            fNode = node;
            fProject = proj;
            if (existingMembers != null)
                fExistingMember = proj.FindExistingMember(existingMembers,
                    this.Name, this.Type);
        }
        #endregion
        #region Hilfsmethoden
        /// <summary>
        /// Builds one child node per element matching membersGroupName/membersName, for example
        /// "SeeAlsos/SeeAlso". With three such elements, the factory is called three times with the
        /// same proj and existingMembers.
        /// </summary>
        internal static ProjectNode[] GetMembers(
            XmlNode node,
            string membersGroupName,
            string membersName,
            CreateFromXmlNodeDelegate createFromXmlNode,
            Type memberType,
            Project proj,
            ArrayList existingMembers)
        {
            try
            {
                XmlNodeList list = node.SelectNodes(membersGroupName + "/" + membersName);
                // The array's runtime element type is memberType, so callers can cast the result
                // back to the derived array type, as SeeAlso and Exceptions do.
                ProjectNode[] projectNodes = Array.CreateInstance(memberType, list.Count) as ProjectNode[];
                for (int x = 0; x < projectNodes.Length; x++)
                {
                    XmlNode memberNode = list[x];
                    projectNodes[x] = createFromXmlNode(memberNode, proj, existingMembers);
                }
                return projectNodes;
            }
            catch (Exception)
            {
                // Any failure, including one thrown by the factory, yields an empty array rather
                // than null, so callers' Length checks still work.
                return Array.CreateInstance(memberType, 0) as ProjectNode[];
            }
        }
        #endregion
        #region Öffentliche Methoden
        /// <summary>
        /// The Exceptions cache is cleared after the XML changes so the next read reflects the new
        /// entry.
        /// </summary>
        public void AppendException(Type name)
        {
            if (name == null)
                throw new ArgumentNullException("ProjectNode.AppendException(name)");
            XmlNode nodeList = fProject.GetNodeExceptions(this.fNode);
            fProject.AppendException(nodeList, name);
            fExceptions = null;
        }
        /// <summary>
        /// An empty name is rejected with the same exception as null.
        /// </summary>
        public void RemoveException(string name)
        {
            if (name == null || name.Length == 0)
                throw new ArgumentNullException("ProjectNode.RemoveException(name)");
            XmlNode nodeList = fProject.GetNodeExceptions(this.fNode);
            fProject.RemoveException(nodeList, name);
            fExceptions = null;
        }
        public void AppendSeeAlso(ProjectNodeMemberSeeAlso member)
        {
            if (member == null)
                throw new ArgumentNullException("ProjectNode.AppendSeeAlso(member)");
            XmlNode nodeList = fProject.GetNodeSeeAlsos(this.fNode);
            fProject.AppendSeeAlso(nodeList, member);
            fSeeAlsos = null;
        }
        public void AppendSeeAlso(MemberInfo member)
        {
            if (member == null)
                throw new ArgumentNullException("ProjectNode.AppendSeeAlso(member)");
            XmlNode nodeList = fProject.GetNodeSeeAlsos(this.fNode);
            fProject.AppendSeeAlso(nodeList, member);
            fSeeAlsos = null;
        }
        public void AppendSeeAlso(string namespaceLabel)
        {
            if (namespaceLabel == null)
                throw new ArgumentNullException("ProjectNode.AppendSeeAlso(namespaceLabel)");
            XmlNode nodeList = fProject.GetNodeSeeAlsos(this.fNode);
            fProject.AppendSeeAlso(nodeList, namespaceLabel);
            fSeeAlsos = null;
        }
        public void RemoveSeeAlso(string name)
        {
            if (name == null || name.Length == 0)
                throw new ArgumentNullException("ProjectNode.RemoveSeeAlso(name)");
            XmlNode nodeList = fProject.GetNodeSeeAlsos(this.fNode);
            fProject.RemoveSeeAlso(nodeList, name);
            fSeeAlsos = null;
        }
        /// <summary>
        /// By default only obsolete nodes pass the CanRemove check; the element is removed through
        /// Project.
        /// </summary>
        public void Remove()
        {
            if (!this.CanRemove)
                throw new InvalidOperationException("ProjectNode.Remove: Cannot remove this member");
            fProject.RemoveMember(this.fNode);
        }
        /// <summary>
        /// Default rejects child additions; subclasses that accept children override this together
        /// with AllowedToAddProjectNodeTypes.
        /// </summary>
        public virtual void AddSubProjectNode(IProjectNode member)
        {
            throw new InvalidOperationException("ProjectNode.AddSubMember: Not supported");
        }
        public virtual string GetNameToEdit()
        {
            throw new NotSupportedException("ProjectNode.GetNameToEdit: Not supported");
        }
        public virtual void SetName(string newName)
        {
            throw new NotSupportedException("ProjectNode.SetName: Not supported");
        }
        public virtual void SetTopicId(string newId)
        {
            throw new NotSupportedException("ProjectNode.SetTopicId: Not supported");
        }
        /// <summary>
        /// By default no node can be reordered, which is consistent with CanMove returning false.
        /// </summary>
        public virtual bool CanPlaceBefore(IProjectNode projectNode, IProjectNode prevSiblingProjectNode)
        {
            return false;
        }
        public virtual void PlaceBefore(IProjectNode projectNode, IProjectNode prevSiblingProjectNode)
        {
            throw new NotSupportedException("ProjectNode.PlaceBefore: Not supported");
        }
        public virtual bool CanPlaceAfter(IProjectNode projectNode, IProjectNode prevSiblingProjectNode)
        {
            return false;
        }
        public virtual void PlaceAfter(IProjectNode projectNode, IProjectNode prevSiblingProjectNode)
        {
            throw new NotSupportedException("ProjectNode.PlaceAfter: Not supported");
        }
        #endregion
        #region Eigenschaften
        public virtual IProjectNodeEditFeatures EditFeatures
        {
            get
            {
                fProjectNodeEditFeatures.Member = this;
                return fProjectNodeEditFeatures;
            }
        }
        /// <summary>
        /// Read from the element on every call, so attribute changes show immediately.
        /// </summary>
        public string Name
        {
            get { return this.fNode.Attributes["Name"].Value; }
        }
        public virtual string DisplayName
        {
            get { return this.fNode.Attributes["DisplayName"].Value; }
        }
        /// <summary>
        /// The attribute is parsed case-insensitively, so "typeparam" and "TypeParam" give the same
        /// value.
        /// </summary>
        public ProjectNodeTypes Type
        {
            get { return (ProjectNodeTypes)Enum.Parse(typeof(ProjectNodeTypes), this.fNode.Attributes["Type"].Value, true); }
        }
        public string Summary
        {
            get
            {
                return this.fProject.GetSummary(this.fNode);
            }
            set
            {
                this.fProject.SetSummary(this.fNode, value);
            }
        }
        public string Remarks
        {
            get
            {
                return this.fProject.GetRemarks(this.fNode);
            }
            set
            {
                this.fProject.SetRemarks(this.fNode, value);
            }
        }
        public string Example
        {
            get
            {
                return this.fProject.GetExample(this.fNode);
            }
            set
            {
                this.fProject.SetExample(this.fNode, value);
            }
        }
        public Project Project
        {
            get { return this.fProject; }
        }
        /// <summary>
        /// Built on first read and reused until an AppendSeeAlso or RemoveSeeAlso call clears it.
        /// Passing null existingMembers makes each entry obsolete and thus removable by default.
        /// </summary>
        public ProjectNodeMemberSeeAlso[] SeeAlso
        {
            get
            {
                if (this.fSeeAlsos == null)
                    this.fSeeAlsos = (ProjectNodeMemberSeeAlso[])ProjectNode.GetMembers(
                        this.fNode, "SeeAlsos", "SeeAlso",
                        new CreateFromXmlNodeDelegate(ProjectNodeMemberSeeAlso.CreateFromXmlNode),
                        typeof(ProjectNodeMemberSeeAlso), this.fProject, null);
                return this.fSeeAlsos;
            }
        }
        public ProjectNodeMemberException[] Exceptions
        {
            get
            {
                if (this.fExceptions == null)
                    this.fExceptions = (ProjectNodeMemberException[])ProjectNode.GetMembers(
                        this.fNode, "Exceptions", "Exception",
                        new CreateFromXmlNodeDelegate(ProjectNodeMemberException.CreateFromXmlNode),
                        typeof(ProjectNodeMemberException), fProject, null);
                return this.fExceptions;
            }
        }
        /// <summary>
        /// True when no existing member matched at construction, including every node constructed
        /// with existingMembers null.
        /// </summary>
        public virtual bool IsObsolete
        {
            get
            {

                return fExistingMember == null;
            }
        }
        /// <summary>
        /// Null for obsolete nodes, since they have no matched member.
        /// </summary>
        protected ArrayList ExistingSubMembers
        {
            get
            {
                if (fExistingMember != null)
                    return fExistingMember.SubMembers;
                return null;
            }
        }
        /// <summary>
        /// Default is null, not an empty array; callers must check for null.
        /// </summary>
        public virtual string[] Params
        {
            get { return null; }
        }
        public virtual string[] TypeParams
        {
            get { return null; }
        }
        /// <summary>
        /// Flags only the pages this node's EditorPages enables; a page counts as blank when its
        /// text is null or empty, or its list has no entries. For example, with pages
        /// Summary|SeeAlso, an empty summary and one see-also entry, the result is Summary alone.
        /// Reading this fills the SeeAlso and Exceptions caches.
        /// </summary>
        public ProjectNodeEditorPages BlankProps
        {
            get
            {
                ProjectNodeEditorPages blankProperty = ProjectNodeEditorPages.None;
                ProjectNodeEditorPages editorPages = this.EditorPages;
                if ((editorPages & ProjectNodeEditorPages.Summary) > 0)
                {
                    string tmp = this.Summary;
                    if (tmp == null || tmp.Length == 0)
                        blankProperty |= ProjectNodeEditorPages.Summary;
                }
                if ((editorPages & ProjectNodeEditorPages.Remarks) > 0)
                {
                    string tmp = this.Remarks;
                    if (tmp == null || tmp.Length == 0)
                        blankProperty |= ProjectNodeEditorPages.Remarks;
                }
                if ((editorPages & ProjectNodeEditorPages.Example) > 0)
                {
                    string tmp = this.Example;
                    if (tmp == null || tmp.Length == 0)
                        blankProperty |= ProjectNodeEditorPages.Example;
                }
                if ((editorPages & ProjectNodeEditorPages.SeeAlso) > 0)
                {
                    if (this.SeeAlso.Length == 0)
                        blankProperty |= ProjectNodeEditorPages.SeeAlso;
                }
                if ((editorPages & ProjectNodeEditorPages.Exceptions) > 0)
                {
                    if (this.Exceptions.Length == 0)
                        blankProperty |= ProjectNodeEditorPages.Exceptions;
                }

                return blankProperty;
            }
        }
        public XmlNode Node
        {
            get { return this.fNode; }
        }
        /// <summary>
        /// Subclasses can widen this; the default ties removal to obsolescence.
        /// </summary>
        public virtual bool CanRemove
        {
            get { return this.IsObsolete; }
        }
        public virtual ProjectNodeTypes AllowedToAddProjectNodeTypes
        {
            get { return ProjectNodeTypes.None; }
        }
        public virtual bool CanMove
        {
            get { return false; }
        }
        #endregion
    }
}
