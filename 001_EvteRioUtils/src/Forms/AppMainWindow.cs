/*
 * Hosts the main editing window: a tree of project nodes, an editor panel for the selected node, a
 * find-results pane and an output pane. Menu and toolbar handlers call Proj* methods that act on
 * the single fProject field. Each TreeNode.Tag holds its IProjectNode, and a change of selection
 * commits the previous editor before the next one is shown. Build commands commit and save the
 * project, then run one of the project's build methods on a background thread. That thread reports
 * progress to the output box through Invoke and polls an abort flag guarded by lock(this).
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using EvteRio.Utils.Properties;
using QWhale.Syntax;

namespace EvteRio.Utils.Forms
{
	/// <summary>
	/// Main window.
	/// </summary>
	internal class AppMainWindow : Form
	{
		/// <summary>
		/// Window title when no project is open; SetFormTitleFromOpenedProj falls back to it when
		/// fProject is null.
		/// </summary>
		private const string cMainWinTitle = "DocMounter";
		/// <summary>
		/// Pane caption for obsolete-member searches. ObsoleteOnMemberRemoved compares the pane
		/// caption with this string to tell that the pane lists obsolete nodes, so the two must
		/// stay equal.
		/// </summary>
		private const string cFindResultsObsoleteMembers = "Obsolete members:";
		/// <summary>
		/// Pane caption after a non-described search; set through FindResultsPane.Initialize.
		/// </summary>
		private const string cFindResultsNonDescribedNodes = "Non-described nodes:";

		/// <summary>
		/// Container for the components created with it in InitializeComponent (image list, context
		/// menu, tool tip), so that Dispose releases them.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Project tree; every node's Tag is the IProjectNode it shows, and the search, drag and
		/// edit code all depend on that.
		/// </summary>
		private MainProjectTree fTreeView;
		/// <summary>
		/// Holds the editor control of each node once shown; controls are kept after use and only
		/// the selected node's editor is visible.
		/// </summary>
		private System.Windows.Forms.Panel fPanelProjectNodeEditor;
		private System.Windows.Forms.OpenFileDialog fOpenFileDialogProject;
		private System.Windows.Forms.OpenFileDialog fOpenFileDialogAssembly;
		private System.Windows.Forms.SaveFileDialog fSaveFileDialogProj;
		private System.Windows.Forms.ImageList fImageListToolBar;
		private System.Windows.Forms.Panel fPanelFindResults;
		private System.Windows.Forms.Panel fPanelProjectNodes;
		private System.Windows.Forms.Label fLabelSearchCriteria;
		private System.Windows.Forms.ToolTip fToolTip;
		private System.Windows.Forms.Panel fPanelOutput;
		private System.Windows.Forms.RichTextBox fRichTextBoxOutput;
		/// <summary>
		/// Result list inside the find-results pane; each node's Tag is a FindResultsPane.Item.
		/// </summary>
		private System.Windows.Forms.TreeView fTreeViewSpecial;
		private System.Windows.Forms.LinkLabel fLinkLabelRefreshSpecial;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStrip fToolStrip;
		private System.Windows.Forms.ToolStripButton fToolStripButtonSaveProj;
		private System.Windows.Forms.ToolStripButton fToolStripButtonInsertTag;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton fToolStripButtonBuildAndViewHxS;
		private System.Windows.Forms.ToolStripButton fToolStripButtonStop;
		private System.Windows.Forms.MenuStrip fMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuFile;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemFileNew;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemFileOpen;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemFileSave;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemFileExit;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuNode;
		private System.Windows.Forms.ContextMenuStrip fContextMenuStripNode;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemNodeConceptualTopicAdd;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemNodeConceptualTopicRemove;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemNodeConceptualTopicProperties;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuEdit;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemEditInsertTag;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuProject;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemProjectFindNonDescribedNodes;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemProjectFindObsoleteMembers;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemProjectLoadDescriptionsFromXMLFile;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemProjectLoadDescriptionsFromAttributes;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemProjectFillEmptyConceptualTopicIds;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemProjectProperties;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuBuild;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemBuildBuildHxS;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemBuildBuildManual;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemBuildXMLSummaries;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemBuildCompleteXML;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemBuildStop;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuRun;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemRunBuildViewHxS;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemRunViewBuiltHxS;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuHelp;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemHelpManual;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemHelpAbout;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuView;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemViewOutput;
		private System.Windows.Forms.Panel fPanelMain;
		private System.Windows.Forms.Splitter fSplitterSpecial;
		private System.Windows.Forms.Splitter fSplitterProjectNodes;
		private System.Windows.Forms.Splitter fSplitterOutput;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuTools;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemToolsOptions;
		private System.Windows.Forms.ToolStripButton fToolStripButtonProjectProperties;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemNodeObsoleteMemberTopicRemove;
		private PaneCaption fPaneCaptionOutput;
		private PaneCaption fPaneCaptionFindResults;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItemViewFindResults;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

		/// <summary>
		/// Wrapper over the find-results panel, list, label and refresh link. It is created in the
		/// constructor after InitializeComponent because it subscribes to those controls.
		/// </summary>
		private FindResultsPane fFindResultsPane;
		/// <summary>
		/// Delegate the worker thread runs; ProjExecuteInBkThread sets it just before starting the
		/// thread.
		/// </summary>
		private MethodInvoker fMehtodToExecuteInBkThread;
		/// <summary>
		/// Abort flag shared by the UI thread (ProjStopExecution) and the worker
		/// (ThreadSafeShouldStop), read and written under lock(this); each run resets it to false
		/// at its start.
		/// </summary>
		private bool fExecutionWasAborted;
		/// <summary>
		/// Tells the worker's finally block whether to open the built help solution once the run
		/// ends.
		/// </summary>
		private bool fViewHxSAfterBuild;
		/// <summary>
		/// Currently open project, or null when none; most Proj* methods return at once on null.
		/// </summary>
		private Project fProject;
		/// <summary>
		/// Page flags picked in the non-described dialog, kept so Refresh repeats the same search.
		/// </summary>
		private ProjectNodeEditorPages fNonDescribedPropsToInspect;
		/// <summary>
		/// Edit features of the node whose editor is showing. CommitCurProjectNodeChanges commits
		/// through it, so it still points to the previous node when a new selection arrives.
		/// </summary>
		private IProjectNodeEditFeatures fCurProjectNodeEditFeatures;
		/// <summary>
		/// Bold underlined font for main output steps, created on first use from the output box
		/// font.
		/// </summary>
		private Font fMainStepFont;

		/// <summary>
		/// Releases the container's components when disposing managed resources, then lets the base
		/// form release its handle and child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds all controls, menus and event wiring, so handler names here must match the
		/// methods below. Docked controls are laid out from the last added child back to the first.
		/// fPanelMain therefore places the bottom output pane and its splitter first, then the left
		/// panes, and the editor panel, added first, fills what remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppMainWindow));
			this.fImageListToolBar = new System.Windows.Forms.ImageList(this.components);
			this.fPanelProjectNodeEditor = new System.Windows.Forms.Panel();
			this.fOpenFileDialogProject = new System.Windows.Forms.OpenFileDialog();
			this.fOpenFileDialogAssembly = new System.Windows.Forms.OpenFileDialog();
			this.fSaveFileDialogProj = new System.Windows.Forms.SaveFileDialog();
			this.fPanelFindResults = new System.Windows.Forms.Panel();
			this.fTreeViewSpecial = new System.Windows.Forms.TreeView();
			this.fPaneCaptionFindResults = new PaneCaption();
			this.fLinkLabelRefreshSpecial = new System.Windows.Forms.LinkLabel();
			this.fLabelSearchCriteria = new System.Windows.Forms.Label();
			this.fPanelProjectNodes = new System.Windows.Forms.Panel();
			this.fTreeView = new MainProjectTree();
			this.fContextMenuStripNode = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.fToolStripMenuItemNodeConceptualTopicAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemNodeConceptualTopicRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemNodeConceptualTopicProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemNodeObsoleteMemberTopicRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuNode = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.fPanelOutput = new System.Windows.Forms.Panel();
			this.fPaneCaptionOutput = new PaneCaption();
			this.fRichTextBoxOutput = new System.Windows.Forms.RichTextBox();
			this.fToolStrip = new System.Windows.Forms.ToolStrip();
			this.fToolStripButtonSaveProj = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripButtonProjectProperties = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripButtonInsertTag = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripButtonBuildAndViewHxS = new System.Windows.Forms.ToolStripButton();
			this.fToolStripButtonStop = new System.Windows.Forms.ToolStripButton();
			this.fMenuStrip = new System.Windows.Forms.MenuStrip();
			this.fToolStripMenuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemFileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemFileOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemFileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemEditInsertTag = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuView = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemViewFindResults = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemViewOutput = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuProject = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemProjectFindNonDescribedNodes = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemProjectFindObsoleteMembers = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemProjectProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuBuild = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemBuildBuildHxS = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemBuildBuildManual = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemBuildXMLSummaries = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemBuildCompleteXML = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemBuildStop = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuRun = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemRunBuildViewHxS = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemRunViewBuiltHxS = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuTools = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.fToolStripMenuItemHelpManual = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.fToolStripMenuItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.fPanelMain = new System.Windows.Forms.Panel();
			this.fSplitterProjectNodes = new System.Windows.Forms.Splitter();
			this.fSplitterSpecial = new System.Windows.Forms.Splitter();
			this.fSplitterOutput = new System.Windows.Forms.Splitter();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.fPanelFindResults.SuspendLayout();
			this.fPanelProjectNodes.SuspendLayout();
			this.fContextMenuStripNode.SuspendLayout();
			this.fPanelOutput.SuspendLayout();
			this.fToolStrip.SuspendLayout();
			this.fMenuStrip.SuspendLayout();
			this.fPanelMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// fImageListToolBar
			// 
			this.fImageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("fImageListToolBar.ImageStream")));
			this.fImageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
			this.fImageListToolBar.Images.SetKeyName(0, "");
			this.fImageListToolBar.Images.SetKeyName(1, "");
			this.fImageListToolBar.Images.SetKeyName(2, "");
			this.fImageListToolBar.Images.SetKeyName(3, "");
			this.fImageListToolBar.Images.SetKeyName(4, "");
			this.fImageListToolBar.Images.SetKeyName(5, "");
			this.fImageListToolBar.Images.SetKeyName(6, "");
			this.fImageListToolBar.Images.SetKeyName(7, "");
			this.fImageListToolBar.Images.SetKeyName(8, "");
			this.fImageListToolBar.Images.SetKeyName(9, "");
			this.fImageListToolBar.Images.SetKeyName(10, "");
			// 
			// fPanelProjectNodeEditor
			// 
			this.fPanelProjectNodeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fPanelProjectNodeEditor.Location = new System.Drawing.Point(372, 0);
			this.fPanelProjectNodeEditor.Name = "fPanelProjectNodeEditor";
			this.fPanelProjectNodeEditor.Padding = new System.Windows.Forms.Padding(0, 3, 5, 0);
			this.fPanelProjectNodeEditor.Size = new System.Drawing.Size(544, 388);
			this.fPanelProjectNodeEditor.TabIndex = 3;
			// 
			// fOpenFileDialogProject
			// 
			this.fOpenFileDialogProject.DefaultExt = "dmproj";
			this.fOpenFileDialogProject.Filter = "DocMounter project|*.dmproj";
			this.fOpenFileDialogProject.Title = "Open Project";
			// 
			// fOpenFileDialogAssembly
			// 
			this.fOpenFileDialogAssembly.Filter = "Assembly|*.dll; *.exe";
			this.fOpenFileDialogAssembly.Multiselect = true;
			this.fOpenFileDialogAssembly.Title = "Open Assemblies";
			// 
			// fSaveFileDialogProj
			// 
			this.fSaveFileDialogProj.DefaultExt = "dmproj";
			this.fSaveFileDialogProj.Filter = "DocMounter project|*.dmproj";
			this.fSaveFileDialogProj.Title = "Save Project";
			// 
			// fPanelFindResults
			// 
			this.fPanelFindResults.Controls.Add(this.fTreeViewSpecial);
			this.fPanelFindResults.Controls.Add(this.fPaneCaptionFindResults);
			this.fPanelFindResults.Controls.Add(this.fLinkLabelRefreshSpecial);
			this.fPanelFindResults.Controls.Add(this.fLabelSearchCriteria);
			this.fPanelFindResults.Dock = System.Windows.Forms.DockStyle.Left;
			this.fPanelFindResults.Location = new System.Drawing.Point(0, 0);
			this.fPanelFindResults.Name = "fPanelFindResults";
			this.fPanelFindResults.Padding = new System.Windows.Forms.Padding(6, 3, 0, 1);
			this.fPanelFindResults.Size = new System.Drawing.Size(160, 388);
			this.fPanelFindResults.TabIndex = 1;
			// 
			// fTreeViewSpecial
			// 
			this.fTreeViewSpecial.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fTreeViewSpecial.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fTreeViewSpecial.FullRowSelect = true;
			this.fTreeViewSpecial.HideSelection = false;
			this.fTreeViewSpecial.HotTracking = true;
			this.fTreeViewSpecial.Location = new System.Drawing.Point(6, 37);
			this.fTreeViewSpecial.Name = "fTreeViewSpecial";
			this.fTreeViewSpecial.ShowLines = false;
			this.fTreeViewSpecial.ShowPlusMinus = false;
			this.fTreeViewSpecial.Size = new System.Drawing.Size(154, 350);
			this.fTreeViewSpecial.TabIndex = 1;
			// 
			// fPaneCaptionFindResults
			// 
			this.fPaneCaptionFindResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fPaneCaptionFindResults.BackColor = System.Drawing.SystemColors.Highlight;
			this.fPaneCaptionFindResults.CaptionText = "Find Results";
			this.fPaneCaptionFindResults.Location = new System.Drawing.Point(6, 3);
			this.fPaneCaptionFindResults.Name = "fPaneCaptionFindResults";
			this.fPaneCaptionFindResults.Size = new System.Drawing.Size(154, 15);
			this.fPaneCaptionFindResults.TabIndex = 5;
			this.fPaneCaptionFindResults.CloseButtonClick += new System.EventHandler(this.fPaneCaptionFindResults_CloseButtonClick);
			// 
			// fLinkLabelRefreshSpecial
			// 
			this.fLinkLabelRefreshSpecial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fLinkLabelRefreshSpecial.AutoSize = true;
			this.fLinkLabelRefreshSpecial.Location = new System.Drawing.Point(116, 21);
			this.fLinkLabelRefreshSpecial.Name = "fLinkLabelRefreshSpecial";
			this.fLinkLabelRefreshSpecial.Size = new System.Drawing.Size(44, 13);
			this.fLinkLabelRefreshSpecial.TabIndex = 4;
			this.fLinkLabelRefreshSpecial.TabStop = true;
			this.fLinkLabelRefreshSpecial.Text = "Refresh";
			// 
			// fLabelSearchCriteria
			// 
			this.fLabelSearchCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fLabelSearchCriteria.Location = new System.Drawing.Point(6, 21);
			this.fLabelSearchCriteria.Name = "fLabelSearchCriteria";
			this.fLabelSearchCriteria.Size = new System.Drawing.Size(112, 13);
			this.fLabelSearchCriteria.TabIndex = 0;
			this.fLabelSearchCriteria.Text = "<No search done>";
			// 
			// fPanelProjectNodes
			// 
			this.fPanelProjectNodes.Controls.Add(this.fTreeView);
			this.fPanelProjectNodes.Dock = System.Windows.Forms.DockStyle.Left;
			this.fPanelProjectNodes.Location = new System.Drawing.Point(166, 0);
			this.fPanelProjectNodes.Name = "fPanelProjectNodes";
			this.fPanelProjectNodes.Padding = new System.Windows.Forms.Padding(0, 3, 0, 1);
			this.fPanelProjectNodes.Size = new System.Drawing.Size(200, 388);
			this.fPanelProjectNodes.TabIndex = 2;
			// 
			// fTreeView
			// 
			this.fTreeView.ContextMenuStrip = this.fContextMenuStripNode;
			this.fTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTreeView.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fTreeView.FullRowSelect = true;
			this.fTreeView.HideSelection = false;
			this.fTreeView.HotTracking = true;
			this.fTreeView.Location = new System.Drawing.Point(0, 3);
			this.fTreeView.Name = "fTreeView";
			this.fTreeView.Size = new System.Drawing.Size(200, 384);
			this.fTreeView.TabIndex = 0;
			this.fTreeView.AddNewMember += new System.EventHandler(this.fTreeView_AddNewProjectNode);
			this.fTreeView.RemoveSelectedMember += new System.EventHandler(this.fTreeView_RemoveSelectedProjectNode);
			this.fTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeView_AfterSelect);
			// 
			// fContextMenuStripNode
			// 
			this.fContextMenuStripNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemNodeConceptualTopicAdd,
			this.fToolStripMenuItemNodeConceptualTopicRemove,
			this.toolStripSeparator4,
			this.fToolStripMenuItemNodeConceptualTopicProperties,
			this.toolStripSeparator6,
			this.fToolStripMenuItemNodeObsoleteMemberTopicRemove});
			this.fContextMenuStripNode.Name = "fContextMenuStripNode";
			this.fContextMenuStripNode.Size = new System.Drawing.Size(249, 104);
			// 
			// fToolStripMenuItemNodeConceptualTopicAdd
			// 
			this.fToolStripMenuItemNodeConceptualTopicAdd.Name = "fToolStripMenuItemNodeConceptualTopicAdd";
			this.fToolStripMenuItemNodeConceptualTopicAdd.Size = new System.Drawing.Size(248, 22);
			this.fToolStripMenuItemNodeConceptualTopicAdd.Text = "&Add Conceptual Topic...";
			this.fToolStripMenuItemNodeConceptualTopicAdd.Click += new System.EventHandler(this.fToolStripMenuItemNodeConceptualTopicAdd_Click);
			// 
			// fToolStripMenuItemNodeConceptualTopicRemove
			// 
			this.fToolStripMenuItemNodeConceptualTopicRemove.Name = "fToolStripMenuItemNodeConceptualTopicRemove";
			this.fToolStripMenuItemNodeConceptualTopicRemove.Size = new System.Drawing.Size(248, 22);
			this.fToolStripMenuItemNodeConceptualTopicRemove.Text = "&Remove Conceptual Topic";
			this.fToolStripMenuItemNodeConceptualTopicRemove.Click += new System.EventHandler(this.fToolStripMenuItemNodeConceptualTopicRemove_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(245, 6);
			// 
			// fToolStripMenuItemNodeConceptualTopicProperties
			// 
			this.fToolStripMenuItemNodeConceptualTopicProperties.Name = "fToolStripMenuItemNodeConceptualTopicProperties";
			this.fToolStripMenuItemNodeConceptualTopicProperties.Size = new System.Drawing.Size(248, 22);
			this.fToolStripMenuItemNodeConceptualTopicProperties.Text = "Conceptual Topic &Properties...";
			this.fToolStripMenuItemNodeConceptualTopicProperties.Click += new System.EventHandler(this.fToolStripMenuItemNodeConceptualTopicProperties_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(245, 6);
			// 
			// fToolStripMenuItemNodeObsoleteMemberTopicRemove
			// 
			this.fToolStripMenuItemNodeObsoleteMemberTopicRemove.Name = "fToolStripMenuItemNodeObsoleteMemberTopicRemove";
			this.fToolStripMenuItemNodeObsoleteMemberTopicRemove.Size = new System.Drawing.Size(248, 22);
			this.fToolStripMenuItemNodeObsoleteMemberTopicRemove.Text = "Remove &Obsolete Member Topic";
			this.fToolStripMenuItemNodeObsoleteMemberTopicRemove.Click += new System.EventHandler(this.fToolStripMenuItemNodeObsoleteMemberTopicRemove_Click);
			// 
			// fToolStripMenuNode
			// 
			this.fToolStripMenuNode.Name = "fToolStripMenuNode";
			this.fToolStripMenuNode.Size = new System.Drawing.Size(48, 20);
			this.fToolStripMenuNode.Text = "&Node";
			// 
			// fPanelOutput
			// 
			this.fPanelOutput.Controls.Add(this.fPaneCaptionOutput);
			this.fPanelOutput.Controls.Add(this.fRichTextBoxOutput);
			this.fPanelOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fPanelOutput.Location = new System.Drawing.Point(0, 394);
			this.fPanelOutput.Name = "fPanelOutput";
			this.fPanelOutput.Size = new System.Drawing.Size(916, 176);
			this.fPanelOutput.TabIndex = 8;
			this.fPanelOutput.Visible = false;
			// 
			// fPaneCaptionOutput
			// 
			this.fPaneCaptionOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fPaneCaptionOutput.BackColor = System.Drawing.SystemColors.Highlight;
			this.fPaneCaptionOutput.CaptionText = "Output";
			this.fPaneCaptionOutput.Location = new System.Drawing.Point(6, 1);
			this.fPaneCaptionOutput.Name = "fPaneCaptionOutput";
			this.fPaneCaptionOutput.Size = new System.Drawing.Size(905, 15);
			this.fPaneCaptionOutput.TabIndex = 3;
			this.fPaneCaptionOutput.CloseButtonClick += new System.EventHandler(this.fPaneCaptionOutput_CloseButtonClick);
			// 
			// fRichTextBoxOutput
			// 
			this.fRichTextBoxOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.fRichTextBoxOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fRichTextBoxOutput.DetectUrls = false;
			this.fRichTextBoxOutput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fRichTextBoxOutput.Location = new System.Drawing.Point(6, 19);
			this.fRichTextBoxOutput.Name = "fRichTextBoxOutput";
			this.fRichTextBoxOutput.ReadOnly = true;
			this.fRichTextBoxOutput.Size = new System.Drawing.Size(905, 154);
			this.fRichTextBoxOutput.TabIndex = 2;
			this.fRichTextBoxOutput.Text = "";
			// 
			// fToolStrip
			// 
			this.fToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripButtonSaveProj,
			this.toolStripSeparator1,
			this.fToolStripButtonProjectProperties,
			this.toolStripSeparator5,
			this.fToolStripButtonInsertTag,
			this.toolStripSeparator2,
			this.fToolStripButtonBuildAndViewHxS,
			this.fToolStripButtonStop});
			this.fToolStrip.Location = new System.Drawing.Point(0, 24);
			this.fToolStrip.Name = "fToolStrip";
			this.fToolStrip.Size = new System.Drawing.Size(916, 25);
			this.fToolStrip.TabIndex = 9;
			this.fToolStrip.Text = "Main";
			// 
			// fToolStripButtonSaveProj
			// 
			this.fToolStripButtonSaveProj.Image = global::EvteRio.Utils.Properties.Resources.File_Save;
			this.fToolStripButtonSaveProj.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fToolStripButtonSaveProj.Name = "fToolStripButtonSaveProj";
			this.fToolStripButtonSaveProj.Size = new System.Drawing.Size(91, 22);
			this.fToolStripButtonSaveProj.Text = "Save Project";
			this.fToolStripButtonSaveProj.ToolTipText = "Save Project";
			this.fToolStripButtonSaveProj.Click += new System.EventHandler(this.fToolStripButtonSaveProj_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// fToolStripButtonProjectProperties
			// 
			this.fToolStripButtonProjectProperties.Image = global::EvteRio.Utils.Properties.Resources.Project_Properties;
			this.fToolStripButtonProjectProperties.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fToolStripButtonProjectProperties.Name = "fToolStripButtonProjectProperties";
			this.fToolStripButtonProjectProperties.Size = new System.Drawing.Size(120, 22);
			this.fToolStripButtonProjectProperties.Text = "Project Properties";
			this.fToolStripButtonProjectProperties.ToolTipText = "Project properties";
			this.fToolStripButtonProjectProperties.Click += new System.EventHandler(this.fToolStripButtonProjectProperties_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
			// 
			// fToolStripButtonInsertTag
			// 
			this.fToolStripButtonInsertTag.Image = global::EvteRio.Utils.Properties.Resources.Edit_InsertTag;
			this.fToolStripButtonInsertTag.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fToolStripButtonInsertTag.Name = "fToolStripButtonInsertTag";
			this.fToolStripButtonInsertTag.Size = new System.Drawing.Size(79, 22);
			this.fToolStripButtonInsertTag.Text = "Insert Tag";
			this.fToolStripButtonInsertTag.Click += new System.EventHandler(this.fToolStripButtonInsertTag_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// fToolStripButtonBuildAndViewHxS
			// 
			this.fToolStripButtonBuildAndViewHxS.Image = ((System.Drawing.Image)(resources.GetObject("fToolStripButtonBuildAndViewHxS.Image")));
			this.fToolStripButtonBuildAndViewHxS.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fToolStripButtonBuildAndViewHxS.Name = "fToolStripButtonBuildAndViewHxS";
			this.fToolStripButtonBuildAndViewHxS.Size = new System.Drawing.Size(118, 22);
			this.fToolStripButtonBuildAndViewHxS.Text = "Build && View HxS";
			this.fToolStripButtonBuildAndViewHxS.ToolTipText = "Build & View HxS";
			this.fToolStripButtonBuildAndViewHxS.Click += new System.EventHandler(this.fToolStripButtonBuildAndViewHxS_Click);
			// 
			// fToolStripButtonStop
			// 
			this.fToolStripButtonStop.Image = global::EvteRio.Utils.Properties.Resources.Build_Stop;
			this.fToolStripButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fToolStripButtonStop.Name = "fToolStripButtonStop";
			this.fToolStripButtonStop.Size = new System.Drawing.Size(51, 22);
			this.fToolStripButtonStop.Text = "Stop";
			this.fToolStripButtonStop.ToolTipText = "Stop build action";
			this.fToolStripButtonStop.Click += new System.EventHandler(this.fToolStripButtonStop_Click);
			// 
			// fMenuStrip
			// 
			this.fMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuFile,
			this.fToolStripMenuNode,
			this.fToolStripMenuEdit,
			this.fToolStripMenuView,
			this.fToolStripMenuProject,
			this.fToolStripMenuBuild,
			this.fToolStripMenuRun,
			this.fToolStripMenuTools,
			this.fToolStripMenuHelp});
			this.fMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.fMenuStrip.Name = "fMenuStrip";
			this.fMenuStrip.Size = new System.Drawing.Size(916, 24);
			this.fMenuStrip.TabIndex = 10;
			this.fMenuStrip.Text = "menuStrip1";
			// 
			// fToolStripMenuFile
			// 
			this.fToolStripMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemFileNew,
			this.fToolStripMenuItemFileOpen,
			this.fToolStripMenuItemFileSave,
			this.toolStripMenuItem1,
			this.fToolStripMenuItemFileExit});
			this.fToolStripMenuFile.Name = "fToolStripMenuFile";
			this.fToolStripMenuFile.Size = new System.Drawing.Size(37, 20);
			this.fToolStripMenuFile.Text = "&File";
			// 
			// fToolStripMenuItemFileNew
			// 
			this.fToolStripMenuItemFileNew.Image = global::EvteRio.Utils.Properties.Resources.File_New;
			this.fToolStripMenuItemFileNew.Name = "fToolStripMenuItemFileNew";
			this.fToolStripMenuItemFileNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.fToolStripMenuItemFileNew.Size = new System.Drawing.Size(195, 22);
			this.fToolStripMenuItemFileNew.Text = "&New Project...";
			this.fToolStripMenuItemFileNew.Click += new System.EventHandler(this.fToolStripMenuItemFileNew_Click);
			// 
			// fToolStripMenuItemFileOpen
			// 
			this.fToolStripMenuItemFileOpen.Image = global::EvteRio.Utils.Properties.Resources.File_Open;
			this.fToolStripMenuItemFileOpen.Name = "fToolStripMenuItemFileOpen";
			this.fToolStripMenuItemFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.fToolStripMenuItemFileOpen.Size = new System.Drawing.Size(195, 22);
			this.fToolStripMenuItemFileOpen.Text = "&Open Project...";
			this.fToolStripMenuItemFileOpen.Click += new System.EventHandler(this.fToolStripMenuItemFileOpen_Click);
			// 
			// fToolStripMenuItemFileSave
			// 
			this.fToolStripMenuItemFileSave.Image = global::EvteRio.Utils.Properties.Resources.File_Save;
			this.fToolStripMenuItemFileSave.Name = "fToolStripMenuItemFileSave";
			this.fToolStripMenuItemFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.fToolStripMenuItemFileSave.Size = new System.Drawing.Size(195, 22);
			this.fToolStripMenuItemFileSave.Text = "&Save Project";
			this.fToolStripMenuItemFileSave.Click += new System.EventHandler(this.fToolStripMenuItemFileSave_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(192, 6);
			// 
			// fToolStripMenuItemFileExit
			// 
			this.fToolStripMenuItemFileExit.Name = "fToolStripMenuItemFileExit";
			this.fToolStripMenuItemFileExit.Size = new System.Drawing.Size(195, 22);
			this.fToolStripMenuItemFileExit.Text = "E&xit";
			this.fToolStripMenuItemFileExit.Click += new System.EventHandler(this.fToolStripMenuItemFileExit_Click);
			// 
			// fToolStripMenuEdit
			// 
			this.fToolStripMenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemEditInsertTag});
			this.fToolStripMenuEdit.Name = "fToolStripMenuEdit";
			this.fToolStripMenuEdit.Size = new System.Drawing.Size(39, 20);
			this.fToolStripMenuEdit.Text = "&Edit";
			// 
			// fToolStripMenuItemEditInsertTag
			// 
			this.fToolStripMenuItemEditInsertTag.Image = global::EvteRio.Utils.Properties.Resources.Edit_InsertTag;
			this.fToolStripMenuItemEditInsertTag.Name = "fToolStripMenuItemEditInsertTag";
			this.fToolStripMenuItemEditInsertTag.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.fToolStripMenuItemEditInsertTag.Size = new System.Drawing.Size(176, 22);
			this.fToolStripMenuItemEditInsertTag.Text = "Insert &Tag...";
			this.fToolStripMenuItemEditInsertTag.Click += new System.EventHandler(this.fToolStripMenuItemEditInsertTag_Click);
			// 
			// fToolStripMenuView
			// 
			this.fToolStripMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemViewFindResults,
			this.fToolStripMenuItemViewOutput});
			this.fToolStripMenuView.Name = "fToolStripMenuView";
			this.fToolStripMenuView.Size = new System.Drawing.Size(44, 20);
			this.fToolStripMenuView.Text = "&View";
			// 
			// fToolStripMenuItemViewFindResults
			// 
			this.fToolStripMenuItemViewFindResults.Name = "fToolStripMenuItemViewFindResults";
			this.fToolStripMenuItemViewFindResults.Size = new System.Drawing.Size(137, 22);
			this.fToolStripMenuItemViewFindResults.Text = "&Find Results";
			this.fToolStripMenuItemViewFindResults.Click += new System.EventHandler(this.fToolStripMenuItemViewFindResults_Click);
			// 
			// fToolStripMenuItemViewOutput
			// 
			this.fToolStripMenuItemViewOutput.Name = "fToolStripMenuItemViewOutput";
			this.fToolStripMenuItemViewOutput.Size = new System.Drawing.Size(137, 22);
			this.fToolStripMenuItemViewOutput.Text = "&Output";
			this.fToolStripMenuItemViewOutput.Click += new System.EventHandler(this.fToolStripMenuItemViewOutput_Click);
			// 
			// fToolStripMenuProject
			// 
			this.fToolStripMenuProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemProjectFindNonDescribedNodes,
			this.fToolStripMenuItemProjectFindObsoleteMembers,
			this.toolStripMenuItem2,
			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile,
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes,
			this.toolStripMenuItem3,
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds,
			this.toolStripMenuItem4,
			this.fToolStripMenuItemProjectProperties});
			this.fToolStripMenuProject.Name = "fToolStripMenuProject";
			this.fToolStripMenuProject.Size = new System.Drawing.Size(56, 20);
			this.fToolStripMenuProject.Text = "&Project";
			// 
			// fToolStripMenuItemProjectFindNonDescribedNodes
			// 
			this.fToolStripMenuItemProjectFindNonDescribedNodes.Name = "fToolStripMenuItemProjectFindNonDescribedNodes";
			this.fToolStripMenuItemProjectFindNonDescribedNodes.Size = new System.Drawing.Size(252, 22);
			this.fToolStripMenuItemProjectFindNonDescribedNodes.Text = "Find &Non-Described Nodes...";
			this.fToolStripMenuItemProjectFindNonDescribedNodes.Click += new System.EventHandler(this.fToolStripMenuItemProjectFindNonDescribedNodes_Click);
			// 
			// fToolStripMenuItemProjectFindObsoleteMembers
			// 
			this.fToolStripMenuItemProjectFindObsoleteMembers.Name = "fToolStripMenuItemProjectFindObsoleteMembers";
			this.fToolStripMenuItemProjectFindObsoleteMembers.Size = new System.Drawing.Size(252, 22);
			this.fToolStripMenuItemProjectFindObsoleteMembers.Text = "Find &Obsolete Members";
			this.fToolStripMenuItemProjectFindObsoleteMembers.Click += new System.EventHandler(this.fToolStripMenuItemProjectFindObsoleteMembers_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(249, 6);
			// 
			// fToolStripMenuItemProjectLoadDescriptionsFromXMLFile
			// 
			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile.Name = "fToolStripMenuItemProjectLoadDescriptionsFromXMLFile";
			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile.Size = new System.Drawing.Size(252, 22);
			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile.Text = "Load Descriptions from &XML File";
			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile.Click += new System.EventHandler(this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile_Click);
			// 
			// fToolStripMenuItemProjectLoadDescriptionsFromAttributes
			// 
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes.Name = "fToolStripMenuItemProjectLoadDescriptionsFromAttributes";
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes.Size = new System.Drawing.Size(252, 22);
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes.Text = "Load Descriptions from &Attributes";
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes.Click += new System.EventHandler(this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(249, 6);
			// 
			// fToolStripMenuItemProjectFillEmptyConceptualTopicIds
			// 
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds.Name = "fToolStripMenuItemProjectFillEmptyConceptualTopicIds";
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds.Size = new System.Drawing.Size(252, 22);
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds.Text = "Fill &Empty Conceptual Topic Id's";
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds.Click += new System.EventHandler(this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(249, 6);
			// 
			// fToolStripMenuItemProjectProperties
			// 
			this.fToolStripMenuItemProjectProperties.Image = global::EvteRio.Utils.Properties.Resources.Project_Properties;
			this.fToolStripMenuItemProjectProperties.Name = "fToolStripMenuItemProjectProperties";
			this.fToolStripMenuItemProjectProperties.Size = new System.Drawing.Size(252, 22);
			this.fToolStripMenuItemProjectProperties.Text = "&Properties...";
			this.fToolStripMenuItemProjectProperties.Click += new System.EventHandler(this.fToolStripMenuItemProjectProperties_Click);
			// 
			// fToolStripMenuBuild
			// 
			this.fToolStripMenuBuild.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemBuildBuildHxS,
			this.fToolStripMenuItemBuildBuildManual,
			this.toolStripMenuItem5,
			this.fToolStripMenuItemBuildXMLSummaries,
			this.fToolStripMenuItemBuildCompleteXML,
			this.toolStripMenuItem6,
			this.fToolStripMenuItemBuildStop});
			this.fToolStripMenuBuild.Name = "fToolStripMenuBuild";
			this.fToolStripMenuBuild.Size = new System.Drawing.Size(46, 20);
			this.fToolStripMenuBuild.Text = "&Build";
			// 
			// fToolStripMenuItemBuildBuildHxS
			// 
			this.fToolStripMenuItemBuildBuildHxS.Name = "fToolStripMenuItemBuildBuildHxS";
			this.fToolStripMenuItemBuildBuildHxS.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.fToolStripMenuItemBuildBuildHxS.Size = new System.Drawing.Size(204, 22);
			this.fToolStripMenuItemBuildBuildHxS.Text = "Build &HxS";
			this.fToolStripMenuItemBuildBuildHxS.Click += new System.EventHandler(this.fToolStripMenuItemBuildBuildHxS_Click);
			// 
			// fToolStripMenuItemBuildBuildManual
			// 
			this.fToolStripMenuItemBuildBuildManual.Name = "fToolStripMenuItemBuildBuildManual";
			this.fToolStripMenuItemBuildBuildManual.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F6)));
			this.fToolStripMenuItemBuildBuildManual.Size = new System.Drawing.Size(204, 22);
			this.fToolStripMenuItemBuildBuildManual.Text = "Build &Manual";
			this.fToolStripMenuItemBuildBuildManual.Click += new System.EventHandler(this.fToolStripMenuItemBuildBuildManual_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(201, 6);
			// 
			// fToolStripMenuItemBuildXMLSummaries
			// 
			this.fToolStripMenuItemBuildXMLSummaries.Name = "fToolStripMenuItemBuildXMLSummaries";
			this.fToolStripMenuItemBuildXMLSummaries.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.fToolStripMenuItemBuildXMLSummaries.Size = new System.Drawing.Size(204, 22);
			this.fToolStripMenuItemBuildXMLSummaries.Text = "&XML Summaries";
			this.fToolStripMenuItemBuildXMLSummaries.Click += new System.EventHandler(this.fToolStripMenuItemBuildXMLSummaries_Click);
			// 
			// fToolStripMenuItemBuildCompleteXML
			// 
			this.fToolStripMenuItemBuildCompleteXML.Name = "fToolStripMenuItemBuildCompleteXML";
			this.fToolStripMenuItemBuildCompleteXML.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F7)));
			this.fToolStripMenuItemBuildCompleteXML.Size = new System.Drawing.Size(204, 22);
			this.fToolStripMenuItemBuildCompleteXML.Text = "&Complete XML";
			this.fToolStripMenuItemBuildCompleteXML.Click += new System.EventHandler(this.fToolStripMenuItemBuildCompleteXML_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(201, 6);
			// 
			// fToolStripMenuItemBuildStop
			// 
			this.fToolStripMenuItemBuildStop.Image = global::EvteRio.Utils.Properties.Resources.Build_Stop;
			this.fToolStripMenuItemBuildStop.Name = "fToolStripMenuItemBuildStop";
			this.fToolStripMenuItemBuildStop.ShortcutKeys = System.Windows.Forms.Keys.F9;
			this.fToolStripMenuItemBuildStop.Size = new System.Drawing.Size(204, 22);
			this.fToolStripMenuItemBuildStop.Text = "&Stop";
			this.fToolStripMenuItemBuildStop.Click += new System.EventHandler(this.fToolStripMenuItemBuildStop_Click);
			// 
			// fToolStripMenuRun
			// 
			this.fToolStripMenuRun.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemRunBuildViewHxS,
			this.toolStripMenuItem7,
			this.fToolStripMenuItemRunViewBuiltHxS});
			this.fToolStripMenuRun.Name = "fToolStripMenuRun";
			this.fToolStripMenuRun.Size = new System.Drawing.Size(40, 20);
			this.fToolStripMenuRun.Text = "&Run";
			// 
			// fToolStripMenuItemRunBuildViewHxS
			// 
			this.fToolStripMenuItemRunBuildViewHxS.Image = global::EvteRio.Utils.Properties.Resources.Run_BuildAndViewHxS;
			this.fToolStripMenuItemRunBuildViewHxS.Name = "fToolStripMenuItemRunBuildViewHxS";
			this.fToolStripMenuItemRunBuildViewHxS.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.fToolStripMenuItemRunBuildViewHxS.Size = new System.Drawing.Size(200, 22);
			this.fToolStripMenuItemRunBuildViewHxS.Text = "&Build && View HxS";
			this.fToolStripMenuItemRunBuildViewHxS.Click += new System.EventHandler(this.fToolStripMenuItemRunBuildViewHxS_Click);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(197, 6);
			// 
			// fToolStripMenuItemRunViewBuiltHxS
			// 
			this.fToolStripMenuItemRunViewBuiltHxS.Name = "fToolStripMenuItemRunViewBuiltHxS";
			this.fToolStripMenuItemRunViewBuiltHxS.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F5)));
			this.fToolStripMenuItemRunViewBuiltHxS.Size = new System.Drawing.Size(200, 22);
			this.fToolStripMenuItemRunViewBuiltHxS.Text = "&View Built HxS";
			this.fToolStripMenuItemRunViewBuiltHxS.Click += new System.EventHandler(this.fToolStripMenuItemRunViewBuiltHxS_Click);
			// 
			// fToolStripMenuTools
			// 
			this.fToolStripMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemToolsOptions});
			this.fToolStripMenuTools.Name = "fToolStripMenuTools";
			this.fToolStripMenuTools.Size = new System.Drawing.Size(48, 20);
			this.fToolStripMenuTools.Text = "&Tools";
			// 
			// fToolStripMenuItemToolsOptions
			// 
			this.fToolStripMenuItemToolsOptions.Name = "fToolStripMenuItemToolsOptions";
			this.fToolStripMenuItemToolsOptions.Size = new System.Drawing.Size(125, 22);
			this.fToolStripMenuItemToolsOptions.Text = "&Options...";
			this.fToolStripMenuItemToolsOptions.Click += new System.EventHandler(this.fToolStripMenuItemToolsOptions_Click);
			// 
			// fToolStripMenuHelp
			// 
			this.fToolStripMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fToolStripMenuItemHelpManual,
			this.toolStripMenuItem8,
			this.fToolStripMenuItemHelpAbout});
			this.fToolStripMenuHelp.Name = "fToolStripMenuHelp";
			this.fToolStripMenuHelp.Size = new System.Drawing.Size(44, 20);
			this.fToolStripMenuHelp.Text = "&Help";
			// 
			// fToolStripMenuItemHelpManual
			// 
			this.fToolStripMenuItemHelpManual.Name = "fToolStripMenuItemHelpManual";
			this.fToolStripMenuItemHelpManual.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.fToolStripMenuItemHelpManual.Size = new System.Drawing.Size(177, 22);
			this.fToolStripMenuItemHelpManual.Text = "&Manual";
			this.fToolStripMenuItemHelpManual.Click += new System.EventHandler(this.fToolStripMenuItemHelpManual_Click);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(174, 6);
			// 
			// fToolStripMenuItemHelpAbout
			// 
			this.fToolStripMenuItemHelpAbout.Name = "fToolStripMenuItemHelpAbout";
			this.fToolStripMenuItemHelpAbout.Size = new System.Drawing.Size(177, 22);
			this.fToolStripMenuItemHelpAbout.Text = "&About DocMounter";
			this.fToolStripMenuItemHelpAbout.Click += new System.EventHandler(this.fToolStripMenuItemHelpAbout_Click);
			// 
			// fPanelMain
			// 
			this.fPanelMain.Controls.Add(this.fPanelProjectNodeEditor);
			this.fPanelMain.Controls.Add(this.fSplitterProjectNodes);
			this.fPanelMain.Controls.Add(this.fPanelProjectNodes);
			this.fPanelMain.Controls.Add(this.fSplitterSpecial);
			this.fPanelMain.Controls.Add(this.fPanelFindResults);
			this.fPanelMain.Controls.Add(this.fSplitterOutput);
			this.fPanelMain.Controls.Add(this.fPanelOutput);
			this.fPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fPanelMain.Location = new System.Drawing.Point(0, 49);
			this.fPanelMain.Name = "fPanelMain";
			this.fPanelMain.Size = new System.Drawing.Size(916, 570);
			this.fPanelMain.TabIndex = 11;
			// 
			// fSplitterProjectNodes
			// 
			this.fSplitterProjectNodes.Location = new System.Drawing.Point(366, 0);
			this.fSplitterProjectNodes.Name = "fSplitterProjectNodes";
			this.fSplitterProjectNodes.Size = new System.Drawing.Size(6, 388);
			this.fSplitterProjectNodes.TabIndex = 10;
			this.fSplitterProjectNodes.TabStop = false;
			// 
			// fSplitterSpecial
			// 
			this.fSplitterSpecial.Location = new System.Drawing.Point(160, 0);
			this.fSplitterSpecial.Name = "fSplitterSpecial";
			this.fSplitterSpecial.Size = new System.Drawing.Size(6, 388);
			this.fSplitterSpecial.TabIndex = 13;
			this.fSplitterSpecial.TabStop = false;
			// 
			// fSplitterOutput
			// 
			this.fSplitterOutput.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fSplitterOutput.Location = new System.Drawing.Point(0, 388);
			this.fSplitterOutput.Name = "fSplitterOutput";
			this.fSplitterOutput.Size = new System.Drawing.Size(916, 6);
			this.fSplitterOutput.TabIndex = 9;
			this.fSplitterOutput.TabStop = false;
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = global::EvteRio.Utils.Properties.Resources.File_New;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton1.Text = "toolStripButton1";
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = global::EvteRio.Utils.Properties.Resources.File_Open;
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton2.Text = "toolStripButton2";
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = global::EvteRio.Utils.Properties.Resources.File_Save;
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton3.Text = "toolStripButton3";
			// 
			// AppMainWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(916, 619);
			this.Controls.Add(this.fPanelMain);
			this.Controls.Add(this.fToolStrip);
			this.Controls.Add(this.fMenuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.fMenuStrip;
			this.Name = "AppMainWindow";
			this.Text = "DocMounter 2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppMainWindow_FormClosing);
			this.fPanelFindResults.ResumeLayout(false);
			this.fPanelFindResults.PerformLayout();
			this.fPanelProjectNodes.ResumeLayout(false);
			this.fContextMenuStripNode.ResumeLayout(false);
			this.fPanelOutput.ResumeLayout(false);
			this.fToolStrip.ResumeLayout(false);
			this.fToolStrip.PerformLayout();
			this.fMenuStrip.ResumeLayout(false);
			this.fMenuStrip.PerformLayout();
			this.fPanelMain.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// WinForms and its common dialogs need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			// Spell checker set up before any window exists; ProjLoadFromFile later adds the
			// project's custom dictionary.
			QWEditorSpellChecker.InitGeneral();

			Application.EnableVisualStyles();
			// Only the first command-line argument is used, as the project path; with none the
			// constructor falls back to the last saved path.
			Application.Run(new AppMainWindow(args.Length > 0 ? args[0] : null));
		}

		/// <summary>
		/// Enabled state of each direct child of fPanelMain before a build, keyed by control;
		/// BuildEnableAllControls restores from it.
		/// </summary>
		private Hashtable fDisabledControlsPrevState = new Hashtable();
		/// <summary>
		/// Enabled state of menu drop-down items and tool strip items before a build, keyed by
		/// item.
		/// </summary>
		private Hashtable fDisabledMenuItemsPrevState = new Hashtable();

		public AppMainWindow(string projPathToLoad)
		{
			this.InitializeComponent();
			try
			{
				// The Node menu reuses the tree's context menu as its drop-down, so both show the
				// same items with the same enabled states.
				fToolStripMenuNode.DropDown = fContextMenuStripNode;
				this.Text = cMainWinTitle;
				// With no project and nothing selected, every node menu item ends disabled here.
				this.AdjustProjectNodeManipulationControls();
				fFindResultsPane = new FindResultsPane(this);
				// The pane starts hidden until a search or View > Find Results shows it.
				fFindResultsPane.Hide();
				this.ShowHideOutputPane(false);
				this.InitMovingProjectNodes();
				this.AdjustHxSControls();
				this.AdjustStopBuildControls(false);
				this.AdjustInsertTagControls();
				this.AdjustProjectControls();

				// While the _CallUpgrade flag is set, Upgrade copies settings stored by a previous
				// application version; the flag is then cleared and saved so this runs once.
				if (Settings.Default._CallUpgrade)
				{
					Settings.Default.Upgrade();
					Settings.Default._CallUpgrade = false;
					Settings.Default.Save();
				}

				// Size, position and pane widths are applied before the handle is created and
				// before any project loads.
				this.RestoreWindowProperties();

				// Create handle to use with Invoke in non-gui thread.
				if (!IsHandleCreated)
					this.CreateHandle();

				// Load project assigned to open with navigator.
				string projPathToOpen = null;
				// A path given on the command line takes precedence over the last saved project
				// path.
				if (!string.IsNullOrEmpty(projPathToLoad))
				{
					projPathToOpen = projPathToLoad;
				}
				else
				{
					projPathToOpen = Settings.Default.LastProjectPath;
				}
				// File.Exists returns false for null, so having no saved path or a missing file
				// both leave the window empty without an error.
				if (File.Exists(projPathToOpen))
				{
					this.ProjLoadFromFile(projPathToOpen);
				}
			}
			catch (Exception ex)
			{
				// Any failure during setup is reported, but the window still opens.
				MessagesManager.ShowError(this, "Unexpected exception while creating the application form.\n\rException Info:\n\r" + ex.Message);
			}
		}

		/// <summary>
		/// Sets the abort flag first so a running build can stop when it next polls. Cancel in the
		/// save prompt keeps the form open, and window properties are saved whether or not closing
		/// goes ahead.
		/// </summary>
		private void AppMainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.ProjStopExecution();
			e.Cancel = !this.ProjSaveIfNeededWithUserConfirmation();
			this.SaveWindowProperties();
		}

		/// <summary>
		/// A stored width or height of zero means nothing was saved yet, so the designer size
		/// stays. Layout is suspended while size, location and pane sizes change, and the finally
		/// resumes it even if a setting throws.
		/// </summary>
		private void RestoreWindowProperties()
		{
			if (Settings.Default.WindowHeight == 0 || Settings.Default.WindowWidth == 0)
				return;

			// Restore window and panels.
			this.SuspendLayout();
			try
			{
				this.Height = Settings.Default.WindowHeight;
				this.Width = Settings.Default.WindowWidth;
				Point loc = new Point(Settings.Default.WindowLocationX, Settings.Default.WindowLocationY);
				this.Location = loc;
				// Manual start position makes the form use the stored Location instead of the
				// default placement.
				this.StartPosition = FormStartPosition.Manual;
				if (Settings.Default.WindowState == FormWindowState.Maximized)
				{
					this.WindowState = FormWindowState.Maximized;
				}

				// Zero or negative stored sizes are skipped, so panes keep their designer sizes of
				// 200, 160 and 176 pixels.
				int proportion = Settings.Default.PanelProjectNodesWidth;
				if (proportion > 0)
					fPanelProjectNodes.Width = proportion;

				proportion = Settings.Default.PanelFindResultsWidth;
				if (proportion > 0)
					fPanelFindResults.Width = proportion;

				proportion = Settings.Default.PanelOutputHeight;
				if (proportion > 0)
					fPanelOutput.Height = proportion;
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Bounds are stored only in the Normal state, so a maximized window keeps its last normal
		/// size for the next restore; the state itself is always stored.
		/// </summary>
		private void SaveWindowProperties()
		{
			// Persist window state & properties.
			if (this.WindowState == FormWindowState.Normal)
			{
				Settings.Default.WindowWidth = this.Width;
				Settings.Default.WindowHeight = this.Height;
				Settings.Default.WindowLocationX = this.Location.X;
				Settings.Default.WindowLocationY = this.Location.Y;
			}
			Settings.Default.WindowState = this.WindowState;
			
			Settings.Default.PanelProjectNodesWidth = this.fPanelProjectNodes.Width;
			Settings.Default.PanelFindResultsWidth = this.fPanelFindResults.Width;
			Settings.Default.PanelOutputHeight = this.fPanelOutput.Height;

			// Null when no project is open, so the next start opens nothing.
			Settings.Default.LastProjectPath =
					this.fProject == null ? null : this.fProject.FullPathFileName;

			Settings.Default.Save();
		}

		//----------------------------------
		//----[[ Project: Build & view ]]---
		//----------------------------------
		private void ProjExecutionThreadProc()
		{
			// Worker thread body started by ProjExecuteInBkThread. It runs the stored build
			// delegate, reports an abort or failure, and in finally uses Invoke to restore the UI
			// on the UI thread.
			try
			{
				lock (this)
				{
					// Reset under the lock, so a stop request left over from an earlier run or a
					// close does not abort this run.
					this.fExecutionWasAborted = false;
				}

				// Execute build method, it should handle exceptions by itself.
				if (this.fMehtodToExecuteInBkThread != null)
					this.fMehtodToExecuteInBkThread();

				// A set flag after the build returns means Stop was pressed, or closing began,
				// during the run.
				lock (this)
				{
					if (this.fExecutionWasAborted)
						MessagesManager.ShowError(this, "Execution was aborted.");
				}
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to perform operation: " + ex.Message);
			}
			finally
			{
				// Set thread safe properties - gui state at exit.
				this.Invoke(new MethodInvoker(this.BuildEnableAllControls));
				// Invoke runs each call on the UI thread and waits, so order is fixed. Saved
				// states are restored first, then Stop is forced off and the Insert Tag and HxS
				// states are recomputed, overriding what was restored.
				this.Invoke(new Action<bool>(this.AdjustStopBuildControls), false);
				this.Invoke(new MethodInvoker(this.AdjustInsertTagControls));
				this.Invoke(new MethodInvoker(this.AdjustHxSControls));
				// fViewHxSAfterBuild is checked without regard to the abort flag or a failure, so
				// viewing follows any run started with it set.
				if (this.fViewHxSAfterBuild)
					this.Invoke(new MethodInvoker(this.ProjViewHxS));
			}
		}

		/// <summary>
		/// Toolbar Stop and Build &gt; Stop share one state, enabled only while a background run is
		/// active.
		/// </summary>
		private void AdjustStopBuildControls(bool isEnabled)
		{
			this.fToolStripButtonStop.Enabled = isEnabled;
			this.fToolStripMenuItemBuildStop.Enabled = isEnabled;
		}

		/// <summary>
		/// Only raises the flag; the build sees it through ThreadSafeShouldStop, so stopping takes
		/// effect when the build next polls.
		/// </summary>
		private void ProjStopExecution()
		{
			lock (this)
			{
				this.fExecutionWasAborted = true;
			}
		}

		/// <summary>
		/// Stores the delegate and view flag in fields the worker reads, then disables the UI and
		/// clears and shows the output pane. It enables Stop and starts a background thread;
		/// IsBackground lets the process exit without waiting for it. The shared fields hold one
		/// run at a time.
		/// </summary>
		private void ProjExecuteInBkThread(MethodInvoker mehtodToExecuteInBkThread, bool viewHxSAfterBuild)
		{
			if (mehtodToExecuteInBkThread == null)
				new ArgumentNullException("mehtodToExecuteInBkThread");
			this.fMehtodToExecuteInBkThread = mehtodToExecuteInBkThread;
			this.fViewHxSAfterBuild = viewHxSAfterBuild;

			// Must come before AdjustStopBuildControls(true): disabling records and turns off
			// every tool strip item, Stop included, and the next call turns Stop back on.
			this.BuildDisableAllControlsExceptOutput();

			this.StartProcessingOutput();
			this.AdjustStopBuildControls(true);

			Thread bkThread = new Thread(this.ProjExecutionThreadProc);
			bkThread.IsBackground = true;
			bkThread.Start();
		}

		/// <summary>
		/// Example: a project file named Lib.dmproj gives a title starting with "Lib - ".
		/// </summary>
		private void SetFormTitleFromOpenedProj()
		{
			if (fProject == null)
			{
				Text = cMainWinTitle;
				return;
			}

			Text =
					Path.GetFileNameWithoutExtension(fProject.FullPathFileName) +
					" - " +
					"DocMounter";
		}

		/// <summary>
		/// Asks to save the current project, then creates a new project from the assemblies picked
		/// in the multi-select dialog. On failure the project and tree are cleared. The title gets
		/// a leading asterisk and "new", since the project has no file yet.
		/// </summary>
		private void ProjNew()
		{
			if (!ProjSaveIfNeededWithUserConfirmation())
				return;

			if (fOpenFileDialogAssembly.ShowDialog(this) == DialogResult.OK)
			{
				// Ensure new project name (without saving project) becomes visible ASAP.
				this.Update();

				Cursor cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					fProject = new Project(fOpenFileDialogAssembly.FileNames);

					// The Insert Tag form gets no project while the new project is unsaved;
					// ProjSaveInAnyCase assigns it once a file name is chosen.
					EvteRio.Utils.Forms.InsertTag.CurrentProject = null;
					TreeViewPopulate(fProject);
					fProject.SetGlobalParameters();
				}
				catch (Exception ex)
				{
					fProject = null;
					EvteRio.Utils.Forms.InsertTag.CurrentProject = null;
					fTreeView.Nodes.Clear();
					MessagesManager.ShowError(this, "Unable to create new project: " + ex.Message);
				}
				Cursor.Current = cursor;

				// With nothing selected in the rebuilt tree, this clears
				// fCurProjectNodeEditFeatures and hides every editor left from the previous
				// project.
				this.RefreshOnCurProjectNodeChange();
				EvteRio.Utils.Forms.InsertTag.RefreshForm();
				this.AdjustProjectNodeManipulationControls();

				this.AdjustHxSControls();
				this.AdjustProjectControls();

				// Set last, so it replaces any title set during creation.
				this.Text = "*" + "new" + " - " + "DocMounter";
			}
		}

		/// <summary>
		/// Asks to save the current project first; cancelling either prompt or the file dialog
		/// leaves it open.
		/// </summary>
		private void ProjLoad()
		{
			if (!ProjSaveIfNeededWithUserConfirmation())
				return;

			if (fOpenFileDialogProject.ShowDialog(this) == DialogResult.OK)
			{
				this.ProjLoadFromFile(fOpenFileDialogProject.FileName);
			}
		}

		/// <summary>
		/// Used by File &gt; Open, at startup and for a reload after property changes. It loads the
		/// project, rebuilds the tree, stores the path, loads the custom spelling dictionary and
		/// applies global parameters. Any failure leaves no project open and an empty tree.
		/// </summary>
		private void ProjLoadFromFile(string projectToOpenFilePath)
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				fProject = Project.Load(projectToOpenFilePath, this);

				fTreeView.Nodes.Clear();

				EvteRio.Utils.Forms.InsertTag.CurrentProject = fProject;
				TreeViewPopulate(fProject);

				// Remember successfully opened project to be able to reopen it.
				Settings.Default.LastProjectPath = fProject.FullPathFileName;
				Settings.Default.Save();

				// Project has custom dictionary.
				QWEditorSpellChecker.InitCustomDictionary(fProject.CustomDictionary);

				fProject.SetGlobalParameters();
			}
			catch (Exception ex)
			{
				fProject = null;
				EvteRio.Utils.Forms.InsertTag.CurrentProject = null;
				// As in ProjNew, the tree is cleared so no nodes of the previous project remain.
				fTreeView.Nodes.Clear();
				MessagesManager.ShowError(this, "Unable to load project:\n\r" + ex.Message);
			}
			Cursor.Current = cursor;

			this.RefreshOnCurProjectNodeChange();
			EvteRio.Utils.Forms.InsertTag.RefreshForm();
			this.AdjustProjectNodeManipulationControls();

			this.AdjustProjectControls();
			this.AdjustHxSControls();
			// Selecting the first root node raises AfterSelect, which shows that node's editor and
			// updates the node menu.
			if (fTreeView.Nodes.Count > 0)
				fTreeView.SelectedNode = fTreeView.Nodes[0];
			this.SetFormTitleFromOpenedProj();
		}

		/// <summary>
		/// Commits the open editor and asks for a file name when the project has never been saved.
		/// It then saves and stores the path. Cancelling the dialog returns without saving; callers
		/// find this from the project's state, since nothing is returned.
		/// </summary>
		private void ProjSaveInAnyCase()
		{
			if (fProject == null)
				return;

			try
			{
				// Commit first so text still in the open editor reaches the project before it is
				// written.
				this.CommitCurProjectNodeChanges();

				if (!fProject.IsSavedToFile)
				{
					if (fSaveFileDialogProj.ShowDialog(this) != DialogResult.OK)
						return;

					this.Update();
					// The chosen path becomes the project's file path, used by Save, by the title
					// and by later builds.
					fProject.FullPathFileName = fSaveFileDialogProj.FileName;
					EvteRio.Utils.Forms.InsertTag.CurrentProject = fProject;
				}

				Cursor cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				fProject.Save();
				Cursor.Current = cursor;

				// Remember successfully saved project to be able to reopen it.
				Settings.Default.LastProjectPath = fProject.FullPathFileName;
				Settings.Default.Save();

				this.SetFormTitleFromOpenedProj();
			}
			catch (Exception ex)
			{
				// Errors are only shown, never rethrown; callers check Modified or IsSavedToFile
				// afterwards.
				MessagesManager.ShowError(this, "Unable to save project: " + ex.Message);
			}
		}

		/// <summary>
		/// Gate before replacing or closing the project; true means the caller may go on. The
		/// editor is committed first so its pending text counts toward Modified.
		/// </summary>
		private bool ProjSaveIfNeededWithUserConfirmation()
		{
			this.CommitCurProjectNodeChanges();

			if (fProject != null && fProject.Modified)
			{
				DialogResult dialogRes = MessagesManager.ShowQuestion(this, "Save changes to the project?", MessageBoxButtons.YesNoCancel);
				// Cancel returns false so the caller stops. No discards nothing but skips saving
				// and lets the caller continue. Yes lets it continue only once the project is saved.
				if (dialogRes == DialogResult.Cancel)
					return false;

				if (dialogRes == DialogResult.Yes)
				{
					this.ProjSaveInAnyCase();
					// Going on depends on Modified after the save attempt, not on the dialog
					// answer, so a cancelled save dialog still stops the caller when the flag
					// stays set.
					return !fProject.Modified;
				}
			}

			return true;
		}

		/// <summary>
		/// Needs a non-null fProject; every caller checks it first. An unsaved project is saved
		/// through the dialog and the method returns whether it now has a file. With the auto-save
		/// option on, a modified project is saved silently before the build.
		/// </summary>
		private bool ProjSaveBeforeBuildChecks()
		{
			this.CommitCurProjectNodeChanges();

			if (!fProject.IsSavedToFile)
			{
				MessagesManager.ShowInfo(this, "DocMounter requires to save project before any build\n\r" +
																				"operation as it needs to calculate the absolute output paths\n\r" +
																				"using the project file location as the base directory.\n\r" +
																				"\n\r" +
																				"Save the project first in the Save dialog opened\n\r" +
																				"automatically after you close this message box.");

				this.ProjSaveInAnyCase();
				return fProject.IsSavedToFile;
			}

			if (Settings.Default.OptionAutoSaveProject && fProject.fModified)
			{
				Cursor cursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				fProject.Save();
				Cursor.Current = cursor;
			}

			return true;
		}

		/// <summary>
		/// Yes passes true to LoadDescXml, No passes false, Cancel does nothing. The whole tree is
		/// rebuilt afterwards, which drops the selection, so the first root node is selected again.
		/// </summary>
		private void ProjLoadDescXml()
		{
			if (this.fProject == null)
				return;

			this.CommitCurProjectNodeChanges();

			DialogResult res =
					MessagesManager.ShowQuestion(this,
																				"Override current values?",
																				MessageBoxButtons.YesNoCancel);
			if (res == DialogResult.Cancel)
				return;
			bool overwriteExistingValues = (res == DialogResult.Yes);

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			this.fProject.LoadDescXml(overwriteExistingValues);

			this.fTreeView.Nodes.Clear();
			TreeViewPopulate(this.fProject);
			this.RefreshOnCurProjectNodeChange();
			EvteRio.Utils.Forms.InsertTag.RefreshForm();
			if (fTreeView.Nodes.Count > 0)
				fTreeView.SelectedNode = fTreeView.Nodes[0];

			Cursor.Current = cursor;
		}

		/// <summary>
		/// Same Yes/No/Cancel choice as ProjLoadDescXml, but only the shown editor is refreshed;
		/// the tree is not rebuilt.
		/// </summary>
		private void ProjLoadDescAttrs()
		{
			if (this.fProject == null)
				return;

			this.CommitCurProjectNodeChanges();

			DialogResult res =
					MessagesManager.ShowQuestion(this,
													"Override current values?",
													MessageBoxButtons.YesNoCancel);
			if (res == DialogResult.Cancel)
				return;
			bool overwriteExistingValues = (res == DialogResult.Yes);

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			this.fProject.LoadDescAttrs(overwriteExistingValues);
			this.RefreshOnCurProjectNodeChange();

			Cursor.Current = cursor;
		}

		/// <summary>
		/// Commits first so ids typed in the open editor count as filled, then refreshes the shown
		/// editor to display generated ids.
		/// </summary>
		private void ProjFillEmptyConceptualTopicIds()
		{
			if (this.fProject == null)
				return;

			this.CommitCurProjectNodeChanges();

			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			this.fProject.FillEmptyConceptualTopicIds();
			this.RefreshOnCurProjectNodeChange();
			MessagesManager.ShowInfo(this, "Operation complete!");

			Cursor.Current = cursor;
		}

		//----[[ Build XML Summaries ]]---
		private void ProjBuildXmlSummaries()
		{
			// Runs on the UI thread: it checks and saves, then hands the work to the worker with
			// no viewing afterwards. The try covers only this synchronous part; the thread method
			// catches its own errors.
			if (fProject == null)
				return;
			try
			{
				if (!ProjSaveBeforeBuildChecks())
					return;

				// Build in bk thread without help solution viewing.
				this.ProjExecuteInBkThread(this.ProjBuildXmlSummariesBkThread, false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build xml help: " + ex.Message);
			}
		}

		// Gets executed in bk thread.
		private void ProjBuildXmlSummariesBkThread()
		{
			// Runs on the worker. ThreadSafeProcessStep marshals each message to the UI thread
			// with Invoke, and ThreadSafeShouldStop reads the abort flag under the lock.
			if (fProject == null)
				return;

			try
			{
				fProject.BuildXmlSummaries(ThreadSafeProcessStep, ThreadSafeShouldStop);
				// Written as a main step, so it appears bold with a blank line before it.
				ThreadSafeProcessStep ("Complete", false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build xml help: " + ex.Message);
			}
		}

		//----[[ Build Complete XML ]]---
		private void ProjBuildXmlComplete()
		{
			// Same flow as ProjBuildXmlSummaries, with the complete XML build as the worker
			// method.
			if (fProject == null)
				return;
			try
			{
				if (!ProjSaveBeforeBuildChecks())
					return;

				// Build in bk thread without help solution viewing.
				this.ProjExecuteInBkThread(this.ProjBuildXmlCompleteBkThread, false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build xml help: " + ex.Message);
			}
		}

		// Gets executed in bk thread.
		private void ProjBuildXmlCompleteBkThread()
		{
			if (fProject == null)
				return;

			try
			{
				fProject.BuildXmlComplete(ThreadSafeProcessStep, ThreadSafeShouldStop);
				ThreadSafeProcessStep("Complete", false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build xml help: " + ex.Message);
			}
		}

		//----[[ Build HxS (temp or not) ]]---
		private void ProjBuildHxS(bool viewHxSAfterBuild)
		{
			// viewHxSAfterBuild is true from Build & View and false from Build HxS. The tool check
			// runs before any save, so a missing tool stops the command without writing the
			// project file.
			if (fProject == null)
				return;

			if (!fProject.CheckToolsToBuildAndViewHxS(this, viewHxSAfterBuild))
				return;

			try
			{
				if (!ProjSaveBeforeBuildChecks())
					return;

				// Build in bk thread.
				this.ProjExecuteInBkThread(this.ProjBuildHxSBkThread, viewHxSAfterBuild);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build solution: " + ex.Message);
			}
		}

		// Gets executed in bk thread.
		private void ProjBuildHxSBkThread()
		{
			if (fProject == null)
				return;

			try
			{
				fProject.BuildHelpSolution(ThreadSafeProcessStep, ThreadSafeShouldStop);

				// Unlike the other builds, this final line tells an aborted run from a finished
				// one.
				if (this.fExecutionWasAborted)
					ThreadSafeProcessStep("Aborted", false);
				else
					ThreadSafeProcessStep("Completed", false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build solution: " + ex.Message);
			}
		}

		//----[[ Build Manual ]]---
		private void ProjBuildManual()
		{
			// Same flow as the XML builds, with the manual build as the worker method and no
			// viewing.
			if (fProject == null)
				return;

			try
			{
				if (!ProjSaveBeforeBuildChecks())
					return;

				// Build in bk thread.
				this.ProjExecuteInBkThread(this.ProjBuildManualBkThread, false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build manual: " + ex.Message);
			}
		}

		// Gets executed in bk thread.
		private void ProjBuildManualBkThread()
		{
			if (fProject == null)
				return;

			try
			{
				fProject.BuildManual(ThreadSafeProcessStep, ThreadSafeShouldStop);
				ThreadSafeProcessStep("Complete", false);
			}
			catch (Exception ex)
			{
				MessagesManager.ShowError(this, "Unable to build manual: " + ex.Message);
			}
		}

		/// <summary>
		/// Build ability comes from a static member of Project; an open project is the only other
		/// requirement.
		/// </summary>
		private bool ProjCanBuildHxS
		{
			get
			{
				if (this.fProject == null)
					return false;
				return Project.CanBuildHelpSolution;
			}
		}

		/// <summary>
		/// Asks the open project whether a built help solution can be viewed; false when none is
		/// open.
		/// </summary>
		private bool ProjCanViewHxS
		{
			get
			{
				if (this.fProject == null)
					return false;
				return this.fProject.CanViewHelpSolution();
			}
		}
		
		/// <summary>
		/// Also reached from the worker's finally block, through Invoke on the UI thread, when
		/// viewing after a build was requested.
		/// </summary>
		private void ProjViewHxS()
		{
			if (this.fProject == null)
				return;
			this.fProject.ViewHelpSolution(this);
		}

		/// <summary>
		/// Opens the properties dialog. On OK, a project reporting NeedsReloading can be reloaded
		/// from its file after an optional save. The custom dictionary is then loaded again and
		/// every editor in the panel, hidden ones included, rechecks spelling.
		/// </summary>
		private void ProjProps()
		{
			if (this.fProject == null)
				return;

			ProjectProperties ppForm = new ProjectProperties(fProject);
			if (ppForm.ShowDialog(this) == DialogResult.OK)
			{
				if (this.fProject.NeedsReloading)
				{
					if (MessagesManager.ShowQuestion(this, "The project needs to be reloaded in order to\r\napply the changes. Reload the project?", MessageBoxButtons.YesNo) == DialogResult.No)
					{
						return;
					}
					// A project never saved to a file has nothing to reload from, so it stays as it is.
					if (!ProjSaveIfNeededWithUserConfirmation() || !this.fProject.IsSavedToFile)
					{
						return;
					}
					// Reloading replaces fProject and rebuilds the tree; the lines below then work
					// on the reloaded project.
					ProjLoadFromFile(this.fProject.FullPathFileName);
				}
				// Refresh custom dictionary.
				QWEditorSpellChecker.InitCustomDictionary(fProject.CustomDictionary);
				// Recheck all text editors, as when this project node isn't active, its TE isn't updated.
				foreach (ProjectNodeEditorControl ctl in this.fPanelProjectNodeEditor.Controls)
				{
					ctl.RecheckSpellingInAllTextEditors();
				}
			}
		}

		/// <summary>
		/// A node is listed when any of its blank-property flags overlaps the pages chosen in the
		/// dialog. Initialize clears the pane and replaces both handlers before the list is filled.
		/// </summary>
		private void ProjGetNonDescribedNodes()
		{
			GetNonDescrNodes gndnForm = new GetNonDescrNodes();
			if (gndnForm.ShowDialog(this) == DialogResult.OK)
			{
				this.fFindResultsPane.Initialize(cFindResultsNonDescribedNodes, new EventHandler(this.NonDescribedItemClick), new EventHandler(this.NonDescribedRefreshClick));
				this.fNonDescribedPropsToInspect = gndnForm.Result;
				this.NonDescribedFill();
			}
		}

		/// <summary>
		/// Walks the whole tree depth first, so results appear in tree order with parents before
		/// children. Each item's Tag is the TreeNode, which the click handler selects.
		/// </summary>
		private void NonDescribedFill()
		{
			ArrayList nonDescribedNodes = new ArrayList();
			this.TreeViewGetNonDescribedMemebers(this.fNonDescribedPropsToInspect, this.fTreeView.Nodes, nonDescribedNodes);
			for (int i = 0; i < nonDescribedNodes.Count; i++)
			{
				TreeNode treeNode = nonDescribedNodes[i] as TreeNode;
				this.fFindResultsPane.Add(new FindResultsPane.Item(treeNode.Text, treeNode));
			}
		}

		private void NonDescribedItemClick(Object sender, System.EventArgs e)
		{
			// Reached through the results list's AfterSelect. A removed node has a null TreeView,
			// so the ReferenceEquals check skips it.
			FindResultsPane.Item item = this.fFindResultsPane.SelectedItem;
			if (item != null)
			{
				TreeNode node = item.Tag as TreeNode;
				// If tree view of special form is visible, node selection doesn't cause node editor control to appear.
				if (ReferenceEquals(node.TreeView, this.fTreeView))
					this.fTreeView.SelectedNode = node;
			}
		}

		private void NonDescribedRefreshClick(Object sender, System.EventArgs e)
		{
			// Repeats the search with the stored page flags, so edits made since the last fill are
			// picked up.
			this.fFindResultsPane.Clear();
			this.NonDescribedFill();
		}

		//----[[ Obsolete members ]]---
		private void ProjGetObsoleteMembers()
		{
			// Needs no dialog; Initialize sets the caption that ObsoleteOnMemberRemoved later
			// checks.
			this.fFindResultsPane.Initialize(cFindResultsObsoleteMembers, new EventHandler(this.ObsoleteItemClick), new EventHandler(this.ObsoleteRefreshClick));
			this.ObsoleteFill();
		}

		private void ObsoleteFill()
		{
			// Find obsolete member project nodes and insert these into the find results pane;
			// if an item click event occurs, the obsolete node has to be selected.
			ArrayList obsoleteNodes = new ArrayList();
			// Children of an obsolete node are not searched, so only the topmost obsolete node on
			// each branch is listed.
			TreeViewGetObsoleteMemebers(fTreeView.Nodes, obsoleteNodes);
			for (int i = 0; i < obsoleteNodes.Count; i++)
			{
				TreeNode treeNode = obsoleteNodes[i] as TreeNode;
				this.fFindResultsPane.Add(new FindResultsPane.Item(treeNode.Text, treeNode));
			}
		}

		private void ObsoleteItemClick(Object sender, System.EventArgs e)
		{
			// Same selection rule as NonDescribedItemClick.
			FindResultsPane.Item item = this.fFindResultsPane.SelectedItem;
			if (item != null)
			{
				TreeNode node = item.Tag as TreeNode;
				// If tree view of special form is visible, node selection doesn't cause node editor control to appear.
				if (ReferenceEquals(node.TreeView, this.fTreeView))
					this.fTreeView.SelectedNode = node;
			}
		}

		private void ObsoleteRefreshClick(Object sender, System.EventArgs e)
		{
			this.fFindResultsPane.Clear();
			this.ObsoleteFill();
		}

		/// <summary>
		/// Called after a node leaves the tree, and acts only while the pane is visible and shows
		/// an obsolete search. It walks backwards so RemoveAt does not shift indexes still to
		/// check: items [a, b, c] with b removed check 2, remove 1, then check 0. Only items tagged
		/// with that exact node are dropped.
		/// </summary>
		private void ObsoleteOnMemberRemoved (TreeNode node)
		{
			// Consider obsolete member removal (removal from Tag property of Nodes).
			if (this.fFindResultsPane.Visible && this.fFindResultsPane.Caption == cFindResultsObsoleteMembers)
			{
				for (int i = this.fFindResultsPane.Count - 1 ; i >= 0 ; i--)
				{
					if (ReferenceEquals(this.fFindResultsPane.GetItem(i).Tag, node))
					{
						this.fFindResultsPane.RemoveAt(i);
					}
				}
			}
		}

		//-------------------------------------
		//----[[ Project's tree operations ]]
		//-------------------------------------
		private void TreeViewPopulate(Project proj)
		{
			// BeginUpdate and EndUpdate stop repainting while the whole tree is rebuilt; image
			// indexes refer to the shared HelpNodeImagesManager list.
			this.fTreeView.BeginUpdate();
			this.fTreeView.ImageList = HelpNodeImagesManager.ImageList;
			this.fTreeView.Nodes.Clear();
			this.TreeViewAddSubNodes(this.fTreeView.Nodes, proj);
			this.fTreeView.EndUpdate();
		}

		private void TreeViewAddSubNodes(TreeNodeCollection nodes, IProjectNode projectNode)
		{
			// A null ProjectNodes array means a leaf, and nothing is added.
			IProjectNode[] childs = projectNode.ProjectNodes;

			if (childs != null)
			{
				// First add conceptual topic nodes (1st pass)...
				for (int i = 0; i < childs.Length; i++)
				{
					if (childs[i].Type == ProjectNodeTypes.ConceptualTopic)
						TreeViewAddSubNode(nodes, childs[i], false);
				}

				// Sort nodes & add other project node types in sorted order (2nd pass).
				Array.Sort(childs, new ProjectNodeComparer());
				for (int i = 0; i < childs.Length; i++)
				{
					if (childs[i].Type != ProjectNodeTypes.ConceptualTopic)
						TreeViewAddSubNode(nodes, childs[i], false);
				}
			}
		}

		/// <summary>
		/// Creates the tree node tagged with projectNode, using the error image when it is
		/// obsolete, then recursion adds its whole subtree. With findPosition set, a conceptual
		/// topic goes after the leading run of topics. Example: siblings [T1, T2, Class A] put a
		/// new topic at index 2.
		/// </summary>
		private TreeNode TreeViewAddSubNode(TreeNodeCollection nodes, IProjectNode projectNode, bool findPosition)
		{
			TreeNode node = new TreeNode(projectNode.DisplayName);
			node.Tag = projectNode;
			if (projectNode.IsObsolete)
			{
				node.SelectedImageIndex = node.ImageIndex = HelpNodeImagesManager.GetImageIndexError();
			}
			else
			{
				node.SelectedImageIndex = node.ImageIndex = HelpNodeImagesManager.GetProjectNodeTypeImageIndex(projectNode.Type);
			}

			if (findPosition && projectNode.Type == ProjectNodeTypes.ConceptualTopic)
			{
				int i = 0;
				for (; i < nodes.Count; i++)
				{
					// Every sibling's Tag must be an IProjectNode for this type check.
					if ((nodes[i].Tag as IProjectNode).Type != ProjectNodeTypes.ConceptualTopic)
						break;
				}
				nodes.Insert(i, node);
			}
			else
				nodes.Add(node);

			this.TreeViewAddSubNodes(node.Nodes, projectNode);

			return node;
		}

		/// <summary>
		/// Appends nodes whose project node is obsolete, recursing only into nodes that are not.
		/// Every Tag is expected to be an IProjectNode.
		/// </summary>
		private void TreeViewGetObsoleteMemebers(TreeNodeCollection nodes, ArrayList obsoleteNodes)
		{
			if (nodes == null)
			{
				throw new System.ArgumentNullException("FormMain.TreeViewGetObsoleteMemebers(nodes)");
			}
			if (obsoleteNodes == null)
			{
				throw new System.ArgumentNullException("FormMain.TreeViewGetObsoleteMemebers(obsoleteNodes)");
			}
			for (int i = 0; i < nodes.Count; i++)
			{
				TreeNode node = nodes[i];

				IProjectNode projNode = node.Tag as IProjectNode;
				if (projNode.IsObsolete)
				{
					obsoleteNodes.Add(node);
				}
				else
				{
					this.TreeViewGetObsoleteMemebers(node.Nodes, obsoleteNodes);
				}
			}
		}

		/// <summary>
		/// Unlike the obsolete search, children of a listed node are still searched, so a parent
		/// and its child can both appear.
		/// </summary>
		private void TreeViewGetNonDescribedMemebers(ProjectNodeEditorPages propsToInspect, TreeNodeCollection nodes, ArrayList nonDescribedNodes)
		{
			if (nodes == null)
			{
				throw new System.ArgumentNullException("FormMain.TreeViewGetNonDescribedMemebers(nodes)");
			}
			if (nonDescribedNodes == null)
			{
				throw new System.ArgumentNullException("FormMain.TreeViewGetNonDescribedMemebers(nonDescribedNodes)");
			}

			for (int i = 0; i < nodes.Count; i++)
			{
				TreeNode node = nodes[i];

				IProjectNode projNode = node.Tag as IProjectNode;
				// Example: BlankProps with bits 0101 and propsToInspect 0100 share a bit, the AND
				// is nonzero, and the node is listed; 0001 against 0100 gives zero.
				if ((projNode.BlankProps & propsToInspect) > 0)
				{
					nonDescribedNodes.Add(node);
				}
				this.TreeViewGetNonDescribedMemebers(propsToInspect, node.Nodes, nonDescribedNodes);
			}
		}

		//-------------------------------------
		//---[[ Project Node Editing (edit control) ]]---
		//-------------------------------------
		private IProjectNode GetCurProjectNode()
		{
			// Null when nothing is selected; the Tag cast also gives null for a node without an
			// IProjectNode.
			if (fTreeView.SelectedNode == null)
				return null;
			return fTreeView.SelectedNode.Tag as IProjectNode;
		}

		/// <summary>
		/// Called before anything that changes selection, saves, builds or reloads descriptions, so
		/// editor text reaches the node first. Nothing happens when no editor is active.
		/// </summary>
		private void CommitCurProjectNodeChanges()
		{
			if (fCurProjectNodeEditFeatures != null)
				fCurProjectNodeEditFeatures.Commit();
		}

		/// <summary>
		/// Shows the selected node's editor, taken from its EditFeatures and added to the panel on
		/// first use. Editors then stay in the panel, so returning to a node shows the same control
		/// with its state.
		/// </summary>
		private void RefreshOnCurProjectNodeChange()
		{
			// Show edit control.
			IProjectNode curProjNode = GetCurProjectNode();
			Control editCtrl = null;
			if (curProjNode != null)
			{
				this.fCurProjectNodeEditFeatures = curProjNode.EditFeatures;
				if (fCurProjectNodeEditFeatures != null)
				{
					editCtrl = fCurProjectNodeEditFeatures.EditorControl;
					// Removed first, so a node selected again is not subscribed twice.
					curProjNode.EditFeatures.CanInsertChanged -= new DelegateCanInsertChanged(Props_CanInsertChanged);
					curProjNode.EditFeatures.CanInsertChanged += new DelegateCanInsertChanged(Props_CanInsertChanged);
				}
				else
				{
					// A node without edit features disables Insert Tag;
					// fCurProjectNodeEditFeatures is then null, so the next commit does nothing.
					this.AdjustInsertTagControls(false);
				}

				if (editCtrl != null)
				{
					if (!fPanelProjectNodeEditor.Controls.Contains(editCtrl))
					{
						fPanelProjectNodeEditor.Controls.Add(editCtrl);
					}
					editCtrl.Dock = DockStyle.Fill;
					// Show the edit control of the node currently selected in the tree on top within the panel.
					editCtrl.BringToFront();
					editCtrl.Visible = true;
				}
			}
			else
			{
				this.fCurProjectNodeEditFeatures = null;
				this.AdjustInsertTagControls(false);
			}
			// Hide all other edit controls (including those which may be left after project node remove etc.).
			foreach (Control ctrl in this.fPanelProjectNodeEditor.Controls)
			{
				// When editCtrl is null, every editor in the panel is hidden.
				if (!ReferenceEquals(editCtrl, ctrl))
					ctrl.Visible = false;
			}
		}

		private void InsertTag()
		{
			IProjectNode curProjNode = GetCurProjectNode();
			if (curProjNode != null)
			{
				// The active edit features are passed along with the node to the shared Insert Tag
				// form.
				Forms.InsertTag.Show(curProjNode, fCurProjectNodeEditFeatures);
			}
		}


		//-------------------------------------
		//---------[[ Events ]]----------------
		//-------------------------------------
		private void fTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// The selection has already moved, but fCurProjectNodeEditFeatures still belongs to
			// the previous node until the next line replaces it, so the previous node's edits are
			// the ones committed.
			this.CommitCurProjectNodeChanges();
			this.RefreshOnCurProjectNodeChange();

			this.AdjustProjectNodeManipulationControls();
		}
		//-------------------------------------

		private void AdjustProjectNodeManipulationControls()
		{
			// Add is enabled when the node or the project accepts child types. The two Remove
			// items split by type: topics versus any other removable node. Properties is only for
			// topics. Example: a removable obsolete class node enables Remove Obsolete Member
			// Topic and leaves the topic items off.
			if (this.fTreeView.SelectedNode != null)
			{
				IProjectNode projectNode = this.fTreeView.SelectedNode.Tag as IProjectNode;

				bool isTtopic = projectNode.Type == ProjectNodeTypes.ConceptualTopic;

				if (projectNode.AllowedToAddProjectNodeTypes != ProjectNodeTypes.None)
				{
					fToolStripMenuItemNodeConceptualTopicAdd.Enabled = true;
				}
				else
				{
					fToolStripMenuItemNodeConceptualTopicAdd.Enabled = this.CanAddProjectNodeToProj();
				}

				if (projectNode.CanRemove)
				{
					fToolStripMenuItemNodeConceptualTopicRemove.Enabled = isTtopic;
					fToolStripMenuItemNodeObsoleteMemberTopicRemove.Enabled = !isTtopic;
				}
				else
				{
					fToolStripMenuItemNodeConceptualTopicRemove.Enabled = false;
					fToolStripMenuItemNodeObsoleteMemberTopicRemove.Enabled = false;
				}

				this.fToolStripMenuItemNodeConceptualTopicProperties.Enabled = isTtopic;
			}
			else
			{
				fToolStripMenuItemNodeConceptualTopicAdd.Enabled = this.CanAddProjectNodeToProj();

				fToolStripMenuItemNodeConceptualTopicRemove.Enabled = false;
				fToolStripMenuItemNodeConceptualTopicProperties.Enabled = false;
				fToolStripMenuItemNodeObsoleteMemberTopicRemove.Enabled = false;
			}
		}

		private void RemoveSelectedProjectNode()
		{
			// Throws when nothing is selected or the node cannot be removed. After a Yes, the
			// project model changes first, then the tree, then matching find results are dropped.
			if (fTreeView.SelectedNode == null)
				throw new Exception("FormMain.RemoveSelectedProjectNode: No project nodes are selected.");

			TreeNode treeNode = fTreeView.SelectedNode;
			IProjectNode projNode = treeNode.Tag as IProjectNode;

			if (!projNode.CanRemove)
				throw new Exception("FormMain.RemoveSelectedProjectNode: Cannot remove the selected project node.");

			if (MessagesManager.ShowQuestion(this,
				"Are you sure to remove the \"" + projNode.DisplayName + "\" topic?",
				MessageBoxButtons.YesNo)
				== DialogResult.Yes)
			{
				// Remove from project, changing backing store.
				projNode.Remove();
				// Remove UI artifact as well.
				treeNode.Remove();

				this.ObsoleteOnMemberRemoved(treeNode);
			}
		}

		//-------------------------------------
		//------------[[ Events ]]-------------
		//-------------------------------------
		private void fTreeView_AddNewProjectNode(object sender, EventArgs e)
		{
			// Raised by the project tree itself; takes the same path as Node > Add.
			this.AddProjectNode();
		}

		private void fTreeView_RemoveSelectedProjectNode(object sender, EventArgs e)
		{
			// Raised by the project tree itself; takes the same path as the Remove menu items.
			this.RemoveSelectedProjectNode();
		}
		//-------------------------------------

		private void AddProjectNode()
		{
			// Sibling placement is offered only when a topic is selected. Root adds to the project
			// and the top tree level; Selected adds under the selected node; any other choice adds
			// nothing. The new topic is inserted after the existing topics and selected, which
			// shows its editor.
			if (this.fProject == null)
				return;

			bool canAddSibling = false;
			if (this.fTreeView.SelectedNode != null)
			{
				IProjectNode curNode = this.fTreeView.SelectedNode.Tag as IProjectNode;
				if (curNode.Type == ProjectNodeTypes.ConceptualTopic)
				{
					canAddSibling = true;
				}
			}

			NewConceptualTopic ntForm = new NewConceptualTopic(canAddSibling);
			if (ntForm.ShowDialog() == DialogResult.OK)
			{
				IProjectNode containerProjNode;
				TreeNodeCollection containerTreeViewNodes;

				if (ntForm.AddToRoot)
				{
					containerProjNode = this.fProject;
					containerTreeViewNodes = this.fTreeView.Nodes;
				}
				else if (ntForm.AddToSelected && this.fTreeView.SelectedNode != null)
				{
					containerProjNode = this.fTreeView.SelectedNode.Tag as IProjectNode;
					containerTreeViewNodes = this.fTreeView.SelectedNode.Nodes;
				}
				else
					return;

				IProjectNode projNode = this.fProject.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, ntForm.TopicTitle);
				containerProjNode.AddSubProjectNode (projNode);
				// Selection raises AfterSelect, committing the previous editor and showing the new
				// topic's editor.
				this.fTreeView.SelectedNode = TreeViewAddSubNode(containerTreeViewNodes, projNode, true);
			}
		}

		private void Props_CanInsertChanged(bool canInsert)
		{
			// Handler for the current editor's CanInsertChanged; keeps the Insert Tag button and
			// menu item in step with it.
			this.AdjustInsertTagControls(canInsert);
		}
		
		private bool CanAddProjectNodeToProj()
		{
			// The project itself is an IProjectNode; root-level adding needs it to accept at least
			// one child type.
			IProjectNode projNode = this.fProject;
			return projNode != null && projNode.AllowedToAddProjectNodeTypes != ProjectNodeTypes.None;
		}

		private void EditConceptualTopicProperties()
		{
			// Throws unless a topic is selected; the cast below relies on the type check. Cancel
			// leaves the topic unchanged.
			IProjectNode curProjNode = this.GetCurProjectNode();
			if (curProjNode == null)
				throw new Exception("FormMain.EditConceptualTopicProperties: No project node selected.");
			if (curProjNode.Type != ProjectNodeTypes.ConceptualTopic)
				throw new Exception("FormMain.EditConceptualTopicProperties: Cannot edit the selected project node properties.");
			ProjectNodeConceptualTopic topic = (ProjectNodeConceptualTopic) curProjNode;
			ConceptualTopicProperties propsForm = new ConceptualTopicProperties(topic.Id, topic.Name);
			if (propsForm.ShowDialog() == DialogResult.Cancel)
				return;
			curProjNode.SetName(propsForm.TopicTitle);
			curProjNode.SetTopicId(propsForm.TopicId);
			// The tree text is updated by hand, since the node's new name does not reach the tree
			// by itself.
			this.fTreeView.SelectedNode.Text = propsForm.TopicTitle;
			// Now edit control has to be refreshed, because it displays topic title also.
			// Only inner (within edit control) changes are saved from edit control and old values are setup thereafter to it.
			// As node text and topic id may be changed from outside the edit control (by call to node object member method), it
			// has to be refreshed from project node manually.
			curProjNode.EditFeatures.RefreshTitle();
		}

		private void AdjustInsertTagControls()
		{
			// Recomputes from the selected node; the bool overload below sets both controls
			// directly.
			bool canInsert = false;
			IProjectNode curProjNode = this.GetCurProjectNode();
			if (curProjNode != null && curProjNode.EditFeatures != null)
			{
				canInsert = curProjNode.EditFeatures.CanInsert;
			}
			this.AdjustInsertTagControls(canInsert);
		}
		private void AdjustInsertTagControls(bool canInsert)
		{
			fToolStripButtonInsertTag.Enabled = canInsert;
			fToolStripMenuItemEditInsertTag.Enabled = canInsert;
		}
		
		private void AdjustProjectControls()
		{
			// Enables project commands only when a project is open. Build HxS, View Built HxS and
			// the Build & View toolbar button are set by AdjustHxSControls instead, while the Run
			// menu's Build & View follows this flag.
			bool projOpened = this.fProject != null;

			this.fToolStripMenuItemFileSave.Enabled = projOpened;
			this.fToolStripButtonSaveProj.Enabled = projOpened;
			this.fToolStripButtonProjectProperties.Enabled = projOpened;

			this.fToolStripMenuItemProjectLoadDescriptionsFromXMLFile.Enabled = projOpened;
			this.fToolStripMenuItemProjectLoadDescriptionsFromAttributes.Enabled = projOpened;
			this.fToolStripMenuItemProjectFindNonDescribedNodes.Enabled = projOpened;
			this.fToolStripMenuItemProjectFindObsoleteMembers.Enabled = projOpened;
			this.fToolStripMenuItemProjectFillEmptyConceptualTopicIds.Enabled = projOpened;
			this.fToolStripMenuItemProjectProperties.Enabled = projOpened;
			this.fToolStripMenuItemBuildXMLSummaries.Enabled = projOpened;
			this.fToolStripMenuItemBuildCompleteXML.Enabled = projOpened;
			this.fToolStripMenuItemBuildBuildManual.Enabled = projOpened;
			this.fToolStripMenuItemRunBuildViewHxS.Enabled = projOpened;
		}

		public void AdjustHxSControls()
		{
			// The locals share the properties' names; each property is read once.
			bool ProjCanBuildHxS = this.ProjCanBuildHxS;
			bool ProjCanViewHxS = this.ProjCanViewHxS;

			fToolStripMenuItemBuildBuildHxS.Enabled = ProjCanBuildHxS;
			fToolStripButtonBuildAndViewHxS.Enabled = ProjCanBuildHxS;

			fToolStripMenuItemRunViewBuiltHxS.Enabled = ProjCanViewHxS;
		}

		//-------------------------------------
		private void BuildDisableAllControlsExceptOutput()
		{
			// Disable all app controls.
			this.fDisabledControlsPrevState.Clear();
			// Records and disables the direct children of fPanelMain except the output pane and
			// its splitter. Hashtable.Add throws on a key already present, so both tables must be
			// empty on entry; BuildEnableAllControls clears them after each run.
			foreach (Control control in this.fPanelMain.Controls)
			{
				this.fDisabledControlsPrevState.Add(control, control.Enabled);
				if (!(ReferenceEquals(control, this.fPanelOutput) || ReferenceEquals(control, this.fSplitterOutput) || ReferenceEquals(control, this.fToolStrip)))
				{
					control.Enabled = false;
				}
			}
			// Other form items must one by one (some aren't controls).
			foreach (ToolStripItem nextLevelItem in this.fMenuStrip.Items)
			{
				// Each top-level item is assumed to be a ToolStripMenuItem.
				ToolStripMenuItem menuItem = (nextLevelItem as ToolStripMenuItem);
				foreach (ToolStripItem thirdLevelItem in menuItem.DropDownItems)
				{
					if (!ReferenceEquals(thirdLevelItem, this.fToolStripMenuItemFileExit))
					{
						this.fDisabledMenuItemsPrevState.Add(thirdLevelItem, thirdLevelItem.Enabled);
						thirdLevelItem.Enabled = false;
					}
				}
			}
			// Tool strip.
			foreach (ToolStripItem tsitem in this.fToolStrip.Items)
			{
				// Every tool strip item, Stop included, is recorded and disabled;
				// ProjExecuteInBkThread re-enables Stop right after.
				this.fDisabledMenuItemsPrevState.Add(tsitem, tsitem.Enabled);
				tsitem.Enabled = false;
			}
		}

		/// <summary>
		/// Runs on the UI thread through Invoke when the worker ends. Each recorded Enabled value
		/// is restored and both tables are cleared so the next build can record again. Items
		/// without an entry keep their current state.
		/// </summary>
		private void BuildEnableAllControls()
		{
			// Restore enabled property of all form controls.
			foreach (Control control in this.fPanelMain.Controls)
			{
				if (this.fDisabledControlsPrevState.Contains(control))
				{
					control.Enabled = (bool) this.fDisabledControlsPrevState[control];
				}
			}
			this.fDisabledControlsPrevState.Clear();
			// Restore enabled property of all form menuStrip items and toolStrip items.
			foreach (ToolStripItem nextLevelItem in this.fMenuStrip.Items)
			{
				ToolStripMenuItem menuItem = (nextLevelItem as ToolStripMenuItem);
				foreach (ToolStripItem thirdLevelItem in menuItem.DropDownItems)
				{
					if (this.fDisabledMenuItemsPrevState.Contains(thirdLevelItem))
					{
						thirdLevelItem.Enabled = (bool)this.fDisabledMenuItemsPrevState[thirdLevelItem];
					}
				}
			}
			foreach (ToolStripItem tsitem in this.fToolStrip.Items)
			{
				if (this.fDisabledMenuItemsPrevState.Contains(tsitem))
				{
					tsitem.Enabled = (bool)this.fDisabledMenuItemsPrevState[tsitem];
				}
			}
			this.fDisabledMenuItemsPrevState.Clear();
		}
		//-------------------------------------

		//-------------------------------------
		//--[[ Events: Project menu items clicks ]]--
		//-------------------------------------
		private void fToolStripButtonSaveProj_Click(object sender, EventArgs e)
		{
			this.ProjSaveInAnyCase();
		}

		private void fToolStripButtonProjectProperties_Click(object sender, EventArgs e)
		{
			this.ProjProps();
		}

		private void fToolStripButtonInsertTag_Click(object sender, EventArgs e)
		{
			this.InsertTag();
		}

		private void fToolStripButtonBuildAndViewHxS_Click(object sender, EventArgs e)
		{
			// Toolbar Build & View: builds and then opens the result.
			this.ProjBuildHxS(true);
		}

		private void fToolStripButtonStop_Click(object sender, EventArgs e)
		{
			// Only sets the abort flag; the controls are restored when the worker ends.
			this.ProjStopExecution();
		}

		private void fToolStripMenuItemFileNew_Click(object sender, EventArgs e)
		{
			this.ProjNew();
		}

		private void fToolStripMenuItemFileOpen_Click(object sender, EventArgs e)
		{
			this.ProjLoad();
		}

		private void fToolStripMenuItemFileSave_Click(object sender, EventArgs e)
		{
			this.ProjSaveInAnyCase();
		}

		private void fToolStripMenuItemFileExit_Click(object sender, EventArgs e)
		{
			// Goes through FormClosing, so the stop, the save prompt and the settings save all
			// apply.
			this.Close();
		}

		private void fToolStripMenuItemNodeConceptualTopicAdd_Click(object sender, EventArgs e)
		{
			this.AddProjectNode();
		}

		private void fToolStripMenuItemNodeConceptualTopicRemove_Click(object sender, EventArgs e)
		{
			this.RemoveSelectedProjectNode();
		}

		private void fToolStripMenuItemNodeConceptualTopicProperties_Click(object sender, EventArgs e)
		{
			this.EditConceptualTopicProperties();
		}

		private void fToolStripMenuItemNodeObsoleteMemberTopicRemove_Click(object sender, EventArgs e)
		{
			this.RemoveSelectedProjectNode();
		}

		private void fToolStripMenuItemEditInsertTag_Click(object sender, EventArgs e)
		{
			this.InsertTag();
		}

		private void fToolStripMenuItemViewOutput_Click(object sender, EventArgs e)
		{
			// The pane's next state is the opposite of the menu check; ShowHideOutputPane then
			// updates the check.
			ShowHideOutputPane(!fToolStripMenuItemViewOutput.Checked);
		}

		private void fToolStripMenuItemViewFindResults_Click(object sender, EventArgs e)
		{
			bool visibleAfterCheck = !fToolStripMenuItemViewFindResults.Checked;
			// Checked is toggled here by hand; the close button on the pane caption unchecks it.
			fToolStripMenuItemViewFindResults.Checked = visibleAfterCheck;
			if (visibleAfterCheck)
				fFindResultsPane.Show();
			else
				fFindResultsPane.Hide();
		}

		private void fToolStripMenuItemProjectFindNonDescribedNodes_Click(object sender, EventArgs e)
		{
			this.ProjGetNonDescribedNodes();
		}

		private void fToolStripMenuItemProjectFindObsoleteMembers_Click(object sender, EventArgs e)
		{
			this.ProjGetObsoleteMembers();
		}

		private void fToolStripMenuItemProjectLoadDescriptionsFromXMLFile_Click(object sender, EventArgs e)
		{
			this.ProjLoadDescXml();
		}

		private void fToolStripMenuItemProjectLoadDescriptionsFromAttributes_Click(object sender, EventArgs e)
		{
			this.ProjLoadDescAttrs();
		}

		private void fToolStripMenuItemProjectFillEmptyConceptualTopicIds_Click(object sender, EventArgs e)
		{
			this.ProjFillEmptyConceptualTopicIds();
		}

		private void fToolStripMenuItemProjectProperties_Click(object sender, EventArgs e)
		{
			this.ProjProps();
		}

		private void fToolStripMenuItemBuildBuildHxS_Click(object sender, EventArgs e)
		{
			// Build menu HxS build: builds without viewing.
			this.ProjBuildHxS(false);
		}

		private void fToolStripMenuItemBuildBuildManual_Click(object sender, EventArgs e)
		{
			this.ProjBuildManual();
		}

		private void fToolStripMenuItemBuildXMLSummaries_Click(object sender, EventArgs e)
		{
			this.ProjBuildXmlSummaries();
		}

		private void fToolStripMenuItemBuildCompleteXML_Click(object sender, EventArgs e)
		{
			this.ProjBuildXmlComplete();
		}

		private void fToolStripMenuItemBuildStop_Click(object sender, EventArgs e)
		{
			// Same as the toolbar Stop button.
			this.ProjStopExecution();
		}

		private void fToolStripMenuItemRunBuildViewHxS_Click(object sender, EventArgs e)
		{
			// Run menu: builds and then opens the result.
			this.ProjBuildHxS(true);
		}

		private void fToolStripMenuItemRunViewBuiltHxS_Click(object sender, EventArgs e)
		{
			this.ProjViewHxS();
		}

		private void fToolStripMenuItemToolsOptions_Click(object sender, EventArgs e)
		{
			Options optsForm = new Options();
			// After OK, global parameters are applied to the open project again so changed options
			// take effect.
			if (optsForm.ShowDialog(this) == DialogResult.OK)
			{
				if (this.fProject != null)
					this.fProject.SetGlobalParameters();
			}
		}

		private void fToolStripMenuItemHelpManual_Click(object sender, EventArgs e)
		{
			// Start PDF manual.
			string manPath = Path.Combine(
				Application.StartupPath,
				"[ProductDocumentation]\\DocMounter Manual.pdf".Replace('\\', Path.DirectorySeparatorChar));
			if (!File.Exists(manPath))
			{
				MessagesManager.ShowError(this, "The DocMounter manual file is absent.");
				return;
			}
			Process mantProc = new Process();
			mantProc.StartInfo.FileName = manPath;
			// Mono on Unix does not open a document through its association; xdg-open does.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				mantProc.StartInfo.FileName = "xdg-open";
				mantProc.StartInfo.Arguments = "\"" + manPath + "\"";
			}
			// Elsewhere the manual's file path itself is started.
			mantProc.Start();
		}

		private void fToolStripMenuItemHelpAbout_Click(object sender, EventArgs e)
		{
			InfoAbout infoForm = new InfoAbout();
			// Shown modally with this window as owner.
			infoForm.ShowDialog(this);
		}


		//-------------------------------------
		//--[[ Events: Find Results ]]--
		//-------------------------------------
		private void fPaneCaptionFindResults_CloseButtonClick(object sender, EventArgs e)
		{
			// Unchecks View > Find Results so the menu agrees with the hidden pane.
			this.fFindResultsPane.Hide();
			this.fToolStripMenuItemViewFindResults.Checked = false;
		}

		//-------------------------------------
		//--[[ Events: Output ]]--
		//-------------------------------------
		private void StartProcessingOutput()
		{
			// Called on the UI thread before the worker starts; output from the previous run is
			// cleared.
			this.ShowHideOutputPane(true);
			fRichTextBoxOutput.Text = null;
		}

		// Causes delegate execution in the thread of window handle creation.
		private void ThreadSafeProcessStep(string stepDescription, bool isSubstep)
		{
			// Invoke blocks the worker until the text is appended on the UI thread, so messages
			// appear in call order.
			Invoke(new ProcessStepDelegate(ProcessStep), stepDescription, isSubstep);
		}

		private void ProcessStep(string stepDescription, bool isSubstep)
		{
			// Main steps get a blank line before them and are drawn bold and underlined; substeps
			// start on the next line in the normal font. Example: "Build", substep "Copy", step
			// "Done" gives "Build\r\nCopy\r\n\r\nDone", with Build and Done styled.
			if (this.fMainStepFont == null)
				fMainStepFont = new Font(fRichTextBoxOutput.Font, FontStyle.Bold | FontStyle.Underline);

			if (fRichTextBoxOutput.TextLength > 0)
			{
				fRichTextBoxOutput.AppendText("\r\n");
				if (!isSubstep)
					fRichTextBoxOutput.AppendText("\r\n");
			}

			fRichTextBoxOutput.AppendText(stepDescription);
			if (!isSubstep)
			{
				// Selects only the text just appended, starting at TextLength minus its length.
				fRichTextBoxOutput.Select(fRichTextBoxOutput.TextLength - stepDescription.Length, stepDescription.Length);
				fRichTextBoxOutput.SelectionFont = fMainStepFont;
			}

			// Collapses the selection to the end so new text is not styled and the view scrolls
			// there.
			fRichTextBoxOutput.Select(fRichTextBoxOutput.TextLength, 0);
			fRichTextBoxOutput.ScrollToCaret();
		}

		private bool ThreadSafeShouldStop()
		{
			// Polled by the build methods on the worker; the lock pairs with the writes in
			// ProjStopExecution and ProjExecutionThreadProc.
			lock (this)
			{
				return this.fExecutionWasAborted;
			}
		}

		//-------------------------------------
		//---------[[ Events ]]-------------
		//-------------------------------------
		private void fPaneCaptionOutput_CloseButtonClick(object sender, EventArgs e)
		{
			ShowHideOutputPane(false);
		}
		//-------------------------------------

		//-------------------------------------
		//---------[[ Methods ]]-------------
		//-------------------------------------
		private void ShowHideOutputPane(bool visibility)
		{
			// Keeps the View > Output check, the pane's visibility and its splitter in one state;
			// the splitter is disabled while the pane is hidden.
			this.fToolStripMenuItemViewOutput.Checked = visibility;
			this.fPanelOutput.Visible = visibility;
			this.fSplitterOutput.Enabled = visibility;
		}

		//-------------------------------------------
		//---------[[ Moving project nodes ]]--------/
		//-------------------------------------------/
		public void InitMovingProjectNodes()
		{
			// Init drag'n'drop helper object.
			TreeViewDragAndDropManager.Init(this.fTreeView);
			// The three handlers veto drags, check drop targets and carry out drops in both the
			// project and the tree.
			TreeViewDragAndDropManager.BeginDrag += new ManagerTreeViewDragAndDropBeginDragEventHandler(this.ManagerTreeViewDragAndDrop_BeginDrag);
			TreeViewDragAndDropManager.CanDropTo += new ManagerTreeViewDragAndDropCanDropToEventHandler(this.ManagerTreeViewDragAndDrop_CanDropTo);
			TreeViewDragAndDropManager.Drop += new ManagerTreeViewDragAndDropDropEventHandler(this.ManagerTreeViewDragAndDrop_Drop);
		}

		private void ManagerTreeViewDragAndDrop_BeginDrag(object sender, ManagerTreeViewDragAndDropBeginDragEventArgs e)
		{
			// Starts false, so a node without an IProjectNode tag cannot be dragged; otherwise the
			// node's CanMove decides.
			e.DoDefault = false;

			IProjectNode projNode = e.DraggedNode.Tag as IProjectNode;
			if (projNode == null)
			{
				return;
			}
			e.DoDefault = projNode.CanMove;
		}
	
		private void ManagerTreeViewDragAndDrop_CanDropTo(object sender, ManagerTreeViewDragAndDropCanDropToEventArgs e)
		{
			// A left-button drag may only place the node before the target. Any other button
			// allows before, after or inside, and the drop later asks which.
			e.CanDrop = false;

			IProjectNode projNode = e.DraggedNode.Tag as IProjectNode;
			if (projNode == null)
			{
				return;
			}

			IProjectNode targetProjNode = e.TargetNode.Tag as IProjectNode;
			if (targetProjNode == null)
			{
				return;
			}

			// Neighbours of the target are passed so the project node can check its placement
			// between them.
			IProjectNode prevProjNode = (TreeViewGetPrevSiblingNode(e.TargetNode) == null) ? null : TreeViewGetPrevSiblingNode(e.TargetNode).Tag as IProjectNode;
			IProjectNode nextProjNode = (TreeViewGetNextSiblingNode(e.TargetNode) == null) ? null : TreeViewGetNextSiblingNode(e.TargetNode).Tag as IProjectNode;

			if (e.MouseButton == MouseButtons.Left)
			{
				e.CanDrop = projNode.CanPlaceBefore(targetProjNode, prevProjNode);
			}
			else
			{
				 e.CanDrop = 
						projNode.CanPlaceBefore(targetProjNode, prevProjNode)
						||
						projNode.CanPlaceAfter(targetProjNode, nextProjNode)
						||
						this.CanPlaceProjectNodeInside(e.DraggedNode, e.TargetNode);
			}
		}

		/// <summary>
		/// Allowed when the target accepts the dragged node's type and neither node is an ancestor
		/// of the other. Example: allowed types A|B and dragged type B gives (A|B)&amp;B == B,
		/// accepted; dragged type C gives 0, refused.
		/// </summary>
		private bool CanPlaceProjectNodeInside(TreeNode draggedNode,	TreeNode targetNode)
		{
			IProjectNode projNodeDragged = (draggedNode.Tag as IProjectNode);
			if (projNodeDragged == null)
				return false;

			IProjectNode projNodeTarget = targetNode.Tag as IProjectNode;
			if (projNodeTarget == null)
				return false;

			ProjectNodeTypes allowedTypes = projNodeTarget.AllowedToAddProjectNodeTypes;
			if ((allowedTypes & projNodeDragged.Type) != projNodeDragged.Type)
				return false;

			// Cyclic placements are not allowed.

			TreeNode cycNode = draggedNode.Parent;
			// Refuses dropping inside any ancestor of the dragged node, its parent included.
			while (cycNode != null)
			{
				if (ReferenceEquals(cycNode, targetNode))
					return false;
				cycNode = cycNode.Parent;
			}

			cycNode = targetNode.Parent;
			// Refuses dropping inside the dragged node's own subtree.
			while (cycNode != null)
			{
				if (ReferenceEquals(cycNode, draggedNode))
					return false;
				cycNode = cycNode.Parent;
			}

			return true;
		}

		/// <summary>
		/// Returns the sibling just before node under the same parent, or null for the first child.
		/// The loop climbs from the candidate until its parent matches node's parent, stopping at a
		/// root.
		/// </summary>
		private static TreeNode TreeViewGetPrevSiblingNode(TreeNode node)
		{
			TreeNode prev = node.PrevNode;
			if (prev != null)
			{
				for (; !ReferenceEquals(prev.Parent, node.Parent); prev = prev.Parent)
				{
					if (prev.Parent == null)
						break;
				}
				if (ReferenceEquals(prev.Parent, node.Parent))
					return prev;
			}
			return null;
		}

		/// <summary>
		/// Mirror of TreeViewGetPrevSiblingNode for the following sibling; null for the last child.
		/// </summary>
		private static TreeNode TreeViewGetNextSiblingNode(TreeNode node)
		{
			TreeNode next = node.NextNode;
			if (next != null)
			{
				for (; !ReferenceEquals(next.Parent, node.Parent); next = next.Parent)
				{
					if (next.Parent == null)
						break;
				}
				if (ReferenceEquals(next.Parent, node.Parent))
					return next;
			}
			return null;
		}

		private void ManagerTreeViewDragAndDrop_Drop(object sender, ManagerTreeViewDragAndDropDropEventArgs e)
		{
			// Applies the move to the project model first and then to the tree, following
			// CanDropTo's rules. A left button always means before the target. Other buttons open
			// PlaceChoose at the mouse position, offering only the placements found possible.
			IProjectNode prevProjNode = (TreeViewGetPrevSiblingNode(e.TargetNode) == null) ? null : TreeViewGetPrevSiblingNode(e.TargetNode).Tag as IProjectNode;
			IProjectNode nextProjNode = (TreeViewGetNextSiblingNode(e.TargetNode) == null) ? null : TreeViewGetNextSiblingNode(e.TargetNode).Tag as IProjectNode;
			IProjectNode draggedProjNode = e.DraggedNode.Tag as IProjectNode;
			IProjectNode targetProjNode = e.TargetNode.Tag as IProjectNode;

			// Determine what exactly is done (before, inside, after) by drag node in the target node's area.

			if (e.MouseButton == MouseButtons.Left)
			{
				draggedProjNode.PlaceBefore(targetProjNode, prevProjNode);

				TreeViewMoveNode(e.DraggedNode, e.TargetNode, true, false, false);
			}
			else
			{
				PlaceChoose placeChoose =
					new PlaceChoose(
						draggedProjNode.DisplayName,
						targetProjNode.DisplayName,
						draggedProjNode.CanPlaceBefore(targetProjNode, prevProjNode),
						this.CanPlaceProjectNodeInside(e.DraggedNode, e.TargetNode),
						draggedProjNode.CanPlaceAfter(targetProjNode, nextProjNode));

				// Window next to mouse.
				placeChoose.Location = Control.MousePosition;

				// Cancel leaves both the project and the tree unchanged.
				if (placeChoose.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}

				if (placeChoose.Before)
				{
					draggedProjNode.PlaceBefore(targetProjNode, prevProjNode);
				}
				else if (placeChoose.Inside)
				{
					// Inside detaches the node from its old parent before adding it to the target;
					// in the tree it is appended after the target's existing children.
					draggedProjNode.Remove();
					targetProjNode.AddSubProjectNode(draggedProjNode);
				}
				else if (placeChoose.After)
				{
					draggedProjNode.PlaceAfter(targetProjNode, nextProjNode);
				}

				// Exactly one of the three flags must be true, or TreeViewMoveNode throws.
				TreeViewMoveNode(e.DraggedNode, e.TargetNode, placeChoose.Before, placeChoose.Inside, placeChoose.After);
			}
		}

		/// <summary>
		/// Both nodes must be in the same tree and exactly one placement chosen. Convert.ToInt32
		/// maps true to 1, so before alone sums to 1. Removing first means the target index is read
		/// without the moved node. Example: [A, B, C] with A moved after C leaves C at index 1, and
		/// insertion at 2 gives [B, C, A].
		/// </summary>
		private static void TreeViewMoveNode(TreeNode node, TreeNode targetNode, bool before, bool inside, bool after)
		{
			if (node == null)
			{
				throw new System.ArgumentNullException("FormMain.TreeViewMoveNode(node)");
			}
			if (targetNode == null)
			{
				throw new System.ArgumentNullException("FormMain.TreeViewMoveNode(targetNode)");
			}
			if (targetNode.TreeView == null)
			{
				throw new System.ArgumentException("FormMain.TreeViewMoveNode(targetNode)");
			}
			if (!ReferenceEquals(node.TreeView, targetNode.TreeView))
			{
				throw new System.ArgumentException("FormMain.TreeViewMoveNode(node, targetNode)");
			}
			if ((Convert.ToInt32(before) + Convert.ToInt32(after) + Convert.ToInt32(inside)) != 1)
			{
				throw new System.ArgumentException("FormMain.TreeViewMoveNode: before, after, and inside parameters are specified incorrectly.");
			}

			targetNode.TreeView.BeginUpdate();
			try
			{
				node.Remove();
				if (before || after)
				{
					// A root-level target has no parent, so the tree's own collection is used.
					TreeNodeCollection nodes = (targetNode.Parent != null) ? targetNode.Parent.Nodes : targetNode.TreeView.Nodes;
					int position = (before) ? targetNode.Index : targetNode.Index + 1;
					nodes.Insert(position, node);
				}
				else
				{
					targetNode.Nodes.Add(node);
				}
				// The moved node ends selected, which raises AfterSelect and shows its editor.
				targetNode.TreeView.SelectedNode = node;
			}
			finally
			{
				targetNode.TreeView.EndUpdate();
			}
		}

		//-------------------------------------------
		//-----------[[ FindResultsPane ]]-----------/
		//-------------------------------------------/
		private class FindResultsPane
		{
			/// <summary>
			/// Owning form; the pane works directly on its controls (list, label, refresh link,
			/// panel, splitter) and owns no controls of its own.
			/// </summary>
			private AppMainWindow fForm;
			/// <summary>
			/// Current item-click handler; Initialize replaces it rather than adding to it, so only
			/// the latest search reacts.
			/// </summary>
			private EventHandler fItemClick;
			private EventHandler fRefreshClick;

			/// <summary>
			/// Subscribes once to the refresh link and the list's selection; those handlers forward
			/// to whichever delegates Initialize stored last.
			/// </summary>
			public FindResultsPane(AppMainWindow form)
			{
				if (form == null)
				{
					throw new ArgumentNullException("Special.#ctor(form)");
				}
				this.fForm = form;
				this.fForm.fLinkLabelRefreshSpecial.LinkClicked += new LinkLabelLinkClickedEventHandler(this.fLinkLabelRefreshSpecial_LinkClicked);
				this.fForm.fTreeViewSpecial.AfterSelect += new TreeViewEventHandler(this.fTreeViewSpecial_AfterSelect);
			}

			private void fLinkLabelRefreshSpecial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
			{
				// Delegate functionality of refreshment to its client.
				if (this.fRefreshClick != null)
				{
					this.fRefreshClick(this, e);
				}
			}

			public event EventHandler ItemClick
			{
				// Lock-free add: reads the field, combines, and CompareExchange stores the result
				// only if the field still holds the value read; otherwise it retries with the
				// newer value.
				add
				{
					EventHandler handler2;
					EventHandler fItemClick = this.fItemClick;
					do
					{
						handler2 = fItemClick;
						EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
						fItemClick = Interlocked.CompareExchange<EventHandler>(ref this.fItemClick, handler3, handler2);
					}
					while (!ReferenceEquals(fItemClick, handler2));
				}
				// Same retry loop as add, using Delegate.Remove.
				remove
				{
					EventHandler handler2;
					EventHandler fItemClick = this.fItemClick;
					do
					{
						handler2 = fItemClick;
						EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
						fItemClick = Interlocked.CompareExchange<EventHandler>(ref this.fItemClick, handler3, handler2);
					}
					while (!ReferenceEquals(fItemClick, handler2));
				}
			}

			public event EventHandler RefreshClick
			{
				// Same lock-free pattern as ItemClick, on the refresh delegate.
				add
				{
					EventHandler handler2;
					EventHandler fRefreshClick = this.fRefreshClick;
					do
					{
						handler2 = fRefreshClick;
						EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
						fRefreshClick = Interlocked.CompareExchange<EventHandler>(ref this.fRefreshClick, handler3, handler2);
					}
					while (!ReferenceEquals(fRefreshClick, handler2));
				}
				remove
				{
					EventHandler handler2;
					EventHandler fRefreshClick = this.fRefreshClick;
					do
					{
						handler2 = fRefreshClick;
						EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
						fRefreshClick = Interlocked.CompareExchange<EventHandler>(ref this.fRefreshClick, handler3, handler2);
					}
					while (!ReferenceEquals(fRefreshClick, handler2));
				}
			}

			/// <summary>
			/// Counts only top-level nodes, which is where Add puts every item.
			/// </summary>
			public int Count
			{
				get 
				{
					return this.fForm.fTreeViewSpecial.Nodes.Count;
				}
			}

			/// <summary>
			/// The TreeNode's Tag is the Item itself, so SelectedItem and GetItem read it back from
			/// the Tag.
			/// </summary>
			public void Add(FindResultsPane.Item item)
			{
				if (item == null)
				{
					throw new ArgumentNullException("Special.Add(item)");
				}
				TreeNode node = new TreeNode(item.Text);
				node.Tag = item;
				this.fForm.fTreeViewSpecial.Nodes.Add(node);
			}

			public void Clear()
			{
				this.fForm.fTreeViewSpecial.Nodes.Clear();
			}

			public FindResultsPane.Item SelectedItem
			{
				// Null when nothing is selected in the list.
				get 
				{
					if (this.fForm.fTreeViewSpecial.SelectedNode == null)
						return null;
					return this.fForm.fTreeViewSpecial.SelectedNode.Tag as FindResultsPane.Item;
				}
			}

			/// <summary>
			/// Valid indexes run from 0 to Count - 1; anything else throws
			/// ArgumentOutOfRangeException.
			/// </summary>
			public FindResultsPane.Item GetItem(int index)
			{
				if (index < 0 || index >= this.fForm.fTreeViewSpecial.Nodes.Count)
				{
					throw new ArgumentOutOfRangeException("Special.GetItem(index)");
				}
				return this.fForm.fTreeViewSpecial.Nodes[index].Tag as FindResultsPane.Item;
			}

			public void RemoveAt(int index)
			{
				// Same index range as GetItem.
				if (index < 0 || index >= this.fForm.fTreeViewSpecial.Nodes.Count)
				{
					throw new ArgumentOutOfRangeException("Special.RemoveAt(index)");
				}
				this.fForm.fTreeViewSpecial.Nodes.RemoveAt(index);
			}

			/// <summary>
			/// Reset clears the results and both handlers. The caption is set in the label, where
			/// ObsoleteOnMemberRemoved later compares it. The new handlers are stored and the pane
			/// is shown.
			/// </summary>
			public void Initialize(string caption, EventHandler itemClick, EventHandler refreshClick)
			{
				// Remove obsolete click event handlers.
				this.Reset();

				this.fForm.fLabelSearchCriteria.Text = caption;

				this.fItemClick = itemClick;
				this.fRefreshClick = refreshClick;

				this.Show();
			}

			/// <summary>
			/// The splitter is disabled along with the pane, matching the output pane's behaviour.
			/// </summary>
			public void Hide()
			{
				this.fForm.fPanelFindResults.Visible = false;
				this.fForm.fSplitterSpecial.Enabled = false;
			}

			public void Show()
			{
				this.fForm.fPanelFindResults.Visible = true;
				this.fForm.fSplitterSpecial.Enabled = true;
			}

			/// <summary>
			/// Text of the search-criteria label as set by Initialize; before any search it holds
			/// the designer placeholder.
			/// </summary>
			public string Caption
			{
				get 
				{
					return fForm.fLabelSearchCriteria.Text;
				}
			}

			public bool Visible
			{
				get 
				{
					return fForm.fPanelFindResults.Visible;
				}
			}

			private void Reset()
			{
				this.fItemClick = null;
				this.fRefreshClick = null;
				this.Clear();
			}

			private void fTreeViewSpecial_AfterSelect(object sender, TreeViewEventArgs e)
			{
				// Delegate functionality of item selection to its client.
				if (this.fItemClick != null)
				{
					fItemClick(this, e);
				}
			}

			/// <summary>
			/// Pairs the shown text with an arbitrary tag; this form stores the matching project
			/// TreeNode in it.
			/// </summary>
			internal class Item
			{
				public string Text;

				public object Tag;

				public override string ToString()
				{
					// Returns Text, so an Item shows its text wherever it is converted to a
					// string.
					return this.Text;
				}

				public Item(string text, object tag)
				{
					this.Text = text;
					this.Tag = tag;
				}
			}
		}
	} // class AppMainWindow
}
