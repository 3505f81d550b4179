/*
 * Declares shared types for a documentation project editor: flag enums for node kinds and editor
 * pages, the IProjectNode tree contract, the editor-side interfaces ITag and
 * IProjectNodeEditFeatures, string constants for project XML element and attribute names, and
 * delegate signatures for reflection descriptions, XML help data and tree drag and drop. Nothing
 * here holds state or runs code. Enum values are single bits meant to be combined with bitwise OR
 * and tested with masks.
 */
using System;

namespace EvteRio.Utils
{
    /// <summary>
    /// Every value is a distinct power of two, so values can be ORed even without [Flags], e.g.
    /// Public | Internal = 5; a new member needs the next bit, 16.
    /// </summary>
    internal enum AccessAttributes
    {
        Public = 1,
        Protected = 2,
        Internal = 4,
        Private = 8
    }

    internal delegate void ClipboardChangedEventHandler();
    /// <summary>
    /// The new CanInsert value arrives as the argument, so handlers need not read the property
    /// back.
    /// </summary>
    internal delegate void DelegateCanInsertChanged(bool canInsert);
    internal delegate void DelegateIsValidChanged();

    internal interface ITag
    {
        /// <summary>
        /// Redeclaring ToString with new makes it a separate interface member; an explicit
        /// implementation could return text different from the object's Object.ToString.
        /// </summary>
        new string ToString();
        void SetMember(IProjectNode member);
	    bool          IsValid   { get; }
	    string        Name      { get; }
	    System.Windows.Forms.Control Control { get; }
        /// <summary>
        /// The event carries no data, so handlers read IsValid after it fires.
        /// </summary>
        event DelegateIsValidChanged IsValidChanged;
        event System.Windows.Forms.MethodInvoker ValueEntered;
    }

    internal interface IProjectNodeEditFeatures
    {
	    System.Windows.Forms.Control EditorControl { get; }
        bool CanInsert { get; }
        void Commit();
        void Insert(string text);
        void                RefreshTitle            ();
        /// <summary>
        /// Uses DelegateCanInsertChanged, so the new CanInsert value is passed to handlers.
        /// </summary>
        event DelegateCanInsertChanged CanInsertChanged;
    }

    internal delegate void DelegatePropDesc(System.Reflection.PropertyInfo prop, string desc);
    internal delegate void DelegateEventDesc(System.Reflection.EventInfo @event, string desc);
    internal delegate void DelegateFieldDesc(System.Reflection.FieldInfo @field, string desc);

    #region делегаты XmlInfo

    internal delegate void DelegateXmlHelpGetProperty(DataXmlHelpProperty data);
    internal delegate void DelegateXmlHelpGetEvent(DataXmlHelpEvent data);
    internal delegate void DelegateXmlHelpGetType(DataXmlHelpType data);
    internal delegate void DelegateXmlHelpGetParam(DataXmlHelpParam data);
    internal delegate void DelegateXmlHelpGetField(DataXmlHelpField data);
    internal delegate void DelegateXmlHelpGetTypeParam(DataXmlHelpTypeParam data);
    internal delegate void DelegateXmlHelpGetMethod(DataXmlHelpMethod data);

    #endregion

    internal static class ConstsProjectXml
    {
        /// <summary>
        /// Name of the root element of a project document.
        /// </summary>
        public const string cNodeRoot = "DocMounterProject";
        public const string cNodeLibPaths = "LibPaths";
        public const string cNodeLibPath = "LibPath";
        public const string cNodeProjProperties = "Properties";
        public const string cNodeProjPropTitle = "Title";
        public const string cNodeProjPropCompany = "Company";
        public const string cNodeProjPropFeedbackEmail = "FeedbackEmail";
        public const string cNodeProjPropDocSetList = "DocSetList";
        public const string cNodeProjPropVersion = "Version";
		public const string cNodeProjPropDirMedia = "DirMedia";
		public const string cNodeProjPropHelpNamespace = "HelpNamespace";
		public const string cNodeProjPropOutDirXmlSummaries = "OutDirXmlSummaries";
        public const string cNodeProjPropOutDirXmlComplete = "OutDirXmlComplete";
		public const string cNodeProjPropOutDirHelpSolution = "OutDirHelpSolution";
		public const string cNodeProjPropOutDirManual = "OutDirManual";
        public const string cNodeProjPropCustomDictionary = "CustomDictionary";
        public const string cNodeNamespaces = "Namespaces";
        public const string cNodeNamespace = "Namespace";
        public const string cNodeConceptualTopics = "ConceptualTopics";
        public const string cNodeConceptualTopic = "ConceptualTopic";

        public const string cNodeTypes = "Types";
        public const string cNodeType = "Type";

        public const string cNodeFields = "Fields";
        public const string cNodeField = "Field";

        public const string cNodeSummary = "Summary";
        public const string cNodeRemarks = "Remarks";
        public const string cNodeExample = "Example";
        public const string cNodeSeeAlsos = "SeeAlsos";
        public const string cNodeSeeAlso = "SeeAlso";

        public const string cNodeMethods = "Methods";
        public const string cNodeMethod = "Method";

        public const string cNodeExceptions = "Exceptions";
        public const string cNodeException = "Exception";

        /// <summary>
        /// The constant names say Params, but the element text is Parameters, and likewise
        /// Parameter below.
        /// </summary>
        public const string cNodeParams = "Parameters";
        public const string cNodeParam = "Parameter";

        public const string cNodeTypeParams = "TypeParameters";
        public const string cNodeTypeParam = "TypeParameter";

        /// <summary>
        /// Same text as cNodeProjProperties, so a Properties element is told apart only by its
        /// parent element.
        /// </summary>
        public const string cNodeProps = "Properties";
        public const string cNodeProp = "Property";

        public const string cNodeEvents = "Events";
        public const string cNodeEvent = "Event";

        public const string cAttributeName = "Name";
        public const string cAttributeDisplayName = "DisplayName";
        /// <summary>
        /// Equal to cNodeType, but one names an attribute and the other an element, so they do not
        /// clash in XML.
        /// </summary>
        public const string cAttributeType = "Type";
        /// <summary>
        /// For SeeAlso node
        /// </summary>
        public const string cAttributeId = "Id";
        /// <summary>
        /// Value is DocumentVersion, unlike the Version element name in cNodeProjPropVersion.
        /// </summary>
        public const string cAttributeVersion = "DocumentVersion";

        /// <summary>
        /// Concatenated as name, start symbol, parameters joined by the delimiter, end symbol,
        /// these give text such as Foo(Int32, String), or Foo&lt;T&gt; with the generic pair.
        /// </summary>
        public const string cSymbolMethodStartParams = "(";
        public const string cSymbolMethodEndParams = ")";
        public const string cSymbolGenericStartParams = "<";
        public const string cSymbolGenericEndParams = ">";
        public const string cSymbolMethodParamsDelimiter = ", ";
        /// <summary>
        /// Reflection names generic types with a backtick and the type parameter count, as in
        /// List`1.
        /// </summary>
        public const string cGenericNameEndSymbol = "`";
    }

    internal static class ConstsXLink
    {
        /// <summary>
        /// Attribute name and namespace value together form the xmlns:xlink declaration needed
        /// before xlink-prefixed attributes are valid.
        /// </summary>
        public const string cXmlnsXlinkAttrName = "xmlns:xlink";
        public const string cXmlnsXlinkAttrValue = "http://www.w3.org/1999/xlink";
    }

    /// <summary>
    /// Each kind is one bit, so a mask such as Method | Property = 1536 holds several kinds. Test
    /// with (mask &amp; kind) != 0, because HasFlag(None) is always true.
    /// </summary>
    [Flags]
    internal enum ProjectNodeTypes : int
    {
        None            = 0,
        Assembly        = 1,
        Namespace       = 2,
        ObjectType      = 4,
        ValueType       = 8,
        Interface       = 16,
        Enum            = 32,
        Delegate        = 64,
        Field           = 128,
        EnumField       = 256,
        Method          = 512,
        Property        = 1024,
        Event           = 2048,
        Param           = 4096,
        Exception       = 8192,
        SeeAlso         = 16384,
        TypeParam       = 32768,
        /// <summary>
        /// Bit 16; an int leaves room up to bit 30 before the sign bit.
        /// </summary>
        ConceptualTopic = 65536
    }

    /// <summary>
    /// Lacks [Flags] but is used as a bit set, so ToString on a combination such as Summary |
    /// Remarks prints 3, not names.
    /// </summary>
    internal enum ProjectNodeEditorPages
    {
        None = 0,
        Summary = 1,
        Remarks = 2,
        Example = 4,
        SeeAlso = 8,
        Exceptions = 16,
        /// <summary>
        /// 1 | 2 | 4 | 8 | 16 = 31; a new page must also be ORed in here.
        /// </summary>
        All = Summary | Remarks | Example | SeeAlso | Exceptions
    }

    internal delegate bool DelegateFilterMember(System.Reflection.MemberInfo member);

    /// <summary>
    /// Tree node contract: ProjectNodes are the children, Type holds this node's kind, and
    /// AllowedToAddProjectNodeTypes is a mask of kinds that may be added beneath it.
    /// </summary>
    internal interface IProjectNode
    {
        void                        Remove                  ();
        void                        AddSubProjectNode       (IProjectNode projectNode);
        void                        SetName                 (string newName);
        void                        SetTopicId              (string newId);
        string                      GetNameToEdit           ();
        /// <summary>
        /// Each CanPlace method shares its parameters with the matching Place method, so a move can
        /// be tested before it is made.
        /// </summary>
        bool                        CanPlaceBefore          (IProjectNode projectNode, IProjectNode prevSiblingProjectNode);
        bool                        CanPlaceAfter           (IProjectNode projectNode, IProjectNode nextSiblingProjectNode);
        void                        PlaceBefore             (IProjectNode projectNode, IProjectNode prevSiblingProjectNode);
        void                        PlaceAfter              (IProjectNode projectNode, IProjectNode nextSiblingMember);

        IProjectNodeEditFeatures EditFeatures { get; }
        string                  DisplayName         { get; }
        IProjectNode[]          ProjectNodes        { get; }
        ProjectNodeTypes        Type                { get; }
        Project                 Project             { get; }
        bool                    IsObsolete          { get; }
        string[]                Params              { get; }
        string[]                TypeParams          { get; }
        ProjectNodeEditorPages  BlankProps          { get; }
        bool                    CanRemove           { get; }
        ProjectNodeTypes        AllowedToAddProjectNodeTypes { get; }
        bool                    CanMove             { get; }
    }

#region делегаты объявленны

    /// <summary>
    /// Each handler takes the sender and stage-specific arguments for the begin, can-drop and drop
    /// stages of a tree drag.
    /// </summary>
    internal delegate void ManagerTreeViewDragAndDropBeginDragEventHandler(object sender, ManagerTreeViewDragAndDropBeginDragEventArgs e);
    internal delegate void ManagerTreeViewDragAndDropCanDropToEventHandler(object sender, ManagerTreeViewDragAndDropCanDropToEventArgs e);
    internal delegate void ManagerTreeViewDragAndDropDropEventHandler(object sender, ManagerTreeViewDragAndDropDropEventArgs e);

#endregion
}
