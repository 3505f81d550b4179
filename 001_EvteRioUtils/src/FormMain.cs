/*
 * Main window of a documentation editor. It opens a project built from a chosen assembly or loaded
 * from a project file, shows the project's members as a tree, and docks the selected member's
 * property editor beside the tree. Selecting a node commits pending edits, swaps in that member's
 * editor, and re-enables the add, remove and insert-tag commands from the member's capabilities.
 * Build commands commit edits and run one project build method on a background thread. That thread
 * reports progress to the output panel through Invoke while the rest of the UI is disabled, then
 * restores the UI when it ends. A side panel reuses one tree to list obsolete or undescribed
 * members, drag-and-drop moves members in both the model and the tree, and window and panel sizes
 * are read from a settings store at start and written back at close.
 */
using System;

namespace EvteRio.Utils
{
	using System.IO;
	using System.Windows.Forms;

/// <summary>
/// Only ProjNew and ProjLoad(string, bool) replace fProj, and both end by calling the Adjust
/// methods, so menus and toolbar buttons match the new project, or the lack of one.
/// </summary>
internal class FormMain : System.Windows.Forms.Form
{
	/// <summary>
	/// Keys of the values kept by fPropManager; each value is stored as a string and parsed back by
	/// the matching Prop...Read method, which falls back to a default when parsing fails.
	/// </summary>
	private const string cPropNameLastProj = "LastProj";
	private const string cPropNameFormMainBounds  = "FormMainBounds";
	private const string cPropNameFormMainState = "FormMainState";
	private const string cPropNamePanelMembersWidth = "PanelMembersWidth";
	private const string cPropNamePanelSpecialWidth = "PanelSpecialWidth";
	private const string cPropNamePanelOutputHeight = "PanelOutputHeight";
	private const string cPropCloseOutputAfterCompilation = "CloseOutputAfterCompilation";


	private MainMembersTreeView fTreeView;
	private System.Windows.Forms.ToolBar fToolBar;
	private System.Windows.Forms.ToolBarButton fToolBarButtonNewProj;
	private System.Windows.Forms.MainMenu fMainMenu;
	private System.Windows.Forms.MenuItem fMenuItemFile;
	private System.Windows.Forms.MenuItem fMenuItemNewProj;
	private System.Windows.Forms.Panel fPanelMemberProps;
	private System.Windows.Forms.MenuItem fMenuItemInsert;
	private System.Windows.Forms.MenuItem fMenuItemInsertTag;
	private System.Windows.Forms.MenuItem fMenuItemExit;
	private System.Windows.Forms.MenuItem fMenuItemSeparator1;
	private System.Windows.Forms.MenuItem fMenuItemProject;
	private System.Windows.Forms.MenuItem fMenuItemLoadDescAttrs;
	private System.Windows.Forms.MenuItem fMenuItemSaveProj;
	private System.Windows.Forms.MenuItem fMenuItemLoadProj;
	private System.Windows.Forms.OpenFileDialog fOpenFileDialogProject;
	private System.Windows.Forms.OpenFileDialog fOpenFileDialogAssembly;
	private System.Windows.Forms.SaveFileDialog fSaveFileDialogProj;
	private System.Windows.Forms.ToolBarButton fToolBarButtonLoadProj;
	private System.Windows.Forms.ToolBarButton fToolBarButtonSaveProj;
	private System.Windows.Forms.ImageList fImageListToolBar;
	private System.Windows.Forms.MenuItem fMenuItemBuild;
	private System.Windows.Forms.MenuItem fMenuItemProjProps;
	private System.Windows.Forms.Button fButtonRemoveMember;
	private System.Windows.Forms.ToolBarButton fToolBarButtonInsertTag;
	private System.Windows.Forms.MenuItem fMenuItemGetObsoleteMemebers;
	private System.Windows.Forms.MenuItem menuItem2;
	private System.Windows.Forms.Panel fPanelSpecial;
	private System.Windows.Forms.Panel fPanelMemberPropsBorder;
	private System.Windows.Forms.Panel fPanelMemberPropsInner;
	private System.Windows.Forms.Panel fPanelMembersBorder;
	private System.Windows.Forms.Panel fPanelMembers;
	private System.Windows.Forms.Panel fPanelSpecialBorder;
	private System.Windows.Forms.Splitter fSplitterSpecial;
	private System.Windows.Forms.Splitter fSplitterMembers;
	private System.Windows.Forms.Button fButtonRefreshSpecial;
	private System.Windows.Forms.Button fButtonCloseSpecial;
	private System.Windows.Forms.Label fLabelSpecial;
	private System.Windows.Forms.MenuItem fMenuItemNotDescribedMembers;
	private System.Windows.Forms.MenuItem fMenuItemBuildXmlSummaries;
	private System.Windows.Forms.MenuItem fMenuItemBuidXmlComplete;
	private System.Windows.Forms.Button fButtonAddMember;
	private System.Windows.Forms.ContextMenu fContextMenuMemberNode;
	private System.Windows.Forms.MenuItem fMenuItemMemberRename;
	private System.Windows.Forms.MenuItem fMenuItemMemberAddSubNode;
	private System.Windows.Forms.MenuItem fMenuItemMemberRemove;
	private System.Windows.Forms.MenuItem fMenuItemHelpSolution;
	private System.Windows.Forms.MenuItem fMenuItemStopBuild;
	private System.Windows.Forms.Splitter fSplitterOutput;
	private System.Windows.Forms.MenuItem fMenuItemManual;
	private System.Windows.Forms.ToolTip fToolTip;
	private System.Windows.Forms.Panel fPanelOutput;
	private System.Windows.Forms.Button fButtonCloseOutput;
	private System.Windows.Forms.CheckBox fCheckBoxCloseOutput;
	private System.Windows.Forms.GroupBox fGroupBoxOutput;
	private System.Windows.Forms.ToolBarButton fToolBarButtonBuildXmlSummaries;
	private System.Windows.Forms.ToolBarButton fToolBarButtonBuildCompleteXml;
	private System.Windows.Forms.ToolBarButton fToolBarButtonBuildHelpSolution;
	private System.Windows.Forms.ToolBarButton fToolBarSeparatorStart;
	private System.Windows.Forms.ToolBarButton fToolBarSeparatorInsertTag;
	private System.Windows.Forms.ToolBarButton fToolBarSeparatorBuild;
	private System.Windows.Forms.ToolBarButton fToolBarButtonStop;
	private System.Windows.Forms.MenuItem fMenuItemHelp;
	private System.Windows.Forms.MenuItem fMenuItemAbout;
	private System.Windows.Forms.MenuItem fMenuItemAdditionalTopics;
	private System.Windows.Forms.ToolBarButton fToolBarButtonBuildAdditionalTopics;
	private System.Windows.Forms.ToolBarButton fToolBarButtonSeparatorView;
	private System.Windows.Forms.ToolBarButton fToolBarButtonViewHelpSolution;
	private System.Windows.Forms.ToolBarButton fToolBarButtonBuildManual;
	private System.Windows.Forms.MenuItem fMenuItemSeparatorBuild;
	private System.Windows.Forms.MenuItem fMenuItemTest;
	private System.Windows.Forms.MenuItem fMenuItemViewHelpSolution;
	private System.Windows.Forms.MenuItem fMenuItemShowManual;
	private System.Windows.Forms.MenuItem menuItem1;
	private System.Windows.Forms.MenuItem fMenuItemShowHelp;
	private System.Windows.Forms.RichTextBox fRichTextBoxOutput;
	private System.Windows.Forms.TreeView fTreeViewSpecial;

	/// <summary>
	/// Controller for the side panel; it is created after InitializeComponent because its
	/// constructor hooks into the side panel's controls.
	/// </summary>
	private FormMain.Special fSpecial;
	/// <summary>
	/// Project path from the command line; when it is set, ShowStartForm loads it directly instead
	/// of showing the start dialog.
	/// </summary>
	private string fFileToLoad;
	/// <summary>
	/// One-shot timer that holds the start dialog back until the message loop runs; it is disposed
	/// and set to null on its first tick.
	/// </summary>
	private System.Windows.Forms.Timer fStartTimer;
	/// <summary>
	/// Settings store created in PropsLoad; every Prop...Read and Prop...Write method and the start
	/// dialog use it, so PropsLoad must run before ShowStartForm.
	/// </summary>
	private ManagerProps fPropManager;
	/// <summary>
	/// Worker thread of the running build, or null when idle; ProjIsExecuting tests it, and the
	/// worker clears it under lock(this) when it ends.
	/// </summary>
	private System.Threading.Thread fCurrentlyExecutingThread;
	/// <summary>
	/// Set once the worker's method has returned, so ProjStopExecution no longer aborts the thread
	/// while it shows the final message and restores the UI.
	/// </summary>
	private bool fCurrentTaskIsBeingFinished;
	/// <summary>
	/// Method the worker thread runs; ProjExecuteInBkThread sets it just before the thread starts.
	/// </summary>
	private System.Windows.Forms.MethodInvoker fMehtodToExecuteInBkThread;
	/// <summary>
	/// Enabled state of each top-level control before a build, keyed by control, so
	/// EnableAllControl can put each one back as it was.
	/// </summary>
	private System.Collections.Hashtable fDisabledControlsPrevState = new System.Collections.Hashtable();
	/// <summary>
	/// Enabled state of each second-level menu item and each toolbar button before a build; both
	/// kinds share this one table.
	/// </summary>
	private System.Collections.Hashtable fDisabledMenuItemsPrevState = new System.Collections.Hashtable();
	/// <summary>
	/// Set by ProjStopExecution before Thread.Abort so the worker reports an abort rather than a
	/// failure; it is reset when the worker ends.
	/// </summary>
	private bool fExecutionWasAborted;
	private System.ComponentModel.IContainer components;
	
	/// <summary>
	/// File the project was loaded from or saved to; null for a new project until its first save,
	/// which then asks for a file name.
	/// </summary>
	private string fProjPath;
	/// <summary>
	/// Open project, or null when none is loaded; most commands and AdjustProjectControls test this
	/// first.
	/// </summary>
	private Project fProj;

	/// <summary>
	/// Property flags chosen in the not-described dialog; kept so the panel's Refresh button can
	/// rerun the same search.
	/// </summary>
	private MemberProperties fNotDescribedPropsToInspect;

	/// <summary>
	/// Editor of the selected member, or null; CommitChanges flushes it, so it must still point at
	/// the old member while the selection changes.
	/// </summary>
	private IMemberProps fProps;
	
	/// <summary>
	/// Bold underlined font for main output steps, created on first use from the output box's font.
	/// </summary>
	private System.Drawing.Font fMainStepFont;
	
	/// <summary>
	/// Creates the controls, menus, toolbar and panels and wires their handlers. The form's
	/// Controls are added with the fill panel first, and docking starts from the end of that
	/// collection. So the output panel, its splitter and the toolbar are placed first, then the
	/// side and members panels on the left, and the property panel fills the rest. Toolbar
	/// ImageIndex values are indexes into fImageListToolBar.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
		fToolBar = new System.Windows.Forms.ToolBar();
		fToolBarSeparatorStart = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonNewProj = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonLoadProj = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonSaveProj = new System.Windows.Forms.ToolBarButton();
		fToolBarSeparatorInsertTag = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonInsertTag = new System.Windows.Forms.ToolBarButton();
		fToolBarSeparatorBuild = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonBuildXmlSummaries = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonBuildCompleteXml = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonBuildAdditionalTopics = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonBuildHelpSolution = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonBuildManual = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonStop = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonSeparatorView = new System.Windows.Forms.ToolBarButton();
		fToolBarButtonViewHelpSolution = new System.Windows.Forms.ToolBarButton();
		fImageListToolBar = new System.Windows.Forms.ImageList(components);
		fMainMenu = new System.Windows.Forms.MainMenu(components);
		fMenuItemFile = new System.Windows.Forms.MenuItem();
		fMenuItemNewProj = new System.Windows.Forms.MenuItem();
		fMenuItemLoadProj = new System.Windows.Forms.MenuItem();
		fMenuItemSaveProj = new System.Windows.Forms.MenuItem();
		fMenuItemSeparator1 = new System.Windows.Forms.MenuItem();
		fMenuItemExit = new System.Windows.Forms.MenuItem();
		fMenuItemInsert = new System.Windows.Forms.MenuItem();
		fMenuItemInsertTag = new System.Windows.Forms.MenuItem();
		fMenuItemProject = new System.Windows.Forms.MenuItem();
		fMenuItemLoadDescAttrs = new System.Windows.Forms.MenuItem();
		fMenuItemGetObsoleteMemebers = new System.Windows.Forms.MenuItem();
		fMenuItemNotDescribedMembers = new System.Windows.Forms.MenuItem();
		menuItem2 = new System.Windows.Forms.MenuItem();
		fMenuItemProjProps = new System.Windows.Forms.MenuItem();
		fMenuItemBuild = new System.Windows.Forms.MenuItem();
		fMenuItemBuildXmlSummaries = new System.Windows.Forms.MenuItem();
		fMenuItemBuidXmlComplete = new System.Windows.Forms.MenuItem();
		fMenuItemAdditionalTopics = new System.Windows.Forms.MenuItem();
		fMenuItemHelpSolution = new System.Windows.Forms.MenuItem();
		fMenuItemManual = new System.Windows.Forms.MenuItem();
		fMenuItemSeparatorBuild = new System.Windows.Forms.MenuItem();
		fMenuItemStopBuild = new System.Windows.Forms.MenuItem();
		fMenuItemTest = new System.Windows.Forms.MenuItem();
		fMenuItemViewHelpSolution = new System.Windows.Forms.MenuItem();
		fMenuItemHelp = new System.Windows.Forms.MenuItem();
		fMenuItemShowHelp = new System.Windows.Forms.MenuItem();
		fMenuItemShowManual = new System.Windows.Forms.MenuItem();
		menuItem1 = new System.Windows.Forms.MenuItem();
		fMenuItemAbout = new System.Windows.Forms.MenuItem();
		fPanelMemberProps = new System.Windows.Forms.Panel();
		fPanelMemberPropsBorder = new System.Windows.Forms.Panel();
		fPanelMemberPropsInner = new System.Windows.Forms.Panel();
		fSplitterSpecial = new System.Windows.Forms.Splitter();
		fPanelMembersBorder = new System.Windows.Forms.Panel();
		fButtonAddMember = new System.Windows.Forms.Button();
		fButtonRemoveMember = new System.Windows.Forms.Button();
		fOpenFileDialogProject = new System.Windows.Forms.OpenFileDialog();
		fOpenFileDialogAssembly = new System.Windows.Forms.OpenFileDialog();
		fSaveFileDialogProj = new System.Windows.Forms.SaveFileDialog();
		fPanelSpecial = new System.Windows.Forms.Panel();
		fPanelSpecialBorder = new System.Windows.Forms.Panel();
		fTreeViewSpecial = new System.Windows.Forms.TreeView();
		fButtonRefreshSpecial = new System.Windows.Forms.Button();
		fButtonCloseSpecial = new System.Windows.Forms.Button();
		fLabelSpecial = new System.Windows.Forms.Label();
		fSplitterMembers = new System.Windows.Forms.Splitter();
		fPanelMembers = new System.Windows.Forms.Panel();
		fContextMenuMemberNode = new System.Windows.Forms.ContextMenu();
		fMenuItemMemberRename = new System.Windows.Forms.MenuItem();
		fMenuItemMemberAddSubNode = new System.Windows.Forms.MenuItem();
		fMenuItemMemberRemove = new System.Windows.Forms.MenuItem();
		fSplitterOutput = new System.Windows.Forms.Splitter();
		fToolTip = new System.Windows.Forms.ToolTip(components);
		fButtonCloseOutput = new System.Windows.Forms.Button();
		fPanelOutput = new System.Windows.Forms.Panel();
		fGroupBoxOutput = new System.Windows.Forms.GroupBox();
		fRichTextBoxOutput = new System.Windows.Forms.RichTextBox();
		fCheckBoxCloseOutput = new System.Windows.Forms.CheckBox();
		fTreeView = new MainMembersTreeView();
		fPanelMemberProps.SuspendLayout();
		fPanelMemberPropsBorder.SuspendLayout();
		fPanelMembersBorder.SuspendLayout();
		fPanelSpecial.SuspendLayout();
		fPanelSpecialBorder.SuspendLayout();
		fPanelMembers.SuspendLayout();
		fPanelOutput.SuspendLayout();
		fGroupBoxOutput.SuspendLayout();
		this.SuspendLayout();
		fToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
		fToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
		fToolBarSeparatorStart,
		fToolBarButtonNewProj,
		fToolBarButtonLoadProj,
		fToolBarButtonSaveProj,
		fToolBarSeparatorInsertTag,
		fToolBarButtonInsertTag,
		fToolBarSeparatorBuild,
		fToolBarButtonBuildXmlSummaries,
		fToolBarButtonBuildCompleteXml,
		fToolBarButtonBuildAdditionalTopics,
		fToolBarButtonBuildHelpSolution,
		fToolBarButtonBuildManual,
		fToolBarButtonStop,
		fToolBarButtonSeparatorView,
		fToolBarButtonViewHelpSolution});
		fToolBar.Divider = false;
		fToolBar.DropDownArrows = true;
		fToolBar.ImageList = fImageListToolBar;
		fToolBar.Location = new System.Drawing.Point(0, 0);
		fToolBar.Name = "fToolBar";
		fToolBar.ShowToolTips = true;
		fToolBar.Size = new System.Drawing.Size(565, 26);
		fToolBar.TabIndex = 0;
		fToolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
		fToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.fToolBar_ButtonClick);
		fToolBarSeparatorStart.Name = "fToolBarSeparatorStart";
		fToolBarSeparatorStart.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
		fToolBarButtonNewProj.ImageIndex = 0;
		fToolBarButtonNewProj.Name = "fToolBarButtonNewProj";
		fToolBarButtonNewProj.ToolTipText = "Create New Project";
		fToolBarButtonLoadProj.ImageIndex = 1;
		fToolBarButtonLoadProj.Name = "fToolBarButtonLoadProj";
		fToolBarButtonLoadProj.ToolTipText = "Load Project";
		fToolBarButtonSaveProj.ImageIndex = 2;
		fToolBarButtonSaveProj.Name = "fToolBarButtonSaveProj";
		fToolBarButtonSaveProj.ToolTipText = "Save Project";
		fToolBarSeparatorInsertTag.Name = "fToolBarSeparatorInsertTag";
		fToolBarSeparatorInsertTag.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
		fToolBarButtonInsertTag.ImageIndex = 3;
		fToolBarButtonInsertTag.Name = "fToolBarButtonInsertTag";
		fToolBarButtonInsertTag.ToolTipText = "Insert Tag";
		fToolBarSeparatorBuild.Name = "fToolBarSeparatorBuild";
		fToolBarSeparatorBuild.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
		fToolBarButtonBuildXmlSummaries.ImageIndex = 4;
		fToolBarButtonBuildXmlSummaries.Name = "fToolBarButtonBuildXmlSummaries";
		fToolBarButtonBuildXmlSummaries.ToolTipText = "Build XML Summary File";
		fToolBarButtonBuildCompleteXml.ImageIndex = 5;
		fToolBarButtonBuildCompleteXml.Name = "fToolBarButtonBuildCompleteXml";
		fToolBarButtonBuildCompleteXml.ToolTipText = "Build Complete XML Description File";
		fToolBarButtonBuildAdditionalTopics.ImageIndex = 9;
		fToolBarButtonBuildAdditionalTopics.Name = "fToolBarButtonBuildAdditionalTopics";
		fToolBarButtonBuildAdditionalTopics.ToolTipText = "Build Additional Topics";
		fToolBarButtonBuildHelpSolution.ImageIndex = 6;
		fToolBarButtonBuildHelpSolution.Name = "fToolBarButtonBuildHelpSolution";
		fToolBarButtonBuildHelpSolution.ToolTipText = "Build Help Solution (HxS file)";
		fToolBarButtonBuildManual.ImageIndex = 8;
		fToolBarButtonBuildManual.Name = "fToolBarButtonBuildManual";
		fToolBarButtonBuildManual.ToolTipText = "Build Manual";
		fToolBarButtonStop.ImageIndex = 7;
		fToolBarButtonStop.Name = "fToolBarButtonStop";
		fToolBarButtonStop.ToolTipText = "Stop Building";
		fToolBarButtonSeparatorView.Name = "fToolBarButtonSeparatorView";
		fToolBarButtonSeparatorView.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
		fToolBarButtonViewHelpSolution.ImageIndex = 10;
		fToolBarButtonViewHelpSolution.Name = "fToolBarButtonViewHelpSolution";
		fToolBarButtonViewHelpSolution.ToolTipText = "View Help Solution";
		fImageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("fImageListToolBar.ImageStream")));
		fImageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
		fImageListToolBar.Images.SetKeyName(0, "");
		fImageListToolBar.Images.SetKeyName(1, "");
		fImageListToolBar.Images.SetKeyName(2, "");
		fImageListToolBar.Images.SetKeyName(3, "");
		fImageListToolBar.Images.SetKeyName(4, "");
		fImageListToolBar.Images.SetKeyName(5, "");
		fImageListToolBar.Images.SetKeyName(6, "");
		fImageListToolBar.Images.SetKeyName(7, "");
		fImageListToolBar.Images.SetKeyName(8, "");
		fImageListToolBar.Images.SetKeyName(9, "");
		fImageListToolBar.Images.SetKeyName(10, "");
		fMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemFile,
						fMenuItemInsert,
						fMenuItemProject,
						fMenuItemBuild,
						fMenuItemTest,
						fMenuItemHelp});
		fMenuItemFile.Index = 0;
		fMenuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemNewProj,
						fMenuItemLoadProj,
						fMenuItemSaveProj,
						fMenuItemSeparator1,
						fMenuItemExit});
		fMenuItemFile.Text = "&File";
		fMenuItemNewProj.Index = 0;
		fMenuItemNewProj.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
		fMenuItemNewProj.Text = "&New...";
		fMenuItemNewProj.Click += new System.EventHandler(this.fMenuItemNewProj_Click);
		fMenuItemLoadProj.Index = 1;
		fMenuItemLoadProj.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
		fMenuItemLoadProj.Text = "&Load...";
		fMenuItemLoadProj.Click += new System.EventHandler(this.fMenuItemLoadProj_Click);
		fMenuItemSaveProj.Index = 2;
		fMenuItemSaveProj.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
		fMenuItemSaveProj.Text = "&Save";
		fMenuItemSaveProj.Click += new System.EventHandler(this.fMenuItemSaveProj_Click);
		fMenuItemSeparator1.Index = 3;
		fMenuItemSeparator1.Text = "-";
		fMenuItemExit.Index = 4;
		fMenuItemExit.Text = "E&xit";
		fMenuItemExit.Click += new System.EventHandler(this.fMenuItemExit_Click);
		fMenuItemInsert.Index = 1;
		fMenuItemInsert.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemInsertTag});
		fMenuItemInsert.Text = "&Insert";
		fMenuItemInsertTag.Index = 0;
		fMenuItemInsertTag.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
		fMenuItemInsertTag.Text = "&Tag...";
		fMenuItemInsertTag.Click += new System.EventHandler(this.fMenuItemInsertTag_Click);
		fMenuItemProject.Index = 2;
		fMenuItemProject.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemLoadDescAttrs,
						fMenuItemGetObsoleteMemebers,
						fMenuItemNotDescribedMembers,
						menuItem2,
						fMenuItemProjProps});
		fMenuItemProject.Text = "&Project";
		fMenuItemLoadDescAttrs.Index = 0;
		fMenuItemLoadDescAttrs.Text = "Load &Description Attributes";
		fMenuItemLoadDescAttrs.Click += new System.EventHandler(this.fMenuItemLoadDescAttrs_Click);
		fMenuItemGetObsoleteMemebers.Index = 1;
		fMenuItemGetObsoleteMemebers.Text = "Get &Obsolete Members";
		fMenuItemGetObsoleteMemebers.Click += new System.EventHandler(this.fMenuItemGetObsoleteMemebers_Click);
		fMenuItemNotDescribedMembers.Index = 2;
		fMenuItemNotDescribedMembers.Text = "Get &Not Described Members...";
		fMenuItemNotDescribedMembers.Click += new System.EventHandler(this.fMenuItemNotDescribedMembers_Click);
		menuItem2.Index = 3;
		menuItem2.Text = "-";
		fMenuItemProjProps.Index = 4;
		fMenuItemProjProps.Text = "&Properties...";
		fMenuItemProjProps.Click += new System.EventHandler(this.menuItemProjProps_Click);
		fMenuItemBuild.Index = 3;
		fMenuItemBuild.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemBuildXmlSummaries,
						fMenuItemBuidXmlComplete,
						fMenuItemAdditionalTopics,
						fMenuItemHelpSolution,
						fMenuItemManual,
						fMenuItemSeparatorBuild,
						fMenuItemStopBuild});
		fMenuItemBuild.Text = "&Build";
		fMenuItemBuildXmlSummaries.Index = 0;
		fMenuItemBuildXmlSummaries.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
		fMenuItemBuildXmlSummaries.Text = "Xml &Summaries";
		fMenuItemBuildXmlSummaries.Click += new System.EventHandler(this.fMenuItemBuildXmlSummaries_Click);
		fMenuItemBuidXmlComplete.Index = 1;
		fMenuItemBuidXmlComplete.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
		fMenuItemBuidXmlComplete.Text = "&Complete Xml";
		fMenuItemBuidXmlComplete.Click += new System.EventHandler(this.fMenuItemBuidXmlComplete_Click);
		fMenuItemAdditionalTopics.Index = 2;
		fMenuItemAdditionalTopics.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftT;
		fMenuItemAdditionalTopics.Text = "Additional &Topics";
		fMenuItemAdditionalTopics.Click += new System.EventHandler(this.fMenuItemAdditionalTopics_Click);
		fMenuItemHelpSolution.Index = 3;
		fMenuItemHelpSolution.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftH;
		fMenuItemHelpSolution.Text = "&Help Solution";
		fMenuItemHelpSolution.Click += new System.EventHandler(this.fMenuItemHelpSolution_Click);
		fMenuItemManual.Index = 4;
		fMenuItemManual.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftM;
		fMenuItemManual.Text = "&Manual";
		fMenuItemManual.Click += new System.EventHandler(this.fMenuItemManual_Click);
		fMenuItemSeparatorBuild.Index = 5;
		fMenuItemSeparatorBuild.Text = "-";
		fMenuItemStopBuild.Index = 6;
		fMenuItemStopBuild.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
		fMenuItemStopBuild.Text = "Sto&p";
		fMenuItemStopBuild.Click += new System.EventHandler(this.fMenuItemStopBuild_Click);
		fMenuItemTest.Index = 4;
		fMenuItemTest.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemViewHelpSolution});
		fMenuItemTest.Text = "&Test";
		fMenuItemViewHelpSolution.Index = 0;
		fMenuItemViewHelpSolution.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
		fMenuItemViewHelpSolution.Text = "&View Help Solution";
		fMenuItemViewHelpSolution.Click += new System.EventHandler(this.fMenuItemViewHelpSolution_Click);
		fMenuItemHelp.Index = 5;
		fMenuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemShowHelp,
						fMenuItemShowManual,
						menuItem1,
						fMenuItemAbout});
		fMenuItemHelp.Text = "&Help";
		fMenuItemShowHelp.Index = 0;
		fMenuItemShowHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
		fMenuItemShowHelp.Text = "Help";
		fMenuItemShowHelp.Click += new System.EventHandler(this.fMenuItemShowHelp_Click);
		fMenuItemShowManual.Index = 1;
		fMenuItemShowManual.Text = "&Manual";
		fMenuItemShowManual.Click += new System.EventHandler(this.fMenuItemShowManual_Click);
		menuItem1.Index = 2;
		menuItem1.Text = "-";
		fMenuItemAbout.Index = 3;
		fMenuItemAbout.Text = "&About";
		fMenuItemAbout.Click += new System.EventHandler(this.fMenuItemAbout_Click);
		fPanelMemberProps.Controls.Add(fPanelMemberPropsBorder);
		fPanelMemberProps.Dock = System.Windows.Forms.DockStyle.Fill;
		fPanelMemberProps.Location = new System.Drawing.Point(368, 26);
		fPanelMemberProps.Name = "fPanelMemberProps";
		fPanelMemberProps.Size = new System.Drawing.Size(197, 212);
		fPanelMemberProps.TabIndex = 3;
		fPanelMemberPropsBorder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fPanelMemberPropsBorder.Controls.Add(fPanelMemberPropsInner);
		fPanelMemberPropsBorder.Location = new System.Drawing.Point(0, 0);
		fPanelMemberPropsBorder.Name = "fPanelMemberPropsBorder";
		fPanelMemberPropsBorder.Size = new System.Drawing.Size(193, 209);
		fPanelMemberPropsBorder.TabIndex = 0;
		fPanelMemberPropsBorder.Resize += new System.EventHandler(this.fPanelBorder_Resize);
		fPanelMemberPropsBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.fPanelBorder_Paint);
		fPanelMemberPropsInner.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fPanelMemberPropsInner.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
		fPanelMemberPropsInner.Location = new System.Drawing.Point(4, 4);
		fPanelMemberPropsInner.Name = "fPanelMemberPropsInner";
		fPanelMemberPropsInner.Size = new System.Drawing.Size(185, 202);
		fPanelMemberPropsInner.TabIndex = 0;
		fPanelMemberPropsInner.Resize += new System.EventHandler(this.fPanelBorder_Resize);
		fSplitterSpecial.Location = new System.Drawing.Point(160, 26);
		fSplitterSpecial.Name = "fSplitterSpecial";
		fSplitterSpecial.Size = new System.Drawing.Size(4, 212);
		fSplitterSpecial.TabIndex = 4;
		fSplitterSpecial.TabStop = false;
		fPanelMembersBorder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fPanelMembersBorder.Controls.Add(fButtonAddMember);
		fPanelMembersBorder.Controls.Add(fButtonRemoveMember);
		fPanelMembersBorder.Controls.Add(fTreeView);
		fPanelMembersBorder.Location = new System.Drawing.Point(1, 0);
		fPanelMembersBorder.Name = "fPanelMembersBorder";
		fPanelMembersBorder.Size = new System.Drawing.Size(198, 209);
		fPanelMembersBorder.TabIndex = 0;
		fPanelMembersBorder.Resize += new System.EventHandler(this.fPanelBorder_Resize);
		fPanelMembersBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.fPanelBorder_Paint);
		fButtonAddMember.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		fButtonAddMember.Enabled = false;
		fButtonAddMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fButtonAddMember.Location = new System.Drawing.Point(36, 181);
		fButtonAddMember.Name = "fButtonAddMember";
		fButtonAddMember.Size = new System.Drawing.Size(75, 24);
		fButtonAddMember.TabIndex = 2;
		fButtonAddMember.Text = "Add...";
		fToolTip.SetToolTip(this.fButtonAddMember, "Add a new topic...");
		fButtonAddMember.Click += new System.EventHandler(this.fButtonAddMember_Click);
		fButtonRemoveMember.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		fButtonRemoveMember.Enabled = false;
		fButtonRemoveMember.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fButtonRemoveMember.Location = new System.Drawing.Point(119, 181);
		fButtonRemoveMember.Name = "fButtonRemoveMember";
		fButtonRemoveMember.Size = new System.Drawing.Size(75, 24);
		fButtonRemoveMember.TabIndex = 1;
		fButtonRemoveMember.Text = "Remove";
		fToolTip.SetToolTip(this.fButtonRemoveMember, "Remove the selected member.");
		fButtonRemoveMember.Click += new System.EventHandler(this.fButtonRemoveMember_Click);
		fOpenFileDialogProject.DefaultExt = "dmproj";
		fOpenFileDialogProject.Filter = "DocMounter project|*.dmproj";
		fOpenFileDialogProject.Title = "DocMounter. Open Project";
		fOpenFileDialogAssembly.Filter = "Assembly|*.dll; *.exe";
		fOpenFileDialogAssembly.Title = "DocMounter. Open Assembly";
		fSaveFileDialogProj.DefaultExt = "dmproj";
		fSaveFileDialogProj.Filter = "DocMounter project|*.dmproj";
		fSaveFileDialogProj.Title = "DocMounter. Save Project";
		fPanelSpecial.Controls.Add(fPanelSpecialBorder);
		fPanelSpecial.Dock = System.Windows.Forms.DockStyle.Left;
		fPanelSpecial.Location = new System.Drawing.Point(0, 26);
		fPanelSpecial.Name = "fPanelSpecial";
		fPanelSpecial.Size = new System.Drawing.Size(160, 212);
		fPanelSpecial.TabIndex = 1;
		fPanelSpecial.Resize += new System.EventHandler(this.fPanelBorder_Resize);
		fPanelSpecialBorder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fPanelSpecialBorder.Controls.Add(fTreeViewSpecial);
		fPanelSpecialBorder.Controls.Add(fButtonRefreshSpecial);
		fPanelSpecialBorder.Controls.Add(fButtonCloseSpecial);
		fPanelSpecialBorder.Controls.Add(fLabelSpecial);
		fPanelSpecialBorder.Location = new System.Drawing.Point(4, 0);
		fPanelSpecialBorder.Name = "fPanelSpecialBorder";
		fPanelSpecialBorder.Size = new System.Drawing.Size(155, 209);
		fPanelSpecialBorder.TabIndex = 0;
		fPanelSpecialBorder.Resize += new System.EventHandler(this.fPanelBorder_Resize);
		fPanelSpecialBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.fPanelBorder_Paint);
		fTreeViewSpecial.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fTreeViewSpecial.FullRowSelect = true;
		fTreeViewSpecial.HotTracking = true;
		fTreeViewSpecial.Location = new System.Drawing.Point(4, 32);
		fTreeViewSpecial.Name = "fTreeViewSpecial";
		fTreeViewSpecial.ShowLines = false;
		fTreeViewSpecial.ShowPlusMinus = false;
		fTreeViewSpecial.Size = new System.Drawing.Size(147, 143);
		fTreeViewSpecial.TabIndex = 1;
		fButtonRefreshSpecial.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		fButtonRefreshSpecial.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fButtonRefreshSpecial.Location = new System.Drawing.Point(76, 181);
		fButtonRefreshSpecial.Name = "fButtonRefreshSpecial";
		fButtonRefreshSpecial.Size = new System.Drawing.Size(75, 24);
		fButtonRefreshSpecial.TabIndex = 2;
		fButtonRefreshSpecial.Text = "Refresh";
		fToolTip.SetToolTip(this.fButtonRefreshSpecial, "Refresh the members in the panel.");
		fButtonCloseSpecial.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		fButtonCloseSpecial.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fButtonCloseSpecial.Location = new System.Drawing.Point(131, 8);
		fButtonCloseSpecial.Name = "fButtonCloseSpecial";
		fButtonCloseSpecial.Size = new System.Drawing.Size(18, 18);
		fButtonCloseSpecial.TabIndex = 3;
		fButtonCloseSpecial.TabStop = false;
		fButtonCloseSpecial.Text = "x";
		fToolTip.SetToolTip(this.fButtonCloseSpecial, "Close the panel.");
		fButtonCloseSpecial.Click += new System.EventHandler(this.fButtonCloseSpecial_Click);
		fLabelSpecial.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fLabelSpecial.Location = new System.Drawing.Point(8, 8);
		fLabelSpecial.Name = "fLabelSpecial";
		fLabelSpecial.Size = new System.Drawing.Size(123, 16);
		fLabelSpecial.TabIndex = 0;
		fLabelSpecial.Text = "Special:";
		fSplitterMembers.Location = new System.Drawing.Point(364, 26);
		fSplitterMembers.Name = "fSplitterMembers";
		fSplitterMembers.Size = new System.Drawing.Size(4, 212);
		fSplitterMembers.TabIndex = 5;
		fSplitterMembers.TabStop = false;
		fPanelMembers.Controls.Add(fPanelMembersBorder);
		fPanelMembers.Dock = System.Windows.Forms.DockStyle.Left;
		fPanelMembers.Location = new System.Drawing.Point(164, 26);
		fPanelMembers.Name = "fPanelMembers";
		fPanelMembers.Size = new System.Drawing.Size(200, 212);
		fPanelMembers.TabIndex = 2;
		fPanelMembers.Resize += new System.EventHandler(this.fPanelBorder_Resize);
		fContextMenuMemberNode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
						fMenuItemMemberRename,
						fMenuItemMemberAddSubNode,
						fMenuItemMemberRemove});
		fMenuItemMemberRename.Index = 0;
		fMenuItemMemberRename.Text = "Rename";
		fMenuItemMemberRename.Click += new System.EventHandler(this.fMenuItemMemberRename_Click);
		fMenuItemMemberAddSubNode.Index = 1;
		fMenuItemMemberAddSubNode.Text = "Add...";
		fMenuItemMemberAddSubNode.Click += new System.EventHandler(this.fMenuItemMemberAddSubNode_Click);
		fMenuItemMemberRemove.Index = 2;
		fMenuItemMemberRemove.Text = "Remove";
		fMenuItemMemberRemove.Click += new System.EventHandler(this.fMenuItemMemberRemove_Click);
		fSplitterOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
		fSplitterOutput.Location = new System.Drawing.Point(0, 238);
		fSplitterOutput.Name = "fSplitterOutput";
		fSplitterOutput.Size = new System.Drawing.Size(565, 3);
		fSplitterOutput.TabIndex = 7;
		fSplitterOutput.TabStop = false;
		fSplitterOutput.Visible = false;
		fButtonCloseOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		fButtonCloseOutput.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fButtonCloseOutput.Location = new System.Drawing.Point(532, 13);
		fButtonCloseOutput.Name = "fButtonCloseOutput";
		fButtonCloseOutput.Size = new System.Drawing.Size(18, 18);
		fButtonCloseOutput.TabIndex = 1;
		fButtonCloseOutput.TabStop = false;
		fButtonCloseOutput.Text = "x";
		fToolTip.SetToolTip(this.fButtonCloseOutput, "Close the panel.");
		fButtonCloseOutput.Click += new System.EventHandler(this.fButtonCloseOutput_Click);
		fPanelOutput.Controls.Add(fGroupBoxOutput);
		fPanelOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
		fPanelOutput.Location = new System.Drawing.Point(0, 241);
		fPanelOutput.Name = "fPanelOutput";
		fPanelOutput.Size = new System.Drawing.Size(565, 176);
		fPanelOutput.TabIndex = 8;
		fPanelOutput.Visible = false;
		fGroupBoxOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fGroupBoxOutput.Controls.Add(fRichTextBoxOutput);
		fGroupBoxOutput.Controls.Add(fCheckBoxCloseOutput);
		fGroupBoxOutput.Controls.Add(fButtonCloseOutput);
		fGroupBoxOutput.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fGroupBoxOutput.Font = new System.Drawing.Font("Tahoma", 8.25F);
		fGroupBoxOutput.Location = new System.Drawing.Point(4, 0);
		fGroupBoxOutput.Name = "fGroupBoxOutput";
		fGroupBoxOutput.Size = new System.Drawing.Size(557, 172);
		fGroupBoxOutput.TabIndex = 0;
		fGroupBoxOutput.TabStop = false;
		fGroupBoxOutput.Text = " Output ";
		fRichTextBoxOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fRichTextBoxOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		fRichTextBoxOutput.Location = new System.Drawing.Point(6, 36);
		fRichTextBoxOutput.Name = "fRichTextBoxOutput";
		fRichTextBoxOutput.ReadOnly = true;
		fRichTextBoxOutput.Size = new System.Drawing.Size(544, 129);
		fRichTextBoxOutput.TabIndex = 2;
		fRichTextBoxOutput.Text = "";
		fCheckBoxCloseOutput.Checked = true;
		fCheckBoxCloseOutput.CheckState = System.Windows.Forms.CheckState.Checked;
		fCheckBoxCloseOutput.FlatStyle = System.Windows.Forms.FlatStyle.System;
		fCheckBoxCloseOutput.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		fCheckBoxCloseOutput.Location = new System.Drawing.Point(7, 13);
		fCheckBoxCloseOutput.Name = "fCheckBoxCloseOutput";
		fCheckBoxCloseOutput.Size = new System.Drawing.Size(168, 24);
		fCheckBoxCloseOutput.TabIndex = 0;
		fCheckBoxCloseOutput.Text = "Close After Compilation";
		fTreeView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		fTreeView.FullRowSelect = true;
		fTreeView.HideSelection = false;
		fTreeView.HotTracking = true;
		fTreeView.Location = new System.Drawing.Point(4, 4);
		fTreeView.Name = "fTreeView";
		fTreeView.Size = new System.Drawing.Size(190, 171);
		fTreeView.TabIndex = 0;
		fTreeView.AddNewMember += new System.EventHandler(this.fTreeView_AddNewMember);
		fTreeView.RemoveSelectedMember += new System.EventHandler(this.fTreeView_RemoveSelectedMember);
		fTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.fTreeView_AfterLabelEdit);
		fTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeView_AfterSelect);
		fTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fTreeView_MouseUp);
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(565, 417);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
						fPanelMemberProps,
						fSplitterMembers,
						fPanelMembers,
						fSplitterSpecial,
						fPanelSpecial,
						fToolBar,
						fSplitterOutput,
						fPanelOutput});
		this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Menu = fMainMenu;
		this.Name = "FormMain";
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Text = "DocMounter";
		this.Closed += new System.EventHandler(this.FormMain_Closed);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
		fPanelMemberProps.ResumeLayout(false);
		fPanelMemberPropsBorder.ResumeLayout(false);
		fPanelMembersBorder.ResumeLayout(false);
		fPanelSpecial.ResumeLayout(false);
		fPanelSpecialBorder.ResumeLayout(false);
		fPanelMembers.ResumeLayout(false);
		fPanelOutput.ResumeLayout(false);
		fGroupBoxOutput.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}


	/// <summary>
	/// Wraps the side panel's label, tree and buttons so one panel can serve different lists; each
	/// tree node's Tag holds an Item, and the caption tells which list is active.
	/// </summary>
	class Special
		{
			// Constructor
		public Special(FormMain form)
			{
			// The wrapper reads and writes the form's private controls directly, so it cannot work
			// without a form.
			if (form == null) throw new ArgumentNullException("Special.#ctor(form)");

			fForm = form;
			// Subscribed once for the wrapper's lifetime; the handlers forward to whatever
			// delegates Initialize installed last, so switching lists never stacks control
			// subscriptions.
			fForm.fButtonRefreshSpecial.Click += new EventHandler(fButtonRefreshSpecial_Click);
			fForm.fTreeViewSpecial.AfterSelect += new TreeViewEventHandler(fTreeViewSpecial_AfterSelect);
			}

			// Public Properties
		public int Count
			{
			// The item count is the count of root nodes, since Add creates only root nodes.
			get { return fForm.fTreeViewSpecial.Nodes.Count; }
			}

		public void Add(Item item)
			{
			if (item == null) throw new ArgumentNullException("Special.Add(item)");

			// The item's Text becomes the node label, and the item itself goes in Tag so
			// SelectedItem and GetItem can recover it.
			TreeNode node = new TreeNode(item.Text);
			node.Tag = item;
			fForm.fTreeViewSpecial.Nodes.Add(node);
			}

		public void Clear()
			{
			fForm.fTreeViewSpecial.Nodes.Clear();
			}

		public Item SelectedItem
			{
			get
				{
				// Null when no node is selected, or when the selected node's Tag is not an Item.
				if (fForm.fTreeViewSpecial.SelectedNode == null)
					return null;
				else
					return fForm.fTreeViewSpecial.SelectedNode.Tag as Item;
				}
			}

		public Item GetItem(int index)
			{
			// The valid range is 0 to Count-1; with 3 items, index 3 throws.
			if (index < 0 || index >= fForm.fTreeViewSpecial.Nodes.Count)
				throw new ArgumentOutOfRangeException("Special.GetItem(index)");

			return fForm.fTreeViewSpecial.Nodes[index].Tag as Item;
			}

		public void RemoveAt(int index)
			{
			if (index < 0 || index >= fForm.fTreeViewSpecial.Nodes.Count)
				throw new ArgumentOutOfRangeException("Special.RemoveAt(index)");

			fForm.fTreeViewSpecial.Nodes.RemoveAt(index);
			}

		/// <summary>
		/// Reset drops the previous list's handlers and items before the new caption and handlers
		/// are set, and then the panel is shown; callers add the items afterwards.
		/// </summary>
		public void Initialize(string caption, EventHandler itemClick, EventHandler refreshClick)
			{
			Reset();

			fForm.fLabelSpecial.Text = caption;
			fItemClick = itemClick;
			fRefreshClick = refreshClick;
			Show();
			}

		/// <summary>
		/// The splitter is disabled along with the panel so it cannot be dragged while the panel is
		/// hidden.
		/// </summary>
		public void Hide()
			{
			fForm.fPanelSpecial.Visible = false;
			fForm.fSplitterSpecial.Enabled = false;
			}

			// Public Properties
		public string Caption
			{
			// ObsoleteOnMemberRemoved compares this text with the obsolete caption to tell which
			// list is showing.
			get { return fForm.fLabelSpecial.Text; }
			}

		public bool Visible
			{
			get { return fForm.fPanelSpecial.Visible; }
			}

		/// <summary>
		/// With both delegates cleared, refresh clicks and selections in the side tree do nothing
		/// until new handlers are set.
		/// </summary>
		private void Reset()
			{
			fItemClick = null;
			fRefreshClick = null;
			Clear();
			}

		private void Show()
			{
			fForm.fPanelSpecial.Visible = true;
			fForm.fSplitterSpecial.Enabled = true;
			}

		/// <summary>
		/// These accessors add to the same fields that Initialize overwrites, so a handler added
		/// here lasts only until the next Initialize.
		/// </summary>
		public event EventHandler ItemClick
			{
			add { fItemClick += value; }
			remove { fItemClick -= value; }
			}

		public event EventHandler RefreshClick
			{
			add { fRefreshClick += value; }
			remove { fRefreshClick -= value; }
			}

		/// <summary>
		/// Raised with the wrapper as sender; nothing happens when no refresh handler is installed.
		/// </summary>
		private void fButtonRefreshSpecial_Click(object sender, EventArgs e)
			{
			if (fRefreshClick != null)
				fRefreshClick(this, e);
			}

		/// <summary>
		/// Fires on every selection in the side tree and passes the TreeViewEventArgs on as plain
		/// EventArgs; handlers read the choice through SelectedItem.
		/// </summary>
		private void fTreeViewSpecial_AfterSelect(object sender, TreeViewEventArgs e)
			{
			if (fItemClick != null)
				fItemClick(this, e);
			}

		/// <summary>
		/// Entry in the side list: Text is the label, and Tag is the payload, which the form sets
		/// to a node of the members tree.
		/// </summary>
		internal class Item
			{
			public string Text;
			public object Tag;
	
			public override string ToString()
				{
				return Text;
				}
	
			public Item(string text, object tag)
				{
				Text = text;
				Tag = tag;
				}
			}

			// Fields
		private FormMain fForm;
		/// <summary>
		/// Both delegates are null after Reset until Initialize assigns them.
		/// </summary>
		private EventHandler fItemClick;
		private EventHandler fRefreshClick;		
		
		} // Special
		
/// <summary>
/// Entry point, run in the single-threaded apartment that Windows Forms dialogs and drag-and-drop
/// need.
/// </summary>
[STAThread]
static void Main(string[] args)
	{
	string fileToLoad = null;
	// Only the first argument is used, as a project file to open at startup.
	if (args.Length > 0) fileToLoad = args[0];

	// Looks for the help file in a Docs folder under the parent of the startup folder, then beside
	// the executable; the second path is used even if that file is missing too.
	string helpPath  = Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath) + "\\Docs\\DocMounter.chm";
	if (!File.Exists(helpPath))
		{
		helpPath = System.Windows.Forms.Application.StartupPath + "\\DocMounter.chm";
		}
	HelpManager.ChmFilePath = helpPath;

	System.Windows.Forms.Application.Run(new FormMain(fileToLoad));
	}

/// <summary>
/// Constructor with no file to load.
/// </summary>
public FormMain() : this(null)
	{
	}

public FormMain(string fileToLoad)
	{
	fFileToLoad = fileToLoad;
	//
	// Required for Windows Form Designer support
	//
	InitializeComponent();
	

	
	// Order matters here. Controls must exist before the Adjust methods touch them, the Special
	// wrapper must exist before anything shows the side panel, and PropsLoad must create the
	// settings store before ShowStartForm reads or writes the last project.
	AdjustEditMemberButtons();
	fSpecial = new Special(this);
	fSpecial.Hide();
	InitMovingMembers();

	AdjustHelpSolutionControls();
	AdjustStopBuildControls();
	AdjustInsertControls();
	AdjustProjectControls();
	PropsLoad();

	if (!this.IsHandleCreated) this.CreateHandle(); // Invoke() really doesn't like anyone peeping into handle early :)
	// With a command-line file the project is loaded right here in the constructor; otherwise the
	// start dialog waits for the timer.
	ShowStartForm();
	}

protected override void Dispose(bool disposing)
	{
	if (disposing && components != null)
		{
		components.Dispose();
		}
	base.Dispose(disposing);
	}


/// <summary>
/// Aborts a running build, then asks about unsaved changes; Cancel set to true keeps the window
/// open when the user cancels or the save leaves the project modified.
/// </summary>
private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
	ProjStopExecution();
	e.Cancel = ProjSaveIfNeed();
	}

private void FormMain_Closed(object sender, System.EventArgs e)
	{
	// Settings are written only once the close has gone through, so a cancelled close saves
	// nothing.
	PropsSave();
	}

/// <summary>
/// Shared Paint handler of the border panels: it clears to the control color and draws a one-pixel
/// dark frame.
/// </summary>
private void fPanelBorder_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
	System.Windows.Forms.Control ctrl = sender as System.Windows.Forms.Control;
	if (ctrl != null)
		{
		e.Graphics.Clear(System.Drawing.SystemColors.Control);
		// Width and height are reduced by 1 because DrawRectangle covers its right and bottom edge
		// pixels; a 198-wide panel gets a frame from x=0 to x=197.
		e.Graphics.DrawRectangle(System.Drawing.SystemPens.ControlDark, ctrl.ClientRectangle.X, ctrl.ClientRectangle.Y, ctrl.ClientRectangle.Width - 1, ctrl.ClientRectangle.Height - 1);
		}
	}

/// <summary>
/// Invalidating on resize makes the frame redraw at the new size instead of leaving old edges
/// behind.
/// </summary>
private void fPanelBorder_Resize(object sender, System.EventArgs e)
	{
	System.Windows.Forms.Control ctrl = sender as System.Windows.Forms.Control;
	if (ctrl != null)
		{
		ctrl.Invalidate();
		}
	}

private void fMenuItemAbout_Click(object sender, System.EventArgs e)
	{
	FormAbout form = new FormAbout();
	form.ShowDialog(this);
	}

/// <summary>
/// Either loads the command-line file at once or hands the start dialog to a timer, whose Tick is
/// handled only after Application.Run has started the message loop and shown the form.
/// </summary>
private void ShowStartForm()
	{
	if (fFileToLoad != null)
		{
		ProjLoad(fFileToLoad, false);
		}
	else
		{
		fStartTimer = new System.Windows.Forms.Timer();
		fStartTimer.Tick += new EventHandler(StartTimer_Tick);
		fStartTimer.Interval = 1;
		fStartTimer.Start();
		}
	}

/// <summary>
/// Runs once: the timer is disposed and nulled first, so any later tick finds null and does
/// nothing.
/// </summary>
private void StartTimer_Tick(object sender, System.EventArgs e)
	{
	if (fStartTimer != null)
		{
		fStartTimer.Dispose();
		fStartTimer = null;
		
		string lastProj = fPropManager.ReadProperty(cPropNameLastProj);
		FormStartAction formStart = new FormStartAction(lastProj);
		formStart.ShowDialog(this);
		Update(); // just for quite hiding
		// LastProject loads without a save prompt since nothing is open yet; any other result
		// leaves the window without a project.
		if (formStart.Action == FormStartAction.Actions.LastProject)
			{
			ProjLoad(lastProj, false);
			}
		else if (formStart.Action == FormStartAction.Actions.New)
			{
			ProjNew();
			}
		else if (formStart.Action == FormStartAction.Actions.Load)
			{
			ProjLoad();
			}
		}
	}

#region Properties

/// <summary>
/// Creates the settings store named after the executable, then applies the saved state; each read
/// returns a sentinel on bad data, so the designer values stay in that case.
/// </summary>
void PropsLoad()
	{
	SuspendLayout();

	try
		{
		fPropManager = new ManagerProps(Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath));
		System.Windows.Forms.FormWindowState formMainState = PropFormMainStateRead();
		// A saved Minimized state matches neither branch, so the window opens with its designer
		// bounds.
		if (formMainState == System.Windows.Forms.FormWindowState.Maximized)
			{
			WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
		else if (formMainState == System.Windows.Forms.FormWindowState.Normal)
			{
			System.Drawing.Rectangle bounds = PropFormMainBoundsRead();
			// Rectangle.Empty means the saved bounds could not be parsed.
			if (bounds != System.Drawing.Rectangle.Empty)
				{
				Bounds = bounds;
				}
			}
		
		int membersWidth = PropPanelMembersWidthRead();
		// The read methods return -1 on a missing or bad value, and 0 is ignored too, so only
		// positive sizes replace the designer sizes; a saved "220" makes the members panel 220
		// wide.
		if (membersWidth > 0)
			{
			fPanelMembers.Width = membersWidth;
			}
		int specialWidth = PropPanelSpecialWidthRead();
		if (specialWidth > 0)
			{
			fPanelSpecial.Width = specialWidth;
			}
		int outputHeight = PropPanelOutputHeightRead();
		if (outputHeight > 0)
			{
			fPanelOutput.Height = outputHeight;
			}

		// checkboxes
		fCheckBoxCloseOutput.Checked  = PropCloseOutputAfterCompilationRead();
		}
	finally
		{
		// ResumeLayout runs in finally so layout does not stay suspended if a read throws.
		ResumeLayout();
		}
	}

void PropsSave()
	{
	// Bounds are saved only in the Normal state, so a maximized or minimized window keeps the last
	// normal bounds for the next start.
	if (WindowState == System.Windows.Forms.FormWindowState.Normal)
		{
		PropFormMainBoundsWrite(Bounds);
		}

	PropFormMainStateWrite(WindowState);
	PropPanelMembersWidthWrite(fPanelMembers.Width);
	PropPanelSpecialWidthWrite(fPanelSpecial.Width);
	PropPanelOutputHeightWrite(fPanelOutput.Height);
	// checkboxes
	PropCloseOutputAfterCompilationWrite(fCheckBoxCloseOutput.Checked);

	// Every value is written to the store first and then persisted in one Save call.
	fPropManager.Save();
	}

string PropLastProjRead()
	{
	return fPropManager.ReadProperty(cPropNameLastProj);
	}

void PropLastProjWrite(string value)
	{
	fPropManager.WriteProperty(cPropNameLastProj, value);
	}

/// <summary>
/// Parses the stored text with RectangleConverter; any exception, including one from a missing
/// value, yields Rectangle.Empty.
/// </summary>
System.Drawing.Rectangle PropFormMainBoundsRead()
	{
	string strBounds = fPropManager.ReadProperty(cPropNameFormMainBounds);
	try
		{
		System.Drawing.RectangleConverter conv = new System.Drawing.RectangleConverter();
		return (System.Drawing.Rectangle) conv.ConvertFrom(strBounds);
		}
	catch (Exception)
		{
		return System.Drawing.Rectangle.Empty;
		}
	}

void PropFormMainBoundsWrite(System.Drawing.Rectangle value)
	{
	System.Drawing.RectangleConverter conv = new System.Drawing.RectangleConverter();
	// ConvertTo produces the text form that ConvertFrom in PropFormMainBoundsRead parses back.
	fPropManager.WriteProperty(cPropNameFormMainBounds, conv.ConvertTo(value, typeof(string)) as string);
	}

System.Windows.Forms.FormWindowState PropFormMainStateRead()
	{
	try
		{
		// Enum.Parse on the stored name; a missing or unknown name falls back to Normal.
		return (System.Windows.Forms.FormWindowState) Enum.Parse(typeof(System.Windows.Forms.FormWindowState), fPropManager.ReadProperty(cPropNameFormMainState));
		}
	catch (Exception)
		{
		return System.Windows.Forms.FormWindowState.Normal;
		}
	}

void PropFormMainStateWrite(System.Windows.Forms.FormWindowState value)
	{
	fPropManager.WriteProperty(cPropNameFormMainState, value.ToString());
	}

int PropPanelMembersWidthRead()
	{
	try
		{
		// A missing or non-numeric value makes int.Parse throw, and the catch turns that into -1.
		return int.Parse(fPropManager.ReadProperty(cPropNamePanelMembersWidth));
		}
	catch (Exception)
		{
		return -1;
		}
	}

void PropPanelMembersWidthWrite(int value)
	{
	fPropManager.WriteProperty(cPropNamePanelMembersWidth, value.ToString());
	}

int PropPanelSpecialWidthRead()
	{
	try
		{
		return int.Parse(fPropManager.ReadProperty(cPropNamePanelSpecialWidth));
		}
	catch (Exception)
		{
		return -1;
		}
	}

void PropPanelSpecialWidthWrite(int value)
	{
	fPropManager.WriteProperty(cPropNamePanelSpecialWidth, value.ToString());
	}

int PropPanelOutputHeightRead()
	{
	try
		{
		return int.Parse(fPropManager.ReadProperty(cPropNamePanelOutputHeight));
		}
	catch (Exception)
		{
		return -1;
		}
	}

void PropPanelOutputHeightWrite(int value)
	{
	fPropManager.WriteProperty(cPropNamePanelOutputHeight, value.ToString());
	}


bool PropCloseOutputAfterCompilationRead()
	{
	try
		{
		// A missing or malformed value gives false, so the checkbox then starts cleared even
		// though the designer checks it.
		return bool.Parse(fPropManager.ReadProperty(cPropCloseOutputAfterCompilation));
		}
	catch (Exception)
		{
		return false;
		}
	}

void PropCloseOutputAfterCompilationWrite(bool value)
	{
	fPropManager.WriteProperty(cPropCloseOutputAfterCompilation, value.ToString());
	}
#endregion


#region Project
/// <summary>
/// Body of the worker thread. It runs fMehtodToExecuteInBkThread and marks the task as finishing.
/// In finally it clears the execution state under the lock, then sends the UI restore calls through
/// Invoke, which blocks until each one finishes on the UI thread.
/// </summary>
void ProjExecutionThreadProc()
	{
	try
		{
		try
			{
			// fire the button
			this.Invoke(new System.Windows.Forms.MethodInvoker(AdjustStopBuildControls));
			// DisableAllControlsExceptOutput also turned Stop off; the Invoke just above turns it
			// back on, because fCurrentlyExecutingThread is already set by then.
			if (fMehtodToExecuteInBkThread != null)
				fMehtodToExecuteInBkThread();
			
			// Under the lock, ProjStopExecution either aborts before this point or sees the flag
			// and leaves the thread alone.
			lock(this)
				{
				fCurrentTaskIsBeingFinished = true;	
				}
			ShowInfo("Finished!");
			}
		catch (Exception x)
			{
			// The build methods catch their own errors, but a ThreadAbortException is raised again
			// at the end of each catch block, so it reaches here and the flag selects the abort
			// message.
			if (fExecutionWasAborted)
				ShowError("Execution was aborted.");
			else
				ShowError("Unable to perform operation: " + x.Message);
			}
		}
	finally
		{
		// fire the button
		lock(this)
			{
			// Cleared before the UI calls below, so AdjustStopBuildControls then sees no running
			// build and disables Stop.
			fCurrentlyExecutingThread = null;
			fCurrentTaskIsBeingFinished = false;
			fExecutionWasAborted = false;
			}

		// EnableAllControl puts back the states saved before the build, which include Stop's old
		// state, so the Adjust calls after it recompute the controls that depend on the current
		// state.
		this.Invoke(new System.Windows.Forms.MethodInvoker(StopProcessingOutput));
		this.Invoke(new System.Windows.Forms.MethodInvoker(EnableAllControl));
		this.Invoke(new System.Windows.Forms.MethodInvoker(AdjustStopBuildControls));
		this.Invoke(new System.Windows.Forms.MethodInvoker(AdjustInsertControls));
		
		this.Invoke(new System.Windows.Forms.MethodInvoker(AdjustHelpSolutionControls));
		}
	}

/// <summary>
/// Stop is usable only while a worker thread is registered.
/// </summary>
void AdjustStopBuildControls()
	{
	bool enabled = ProjIsExecuting();
	fToolBarButtonStop.Enabled = enabled;
	fMenuItemStopBuild.Enabled = enabled;
	}

/// <summary>
/// Aborts the worker at most once, and never when nothing runs or the work has already finished.
/// </summary>
void ProjStopExecution()
	{
	lock(this)
		{
		if (fCurrentlyExecutingThread != null && !fCurrentTaskIsBeingFinished && !fExecutionWasAborted)
			{
			fExecutionWasAborted = true;
			fCurrentlyExecutingThread.Abort();
			}
		}
	}

/// <summary>
/// Reads the thread field under the same lock the worker uses to clear it.
/// </summary>
bool ProjIsExecuting()
	{
	bool retVal;
	lock(this)
		{
		retVal = fCurrentlyExecutingThread != null;
		}
	return retVal;
	}

void ProjExecuteInBkThread(System.Windows.Forms.MethodInvoker mehtodToExecuteInBkThread)
	{
	if (mehtodToExecuteInBkThread == null)
		new ArgumentNullException("mehtodToExecuteInBkThread");

	fMehtodToExecuteInBkThread = mehtodToExecuteInBkThread;

	// The UI is locked down and the output panel shown before the thread starts, because the
	// worker's first action is an Invoke that works on these controls.
	DisableAllControlsExceptOutput();
	StartProcessingOutput();
	System.Threading.Thread newThread = new System.Threading.Thread(new System.Threading.ThreadStart(ProjExecutionThreadProc));
	// As a background thread it does not keep the process alive once the foreground threads have
	// ended.
	newThread.IsBackground = true;
	// Set before Start so ProjIsExecuting is already true when the worker asks the UI thread to
	// enable Stop.
	fCurrentlyExecutingThread = newThread;
	newThread.Start();
	}


/// <summary>
/// Starts a project from an assembly chosen in a file dialog; returns early if the user cancels the
/// save prompt.
/// </summary>
void ProjNew()
	{
	if (ProjSaveIfNeed()) return;
	
	if (fOpenFileDialogAssembly.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
		{
		Update();
		System.Windows.Forms.Cursor oldCursor = Cursor.Current;
		Cursor.Current = Cursors.WaitCursor;
		
		try
			{
			fProj = new Project(fOpenFileDialogAssembly.FileName);
			// A new project has no file yet, so the first ProjSave asks for one; FormInsertTag is
			// given the same path.
			fProjPath = null;
			FormInsertTag.ProjectPath = fProjPath;
			TreeViewPopulate(fProj);
			}
		catch (Exception x)
			{
			fProj = null;
			fProjPath = null;
			FormInsertTag.ProjectPath = fProjPath;			
			// On failure the tree is emptied so it never shows members of a project that is no
			// longer open.
			fTreeView.Nodes.Clear();
			ShowError("Unable to create new project: " + x.Message);
			}
		
		Cursor.Current = oldCursor;
		
		// Runs after both success and failure, so the property panel and the commands match the
		// new, possibly null, fProj.
		RefreshProps();
		FormInsertTag.RefreshForm();
		AdjustEditMemberButtons();
		AdjustHelpSolutionControls();
		AdjustProjectControls();
		}
	}

/// <summary>
/// Loads a project file; with saveOld true the current project is first offered for saving, and a
/// cancel there stops the load.
/// </summary>
void ProjLoad(string path, bool saveOld)
	{
	if (saveOld && ProjSaveIfNeed()) return;
	
	System.Windows.Forms.Cursor oldCursor = Cursor.Current;
	Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
	try
		{
		// Cleared before loading, so a failed load leaves an empty tree.
		fTreeView.Nodes.Clear();
		fProj = Project.Load(path);
		fProjPath = path;
		FormInsertTag.ProjectPath = fProjPath;
		TreeViewPopulate(fProj);
		// Stored as the last project only when the load succeeded, for the start dialog's
		// last-project choice.
		PropLastProjWrite(fProjPath);
		}
	catch (Exception x)
		{
		fProj = null;
		fProjPath = null;
		FormInsertTag.ProjectPath = fProjPath;
		// Unlike the other error messages, this one appends the stack trace.
		ShowError("Unable to load project: " + x.Message + x.StackTrace);
		}
	
	Cursor.Current = oldCursor;
	
	RefreshProps();
	FormInsertTag.RefreshForm();
	AdjustEditMemberButtons();
	AdjustHelpSolutionControls();
	AdjustProjectControls();
	}


/// <summary>
/// Asks about unsaved changes before the file dialog, then loads without asking again.
/// </summary>
void ProjLoad()
	{
	if (ProjSaveIfNeed()) return;
	
	if (fOpenFileDialogProject.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
		{
		Update();
		ProjLoad(fOpenFileDialogProject.FileName, false);
		}
	}

/// <summary>
/// Saves fProj to fProjPath, asking for a path the first time; does nothing when no project is
/// open.
/// </summary>
void ProjSave()
	{
	if (fProj != null)
		{
		try
			{
			// Commits the property editor first so pending edits are part of the saved project.
			CommitChanges();
			if (fProjPath == null)
				{
				// Cancelling the dialog returns before saving, so Modified stays true and
				// ProjSaveIfNeed reports a cancel.
				if (fSaveFileDialogProj.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;
				Update();
				// The path is stored before Save runs, so it stays set even if the save throws.
				fProjPath = fSaveFileDialogProj.FileName;
				FormInsertTag.ProjectPath = fProjPath;
				}
			
			System.Windows.Forms.Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			fProj.Save(fProjPath);
			Cursor.Current = oldCursor;
			
			PropLastProjWrite(fProjPath);
			}
		catch (Exception x)
			{
			ShowError("Unable to save project: " + x.Message);
			}
		}
	}

/// <summary>
/// This returns true when the user chooses Cancel. If the user chooses No, changes are
/// discarded; if Yes, the project is saved and false is returned, or true when it stays unsaved.
/// </summary>
bool ProjSaveIfNeed() // returns true if to cancel current task
	{
	// Commits first so Modified counts edits still pending in the property editor.
	CommitChanges();
	
	if (fProj != null && fProj.Modified)
		{
		System.Windows.Forms.DialogResult res = ShowQuestion("Save changes?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
		if (res == System.Windows.Forms.DialogResult.Cancel)
			{
			return true;
			}
		else if (res == System.Windows.Forms.DialogResult.Yes)
			{
			ProjSave();
			return fProj.Modified;
			}		
		}
	return false;
	}

/// <summary>
/// Yes passes true to LoadDescAttrs to override current values, No passes false, and Cancel returns
/// without loading.
/// </summary>
void ProjLoadDescAttrs()
	{
	if (fProj != null)
		{
		CommitChanges();
		
		System.Windows.Forms.DialogResult res = ShowQuestion("Override current values?", System.Windows.Forms.MessageBoxButtons.YesNoCancel);
		if (res == System.Windows.Forms.DialogResult.Cancel) return;
		
		bool overrideCurrent = (res == System.Windows.Forms.DialogResult.Yes);
		
		System.Windows.Forms.Cursor oldCursor = Cursor.Current;
		Cursor.Current = Cursors.WaitCursor;
		fProj.LoadDescAttrs(overrideCurrent);
		// RefreshProps reloads the selected member's editor so it shows the values the load may
		// have changed.
		RefreshProps();
		Cursor.Current = oldCursor;
		}
	}

/// <summary>
/// UI-thread half of a build: it commits edits, then hands the matching BkThread method to
/// ProjExecuteInBkThread. The catch covers only failures while starting the thread.
/// </summary>
void ProjBuildXmlSummaries()
	{
	if (fProj != null)
		{
		try
			{
			CommitChanges();
			ProjExecuteInBkThread(new System.Windows.Forms.MethodInvoker(this.ProjBuildXmlSummariesBkThread));
			}
		catch(Exception x)
			{
			ShowError("Unable to build xml help: " + x.Message);
			}
		}
	}

/// <summary>
/// Worker-thread half of a build: it runs the build with ThreadSafeProcessStep as the progress
/// callback, then writes a final main step.
/// </summary>
void ProjBuildXmlSummariesBkThread()
	{
	if (fProj != null)
		{
		try
			{
			// The project reports each step through this delegate, and ThreadSafeProcessStep
			// carries it over to the output box on the UI thread.
			fProj.BuildXmlSummaries(new ProcessStepDelegate(this.ThreadSafeProcessStep));
			ThreadSafeProcessStep("Complete", false);
			}
		catch(Exception x)
			{
			// After an abort, the message is left to ProjExecutionThreadProc.
			if (!fExecutionWasAborted)
				ShowError("Unable to build xml help: " + x.Message);
			}
		}
	}

/// <summary>
/// Same two-part pattern; this build also receives fProjPath, which is null for a project never
/// saved.
/// </summary>
void ProjBuildXmlComplete()
	{
	if (fProj != null)
		{
		try
			{
			CommitChanges();
			ProjExecuteInBkThread(new System.Windows.Forms.MethodInvoker(this.ProjBuildXmlCompleteBkThread));
			}
		catch(Exception x)
			{
			ShowError("Unable to build xml help: " + x.Message);
			}
		}
	}

void ProjBuildXmlCompleteBkThread()
	{
	if (fProj != null)
		{
		try
			{
			fProj.BuildXmlComplete(fProjPath, new ProcessStepDelegate(this.ThreadSafeProcessStep));
			ThreadSafeProcessStep("Complete", false);
			}
		catch(Exception x)
			{
			if (!fExecutionWasAborted)
				ShowError("Unable to build xml help: " + x.Message);
			}
		}
	}

/// <summary>
/// Here the try also covers the null check, but the flow matches the other builds.
/// </summary>
void ProjBuildAdditionalTopics()
	{
	try
		{
		if (fProj != null)
			{
			CommitChanges();
			ProjExecuteInBkThread(new System.Windows.Forms.MethodInvoker(this.ProjBuildAdditionalTopicsBkThread));
			}
		}
	catch(Exception x)
		{
		ShowError("Unable to build additional topics: " + x.Message);
		}
	}

void ProjBuildAdditionalTopicsBkThread()
	{
	if (fProj != null)
		{
		try
			{
			fProj.BuildAdditionalTopics(fProjPath, new ProcessStepDelegate(this.ThreadSafeProcessStep));
			ThreadSafeProcessStep("Complete", false);
			}
		catch(Exception x)
			{
			if (!fExecutionWasAborted)
				ShowError("Unable to build additional topics: " + x.Message);
			}
		}
	}

void ProjBuildHelpSolution()
	{
	try
		{
		if (fProj != null)
			{
			CommitChanges();
			ProjExecuteInBkThread(new System.Windows.Forms.MethodInvoker(this.ProjBuildHelpSolutionBkThread));
			}
		}
	catch(Exception x)
		{
		ShowError("Unable to build solution: " + x.Message);
		}
	}

void ProjBuildHelpSolutionBkThread()
	{
	if (fProj != null)
		{
		try
			{
			fProj.BuildHelpSolution(fProjPath, new ProcessStepDelegate(this.ThreadSafeProcessStep));
			ThreadSafeProcessStep("Complete", false);
			}
		catch(Exception x)
			{
			if (!fExecutionWasAborted)
				ShowError("Unable to build solution: " + x.Message);
			}
		}
	}

void ProjBuildManual()
	{
	if (fProj != null)
		{
		try
			{
			CommitChanges();
			ProjExecuteInBkThread(new System.Windows.Forms.MethodInvoker(this.ProjBuildManualBkThread));
			}
		catch(Exception x)
			{
			ShowError("Unable to build manual: " + x.Message);
			}
		}
	}

void ProjBuildManualBkThread()
	{
	if (fProj != null)
		{
		try
			{
			// As in the other builds, a failure is shown from the worker thread unless the build
			// was aborted.
			fProj.BuildManual(fProjPath, new ProcessStepDelegate(this.ThreadSafeProcessStep));
			ThreadSafeProcessStep("Complete", false);
			}
		catch(Exception x)
			{
			if (!fExecutionWasAborted)
				ShowError("Unable to build manual: " + x.Message);
			}
		}	
	}

/// <summary>
/// Needs an open project, then defers to the static Project.CanBuildHelpSolution.
/// </summary>
bool ProjCanBuildHelpSolution
	{
	get
		{
		if (fProj == null) return false;
			
		return Project.CanBuildHelpSolution;
		}
	}

/// <summary>
/// Does nothing without a project or when the project reports it cannot be viewed.
/// </summary>
void ProjViewHelpSolution()
	{
	if (fProj == null) return;

	if (fProj.CanViewHelpSolution)
		{
		fProj.ViewHelpSolution();
		}
	}

bool ProjCanViewHelpSolution
	{
	get
		{
		if (fProj == null) return false;

		return fProj.CanViewHelpSolution;
		}
	}


#endregion 

#region Obsolete members
/// <summary>
/// Turns the side panel into the obsolete-members list; ObsoleteOnMemberRemoved checks for this
/// same caption string.
/// </summary>
void ObsoleteShow()
	{
	fSpecial.Initialize("Obsolete members:", new EventHandler(ObsoleteItemClick), new EventHandler(ObsoleteRefreshClick));
	ObsoleteFill();
	}

/// <summary>
/// Collects obsolete nodes from the whole members tree and lists each one under its node text.
/// </summary>
void ObsoleteFill()
	{
	System.Collections.ArrayList obsoleteNodesList = new System.Collections.ArrayList();

	TreeViewGetObsoleteMemebers(fTreeView.Nodes, obsoleteNodesList);

	for (int i = 0; i < obsoleteNodesList.Count; i++)
		{
		System.Windows.Forms.TreeNode node = obsoleteNodesList[i] as System.Windows.Forms.TreeNode;
		fSpecial.Add(new Special.Item(node.Text, node));
		}
	}

void ObsoleteItemClick(object sender, System.EventArgs e)
	{
	Special.Item item = fSpecial.SelectedItem;
	if (item != null)
		{
		System.Windows.Forms.TreeNode node = item.Tag as System.Windows.Forms.TreeNode;
		// Skips items whose node is no longer in the members tree, as after the node was removed.
		if (node.TreeView == fTreeView)
			{
			fTreeView.SelectedNode = node;
			}
		}
	}

/// <summary>
/// Refresh rebuilds the list from the current tree.
/// </summary>
void ObsoleteRefreshClick(object sender, System.EventArgs e)
	{
	fSpecial.Clear();
	ObsoleteFill();
	}

/// <summary>
/// Keeps the obsolete list in step when a member is removed; other lists are left unchanged.
/// </summary>
private void ObsoleteOnMemberRemoved(System.Windows.Forms.TreeNode node)
	{
	if (fSpecial.Visible && fSpecial.Caption == "Obsolete members:")
		{
		// Walks backwards so RemoveAt does not shift indexes still to be checked; with items 0 to
		// 4 and a match at 2, items 1 and 0 are still visited correctly.
		for (int i = fSpecial.Count - 1; i >= 0; i--)
			{
			if (fSpecial.GetItem(i).Tag == node)
				{
				fSpecial.RemoveAt(i);
				}
			}
		}
	}
#endregion

#region Not described members

/// <summary>
/// Asks which properties to check, then lists members where any of them is blank; a cancelled
/// dialog leaves the panel unchanged.
/// </summary>
void NotDescribedMembersShow()
	{
	FormChooseMemberProps form = new FormChooseMemberProps();
	if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
		{
		fSpecial.Initialize("Not described members:", new EventHandler(NotDescribedItemClick), new EventHandler(NotDescribedRefreshClick));
		// Stored before NotDescribedFill, which reads it, and reused by Refresh.
		fNotDescribedPropsToInspect = form.Result;
		NotDescribedFill();
		}
	}

void NotDescribedFill()
	{
	System.Collections.ArrayList notDescribedNodesList = new System.Collections.ArrayList();

	TreeViewGetNotDescribedMemebers(fNotDescribedPropsToInspect, fTreeView.Nodes, notDescribedNodesList);

	for (int i = 0; i < notDescribedNodesList.Count; i++)
		{
		System.Windows.Forms.TreeNode node = notDescribedNodesList[i] as System.Windows.Forms.TreeNode;
		fSpecial.Add(new Special.Item(node.Text, node));
		}
	}

void NotDescribedItemClick(object sender, System.EventArgs e)
	{
	Special.Item item = fSpecial.SelectedItem;
	if (item != null)
		{
		System.Windows.Forms.TreeNode node = item.Tag as System.Windows.Forms.TreeNode;
		// Ignores items whose node has left the members tree.
		if (node.TreeView == fTreeView)
			{
			fTreeView.SelectedNode = node;
			}
		}
	}

void NotDescribedRefreshClick(object sender, System.EventArgs e)
	{
	fSpecial.Clear();
	NotDescribedFill();
	}

#endregion

#region TreeView

/// <summary>
/// Rebuilds the members tree between BeginUpdate and EndUpdate so it redraws once; the image list
/// is set before any node takes an image index.
/// </summary>
void TreeViewPopulate(Project proj)
	{
	fTreeView.BeginUpdate();
	fTreeView.ImageList = ManagerImages.ImageList;
	fTreeView.Nodes.Clear();
	TreeViewAddSubMembers(fTreeView.Nodes, proj);
	fTreeView.EndUpdate();
	}

/// <summary>
/// Adds a member's children: topics first in their given order, then the other members in
/// MemberComparer order. For children [topic T1, C, topic T2, A], T1 and T2 come first, then C and
/// A in the order the comparer gives.
/// </summary>
void TreeViewAddSubMembers(System.Windows.Forms.TreeNodeCollection nodes, IMember member)
	{
	IMember[] submembers = member.Members;
	if (submembers != null)
		{
		for (int i = 0; i < submembers.Length; i++)
			{
			if (submembers[i].Type == MemberTypes.Topic)
				{
				TreeViewAddSubMember(nodes, submembers[i], false);
				}
			}

		// Sorting happens after the topic pass, so topics keep their original order.
		System.Array.Sort(submembers, new MemberComparer());

		for (int i = 0; i < submembers.Length; i++)
			{
			if (submembers[i].Type != MemberTypes.Topic)
				{
				TreeViewAddSubMember(nodes, submembers[i], false);
				}
			}
		}
	}

/// <summary>
/// Creates a node whose Tag is the member, adds it, and recursively adds the member's children;
/// returns the node so callers can select it.
/// </summary>
System.Windows.Forms.TreeNode TreeViewAddSubMember(System.Windows.Forms.TreeNodeCollection nodes, IMember member, bool findPosition)
	{
	System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(member.DisplayName);
	node.Tag = member;
	if (member.IsObsolete)
		{
		// Obsolete members show the error image instead of their type image.
		node.SelectedImageIndex = node.ImageIndex = ManagerImages.GetImageIndexError();
		}
	else
		{
		node.SelectedImageIndex = node.ImageIndex = ManagerImages.GetMemberTypeImageIndex(member.Type);
		}

	// With findPosition, a new topic goes after the leading topics; for nodes [T1, T2, C1] the
	// loop stops at 2 and the topic is inserted there, ahead of C1. Other members are appended.
	if (findPosition && member.Type == MemberTypes.Topic)
		{
		// find the last topic node

		int i = 0;
		for (; i < nodes.Count; i++)
			{
			if ((nodes[i].Tag as IMember).Type != MemberTypes.Topic)
				{
				break;
				}
			}
		nodes.Insert(i, node);
		}
	else
		{
		nodes.Add(node);
		}
	// Children are added after the node is in the tree.
	TreeViewAddSubMembers(node.Nodes, member);
	return node;
	}

/// <summary>
/// Depth-first search for obsolete members; an obsolete node is listed, but its subtree is not
/// searched.
/// </summary>
void TreeViewGetObsoleteMemebers(System.Windows.Forms.TreeNodeCollection nodes, System.Collections.ArrayList obsoleteNodes)
	{
	if (nodes == null)
		throw new ArgumentNullException("FormMain.TreeViewGetObsoleteMemebers(nodes)");

	if (obsoleteNodes == null)
		throw new ArgumentNullException("FormMain.TreeViewGetObsoleteMemebers(obsoleteNodes)");

	for (int i = 0; i < nodes.Count; i++)
		{
		System.Windows.Forms.TreeNode node = nodes[i];
		IMember member = node.Tag as IMember;
		if (member.IsObsolete)
			{
			obsoleteNodes.Add(node);
			}
		else
			{
			TreeViewGetObsoleteMemebers(node.Nodes, obsoleteNodes);
			}
		}
	}

/// <summary>
/// Depth-first search for members with a blank property among propsToInspect; unlike the obsolete
/// search it always descends, so a parent and its child can both be listed.
/// </summary>
void TreeViewGetNotDescribedMemebers(MemberProperties propsToInspect, System.Windows.Forms.TreeNodeCollection nodes, System.Collections.ArrayList notDescribedNodes)
	{
	if (nodes == null)
		throw new ArgumentNullException("FormMain.TreeViewGetNotDescribedMemebers(nodes)");

	if (notDescribedNodes == null)
		throw new ArgumentNullException("FormMain.TreeViewGetNotDescribedMemebers(notDescribedNodes)");

	for (int i = 0; i < nodes.Count; i++)
		{
		System.Windows.Forms.TreeNode node = nodes[i];
		IMember member = node.Tag as IMember;
		// One shared flag is enough to list the member; an overlap of 0 means every inspected
		// property is filled.
		if ((member.BlankProps & propsToInspect) != 0)
			{
			notDescribedNodes.Add(node);
			}
		TreeViewGetNotDescribedMemebers(propsToInspect, node.Nodes, notDescribedNodes);
		}
	}
#endregion

#region Props
/// <summary>
/// Forwards to the current editor's Commit; does nothing when no member is selected.
/// </summary>
void CommitChanges() // We need this method because of a bug in PropertyGrid
	{
	if (fProps != null)
		{
		fProps.Commit();
        }
	}

/// <summary>
/// Shows the selected member's editor control in the inner properties panel and hides every other
/// control there; a control already in the panel is not added again.
/// </summary>
void RefreshProps()
	{
	IMember member = null;
	if (fTreeView.SelectedNode != null)
		{
		member = fTreeView.SelectedNode.Tag as IMember;
		}
		
	System.Windows.Forms.Control currentCtrl = null;
	if (member != null)
		{
		fProps = member.Props;
		if (fProps != null)
			{
			currentCtrl = fProps.Control;
			// Removing before adding keeps at most one subscription from this form on the editor,
			// however often the same member is selected again.
			member.Props.CanInsertChanged -= new DelegateCanInsertChanged(Props_CanInsertChanged);
			member.Props.CanInsertChanged += new DelegateCanInsertChanged(Props_CanInsertChanged);
			AdjustInsertControls(fProps.CanInsert);
			}
		else
			{
			AdjustInsertControls(false);
			}

		if (currentCtrl != null)
			{
			// Added only once; after that it is just docked, brought to the front and shown.
			if (!fPanelMemberPropsInner.Controls.Contains(currentCtrl))
				{
				fPanelMemberPropsInner.Controls.Add(currentCtrl);
				}
			currentCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			currentCtrl.BringToFront();
			currentCtrl.Visible = true;
			}
		}
	else
		{
		fProps = null;
		AdjustInsertControls(false);
		}

	// When there is no member or no control, currentCtrl is null and every editor control is
	// hidden.
	foreach (System.Windows.Forms.Control ctrl in fPanelMemberPropsInner.Controls)
		{
		if (currentCtrl != ctrl)
			{
			ctrl.Visible = false;
			}
		}
	}
#endregion

#region Events

#region INSERT TAG
/// <summary>
/// Member behind the selected node, or null when nothing is selected.
/// </summary>
IMember GetCurMember()
	{
	if (fTreeView.SelectedNode == null)
		return null;
	else
		return fTreeView.SelectedNode.Tag as IMember;
	}

/// <summary>
/// Opens the insert-tag form for the selected member with its editor; nothing happens without a
/// selection.
/// </summary>
void InsertTag()
	{
	IMember curMember = GetCurMember();
	if (curMember != null)
		{
		FormInsertTag.Show(curMember, fProps);
		}
	}
#endregion


/// <summary>
/// The commit must come before RefreshProps: it still targets the previously selected member's
/// editor, whose edits would otherwise be lost when fProps is replaced.
/// </summary>
private void fTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
	CommitChanges();
	RefreshProps();
	AdjustEditMemberButtons();
	}


/// <summary>
/// Remove follows the member's CanRemove; Add is enabled when the selected member takes children,
/// or else when the project itself takes top-level members.
/// </summary>
void AdjustEditMemberButtons()
	{
	if (fTreeView.SelectedNode != null)
		{
		IMember member = fTreeView.SelectedNode.Tag as IMember;
		
		if (member.CanRemove)
			{
			fButtonRemoveMember.Enabled = true;
			}
		else
			{
			fButtonRemoveMember.Enabled = false;
			}
		
		if (member.AllowedToAddMemberTypes != 0)
			{
			fButtonAddMember.Enabled = true;
			}
		else
			{
			fButtonAddMember.Enabled = CanAddMemberToProj();
			}
		}
	else
		{
		fButtonRemoveMember.Enabled = false;
		fButtonAddMember.Enabled = CanAddMemberToProj();
		}
	}

private void fButtonRemoveMember_Click(object sender, System.EventArgs e)
	{
	RemoveSelectedMember();
	}

/// <summary>
/// Throws when nothing is selected or the member cannot be removed; the Remove button and context
/// item are enabled only when removal is allowed.
/// </summary>
void RemoveSelectedMember()
	{
	if (fTreeView.SelectedNode == null) throw new Exception("FormMain.RemoveSelectedMember: No members are selected.");
	
	System.Windows.Forms.TreeNode selNode = fTreeView.SelectedNode;
	if (!(selNode.Tag as IMember).CanRemove) throw new Exception("FormMain.RemoveSelectedMember: Cannot remove the selected member.");
		
	(selNode.Tag as IMember).Remove();
	// The model member is removed first, then its node.
	selNode.Remove();
	// The removed node is still a valid reference for matching list items by identity.
	ObsoleteOnMemberRemoved(selNode);
	}

private void fButtonAddMember_Click(object sender, System.EventArgs e)
	{
	AddMember(false);
	}

private void fTreeView_AddNewMember(object sender, System.EventArgs e)
	{
	AddMember(true);
	}

private void fTreeView_RemoveSelectedMember(object sender, System.EventArgs e)
	{
	RemoveSelectedMember();
	}

/// <summary>
/// Asks for a member type, name and destination, creates the member through the project, and adds
/// it under the project or the selected member; toSelectedMember tells the dialog where the request
/// came from.
/// </summary>
void AddMember(bool toSelectedMember)
	{
	if (fProj == null) return;
	
	// Passes 0 as the selected member's allowed types when nothing is selected.
	FormAddMember form = new FormAddMember(((IMember)fProj).AllowedToAddMemberTypes, (fTreeView.SelectedNode != null ? (fTreeView.SelectedNode.Tag as IMember).AllowedToAddMemberTypes : 0), toSelectedMember);
	if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
		IMember destMember;
		System.Windows.Forms.TreeNodeCollection nodes;
		if (form.AddToProject)
			{
			destMember = fProj;
			nodes = fTreeView.Nodes;
			}
		else if (form.AddToSelected && fTreeView.SelectedNode != null)
			{
			destMember = fTreeView.SelectedNode.Tag as IMember;
			nodes = fTreeView.SelectedNode.Nodes;
			}
		else
			{
			// Any other outcome, including adding to the selection while nothing is selected, adds
			// nothing.
			return;
			}
		
		// The model is updated before the tree node is created for the new member.
		IMember newMember = fProj.CreateMember(form.MemberType, form.MemberName);
		destMember.AddSubMember(newMember);
		// Selecting the new node raises AfterSelect, which commits edits and shows the new
		// member's editor.
		fTreeView.SelectedNode = TreeViewAddSubMember(nodes, newMember, true);
		}
	}


/// <summary>
/// Keeps the insert-tag commands in step as the current editor's ability to insert changes.
/// </summary>
void Props_CanInsertChanged(bool canInsert)
	{
	AdjustInsertControls(canInsert);
	}

/// <summary>
/// Reads the project's allowed top-level member types through IMember; 0 means nothing can be added
/// to it.
/// </summary>
bool CanAddMemberToProj()
	{
	IMember proj = fProj;
	return proj != null && proj.AllowedToAddMemberTypes != 0;
	}

/// <summary>
/// Starts in-place editing of the selected node; label editing is on only for this edit, and
/// AfterLabelEdit turns it off.
/// </summary>
void RenameSelectedMember()
	{
	if (fTreeView.SelectedNode == null) throw new Exception("FormMain.RenameSelectedMember: No members are selected.");
	System.Windows.Forms.TreeNode selNode = fTreeView.SelectedNode;
	if (!(selNode.Tag as IMember).CanRename) throw new Exception("FormMain.RenameSelectedMember: Cannot rename the selected member.");

	fTreeView.LabelEdit = true;
	// The label is switched to the member's editable name, which may differ from its display name.
	selNode.Text = (selNode.Tag as IMember).GetNameToEdit();
	selNode.BeginEdit();
	}

private void fTreeView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
	{
	fTreeView.LabelEdit = false;
	IMember member = e.Node.Tag as IMember;
	// Label is null when the edit was cancelled, and the name then stays as it was.
	if (e.Label != null)
		{
		member.Rename(e.Label);
		}
	// Cancelling the edit stops the tree from keeping the raw typed text; the node shows whatever
	// DisplayName the member gives after Rename.
	e.CancelEdit = true;
	e.Node.Text = member.DisplayName;
	}

/// <summary>
/// Recomputes the insert-tag state from the selected member's editor; false when there is no member
/// or no editor.
/// </summary>
void AdjustInsertControls()
	{
	bool canInsert = false;
	IMember member = GetCurMember();
	if (member != null)
		{
		IMemberProps props = member.Props;
		if (props != null)
			{
			canInsert = props.CanInsert;
			}
		}
	AdjustInsertControls(canInsert);
	}

/// <summary>
/// Enables the project-dependent commands when a project is open; the help-solution commands are
/// left to AdjustHelpSolutionControls, because they depend on more than fProj.
/// </summary>
void AdjustProjectControls()
	{
	bool enabled = fProj != null;
	
	fMenuItemSaveProj.Enabled = enabled;
	fToolBarButtonSaveProj.Enabled = enabled;
	
	fMenuItemLoadDescAttrs.Enabled = enabled;
	fMenuItemGetObsoleteMemebers.Enabled = enabled;
	fMenuItemNotDescribedMembers.Enabled = enabled;
	fMenuItemProjProps.Enabled = enabled;
	fMenuItemBuildXmlSummaries.Enabled = enabled;
	fMenuItemBuidXmlComplete.Enabled = enabled;
	fMenuItemAdditionalTopics.Enabled = enabled;
	
	fMenuItemManual.Enabled = enabled;
	
	fToolBarButtonBuildXmlSummaries.Enabled = enabled;
	fToolBarButtonBuildCompleteXml.Enabled = enabled;
	fToolBarButtonBuildAdditionalTopics.Enabled = enabled;
	fToolBarButtonBuildManual.Enabled = enabled;
	}

/// <summary>
/// Build and view each follow their own check, so either one can be enabled without the other.
/// </summary>
public void AdjustHelpSolutionControls()
	{
	bool canBuild = ProjCanBuildHelpSolution;
	bool canView = ProjCanViewHelpSolution;
	
	fMenuItemHelpSolution.Enabled = canBuild;
	fToolBarButtonBuildHelpSolution.Enabled = canBuild;
	fMenuItemViewHelpSolution.Enabled = canView;
	fToolBarButtonViewHelpSolution.Enabled = canView;
	}

/// <summary>
/// The separator before the insert-tag button follows the same state.
/// </summary>
void AdjustInsertControls(bool canInsert)
	{
	fToolBarButtonInsertTag.Enabled = canInsert;
	fToolBarSeparatorInsertTag.Enabled = canInsert;
	fMenuItemInsertTag.Enabled = canInsert;
	}

/// <summary>
/// Maps each toolbar button to the same action its menu item runs; separators match no branch.
/// </summary>
private void fToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
	{
	if (e.Button == fToolBarButtonNewProj)
		{
		ProjNew();
		}
	else if (e.Button == fToolBarButtonLoadProj)
		{
		ProjLoad();
		}
	else if (e.Button == fToolBarButtonSaveProj)
		{
		ProjSave();
		}
	else if (e.Button == fToolBarButtonInsertTag)
		{
		InsertTag();
		}
	else if (e.Button == fToolBarButtonBuildXmlSummaries)
		{
		ProjBuildXmlSummaries();
		}
	else if (e.Button == fToolBarButtonBuildCompleteXml)
		{
		ProjBuildXmlComplete();
		}
	else if (e.Button == fToolBarButtonBuildAdditionalTopics)
		{
		ProjBuildAdditionalTopics();
		}
	else if (e.Button == fToolBarButtonBuildManual)
		{
		ProjBuildManual();
		}
	else if (e.Button == fToolBarButtonBuildHelpSolution)
		{
		ProjBuildHelpSolution();
		}
	else if (e.Button == fToolBarButtonStop)
		{
		// Stop acts only while a build runs; ProjStopExecution checks this again under its lock.
		if (ProjIsExecuting())
			{
			ProjStopExecution();
			}
		}
	else if (e.Button == fToolBarButtonViewHelpSolution)
		{
		ProjViewHelpSolution();
		}
	}


void fMenuItemExit_Click(object sender, System.EventArgs e)
	{
	Close();
	}

void fMenuItemLoadProj_Click(object sender, System.EventArgs e)
	{
	ProjLoad();
	}

void fMenuItemNewProj_Click(object sender, System.EventArgs e)
	{
	ProjNew();
	}

void fMenuItemSaveProj_Click(object sender, System.EventArgs e)
	{
	ProjSave();
	}

void fMenuItemLoadDescAttrs_Click(object sender, System.EventArgs e)
	{
	ProjLoadDescAttrs();
	}

void fMenuItemBuildXmlSummaries_Click(object sender, System.EventArgs e)
	{
	ProjBuildXmlSummaries();
	}

void fMenuItemBuidXmlComplete_Click(object sender, System.EventArgs e)
	{
	ProjBuildXmlComplete();
	}

void fMenuItemAdditionalTopics_Click(object sender, System.EventArgs e)
	{
	ProjBuildAdditionalTopics();
	}

void fMenuItemHelpSolution_Click(object sender, System.EventArgs e)
	{
	ProjBuildHelpSolution();
	}

/// <summary>
/// Shows the project properties dialog and, if the project then needs reloading, reloads it from
/// its file.
/// </summary>
void menuItemProjProps_Click(object sender, System.EventArgs e)
	{
	if (fProj == null) return;

	// The dialog receives fProjPath for two of its arguments.
	new FormProjProps(fProj, fProjPath, fProjPath).ShowDialog(this);
	
	if (fProj.NeedsReloading)
		{
		// The user may save pending edits first; a project never saved has no file to reload.
		if (ManagerMessages.ShowQuestion(this, "The project needs to be reloaded in order to apply the changes. Reload the project?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) return;
		if (ProjSaveIfNeed() || fProjPath == null) return;
		ProjLoad(fProjPath, false);
		}
	}

private void fMenuItemInsertTag_Click(object sender, System.EventArgs e)
	{
	InsertTag();
	}

private void fMenuItemGetObsoleteMemebers_Click(object sender, System.EventArgs e)
	{
	ObsoleteShow();
	}

private void fMenuItemNotDescribedMembers_Click(object sender, System.EventArgs e)
	{
	NotDescribedMembersShow();
	}

private void fMenuItemStopBuild_Click(object sender, System.EventArgs e)
	{
	ProjStopExecution();
	}

private void fMenuItemManual_Click(object sender, System.EventArgs e)
	{
	ProjBuildManual();
	}

private void fMenuItemViewHelpSolution_Click(object sender, System.EventArgs e)
	{
	ProjViewHelpSolution();
	}

/// <summary>
/// Opens the manual through the shell's open verb.
/// </summary>
private void fMenuItemShowManual_Click(object sender, System.EventArgs e)
	{
	// Sets the working directory to this module's folder, so the relative paths below resolve from
	// there.
	System.Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(typeof(FormMain).Module.FullyQualifiedName);

	System.Diagnostics.Process process = new System.Diagnostics.Process();
	process.StartInfo.Verb = "open";
	string docFile = @"..\Docs\DocMounterManual.pdf";
	// Tries a Docs folder in the parent of the module's folder first, then the module's own
	// folder.
	if (!File.Exists(docFile))
		{
		docFile = @"DocMounterManual.pdf";
		}
	process.StartInfo.FileName = docFile;
	process.StartInfo.CreateNoWindow = true;
	// A failure to start, such as a missing file or no program for the file type, is silently
	// ignored.
	try
		{
		process.Start();
		}
	catch (Exception)
		{
		}
	}

private void fMenuItemShowHelp_Click(object sender, System.EventArgs e)
	{
	HelpManager.ShowHelp(this, null, null);
	}
#endregion

#region Messages
/// <summary>
/// Thin wrappers that pass this form as owner to ManagerMessages; ShowError and ShowInfo are also
/// called from the worker thread.
/// </summary>
System.Windows.Forms.DialogResult ShowInfo(string message)
	{
	return ManagerMessages.ShowInfo(this, message);
	}

System.Windows.Forms.DialogResult ShowError(string message)
	{
	return ManagerMessages.ShowError(this, message);
	}

System.Windows.Forms.DialogResult ShowQuestion(string message, System.Windows.Forms.MessageBoxButtons buttons)
	{
	return ManagerMessages.ShowQuestion(this, message, buttons);
	}
#endregion

/// <summary>
/// Hides the side panel; its list and handlers stay until the next Initialize.
/// </summary>
private void fButtonCloseSpecial_Click(object sender, System.EventArgs e)
	{
	fSpecial.Hide();
	}

/// <summary>
/// A right-click selects the node under the pointer, which raises AfterSelect, and shows the
/// context menu only if the member allows at least one action.
/// </summary>
private void fTreeView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
	{
	if (e.Button != System.Windows.Forms.MouseButtons.Right) return;
	
	System.Windows.Forms.TreeNode node = fTreeView.GetNodeAt(e.X, e.Y);
	if (node == null) return;
	
	fTreeView.SelectedNode = node;
	IMember member = node.Tag as IMember;
	
	// No menu appears for a member that cannot be renamed, removed or given children, though the
	// node still becomes selected.
	if (!member.CanRename && !member.CanRemove && member.AllowedToAddMemberTypes == 0)
		return;
	
	fMenuItemMemberRename.Enabled = member.CanRename;
	fMenuItemMemberRemove.Enabled = member.CanRemove;
	fMenuItemMemberAddSubNode.Enabled = member.AllowedToAddMemberTypes != 0;
		
	fContextMenuMemberNode.Show(fTreeView, new System.Drawing.Point(e.X, e.Y));
	}

#region Context Menu
private void fMenuItemMemberRename_Click(object sender, System.EventArgs e)
	{
	RenameSelectedMember();
	}

private void fMenuItemMemberAddSubNode_Click(object sender, System.EventArgs e)
	{
	AddMember(true);
	}

/// <summary>
/// The context menu asks for confirmation, while the Remove button removes without asking.
/// </summary>
private void fMenuItemMemberRemove_Click(object sender, System.EventArgs e)
	{
	if (ManagerMessages.ShowQuestion(this, "Remove the selected member?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
		{
		RemoveSelectedMember();
		}
	}
#endregion

#region Output

/// <summary>
/// Shows the output panel and its splitter and empties the log before a build starts.
/// </summary>
void StartProcessingOutput()
	{
	fPanelOutput.Visible = true;
	fRichTextBoxOutput.Text = null;
	fSplitterOutput.Visible = true;
	}
	
/// <summary>
/// Called from the worker; Invoke runs ProcessStep on the UI thread and blocks the worker until it
/// returns, so steps appear in order.
/// </summary>
void ThreadSafeProcessStep(string stepDescription, bool isSubstep)
	{
	this.Invoke(new ProcessStepDelegate(ProcessStep), new object[]{stepDescription, isSubstep});
	}


/// <summary>
/// Appends one step to the log: a main step is set apart by a blank line and drawn in
/// fMainStepFont, while a substep follows on the next line.
/// </summary>
void ProcessStep(string stepDescription, bool isSubstep)
	{
	if (fMainStepFont == null)
		{
		fMainStepFont = new System.Drawing.Font(fRichTextBoxOutput.Font, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
		}
		
	// The first step gets no leading line break.
	if (fRichTextBoxOutput.TextLength > 0)
		{
		fRichTextBoxOutput.AppendText("\r\n");
		if (!isSubstep)
			{
			fRichTextBoxOutput.AppendText("\r\n");
			}
		}

	fRichTextBoxOutput.AppendText(stepDescription);
	
	if (!isSubstep)
		{
		// Selects just the appended text to apply the font. With "Start" already present and main
		// step "Build" added, the text is "Start\r\n\r\nBuild", 14 characters long, so the
		// selection starts at 9 and runs for 5.
		fRichTextBoxOutput.Select(fRichTextBoxOutput.TextLength - stepDescription.Length,
			stepDescription.Length);
		fRichTextBoxOutput.SelectionFont = fMainStepFont;
		}

	// Moves the caret to the end and scrolls there so the newest step is visible.
	fRichTextBoxOutput.Select(fRichTextBoxOutput.TextLength, 0);
	fRichTextBoxOutput.ScrollToCaret();
	}

/// <summary>
/// Hides the output after a build only when the close-after-compilation box is checked.
/// </summary>
void StopProcessingOutput()
	{
	if (fCheckBoxCloseOutput.Checked)
		{
		HideOutput();
		}
	}

void HideOutput()
	{
	fPanelOutput.Visible = false;
	fSplitterOutput.Visible = false;
	}

private void fButtonCloseOutput_Click(object sender, System.EventArgs e)
	{
	HideOutput();
	}

/// <summary>
/// Saves the Enabled state of each top-level control, menu item and toolbar button, then disables
/// them. The output panel, its splitter and the toolbar stay enabled so the log stays readable; the
/// toolbar's buttons are disabled one by one, and the worker turns Stop back on.
/// </summary>
void DisableAllControlsExceptOutput()
	{
	fDisabledControlsPrevState.Clear();
	foreach (System.Windows.Forms.Control ctrl in this.Controls)
		{
		fDisabledControlsPrevState.Add(ctrl, ctrl.Enabled);
		// Only direct children of the form are changed; their own child controls are disabled
		// through them.
		if (ctrl != fPanelOutput && ctrl != fSplitterOutput && ctrl != fToolBar)
			{
			ctrl.Enabled = false;
			}
		}

	// Top-level menus stay enabled and only their items are disabled, so Exit under File stays
	// reachable.
	foreach (System.Windows.Forms.MenuItem firstLevelItem in fMainMenu.MenuItems)
		{
		foreach (System.Windows.Forms.MenuItem item in firstLevelItem.MenuItems)
			{
			// Exit is neither disabled nor recorded, so EnableAllControl never touches it.
			if (item != fMenuItemExit)
				{
				fDisabledMenuItemsPrevState.Add(item, item.Enabled);
				item.Enabled = false;
				}
			}
		}

	foreach (System.Windows.Forms.ToolBarButton button in fToolBar.Buttons)
		{
		fDisabledMenuItemsPrevState.Add(button, button.Enabled);
		button.Enabled = false;
		}
	}

/// <summary>
/// Puts back the saved Enabled states and clears both tables; controls, items and buttons missing
/// from the tables keep their current state.
/// </summary>
void EnableAllControl()
	{
	foreach(System.Windows.Forms.Control ctrl in this.Controls)
		{
		if (fDisabledControlsPrevState.Contains(ctrl))
			{
			ctrl.Enabled = (bool) fDisabledControlsPrevState[ctrl];
			}
		}
	fDisabledControlsPrevState.Clear();

	foreach (System.Windows.Forms.MenuItem firstLevelItem in fMainMenu.MenuItems)
		{
		foreach (System.Windows.Forms.MenuItem item in firstLevelItem.MenuItems)
			{
			if (fDisabledMenuItemsPrevState.Contains(item))
				{
				item.Enabled = (bool) fDisabledMenuItemsPrevState[item];
				}
			}
		}
	
	foreach (System.Windows.Forms.ToolBarButton button in fToolBar.Buttons)
		{
		if (fDisabledMenuItemsPrevState.Contains(button))
			{
			button.Enabled = (bool) fDisabledMenuItemsPrevState[button];
			}
		}
	fDisabledMenuItemsPrevState.Clear();
	}

#endregion

#region Moving Members
/// <summary>
/// Registers the members tree with the shared drag-and-drop manager and subscribes to its static
/// events; the constructor calls it once.
/// </summary>
public void InitMovingMembers()
	{
	ManagerTreeViewDragAndDrop.Init(fTreeView);
	ManagerTreeViewDragAndDrop.BeginDrag += new ManagerTreeViewDragAndDropBeginDragEventHandler(this.ManagerTreeViewDragAndDrop_BeginDrag);
	ManagerTreeViewDragAndDrop.CanDropTo += new ManagerTreeViewDragAndDropCanDropToEventHandler(this.ManagerTreeViewDragAndDrop_CanDropTo);
	ManagerTreeViewDragAndDrop.Drop += new ManagerTreeViewDragAndDropDropEventHandler(this.ManagerTreeViewDragAndDrop_Drop);
	}

/// <summary>
/// Refuses the drag unless the node carries a member that reports CanMove.
/// </summary>
private void ManagerTreeViewDragAndDrop_BeginDrag(object sender, ManagerTreeViewDragAndDropBeginDragEventArgs e)
	{
	e.DoDefault = false;

	IMember member = e.DraggedNode.Tag as IMember;
	if (member == null) return;

	e.DoDefault = member.CanMove;
	}

/// <summary>
/// Decides whether the dragged member may be dropped on the target. A left-button drag can only
/// place the member before the target; other buttons accept before, after or inside, and the choice
/// is made later in Drop.
/// </summary>
private void ManagerTreeViewDragAndDrop_CanDropTo(object sender, ManagerTreeViewDragAndDropCanDropToEventArgs e)
	{
	e.CanDrop = false;

	IMember draggedMember = e.DraggedNode.Tag as IMember;
	if (draggedMember == null) return;

	IMember targetMember = e.TargetNode.Tag as IMember;
	if (targetMember == null) return;

	// The neighbours are passed so the member can check whether it fits between the target and the
	// previous or next sibling.
	System.Windows.Forms.TreeNode prevNode = TreeViewGetPrevSiblingNode(e.TargetNode);
	IMember prevMember = prevNode == null ? null : prevNode.Tag as IMember;
	
	System.Windows.Forms.TreeNode nextNode = TreeViewGetNextSiblingNode(e.TargetNode);
	IMember nextMember = nextNode == null ? null : nextNode.Tag as IMember;

	if (e.MouseButton == System.Windows.Forms.MouseButtons.Left)
		{
		e.CanDrop = draggedMember.CanPlaceBefore(targetMember, prevMember);
		}
	else
		{
		e.CanDrop = draggedMember.CanPlaceBefore(targetMember, prevMember) ||
			draggedMember.CanPlaceAfter(targetMember, nextMember) ||
			CanPlaceMemberInside(e.DraggedNode, e.TargetNode);
		}
	}

/// <summary>
/// Inside is allowed only if the target accepts every flag of the member's type and neither node is
/// an ancestor of the other.
/// </summary>
bool CanPlaceMemberInside(System.Windows.Forms.TreeNode draggedNode, System.Windows.Forms.TreeNode targetNode)
	{
	IMember member = draggedNode.Tag as IMember;
	if (member == null) return false;

	IMember dest = targetNode.Tag as IMember;
	if (dest == null) return false;

	MemberTypes reqMemberTypes = dest.AllowedToAddMemberTypes;
	// All type bits must be allowed: with allowed types A|B and a member of type A, A&(A|B) equals
	// A and passes, while a member of type C fails.
	if ((reqMemberTypes & member.Type) != member.Type)
		return false;

	// Rejects a target that already contains the dragged node at any depth.
	System.Windows.Forms.TreeNode parent = draggedNode.Parent;
	while (parent != null)
		{
		if (parent == targetNode)
			return false;
		parent = parent.Parent;
		}

	// Rejects a target inside the dragged node's own subtree, which would make the node its own
	// descendant.
	parent = targetNode.Parent;
	while (parent != null)
		{
		if (parent == draggedNode)
			return false;
		parent = parent.Parent;
		}
	return true;
	}

/// <summary>
/// Returns the previous node that shares node's parent, or null for a first child; the loop climbs
/// from PrevNode until the parents match or a root is reached.
/// </summary>
static System.Windows.Forms.TreeNode TreeViewGetPrevSiblingNode(System.Windows.Forms.TreeNode node)
	{
	System.Windows.Forms.TreeNode prevNode = node.PrevNode;
	if (prevNode != null)
		{
		while (prevNode.Parent != node.Parent)
			{
			prevNode = prevNode.Parent;
			if (prevNode.Parent == null)
				break;
			}
		if (prevNode.Parent == node.Parent)
			return prevNode;
		}
	return null;
	}

/// <summary>
/// Mirror of TreeViewGetPrevSiblingNode using NextNode; null for a last child.
/// </summary>
static System.Windows.Forms.TreeNode TreeViewGetNextSiblingNode(System.Windows.Forms.TreeNode node)
	{
	System.Windows.Forms.TreeNode nextNode = node.NextNode;
	if (nextNode != null)
		{
		while (nextNode.Parent != node.Parent)
			{
			nextNode = nextNode.Parent;
			if (nextNode.Parent == null)
				break;
			}
		if (nextNode.Parent == node.Parent)
			return nextNode;
		}
	return null;
	}

/// <summary>
/// Applies a drop to the model first, then moves the node the same way.
/// </summary>
private void ManagerTreeViewDragAndDrop_Drop(object sender, ManagerTreeViewDragAndDropDropEventArgs e)
	{
	System.Windows.Forms.TreeNode prevNode = TreeViewGetPrevSiblingNode(e.TargetNode);
	IMember prevMember = prevNode == null ? null : prevNode.Tag as IMember;
	
	System.Windows.Forms.TreeNode nextNode = TreeViewGetNextSiblingNode(e.TargetNode);
	IMember nextMember = nextNode == null ? null : nextNode.Tag as IMember;
	
	IMember draggedMember = e.DraggedNode.Tag as IMember;
	IMember targetMember = e.TargetNode.Tag as IMember;

	// A left-button drop goes straight before the target, the only placement CanDropTo allowed for
	// it.
	if (e.MouseButton == System.Windows.Forms.MouseButtons.Left)
		{
		draggedMember.PlaceBefore(targetMember, prevMember);
		TreeViewMoveNode(e.DraggedNode, e.TargetNode, true, false, false);
		}
	else
		{
		FormPlaceChoose form = new FormPlaceChoose(draggedMember.DisplayName, targetMember.DisplayName,
			draggedMember.CanPlaceBefore(targetMember, prevMember),
			CanPlaceMemberInside(e.DraggedNode, e.TargetNode),
			draggedMember.CanPlaceAfter(targetMember, nextMember));
	
		// The choice dialog opens at the pointer; closing it without OK cancels the move.
		form.Location = System.Windows.Forms.Control.MousePosition;
		if (form.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
			return;

		if (form.Before)
			draggedMember.PlaceBefore(targetMember, prevMember);
		else if (form.Inside)
			{
			// Moving inside is a removal from the current parent followed by adding under the
			// target.
			draggedMember.Remove();
			targetMember.AddSubMember(draggedMember);
			}
		else if (form.After)
			draggedMember.PlaceAfter(targetMember, nextMember);
		TreeViewMoveNode(e.DraggedNode, e.TargetNode, form.Before, form.Inside, form.After);
		}
	}

/// <summary>
/// Moves node before, after or into targetNode within one tree and selects it; exactly one
/// placement flag must be true.
/// </summary>
static void TreeViewMoveNode(System.Windows.Forms.TreeNode node, System.Windows.Forms.TreeNode targetNode, bool before, bool inside, bool after)
	{
	if (node == null)
		throw new ArgumentNullException("FormMain.TreeViewMoveNode(node)");
	
	if (targetNode == null)
		throw new ArgumentNullException("FormMain.TreeViewMoveNode(targetNode)");
	
	if (targetNode.TreeView == null)
		throw new ArgumentException("FormMain.TreeViewMoveNode(targetNode)");
	
	if (node.TreeView != targetNode.TreeView)
		throw new ArgumentException("FormMain.TreeViewMoveNode(node, targetNode)");
	
	// Each bool counts as 1 or 0, so (true, false, false) sums to 1 and passes, while (true, true,
	// false) sums to 2 and throws.
	if (Convert.ToInt32(before) + Convert.ToInt32(after) + Convert.ToInt32(inside) != 1)
		throw new ArgumentException("FormMain.TreeViewMoveNode: before, after, and inside parameters are specified incorrectly.");
	
	targetNode.TreeView.BeginUpdate();
	try
		{
		// The node is removed before the index is read, so a node moved from earlier in the same
		// list lands in the right place: with siblings [A, B, C], moving A after C removes A, C's
		// index becomes 1, and A is inserted at 2, giving [B, C, A].
		node.Remove();
		if (before || after)
			{
			System.Windows.Forms.TreeNodeCollection nodes;
			// A root-level target inserts into the tree's own node collection.
			if (targetNode.Parent != null)
				nodes = targetNode.Parent.Nodes;
			else
				nodes = targetNode.TreeView.Nodes;

			int level = before ? targetNode.Index : targetNode.Index + 1;
			nodes.Insert(level, node);
			}
		else
			{
			targetNode.Nodes.Add(node);
			}
		// Selecting the moved node raises AfterSelect, so its editor is shown.
		targetNode.TreeView.SelectedNode = node;
		}
	finally
		{
		// EndUpdate runs in finally so the tree repaints even if a step throws.
		targetNode.TreeView.EndUpdate();
		}
	}

#endregion
	}
}
