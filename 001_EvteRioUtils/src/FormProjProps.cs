/*
 * Shows a dialog that edits a Project's settings. The constructor copies each project value into a
 * text box and fills the assembly tree from LibPaths. The "..." buttons open shared folder or file
 * dialogs that start from the box's current text, or for some boxes from the project file's
 * directory. Nothing is written back while the dialog is open: only when it closes with OK does
 * the Closing handler copy every box into the project and replace LibPaths with the tree's node
 * texts. Version text is checked as the box loses focus, and F1 or the Help button open the help
 * page.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;

#endregion

namespace EvteRio.Utils {

    internal class ProjectProperties : Form {

        /// <summary>
        /// The project being edited; it is only written in FormProjProps_Closing, and only when the
        /// dialog result is OK.
        /// </summary>
        private Project fProj;

        #region Initialize

        private Label fLabelCompany;
        private Button fButtonOK;
        private Button fButtonCancel;
        private TextBox fTextBoxCompany;
        private GroupBox fGroupBoxOut;
        private TextBox fTextBoxXmlSummaries;
        /// <summary>
        /// One folder browser is shared by four buttons, and its SelectedPath persists between
        /// uses, so a button that does not seed it opens at the folder last chosen by any of them.
        /// </summary>
        private FolderBrowserDialog fFolderBrowserDialog;
        private Button fButtonXmlSummaries;
        private Label fLabelXmlSummaries;
        private Button fButtonXmlComplete;
        private TextBox fTextBoxXmlComplete;
        private Label fLabelXmlComplete;
        private TextBox fTextBoxHelpSolution;
        private Label fLabelHelpSolution;
        private Button fButtonHelpSolution;
        private Label fLabelFeedbackEmail;
        private TextBox fTextBoxTitle;
        private Label fLabelTitle;
        private TextBox fTextBoxFeedbackEmail;
        private Label fLabelDocSetList;
        private TextBox fTextBoxDocSetList;
        private TextBox fTextBoxVersion;
        private Label fLabelVersion;
        private Button fButtonCustomDictionary;
        private Label fLabelCustomDictionary;
        private TextBox fTextBoxCustomDictionary;
        private OpenFileDialog fOpenFileDialogDictionary;
        private GroupBox fGroupBoxAssemblies;
        private Button fButtonRemoveAssembly;
        private Button fButtonAddAssembly;
        private OpenFileDialog fOpenFileDialogAssembly;
        private Label fLabelManual;
        private Button fButtonManual;
        private TextBox fTextBoxManual;
        private Button fButtonMedia;
        private TextBox fTextBoxMedia;
        private Label fLabelMedia;
        private Label fLabelHelpNamespace;
        private TextBox fTextBoxHelpNamespace;
        private Button fButtonHelp;
        private TreeView fTreeViewAssemblies;
        /// <summary>
        /// Full path of the project file, used as the starting folder when a path box is empty; it
        /// may be null, in which case no fallback is applied.
        /// </summary>
        private String fPathProj;

        /// <summary>
        /// Rejects a null project before building any controls, because every later step reads from
        /// it.
        /// </summary>
        public ProjectProperties(Project proj) {

            if (proj == null) {
                throw new ArgumentNullException("ProjectProperties(proj)");
            }

            // The control fields are null until this runs, so it must come before the text boxes
            // are filled.
            InitializeComponent();

            fProj = proj;
            fTextBoxCompany.Text = proj.Company;
            fTextBoxTitle.Text = proj.Title;
            fTextBoxFeedbackEmail.Text = proj.FeedbackEmail;
            fTextBoxDocSetList.Text = proj.DocSetList;
            // A project without a version leaves the box empty, which the Validating handler and
            // the Closing handler both treat as "no version".
            if (proj.Version != null) {
                fTextBoxVersion.Text = proj.Version.ToString();
            }
            fTextBoxCustomDictionary.Text = proj.CustomDictionary;
            fTextBoxHelpNamespace.Text = proj.HelpNamespace;
            fTextBoxXmlSummaries.Text = proj.OutDirXmlSummaries;
            fTextBoxXmlComplete.Text = proj.OutDirXmlComplete;
            fTextBoxMedia.Text = proj.DirMedia;
            fTextBoxHelpSolution.Text = proj.OutDirHelpSolution;
            fTextBoxManual.Text = proj.OutDirManual;
            fPathProj = proj.FullPathFileName;
            // Runs after fProj is assigned because it reads fProj.LibPaths.
            LoadAssemblyPaths();
        }

       /// <summary>
       /// Builds and lays out the controls. OK and Cancel set DialogResult, so clicking either
       /// closes the form. Cancel has CausesValidation off, so a rejected version string does not
       /// block cancelling. The Media button is wired to fButtonAdditionalTopics_Click, and the
       /// dictionary button to fButtonHeaderImagePath_Click.
       /// </summary>
       private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ProjectProperties));
            this.fLabelCompany = new System.Windows.Forms.Label();
            this.fButtonOK = new System.Windows.Forms.Button();
            this.fButtonCancel = new System.Windows.Forms.Button();
            this.fTextBoxCompany = new System.Windows.Forms.TextBox();
            this.fGroupBoxOut = new System.Windows.Forms.GroupBox();
            this.fButtonMedia = new System.Windows.Forms.Button();
            this.fTextBoxMedia = new System.Windows.Forms.TextBox();
            this.fLabelMedia = new System.Windows.Forms.Label();
            this.fButtonManual = new System.Windows.Forms.Button();
            this.fTextBoxManual = new System.Windows.Forms.TextBox();
            this.fLabelManual = new System.Windows.Forms.Label();
            this.fButtonHelpSolution = new System.Windows.Forms.Button();
            this.fTextBoxHelpSolution = new System.Windows.Forms.TextBox();
            this.fLabelHelpSolution = new System.Windows.Forms.Label();
            this.fButtonXmlComplete = new System.Windows.Forms.Button();
            this.fTextBoxXmlComplete = new System.Windows.Forms.TextBox();
            this.fLabelXmlComplete = new System.Windows.Forms.Label();
            this.fButtonXmlSummaries = new System.Windows.Forms.Button();
            this.fTextBoxXmlSummaries = new System.Windows.Forms.TextBox();
            this.fLabelXmlSummaries = new System.Windows.Forms.Label();
            this.fFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.fTextBoxFeedbackEmail = new System.Windows.Forms.TextBox();
            this.fLabelFeedbackEmail = new System.Windows.Forms.Label();
            this.fTextBoxTitle = new System.Windows.Forms.TextBox();
            this.fLabelTitle = new System.Windows.Forms.Label();
            this.fTextBoxDocSetList = new System.Windows.Forms.TextBox();
            this.fLabelDocSetList = new System.Windows.Forms.Label();
            this.fTextBoxVersion = new System.Windows.Forms.TextBox();
            this.fLabelVersion = new System.Windows.Forms.Label();
            this.fLabelCustomDictionary = new System.Windows.Forms.Label();
            this.fTextBoxCustomDictionary = new System.Windows.Forms.TextBox();
            this.fButtonCustomDictionary = new System.Windows.Forms.Button();
            this.fOpenFileDialogDictionary = new System.Windows.Forms.OpenFileDialog();
            this.fButtonRemoveAssembly = new System.Windows.Forms.Button();
            this.fButtonAddAssembly = new System.Windows.Forms.Button();
            this.fGroupBoxAssemblies = new System.Windows.Forms.GroupBox();
            this.fOpenFileDialogAssembly = new System.Windows.Forms.OpenFileDialog();
            this.fTextBoxHelpNamespace = new System.Windows.Forms.TextBox();
            this.fLabelHelpNamespace = new System.Windows.Forms.Label();
            this.fButtonHelp = new System.Windows.Forms.Button();
            this.fTreeViewAssemblies = new System.Windows.Forms.TreeView();
            this.fGroupBoxOut.SuspendLayout();
            this.fGroupBoxAssemblies.SuspendLayout();
            this.SuspendLayout();
            // 
            // fLabelCompany
            // 
            this.fLabelCompany.Location = new System.Drawing.Point(8, 10);
            this.fLabelCompany.Name = "fLabelCompany";
            this.fLabelCompany.Size = new System.Drawing.Size(64, 16);
            this.fLabelCompany.TabIndex = 0;
            this.fLabelCompany.Text = "Company:";
            // 
            // fButtonOK
            // 
            this.fButtonOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonOK.Location = new System.Drawing.Point(267, 510);
            this.fButtonOK.Name = "fButtonOK";
            this.fButtonOK.Size = new System.Drawing.Size(75, 23);
            this.fButtonOK.TabIndex = 19;
            this.fButtonOK.Text = "OK";
            // 
            // fButtonCancel
            // 
            this.fButtonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fButtonCancel.CausesValidation = false;
            this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonCancel.Location = new System.Drawing.Point(348, 510);
            this.fButtonCancel.Name = "fButtonCancel";
            this.fButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.fButtonCancel.TabIndex = 20;
            this.fButtonCancel.Text = "Cancel";
            //
            // fTextBoxCompany
            // 
            this.fTextBoxCompany.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.fTextBoxCompany.Location = new System.Drawing.Point(72, 8);
            this.fTextBoxCompany.Name = "fTextBoxCompany";
                        this.fTextBoxCompany.Size = new System.Drawing.Size(432, 21);
            this.fTextBoxCompany.TabIndex = 1;
            // 
            // fGroupBoxOut
            // 
            this.fGroupBoxOut.Anchor = ((AnchorStyles)
                    (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fGroupBoxOut.Controls.Add(this.fButtonMedia);
            this.fGroupBoxOut.Controls.Add(this.fTextBoxMedia);
            this.fGroupBoxOut.Controls.Add(this.fLabelMedia);
            this.fGroupBoxOut.Controls.Add(this.fButtonManual);
            this.fGroupBoxOut.Controls.Add(this.fTextBoxManual);
            this.fGroupBoxOut.Controls.Add(this.fLabelManual);
            this.fGroupBoxOut.Controls.Add(this.fButtonHelpSolution);
            this.fGroupBoxOut.Controls.Add(this.fTextBoxHelpSolution);
            this.fGroupBoxOut.Controls.Add(this.fLabelHelpSolution);
            this.fGroupBoxOut.Controls.Add(this.fButtonXmlComplete);
            this.fGroupBoxOut.Controls.Add(this.fTextBoxXmlComplete);
            this.fGroupBoxOut.Controls.Add(this.fLabelXmlComplete);
            this.fGroupBoxOut.Controls.Add(this.fButtonXmlSummaries);
            this.fGroupBoxOut.Controls.Add(this.fTextBoxXmlSummaries);
            this.fGroupBoxOut.Controls.Add(this.fLabelXmlSummaries);
            this.fGroupBoxOut.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fGroupBoxOut.Location = new System.Drawing.Point(8, 342);
            this.fGroupBoxOut.Name = "fGroupBoxOut";
            this.fGroupBoxOut.Size = new System.Drawing.Size(496, 162);
            this.fGroupBoxOut.TabIndex = 18;
            this.fGroupBoxOut.TabStop = false;
            this.fGroupBoxOut.Text = "Output";
            // 
            // fButtonMedia
            // 
            this.fButtonMedia.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Right)));
            this.fButtonMedia.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonMedia.Location = new System.Drawing.Point(460, 76);
            this.fButtonMedia.Name = "fButtonMedia";
            this.fButtonMedia.Size = new System.Drawing.Size(24, 20);
            this.fButtonMedia.TabIndex = 8;
            this.fButtonMedia.Text = "...";
            this.fButtonMedia.Click += new System.EventHandler(
                    this.fButtonAdditionalTopics_Click);
            //
            // fTextBoxMedia
            // 
            this.fTextBoxMedia.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.fTextBoxMedia.Location = new System.Drawing.Point(136, 76);
            this.fTextBoxMedia.Name = "fTextBoxMedia";
            this.fTextBoxMedia.Size = new System.Drawing.Size(312, 21);
            this.fTextBoxMedia.TabIndex = 7;
            // 
            // fLabelMedia
            // 
            this.fLabelMedia.Location = new System.Drawing.Point(8, 78);
            this.fLabelMedia.Name = "fLabelMedia";
            this.fLabelMedia.Size = new System.Drawing.Size(128, 18);
            this.fLabelMedia.TabIndex = 6;
            this.fLabelMedia.Text = "Media:";
            // 
            // fButtonManual
            // 
            this.fButtonManual.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Right)));
            this.fButtonManual.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonManual.Location = new System.Drawing.Point(460, 132);
            this.fButtonManual.Name = "fButtonManual";
            this.fButtonManual.Size = new System.Drawing.Size(24, 20);
            this.fButtonManual.TabIndex = 14;
            this.fButtonManual.Text = "...";
            this.fButtonManual.Click += new System.EventHandler(
                    this.fButtonManual_Click);
            // 
            // fTextBoxManual
            // 
            this.fTextBoxManual.Anchor = ((AnchorStyles)
                ( (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.fTextBoxManual.Location = new System.Drawing.Point(136, 132);
            this.fTextBoxManual.Name = "fTextBoxManual";
            this.fTextBoxManual.Size = new System.Drawing.Size(312, 21);
            this.fTextBoxManual.TabIndex = 13;
            // 
            // fLabelManual
            // 
            this.fLabelManual.Location = new System.Drawing.Point(8, 134);
            this.fLabelManual.Name = "fLabelManual";
            this.fLabelManual.Size = new System.Drawing.Size(128, 18);
            this.fLabelManual.TabIndex = 12;
            this.fLabelManual.Text = "Manual:";
            // 
            // fButtonHelpSolution
            // 
            this.fButtonHelpSolution.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Right)));
            this.fButtonHelpSolution.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonHelpSolution.Location = new System.Drawing.Point(460, 104);
            this.fButtonHelpSolution.Name = "fButtonHelpSolution";
            this.fButtonHelpSolution.Size = new System.Drawing.Size(24, 20);
            this.fButtonHelpSolution.TabIndex = 11;
            this.fButtonHelpSolution.Text = "...";
            this.fButtonHelpSolution.Click += new System.EventHandler(
                    this.fButtonHelpSolution_Click);
            // 
            // fTextBoxHelpSolution
            // 
            this.fTextBoxHelpSolution.Anchor = ((AnchorStyles)
                ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.fTextBoxHelpSolution.Location = new System.Drawing.Point(136, 104);
            this.fTextBoxHelpSolution.Name = "fTextBoxHelpSolution";
            this.fTextBoxHelpSolution.Size = new System.Drawing.Size(312, 21);
            this.fTextBoxHelpSolution.TabIndex = 10;
            // 
            // fLabelHelpSolution
            // 
            this.fLabelHelpSolution.Location = new System.Drawing.Point(8, 106);
            this.fLabelHelpSolution.Name = "fLabelHelpSolution";
            this.fLabelHelpSolution.Size = new System.Drawing.Size(128, 16);
            this.fLabelHelpSolution.TabIndex = 9;
            this.fLabelHelpSolution.Text = "Help Solution:";
            // 
            // fButtonXmlComplete
            // 
            this.fButtonXmlComplete.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Right)));
            this.fButtonXmlComplete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonXmlComplete.Location = new System.Drawing.Point(460, 48);
            this.fButtonXmlComplete.Name = "fButtonXmlComplete";
            this.fButtonXmlComplete.Size = new System.Drawing.Size(24, 20);
            this.fButtonXmlComplete.TabIndex = 5;
            this.fButtonXmlComplete.Text = "...";
            this.fButtonXmlComplete.Click += new System.EventHandler(
                    this.fButtonXmlComplete_Click);
            // 
            // fTextBoxXmlComplete
            // 
            this.fTextBoxXmlComplete.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.fTextBoxXmlComplete.Location = new System.Drawing.Point(136, 48);
            this.fTextBoxXmlComplete.Name = "fTextBoxXmlComplete";
            this.fTextBoxXmlComplete.Size = new System.Drawing.Size(312, 21);
            this.fTextBoxXmlComplete.TabIndex = 4;
            // 
            // fLabelXmlComplete
            // 
            this.fLabelXmlComplete.Location = new System.Drawing.Point(8, 50);
            this.fLabelXmlComplete.Name = "fLabelXmlComplete";
            this.fLabelXmlComplete.Size = new System.Drawing.Size(128, 16);
            this.fLabelXmlComplete.TabIndex = 3;
            this.fLabelXmlComplete.Text = "Complete Xml:";
            // 
            // fButtonXmlSummaries
            // 
            this.fButtonXmlSummaries.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Right)));
            this.fButtonXmlSummaries.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonXmlSummaries.Location = new System.Drawing.Point(460, 20);
            this.fButtonXmlSummaries.Name = "fButtonXmlSummaries";
            this.fButtonXmlSummaries.Size = new System.Drawing.Size(24, 20);
            this.fButtonXmlSummaries.TabIndex = 2;
            this.fButtonXmlSummaries.Text = "...";
            this.fButtonXmlSummaries.Click += new System.EventHandler(
                    this.fButtonXmlSummaries_Click);
            // 
            // fTextBoxXmlSummaries
            // 
            this.fTextBoxXmlSummaries.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.fTextBoxXmlSummaries.Location = new System.Drawing.Point(136, 20);
            this.fTextBoxXmlSummaries.Name = "fTextBoxXmlSummaries";
            this.fTextBoxXmlSummaries.Size = new System.Drawing.Size(312, 21);
            this.fTextBoxXmlSummaries.TabIndex = 1;
            // 
            // fLabelXmlSummaries
            // 
            this.fLabelXmlSummaries.Location = new System.Drawing.Point(8, 22);
            this.fLabelXmlSummaries.Name = "fLabelXmlSummaries";
            this.fLabelXmlSummaries.Size = new System.Drawing.Size(128, 18);
            this.fLabelXmlSummaries.TabIndex = 0;
            this.fLabelXmlSummaries.Text = "Xml with Summaries:";
            // 
            // fFolderBrowserDialog
            // 
            this.fFolderBrowserDialog.Description = "DocMounter. Select an output directory of the xml help file";
            // 
            // fTextBoxFeedbackEmail
            // 
            this.fTextBoxFeedbackEmail.Anchor = ((AnchorStyles)
                (( ( AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fTextBoxFeedbackEmail.Location = new System.Drawing.Point(144, 146);
            this.fTextBoxFeedbackEmail.Name = "fTextBoxFeedbackEmail";
            this.fTextBoxFeedbackEmail.Size = new System.Drawing.Size(360, 21);
            this.fTextBoxFeedbackEmail.TabIndex = 6;
            // 
            // fLabelFeedbackEmail
            // 
            this.fLabelFeedbackEmail.Anchor = ((AnchorStyles)
                (( AnchorStyles.Bottom | AnchorStyles.Left)));
            this.fLabelFeedbackEmail.Location = new System.Drawing.Point(8, 148);
            this.fLabelFeedbackEmail.Name = "fLabelFeedbackEmail";
            this.fLabelFeedbackEmail.Size = new System.Drawing.Size(136, 16);
            this.fLabelFeedbackEmail.TabIndex = 5;
            this.fLabelFeedbackEmail.Text = "Feedback Email:";
            // 
            // fTextBoxTitle
            // 
            this.fTextBoxTitle.Anchor = ((AnchorStyles)
                (( ( AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fTextBoxTitle.Location = new System.Drawing.Point(144, 118);
            this.fTextBoxTitle.Name = "fTextBoxTitle";
            this.fTextBoxTitle.Size = new System.Drawing.Size(360, 21);
            this.fTextBoxTitle.TabIndex = 4;
            // 
            // fLabelTitle
            // 
            this.fLabelTitle.Anchor = ((AnchorStyles)(( AnchorStyles.Bottom | AnchorStyles.Left)));
            this.fLabelTitle.Location = new System.Drawing.Point(8, 120);
            this.fLabelTitle.Name = "fLabelTitle";
            this.fLabelTitle.Size = new System.Drawing.Size(136, 16);
            this.fLabelTitle.TabIndex = 3;
            this.fLabelTitle.Text = "Title:";
            // 
            // fTextBoxDocSetList
            // 
            this.fTextBoxDocSetList.Anchor = ((AnchorStyles)
                (( ( AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fTextBoxDocSetList.Location = new System.Drawing.Point(144, 174);
            this.fTextBoxDocSetList.Name = "fTextBoxDocSetList";
            this.fTextBoxDocSetList.Size = new System.Drawing.Size(360, 21);
            this.fTextBoxDocSetList.TabIndex = 8;
            // 
            // fLabelDocSetList
            // 
            this.fLabelDocSetList.Anchor = ((AnchorStyles)
                (( AnchorStyles.Bottom | AnchorStyles.Left)));
            this.fLabelDocSetList.Location = new System.Drawing.Point(8, 176);
            this.fLabelDocSetList.Name = "fLabelDocSetList";
            this.fLabelDocSetList.Size = new System.Drawing.Size(136, 16);
            this.fLabelDocSetList.TabIndex = 7;
            this.fLabelDocSetList.Text = "DocSet List:";
            // 
            // fTextBoxVersion
            // 
            this.fTextBoxVersion.Anchor = ((AnchorStyles)
                (( ( AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fTextBoxVersion.Location = new System.Drawing.Point(144, 202);
            this.fTextBoxVersion.Name = "fTextBoxVersion";
            this.fTextBoxVersion.Size = new System.Drawing.Size(360, 21);
            this.fTextBoxVersion.TabIndex = 10;
            this.fTextBoxVersion.Validating += new System.ComponentModel.CancelEventHandler(
                    this.fTextBoxVersion_Validating);
            // 
            // fLabelVersion
            // 
            this.fLabelVersion.Anchor = ((AnchorStyles)(( AnchorStyles.Bottom | AnchorStyles.Left)));
            this.fLabelVersion.Location = new System.Drawing.Point(8, 204);
            this.fLabelVersion.Name = "fLabelVersion";
            this.fLabelVersion.Size = new System.Drawing.Size(136, 16);
            this.fLabelVersion.TabIndex = 9;
            this.fLabelVersion.Text = "Version:";
            // 
            // fLabelCustomDictionary
            // 
            this.fLabelCustomDictionary.Anchor = ((AnchorStyles)
                (( AnchorStyles.Bottom | AnchorStyles.Left)));
            this.fLabelCustomDictionary.Location = new System.Drawing.Point(8, 232);
            this.fLabelCustomDictionary.Name = "fLabelCustomDictionary";
            this.fLabelCustomDictionary.Size = new System.Drawing.Size(136, 16);
            this.fLabelCustomDictionary.TabIndex = 11;
            this.fLabelCustomDictionary.Text = "Custom Dictionary:";
            // 
            // fTextBoxCustomDictionary
            // 
            this.fTextBoxCustomDictionary.Anchor = ((AnchorStyles)
                (( ( AnchorStyles.Bottom | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.fTextBoxCustomDictionary.Location = new System.Drawing.Point(144, 230);
            this.fTextBoxCustomDictionary.Name = "fTextBoxCustomDictionary";
            this.fTextBoxCustomDictionary.Size = new System.Drawing.Size(324, 21);
            this.fTextBoxCustomDictionary.TabIndex = 12;
            // 
            // fButtonCustomDictionary
            // 
            this.fButtonCustomDictionary.Anchor = ((AnchorStyles)
                (( AnchorStyles.Bottom | AnchorStyles.Right)));
            this.fButtonCustomDictionary.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonCustomDictionary.Location = new System.Drawing.Point(480, 230);
            this.fButtonCustomDictionary.Name = "fButtonCustomDictionary";
            this.fButtonCustomDictionary.Size = new System.Drawing.Size(24, 20);
            this.fButtonCustomDictionary.TabIndex = 13;
            this.fButtonCustomDictionary.Text = "...";
            this.fButtonCustomDictionary.Click += new System.EventHandler(
                    this.fButtonHeaderImagePath_Click);
            // 
            // fOpenFileDialogDictionary
            // 
            this.fOpenFileDialogDictionary.Filter = "Dictionaries |*.dic;*.txt|All files|*.*";
            this.fOpenFileDialogDictionary.ShowReadOnly = true;
            this.fOpenFileDialogDictionary.Title = "DocMounter. Select Custom Dictionary";
            // 
            // fButtonRemoveAssembly
            // 
            this.fButtonRemoveAssembly.Anchor = ((AnchorStyles)
                (( AnchorStyles.Top | AnchorStyles.Right)));
            this.fButtonRemoveAssembly.Enabled = false;
            this.fButtonRemoveAssembly.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonRemoveAssembly.Location = new System.Drawing.Point(411, 47);
            this.fButtonRemoveAssembly.Name = "fButtonRemoveAssembly";
            this.fButtonRemoveAssembly.Size = new System.Drawing.Size(75, 23);
            this.fButtonRemoveAssembly.TabIndex = 2;
            this.fButtonRemoveAssembly.Text = "Remove";
            this.fButtonRemoveAssembly.Click += new System.EventHandler(
                    this.fButtonRemoveAssembly_Click);
            // 
            // fButtonAddAssembly
            // 
            this.fButtonAddAssembly.Anchor = ((AnchorStyles)( AnchorStyles.Top | AnchorStyles.Right));
            this.fButtonAddAssembly.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonAddAssembly.Location = new System.Drawing.Point(411, 16);
            this.fButtonAddAssembly.Name = "fButtonAddAssembly";
            this.fButtonAddAssembly.Size = new System.Drawing.Size(75, 23);
            this.fButtonAddAssembly.TabIndex = 1;
            this.fButtonAddAssembly.Text = "Add";
            this.fButtonAddAssembly.Click += new System.EventHandler(
                    this.fButtonAddAssembly_Click);
            // 
            // fGroupBoxAssemblies
            // 
            this.fGroupBoxAssemblies.Anchor = ((AnchorStyles)
                (((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fGroupBoxAssemblies.Controls.Add(this.fTreeViewAssemblies);
            this.fGroupBoxAssemblies.Controls.Add(this.fButtonAddAssembly);
            this.fGroupBoxAssemblies.Controls.Add(this.fButtonRemoveAssembly);
            this.fGroupBoxAssemblies.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fGroupBoxAssemblies.Location = new System.Drawing.Point(8, 36);
            this.fGroupBoxAssemblies.Name = "fGroupBoxAssemblies";
            this.fGroupBoxAssemblies.Size = new System.Drawing.Size(496, 77);
            this.fGroupBoxAssemblies.TabIndex = 2;
            this.fGroupBoxAssemblies.TabStop = false;
            this.fGroupBoxAssemblies.Text = "Assemblies";
            // 
            // fOpenFileDialogAssembly
            // 
            this.fOpenFileDialogAssembly.Filter = "Assembly|*.dll; *.exe";
            this.fOpenFileDialogAssembly.Title = "DocMounter. Open Assembly";
            // 
            // fTextBoxHelpNamespace
            // 
            this.fTextBoxHelpNamespace.Anchor = ((AnchorStyles)
                (( ( AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.fTextBoxHelpNamespace.Location = new System.Drawing.Point(144, 258);
            this.fTextBoxHelpNamespace.Name = "fTextBoxHelpNamespace";
            this.fTextBoxHelpNamespace.Size = new System.Drawing.Size(360, 21);
            this.fTextBoxHelpNamespace.TabIndex = 15;
            // 
            // fLabelHelpNamespace
            // 
            this.fLabelHelpNamespace.Anchor = ((AnchorStyles)
                (( AnchorStyles.Bottom | AnchorStyles.Left)));
            this.fLabelHelpNamespace.Location = new System.Drawing.Point(8, 260);
            this.fLabelHelpNamespace.Name = "fLabelHelpNamespace";
            this.fLabelHelpNamespace.Size = new System.Drawing.Size(136, 16);
            this.fLabelHelpNamespace.TabIndex = 14;
            this.fLabelHelpNamespace.Text = "Help Namespace:";
            // 
            // fButtonHelp
            // 
            this.fButtonHelp.Anchor = ((AnchorStyles)
                (( AnchorStyles.Bottom | AnchorStyles.Right)));
            this.fButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonHelp.Location = new System.Drawing.Point(429, 510);
            this.fButtonHelp.Name = "fButtonHelp";
            this.fButtonHelp.Size = new System.Drawing.Size(75, 23);
            this.fButtonHelp.TabIndex = 23;
            this.fButtonHelp.Text = "Help";
            this.fButtonHelp.Click += new System.EventHandler(
                    this.fButtonHelp_Click);
            // 
            // fTreeViewAssemblies
            // 
            this.fTreeViewAssemblies.Anchor = ((AnchorStyles)
                (( ( ( AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.fTreeViewAssemblies.FullRowSelect = true;
            this.fTreeViewAssemblies.HideSelection = false;
            this.fTreeViewAssemblies.Location = new System.Drawing.Point(8, 16);
            this.fTreeViewAssemblies.Name = "fTreeViewAssemblies";
            this.fTreeViewAssemblies.ShowLines = false;
            this.fTreeViewAssemblies.ShowPlusMinus = false;
            this.fTreeViewAssemblies.Size = new System.Drawing.Size(394, 53);
            this.fTreeViewAssemblies.TabIndex = 0;
            this.fTreeViewAssemblies.AfterSelect += new TreeViewEventHandler(
                    this.fTreeViewAssemblies_AfterSelect);
            // 
            // FormProjProps
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(512, 541);
            this.Controls.Add(this.fButtonHelp);
            this.Controls.Add(this.fTextBoxHelpNamespace);
            this.Controls.Add(this.fLabelHelpNamespace);
            this.Controls.Add(this.fGroupBoxAssemblies);
            this.Controls.Add(this.fTextBoxFeedbackEmail);
            this.Controls.Add(this.fTextBoxCompany);
            this.Controls.Add(this.fTextBoxTitle);
            this.Controls.Add(this.fTextBoxDocSetList);
            this.Controls.Add(this.fTextBoxVersion);
            this.Controls.Add(this.fTextBoxCustomDictionary);
            this.Controls.Add(this.fLabelFeedbackEmail);
            this.Controls.Add(this.fGroupBoxOut);
            this.Controls.Add(this.fButtonCancel);
            this.Controls.Add(this.fButtonOK);
            this.Controls.Add(this.fLabelCompany);
            this.Controls.Add(this.fLabelTitle);
            this.Controls.Add(this.fLabelDocSetList);
            this.Controls.Add(this.fLabelVersion);
            this.Controls.Add(this.fLabelCustomDictionary);
            this.Controls.Add(this.fButtonCustomDictionary);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 568);
            this.Name = "FormProjProps";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Properties";
            this.Closing += new System.ComponentModel.CancelEventHandler(
                    this.FormProjProps_Closing);
            this.fGroupBoxOut.ResumeLayout(false);
            this.fGroupBoxOut.PerformLayout();
            this.fGroupBoxAssemblies.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Event handler

        /// <summary>
        /// Seeds the browser only from non-empty text, with no project-directory fallback.
        /// </summary>
        private void fButtonXmlSummaries_Click(object sender, System.EventArgs e) {
            if (fTextBoxXmlSummaries.Text != null &&
                        fTextBoxXmlSummaries.Text.Length > 0) {
                fFolderBrowserDialog.SelectedPath = fTextBoxXmlSummaries.Text;
            }

            if (fFolderBrowserDialog.ShowDialog(this) == DialogResult.OK) {
                    fTextBoxXmlSummaries.Text = fFolderBrowserDialog.SelectedPath;
                }
        }

        /// <summary>
        /// An empty box falls back to the project file's folder, for example C:\docs\a.proj gives
        /// C:\docs.
        /// </summary>
        private void fButtonXmlComplete_Click(object sender, System.EventArgs e) {
            if (fTextBoxXmlComplete.Text != null &&
                        fTextBoxXmlComplete.Text.Length > 0) {
                fFolderBrowserDialog.SelectedPath = fTextBoxXmlComplete.Text;
            }
            else if (fPathProj != null) {
                fFolderBrowserDialog.SelectedPath = Path.GetDirectoryName(fPathProj);
            }

            if (fFolderBrowserDialog.ShowDialog(this) == DialogResult.OK) {
                    fTextBoxXmlComplete.Text = fFolderBrowserDialog.SelectedPath;
                }
        }

        /// <summary>
        /// Handles the Media "..." button, with the same seeding rules as the complete-XML button.
        /// </summary>
        private void fButtonAdditionalTopics_Click(object sender, System.EventArgs e) {
            if (fTextBoxMedia.Text != null && fTextBoxMedia.Text.Length > 0) {
                fFolderBrowserDialog.SelectedPath = fTextBoxMedia.Text;
            }
            else if (fPathProj != null) {
                fFolderBrowserDialog.SelectedPath = Path.GetDirectoryName(fPathProj);
            }
            if (fFolderBrowserDialog.ShowDialog(this) == DialogResult.OK) {
                fTextBoxMedia.Text = fFolderBrowserDialog.SelectedPath;
            }
        }

        private void fButtonManual_Click(object sender, System.EventArgs e) {
            if (fTextBoxManual.Text != null && fTextBoxManual.Text.Length > 0) {
                fFolderBrowserDialog.SelectedPath = fTextBoxManual.Text;
            }
            else if (fPathProj != null) {
                fFolderBrowserDialog.SelectedPath = Path.GetDirectoryName(fPathProj);
            }
            if (fFolderBrowserDialog.ShowDialog(this) == DialogResult.OK) {
                fTextBoxManual.Text = fFolderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Empty or whitespace text is accepted as "no version". Other text must parse as a
        /// Version: "1.2" passes, but "1" or "1.x" throw, and setting Cancel keeps focus in the
        /// box.
        /// </summary>
        private void fTextBoxVersion_Validating(object sender,
                System.ComponentModel.CancelEventArgs e) {
            try {
                if (fTextBoxVersion.Text != null && fTextBoxVersion.Text.Trim().Length != 0) {
                    new Version(fTextBoxVersion.Text);
                }
            }
            catch {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Like the summaries button, this has no project-directory fallback.
        /// </summary>
        private void fButtonHelpSolution_Click(object sender, System.EventArgs e) {
            if (fTextBoxHelpSolution.Text != null &&
                        fTextBoxHelpSolution.Text.Length > 0) {
                fFolderBrowserDialog.SelectedPath = fTextBoxHelpSolution.Text;
            }
            if (fFolderBrowserDialog.ShowDialog(this) == DialogResult.OK) {
                fTextBoxHelpSolution.Text = fFolderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Starts the file dialog in the folder of the current dictionary path: C:\dic\my.dic gives
        /// C:\dic.
        /// </summary>
        private void fButtonHeaderImagePath_Click(object sender, System.EventArgs e) {
            if (fTextBoxCustomDictionary.Text != null && fTextBoxCustomDictionary.Text.Length > 0) {
                fOpenFileDialogDictionary.InitialDirectory =
                    Path.GetDirectoryName(fTextBoxCustomDictionary.Text);
            }
            if (fOpenFileDialogDictionary.ShowDialog(this) == DialogResult.OK) {
                fTextBoxCustomDictionary.Text = fOpenFileDialogDictionary.FileName;
            }
        }

        /// <summary>
        /// Runs on every close, but copies values back only for OK, so Cancel or the close box
        /// leaves the project unchanged.
        /// </summary>
        private void FormProjProps_Closing(object sender,
                System.ComponentModel.CancelEventArgs e) {
            if (DialogResult == DialogResult.OK) {
                fProj.Title = fTextBoxTitle.Text;
                fProj.FeedbackEmail = fTextBoxFeedbackEmail.Text;
                fProj.DocSetList = fTextBoxDocSetList.Text;
                if (fTextBoxVersion.Text == null || fTextBoxVersion.Text.Trim().Length == 0) {
                    fProj.Version = null;
                }
                else {
                    // Round-tripping through Version normalises the text, so "1.02" is stored as
                    // "1.2".
                    fProj.Version = new Version(fTextBoxVersion.Text).ToString();
                }
                fProj.Company = fTextBoxCompany.Text;
                fProj.CustomDictionary = fTextBoxCustomDictionary.Text;
                fProj.HelpNamespace = fTextBoxHelpNamespace.Text;
                fProj.OutDirXmlSummaries = fTextBoxXmlSummaries.Text;
                fProj.OutDirXmlComplete = fTextBoxXmlComplete.Text;
                fProj.DirMedia = fTextBoxMedia.Text;
                fProj.OutDirHelpSolution = fTextBoxHelpSolution.Text;
                fProj.OutDirManual = fTextBoxManual.Text;
                // Replaces LibPaths with the tree contents, so removals made in the dialog take
                // effect only here.
                SaveAssemblyPaths();
            }
        }

        private void fButtonHelp_Click(object sender, System.EventArgs e) {
            ShowHelp();
        }

        /// <summary>
        /// Catches F1 anywhere in the form; returning true stops the key from reaching the focused
        /// control.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (keyData == Keys.F1) {
                this.ShowHelp();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ShowHelp() {
            HelpManager.ShowHelp(this, null, "Project properties.html");
        }

        private void fTreeViewAssemblies_AfterSelect(object sender, TreeViewEventArgs e) {
            AdjustRemoveAssemblyButton();
        }

        /// <summary>
        /// GetAssemblyName throws for a file that is not a .NET assembly, so the node is added only
        /// if it succeeds. The same path can be added twice.
        /// </summary>
        private void fButtonAddAssembly_Click(object sender, System.EventArgs e) {
            if (fOpenFileDialogAssembly.ShowDialog(this) == DialogResult.OK) {
                try {
                    AssemblyName.GetAssemblyName(fOpenFileDialogAssembly.FileName);
                    TreeNode tn = fTreeViewAssemblies.Nodes.Add(
                        fOpenFileDialogAssembly.FileName);
                    fTreeViewAssemblies.SelectedNode = tn;
                }
                catch {
                    MessagesManager.ShowError(this, "Invalid Assembly.");
                }
                AdjustRemoveAssemblyButton();
            }
        }

        /// <summary>
        /// After removal, selects the node that moved into the freed index, or else the one before
        /// it. For example, removing index 2 of 3 selects index 1.
        /// </summary>
        private void fButtonRemoveAssembly_Click(object sender, System.EventArgs e) {
            if (fTreeViewAssemblies.SelectedNode == null) {
                return;
            }

            int i = fTreeViewAssemblies.SelectedNode.Index;
            fTreeViewAssemblies.Nodes.RemoveAt(i);
            if (i < fTreeViewAssemblies.Nodes.Count) {
                fTreeViewAssemblies.SelectedNode = fTreeViewAssemblies.Nodes[i];
            }
            else if (i >= 0) {
                fTreeViewAssemblies.SelectedNode = fTreeViewAssemblies.Nodes[i - 1];
            }
            AdjustRemoveAssemblyButton();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Enabled only with a selection and at least two nodes, so the tree cannot be emptied
        /// through this button.
        /// </summary>
        private void AdjustRemoveAssemblyButton() {

            if (fTreeViewAssemblies.SelectedNode != null && fTreeViewAssemblies.Nodes.Count > 1) {
                fButtonRemoveAssembly.Enabled = true;
            } else {
                fButtonRemoveAssembly.Enabled = false;
            }
        }

        private void LoadAssemblyPaths() {
            foreach (String assemblyPath in fProj.LibPaths) {
                fTreeViewAssemblies.Nodes.Add(assemblyPath);
            }
        }

        /// <summary>
        /// Keeps the tree's node order as the order of LibPaths.
        /// </summary>
        private void SaveAssemblyPaths() {
            String[] paths = new String[fTreeViewAssemblies.Nodes.Count];
            for (int i = 0; i < fTreeViewAssemblies.Nodes.Count; i++) {
                paths[i] = fTreeViewAssemblies.Nodes[i].Text;
            }
            fProj.LibPaths = paths;
        }

        #endregion
    }
}
