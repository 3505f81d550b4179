using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace EvteRio.Utils.Forms
{
	/// <summary>
	/// Dialog class for inserting a MSON tag
	/// </summary>
	internal class InsertTag : System.Windows.Forms.Form
	{
        #region [Private Fields]

        private System.Windows.Forms.TreeView fTreeViewTagList;
        private System.Windows.Forms.Splitter fSplitterVert;
        private System.Windows.Forms.Button fButtonOK;
        private System.Windows.Forms.Button fButtonCancel;
        private System.Windows.Forms.Panel fPanelButtons;
        private System.Windows.Forms.Panel fPanelRight;
        private System.Windows.Forms.Panel fTagProps;
        private System.Windows.Forms.Label fLabelTags;
        private System.Windows.Forms.Label fLabelTagEditor;
        private System.Windows.Forms.Panel fPanelLeft;

        // Shared, static 'this'.
        private static InsertTag fFormInsertTag;

        // Shared, static project, set with CurrentProject.
        private static Project fProject;

        // Current tag, set when you select a tag in the tree.
        private ITag fCurTag;

        #endregion

        #region Controls

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertTag));
            this.fTreeViewTagList = new System.Windows.Forms.TreeView();
            this.fButtonCancel = new System.Windows.Forms.Button();
            this.fButtonOK = new System.Windows.Forms.Button();
            this.fSplitterVert = new System.Windows.Forms.Splitter();
            this.fPanelLeft = new System.Windows.Forms.Panel();
            this.fLabelTags = new System.Windows.Forms.Label();
            this.fPanelButtons = new System.Windows.Forms.Panel();
            this.fPanelRight = new System.Windows.Forms.Panel();
            this.fLabelTagEditor = new System.Windows.Forms.Label();
            this.fTagProps = new System.Windows.Forms.Panel();
            this.fPanelLeft.SuspendLayout();
            this.fPanelButtons.SuspendLayout();
            this.fPanelRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // fTreeViewTagList
            // 
            this.fTreeViewTagList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fTreeViewTagList.FullRowSelect = true;
            this.fTreeViewTagList.HideSelection = false;
            this.fTreeViewTagList.HotTracking = true;
            this.fTreeViewTagList.Location = new System.Drawing.Point(10, 34);
            this.fTreeViewTagList.Name = "fTreeViewTagList";
            this.fTreeViewTagList.ShowPlusMinus = false;
            this.fTreeViewTagList.ShowRootLines = false;
            this.fTreeViewTagList.Size = new System.Drawing.Size(190, 373);
            this.fTreeViewTagList.TabIndex = 0;
            this.fTreeViewTagList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeViewTagList_AfterSelect);
            // 
            // fButtonCancel
            // 
            this.fButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonCancel.Location = new System.Drawing.Point(634, 10);
            this.fButtonCancel.Name = "fButtonCancel";
            this.fButtonCancel.Size = new System.Drawing.Size(81, 24);
            this.fButtonCancel.TabIndex = 1;
            this.fButtonCancel.Text = "Cancel";
            // 
            // fButtonOK
            // 
            this.fButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonOK.Enabled = false;
            this.fButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonOK.Location = new System.Drawing.Point(547, 10);
            this.fButtonOK.Name = "fButtonOK";
            this.fButtonOK.Size = new System.Drawing.Size(81, 24);
            this.fButtonOK.TabIndex = 0;
            this.fButtonOK.Text = "OK";
            // 
            // fSplitterVert
            // 
            this.fSplitterVert.Location = new System.Drawing.Point(200, 0);
            this.fSplitterVert.Name = "fSplitterVert";
            this.fSplitterVert.Size = new System.Drawing.Size(4, 407);
            this.fSplitterVert.TabIndex = 3;
            this.fSplitterVert.TabStop = false;
            // 
            // fPanelLeft
            // 
            this.fPanelLeft.Controls.Add(this.fLabelTags);
            this.fPanelLeft.Controls.Add(this.fTreeViewTagList);
            this.fPanelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.fPanelLeft.Location = new System.Drawing.Point(0, 0);
            this.fPanelLeft.Name = "fPanelLeft";
            this.fPanelLeft.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.fPanelLeft.Size = new System.Drawing.Size(200, 407);
            this.fPanelLeft.TabIndex = 0;
            // 
            // fLabelTags
            // 
            this.fLabelTags.AutoSize = true;
            this.fLabelTags.Location = new System.Drawing.Point(7, 9);
            this.fLabelTags.Name = "fLabelTags";
            this.fLabelTags.Size = new System.Drawing.Size(123, 16);
            this.fLabelTags.TabIndex = 1;
            this.fLabelTags.Text = "Tags by Categories:";
            // 
            // fPanelButtons
            // 
            this.fPanelButtons.Controls.Add(this.fButtonCancel);
            this.fPanelButtons.Controls.Add(this.fButtonOK);
            this.fPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fPanelButtons.Location = new System.Drawing.Point(0, 407);
            this.fPanelButtons.Name = "fPanelButtons";
            this.fPanelButtons.Size = new System.Drawing.Size(727, 46);
            this.fPanelButtons.TabIndex = 2;
            // 
            // fPanelRight
            // 
            this.fPanelRight.Controls.Add(this.fLabelTagEditor);
            this.fPanelRight.Controls.Add(this.fTagProps);
            this.fPanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fPanelRight.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fPanelRight.Location = new System.Drawing.Point(204, 0);
            this.fPanelRight.Name = "fPanelRight";
            this.fPanelRight.Size = new System.Drawing.Size(523, 407);
            this.fPanelRight.TabIndex = 1;
            // 
            // fLabelTagEditor
            // 
            this.fLabelTagEditor.AutoSize = true;
            this.fLabelTagEditor.Location = new System.Drawing.Point(0, 9);
            this.fLabelTagEditor.Name = "fLabelTagEditor";
            this.fLabelTagEditor.Size = new System.Drawing.Size(72, 16);
            this.fLabelTagEditor.TabIndex = 2;
            this.fLabelTagEditor.Text = "Tag Editor:";
            // 
            // fTagProps
            // 
            this.fTagProps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fTagProps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fTagProps.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fTagProps.Location = new System.Drawing.Point(3, 34);
            this.fTagProps.Name = "fPanelTagProps";
            this.fTagProps.Padding = new System.Windows.Forms.Padding(6);
            this.fTagProps.Size = new System.Drawing.Size(508, 373);
            this.fTagProps.TabIndex = 0;
            // 
            // InsertTag
            // 
            this.AcceptButton = this.fButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.fButtonCancel;
            this.ClientSize = new System.Drawing.Size(727, 453);
            this.Controls.Add(this.fPanelRight);
            this.Controls.Add(this.fSplitterVert);
            this.Controls.Add(this.fPanelLeft);
            this.Controls.Add(this.fPanelButtons);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(336, 216);
            this.Name = "InsertTag";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Tag";
            this.fPanelLeft.ResumeLayout(false);
            this.fPanelLeft.PerformLayout();
            this.fPanelButtons.ResumeLayout(false);
            this.fPanelRight.ResumeLayout(false);
            this.fPanelRight.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Static Methods

        /// <summary>
        /// This is called by the Project to refresh the project specific settings.
        /// </summary>
        public static void RefreshForm()
        {
            // Dropping the cached form makes the next Show rebuild the tree from that call's
            // project assemblies and the current media folder; the old form is disposed.
            if (fFormInsertTag != null)
                fFormInsertTag.Dispose();
            fFormInsertTag = null;
        }

        /// <summary>
        /// Shows the Insert Tag form
        /// </summary>
        /// <param name="projectNode">instance whose reference information is being edited</param>
        /// <param name="projectNodeEditFeatures">Feature class object used to insert the text</param>
        public static void Show(IProjectNode projectNode, IProjectNodeEditFeatures projectNodeEditFeatures)
        {
            if (projectNode == null)
                throw new ArgumentNullException("FormInsertTag.Show(member)");
            if (projectNodeEditFeatures == null)
                throw new ArgumentNullException("FormInsertTag.Show(memberProps)");

            if (fFormInsertTag == null)
            {
                // The form is built once and then reused, so the tree and every tag editor keep
                // their state between shows. The media folder passed to TagImage comes from
                // CurrentProject, not from projectNode.Project, so CurrentProject must be set
                // before the first Show or before the first Show after RefreshForm.
                fFormInsertTag = new InsertTag(projectNode.Project.Assemblies, projectNode.Project);
            }

            // Expand the entire tree.
            fFormInsertTag.fTreeViewTagList.ExpandAll();

            // set this shared members role member
            fFormInsertTag.SetMember(projectNode);

            // Display the TagInsert dialog. If OK is chosen, insert the selected tag and content
            // into the user's document.
            if (fFormInsertTag.ShowDialog() == DialogResult.OK)
                projectNodeEditFeatures.Insert(fFormInsertTag.InsertText);

        }

        /// <summary>
        /// Set/get property to pass in current project. Used to set the media folder base URL
        /// </summary>
        public static Project CurrentProject
        {
            get { return InsertTag.fProject; }
            set { InsertTag.fProject = value; }
        }

        #endregion

        #region Ctor and Helpers

        /// <summary>
        /// Private default ctor to build the form
        /// </summary>
        /// <param name="assemblies">assemblies offered for member references</param>
        /// <param name="rootMember">the top node for conceptual references</param>
        private InsertTag(Assembly[] assemblies, IProjectNode rootMember)
		{
            // Builds form
			InitializeComponent();

            // Builds TreeView.
            TreeViewPopulate(assemblies, rootMember);

        }

        /// <summary>
        /// Sets the member for all controls.
        /// </summary>
        /// <param name="member">code member</param>
        private void SetMember(IProjectNode member)
        {
            // The tree has exactly two levels, categories and then tags. Every second-level node
            // carries an ITag, so the cast below always yields a tag.
            foreach (TreeNode n1 in this.fTreeViewTagList.Nodes)
            {
                foreach(TreeNode n2 in n1.Nodes)
                    (n2.Tag as ITag).SetMember(member);
            }
        }

        /// <summary>
        /// The text to be inserted based on users selection
        /// </summary>
        /// <returns>Formatted, mson tag appropriate for the selected tag on tag tree.</returns>
	    private string InsertText { get { return fCurTag == null ? null : fCurTag.ToString(); } }

        #endregion

        #region TreeView Methods


        /// <summary>
        /// Private method to populate a tree with all required MSON tags
        /// </summary>
        /// <param name="rootMember">The TocMember of the top node</param>
        private void TreeViewPopulate(Assembly[] assemblies, IProjectNode rootMember)
        {
            TreeNode node;
            ITag tag;
            string baseFolder;

            // -------------------
            // Delivers Topic Structure

            node = new TreeNode("Topic structure");
            // Category nodes carry no Tag. AfterSelect relies on this to tell a category from a
            // selectable tag.
            fTreeViewTagList.Nodes.Add(node);

            tag = new TagSection();
            // Nodes.Add(string) returns the new TreeNode. Its Tag holds the ITag that AfterSelect
            // and SetMember read back, and its text is the tag's Name.
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagSectionSeeAlso();
            node.Nodes.Add(tag.Name).Tag = tag;

            // -------------------
            // Delivers Cross References

            node = new TreeNode("Cross-references");
            fTreeViewTagList.Nodes.Add(node);

            tag = new TagSeeMemberTopic(assemblies);
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagSeeConceptualTopic(rootMember);
            node.Nodes.Add(tag.Name).Tag = tag;

            // -------------------
            // Delivers Contents

            node = new TreeNode("Contents");
            fTreeViewTagList.Nodes.Add(node);

            tag = new TagCode();
            node.Nodes.Add(tag.Name).Tag = tag;

            // Get the media folder, if set.
            baseFolder = fProject == null ? null : fProject.GetDirAsAbsolutePath(fProject.DirMedia);

            // baseFolder is null when no project was set at build time.
            tag = new TagImage(baseFolder);
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagParamRef();
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagTypeParamRef();
            node.Nodes.Add(tag.Name).Tag = tag;

            // -------------------
            // Delivers Lists & Tables

            node = new TreeNode("Lists & Tables");
            fTreeViewTagList.Nodes.Add(node);

            tag = new TagListBullet();
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagListNumber();
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagDefinitionList();
            node.Nodes.Add(tag.Name).Tag = tag;

            tag = new TagMultiColTable();
            node.Nodes.Add(tag.Name).Tag = tag;

            // -------------------
            // Delivers Formatting

            node = new TreeNode("Formatting");
            fTreeViewTagList.Nodes.Add(node);

            tag = new TagBold();
            node.Nodes.Add(tag.Name).Tag = tag;
        }

        /// <summary>
        /// Prepares to show properties for the selected tag node
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void fTreeViewTagList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Show properties only for valid tag nodes. If no tag, just disable OK button.
            ITag tag = e.Node.Tag as ITag;

            if (tag == null)
            {
                // Since the tag is null we disable the OK button
                fButtonOK.Enabled = false;
                // Clearing takes every editor off the panel. SetTagControl adds an editor back on
                // its next selection, since it checks Contains.
                fTagProps.Controls.Clear();
                return;
            }

            // The editor is shown before fCurTag is set, so a validity event raised while showing
            // it is handled against the previously selected tag.
            SetTagControl(tag.Control);

            // OK zero status and handlers
            fButtonOK.Enabled = tag.IsValid;
            // InsertText formats this tag when the dialog returns OK.
            fCurTag = tag;

            // Removed first, so a tag selected again is not subscribed twice.
            tag.IsValidChanged -= Tag_IsValidChanged;
            tag.ValueEntered -= Tag_ValueEntered;
            tag.IsValidChanged += Tag_IsValidChanged;
            tag.ValueEntered += Tag_ValueEntered;

        }

        /// <summary>
        /// Each editor is added to the panel once and docked to fill it. Switching tags hides the
        /// other editors instead of removing them, so their input survives.
        /// </summary>
        private void SetTagControl(Control control)
        {
            // Expect that the member's fEditProps control is a member of this control.
            // if not, add it.
            if (control != null && ! fTagProps.Controls.Contains(control))
            {
                fTagProps.Controls.Add(control);
                control.Dock = DockStyle.Fill;
            }

            control.BringToFront();
            control.Visible = true;

            // Only the selected editor stays visible, even though all added editors remain in the
            // panel.
            foreach (Control c in fTagProps.Controls)
                if (c != control) c.Visible = false;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sent when editor value is entered.
        /// </summary>
        private void Tag_ValueEntered()
        {
            // An editor can close the dialog on its own only while its input is valid. Returning
            // OK makes Show insert the text.
            if (fCurTag != null && fCurTag.IsValid)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Sent when user input validity changes.
        /// </summary>
        private void Tag_IsValidChanged()
        {
            // OK starts disabled and is the AcceptButton, so pressing Enter inserts only while the
            // current tag is valid.
            fButtonOK.Enabled = fCurTag.IsValid;
        }

        #endregion
    }
}
