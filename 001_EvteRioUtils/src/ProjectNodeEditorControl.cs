/*
 * A WinForms control for editing the documentation of one project node, with tabs for summary,
 * exceptions, remarks, example and see-also entries. Four XML-highlighted editors are collected in
 * TextEditorList, which drives spell rechecking, text insertion and the focus test used by the
 * Ctrl+T tag dialog. The exception and see-also lists are rebuilt from fProjectNode after every
 * add or remove, and each list item wraps the node's own entry object. The exception description
 * is written back to the selected entry when its editor loses focus or CommitCurException is
 * called. Member must be set before any fill method or button handler runs, since they all
 * dereference fProjectNode.
 */
namespace EvteRio.Utils
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using EvteRio.Utils.Forms;

    using QWhale.Common;
    using QWhale.Syntax;
    using QWhale.Editor;

    #endregion

    internal class ProjectNodeEditorControl : System.Windows.Forms.UserControl
    {
        #region Inner Types

        /// <summary>
        /// Wraps an exception entry so the ListBox shows its DisplayName through ToString while the
        /// entry stays reachable for saving and removal.
        /// </summary>
        private class ListBoxItemException
        {
            #region Fields

            public ProjectNodeMemberException fException;

            #endregion

            #region Constructors

            /// <summary>
            /// Rejects null so that ToString and the handlers that read fException never meet a
            /// null entry.
            /// </summary>
            public ListBoxItemException(ProjectNodeMemberException exception)
            {
                if (exception == null)
                {
                    throw new System.ArgumentNullException("ListBoxItemException.#ctor(exception)");
                }

                fException = exception;
            }

            #endregion

            #region Methods

            public override string ToString()
            {
                return fException.DisplayName;
            }

            #endregion
        }

        /// <summary>
        /// Wraps a see-also entry so the multi-select ListBox shows its DisplayName and the
        /// selection can be mapped back to entry objects.
        /// </summary>
        private class ListBoxItemSeeAlso
        {
            #region Fields

            public ProjectNodeMemberSeeAlso fMember;

            #endregion

            #region Constructors

            public ListBoxItemSeeAlso(ProjectNodeMemberSeeAlso member)
            {
                if (member == null)
                {
                    throw new System.ArgumentNullException("ListBoxItemSeeAlso.#ctor(member)");
                }

                fMember = member;
            }

            #endregion

            #region Methods

            public override string ToString()
            {
                return fMember.DisplayName;
            }

            #endregion
        }

        #endregion

        #region Components Designer generated code

        private System.Windows.Forms.Splitter fSplitterName;
        private System.Windows.Forms.Button fButtonRemoveException;

        public MemberFieldTextBox fTextBoxSummary;
        public MemberFieldListBox fListBoxExceptions;
        public MemberFieldTextBox fTextBoxRemarks;
        public MemberFieldTextBox fTextBoxExample;
        /// <summary>
        /// Shows the description of the selected exception only, and is disabled while no exception
        /// is selected.
        /// </summary>
        public MemberFieldTextBox fTextBoxExceptionSummary;
        public MemberFieldListBox fListBoxSeeAlso;
        private System.Windows.Forms.Button fButtonRemoveSeeAlso;
        private System.Windows.Forms.Button fButtonAddSeeAlso;

        #endregion

        #region Fields

        public System.Windows.Forms.TabControl fTabControl;
        public System.Windows.Forms.TabPage fTabPageSummary;
        public System.Windows.Forms.TabPage fTabPageExceptions;
        public System.Windows.Forms.TabPage fTabPageRemarks;
        public System.Windows.Forms.TabPage fTabPageExample;
        public System.Windows.Forms.TabPage fTabPageSeeAlso;
        public System.Windows.Forms.TextBox fTextBoxTitle;
        private QWEditorSpellChecker qwEditorSpellChecker1;
        private QWhale.Syntax.XmlParser xmlParserStandard;
        private System.Windows.Forms.Label fLabelSelExceptionDescr;
        private System.Windows.Forms.Label fLabelExceptionList;
        private System.Windows.Forms.Label fLabelSeeAlsoItems;
        private System.Windows.Forms.Button fButtonAddException;

        #endregion

        #region Constructors

        /// <summary>
        /// Holds the four rich editors but not the title box, and is filled in the constructor
        /// after InitializeComponent.
        /// </summary>
        internal List<MemberFieldTextBox> TextEditorList = new List<MemberFieldTextBox>();

        // UserControls only override the constructor when adding custom construction logic.
        public ProjectNodeEditorControl(ProjectNodeEditFeatures projectNodeEditFeatures)
        {
            // The check comes before InitializeComponent, so a null argument fails before any
            // child control is built.
            if (projectNodeEditFeatures == null)
            {
                throw new System.ArgumentNullException("ControlEdit.#ctor(memberProps)");
            }

            fProjectNodeEditFeatures = projectNodeEditFeatures;

            // Must run before the list is filled, because the editor fields stay null until
            // InitializeComponent creates them.
            InitializeComponent();

            // Editors
            {
                TextEditorList.Add(fTextBoxExample);
                TextEditorList.Add(fTextBoxExceptionSummary);
                TextEditorList.Add(fTextBoxRemarks);
                TextEditorList.Add(fTextBoxSummary);

                // All four editors share the single xmlParserStandard instance as their lexer, so
                // its scheme and options apply to each of them.
                foreach (var editor in TextEditorList)
                {
                    editor.Lexer = xmlParserStandard;
                    editor.Outlining.AllowOutlining = true;
                }
            }
        }

        #endregion

        #region WndProc / DefWndProc / msg handler
        
        /// <summary>
        /// Ctrl+T is caught at the control level so it works whichever child has focus. It returns
        /// true to consume the key only when the tag dialog is shown; otherwise the key goes to the
        /// base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.T:
                {
                    if (fProjectNodeEditFeatures.CanInsert)
                    {
                        EvteRio.Utils.Forms.InsertTag.Show(fProjectNode, fProjectNodeEditFeatures);
                        return true;
                    }
                    break;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Raises a notification on each editor's text source, with the editor's lexer as sender
        /// and empty event args.
        /// </summary>
        public void RecheckSpellingInAllTextEditors()
        {
            foreach (var editor in TextEditorList)
            {
                ((INotifier)editor.Source).Notification(editor.Lexer, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the selection in the first focused editor with the text. If no editor has
        /// focus, nothing is inserted.
        /// </summary>
        internal void InsertTextIntoActiveTextEditor(string text)
        {
            foreach (var editor in TextEditorList)
            {
                if (editor.Focused)
                {
                    editor.Selection.SelectedText = text;
                    break;
                }
            }
        }
        /// <summary>
        /// Unlike the insert method, this also requires Visible, so a focused editor on a hidden
        /// tab does not count.
        /// </summary>
        internal bool CanInsertTextIntoATextEditor()
        {
            foreach (var editor in TextEditorList)
            {
                if (editor.Focused && editor.Visible)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The setter only stores the node. Callers must call FillExceptions and FillSeeAlso
        /// themselves to refresh the lists.
        /// </summary>
        public ProjectNode Member
        {
            get
            {
                return fProjectNode;
            }
            set
            {
                fProjectNode = value;
            }
        }

        #endregion

        #region Methods of Handlers

        /// <summary>
        /// The dialog is built once, from the assemblies of the node current at the first click,
        /// and reused afterwards. Only Exception-derived types pass the filter.
        /// </summary>
        private void fButtonAddException_Click(object sender, System.EventArgs e)
        {
            if (fFormSelectException == null)
            {
                fFormSelectException = new SelectMember("Select Exception", fProjectNode.Project.Assemblies, new DelegateFilterMember(FilterException), CanSelectException, 1);
			}

			if (fFormSelectException.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
                AddException(fFormSelectException.Member as Type);
			}
        }

		/// <summary>
		/// The confirmation defaults to No (Button2), so pressing Enter does not remove the entry.
		/// </summary>
		private void fButtonRemoveException_Click(object sender, System.EventArgs e)
        {
            if (MessagesManager.ShowQuestion(this, "Remove the selected entry?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // The index is saved first because RemoveException refills the list and clears the
            // selection.
            int selIndex = fListBoxExceptions.SelectedIndex;
            // Relies on an item being selected, which holds because the Remove button is enabled
            // only while one is.
            RemoveException((fListBoxExceptions.SelectedItem as ListBoxItemException).fException.Name);

            // Example: with 3 items and index 2 removed, 2 remain, so index 1 is selected.
            // Removing the only item at index 0 leaves nothing selected.
            if (selIndex < fListBoxExceptions.Items.Count)
            {
                fListBoxExceptions.SelectedIndex = selIndex;
            }
            else if (selIndex > 0)
            {
                fListBoxExceptions.SelectedIndex = selIndex - 1;
            }
        }

        /// <summary>
        /// Leaving the editor is the main path by which typed text reaches the selected exception
        /// entry.
        /// </summary>
        private void fTextBoxExceptionSummary_Leave(object sender, System.EventArgs e)
        {
            CommitCurException();
        }

        /// <summary>
        /// Loads the newly selected entry's description, or clears and disables the editor when the
        /// selection is empty.
        /// </summary>
        private void fListBoxExceptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListBoxItemException item = fListBoxExceptions.SelectedItem as ListBoxItemException;

            if (item != null)
            {
                AsjustExceptionElements(item.fException);
            }
            else
            {
                AsjustExceptionElements(null);
            }
        }

        /// <summary>
        /// Accepts System.Exception itself and every subclass. Members that are not types are
        /// rejected.
        /// </summary>
        private bool FilterException(MemberInfo member)
        {
            Type type = member as Type;
            if (type == null)
            {
                return false;
            }
        
            return type == typeof(System.Exception) || type.IsSubclassOf(typeof(System.Exception));
        }
        
        /// <summary>
        /// Only tree nodes whose IsMember is true can be confirmed in the exception dialog.
        /// </summary>
        private bool CanSelectException(TreeNodeReflectionMember member)
        {
            return member.IsMember;
        }

        /// <summary>
        /// Both branches reload the editor and scroll it to the top. A null entry also disables
        /// Remove and the editor.
        /// </summary>
        private void AsjustExceptionElements(ProjectNodeMemberException exception)
        {
            if (exception != null)
            {
                fTextBoxExceptionSummary.LoadTextAndScrollToTop(exception.Summary);

                EnableExceptionElements();
            }
            else
            {
                fTextBoxExceptionSummary.LoadTextAndScrollToTop(null);

                DisableExceptionElements();
            }
        }

        private void EnableExceptionElements()
        {
            fButtonRemoveException.Enabled = true;

            fTextBoxExceptionSummary.Enabled = true;
        }

        private void DisableExceptionElements()
        {
            fButtonRemoveException.Enabled = false;

            fTextBoxExceptionSummary.Enabled = false;
        }

        /// <summary>
        /// Writes straight onto the entry object, so the list needs no refresh because its items
        /// hold the same instance.
        /// </summary>
        private void SaveException(ProjectNodeMemberException exception, string summary)
        {
            if (exception == null)
            {
                throw new System.ArgumentNullException("ControlEdit.SaveException(exception)");
            }

            exception.Summary = summary;
        }

        /// <summary>
        /// Any exception thrown by AppendException or the refill is shown as an error message and
        /// is not rethrown.
        /// </summary>
        private void AddException(Type name)
        {
            try
            {
                fProjectNode.AppendException(name);

                FillExceptions();

                if (fListBoxExceptions.Items.Count > 0)
                {
                    // Selecting the last item assumes the append added the entry at the end. The
                    // selection change loads its description, and focus moves to the editor so the
                    // user can type at once.
                    fListBoxExceptions.SelectedIndex = fListBoxExceptions.Items.Count - 1;
                    fTextBoxExceptionSummary.Focus();
                }
            }
            catch (System.Exception exp)
            {
                MessagesManager.ShowError(this, exp.Message);
            }
        }

        /// <summary>
        /// Entries are removed by Name, so any entry the node matches by that name is affected.
        /// </summary>
        private void RemoveException(string name)
        {
            fProjectNode.RemoveException(name);
            
            FillExceptions();
        }

        /// <summary>
        /// Public so the host can flush a pending description before saving, for cases where the
        /// editor has not yet lost focus.
        /// </summary>
        public void CommitCurException()
        {
            if (fListBoxExceptions.SelectedItem != null)
            {
                SaveException((fListBoxExceptions.SelectedItem as ListBoxItemException).fException, fTextBoxExceptionSummary.Text);
            }
        }

        /// <summary>
        /// BeginUpdate/EndUpdate sit in try/finally so list redrawing resumes even if reading
        /// Exceptions throws. The rebuilt list has no selection, so the editor is left cleared and
        /// disabled.
        /// </summary>
        public void FillExceptions()
        {
            fListBoxExceptions.BeginUpdate();
            try
            {
                fListBoxExceptions.Items.Clear();

                ProjectNodeMemberException[] exceptions = fProjectNode.Exceptions;
                foreach (ProjectNodeMemberException exception in exceptions)
                {
                    fListBoxExceptions.Items.Add(new ListBoxItemException(exception));
                }

                AsjustExceptionElements(null);
            }
            finally
            {
                fListBoxExceptions.EndUpdate();
            }
        }

        /// <summary>
        /// Does not touch fProjectNode, so it can be used while no node is set.
        /// </summary>
        public void ClearExceptions()
        {
            fListBoxExceptions.Items.Clear();

            AsjustExceptionElements(null);
        }

        /// <summary>
        /// No member filter is applied. The dialog result is either a member or a namespace label,
        /// and if it is neither, nothing is added.
        /// </summary>
        private void fButtonAddSeeAlso_Click(object sender, System.EventArgs e)
        {
            if (fFormSelectSeeAlso == null)
            {
                fFormSelectSeeAlso = new SelectMember("Select ProjectNode", fProjectNode.Project.Assemblies, null, CanSelectSeeAlso, 2);
			}

			if (fFormSelectSeeAlso.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
                if (fFormSelectSeeAlso.IsMember)
                {
                    AddSeeAlso(fFormSelectSeeAlso.Member);
                }
                else if (fFormSelectSeeAlso.IsNamespace)
                {
                    AddSeeAlso(fFormSelectSeeAlso.NamespaceLabel);
                }
            }
        }

		private void fButtonRemoveSeeAlso_Click(object sender, System.EventArgs e)
        {
            if (MessagesManager.ShowQuestion(this, "Remove the selected entry?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // Removes every selected entry. selIndex is the first selected index, used to keep a
            // nearby item selected after the refill.
            ProjectNodeMemberSeeAlso[] seeAlsos = GetSelectedMemberSeeAlsos();
            if (seeAlsos != null && seeAlsos.Length > 0)
            {
                int selIndex = fListBoxSeeAlso.SelectedIndex;
                RemoveSeeAlsos(seeAlsos);

                if (selIndex < fListBoxSeeAlso.Items.Count)
                {
                    fListBoxSeeAlso.SelectedIndex = selIndex;
                }
                else if (selIndex > 0)
                {
                    fListBoxSeeAlso.SelectedIndex = selIndex - 1;
                }
                // Focus goes back to Remove so repeated removals can continue from the keyboard.
                fButtonRemoveSeeAlso.Focus();
			}
        }

        /// <summary>
        /// Copy runs only when at least one entry is selected.
        /// </summary>
        private void fListBoxSeeAlso_CopyToClipboard(object sender, System.EventArgs e)
        {
            ProjectNodeMemberSeeAlso[] seeAlsos = GetSelectedMemberSeeAlsos();
            if (seeAlsos != null && seeAlsos.Length > 0)
            {
                CopySeeAlso(seeAlsos);
            }
        }

        private void fListBoxSeeAlso_PasteFromClipboard(object sender, System.EventArgs e)
        {
            PasteSeeAlso();
        }

        /// <summary>
        /// Returns the selected entries in selection order. An empty selection yields an empty
        /// array.
        /// </summary>
        private ProjectNodeMemberSeeAlso[] GetSelectedMemberSeeAlsos()
        {
            ListBox.SelectedObjectCollection itemShells = fListBoxSeeAlso.SelectedItems;

            if (itemShells != null)
            {
                ProjectNodeMemberSeeAlso[] seeAlsos = new ProjectNodeMemberSeeAlso[itemShells.Count];

                for (int i = 0; i < itemShells.Count; i++)
                {
                    seeAlsos[i] = (itemShells[i] as ListBoxItemSeeAlso).fMember;
                }

                return seeAlsos;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Ctrl+A selects every item one by one, which the MultiExtended selection mode allows.
        /// </summary>
        private void fListBoxSeeAlso_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.A && e.Control)
            {
                for (int i = 0; i < fListBoxSeeAlso.Items.Count; i++)
				{
					fListBoxSeeAlso.SetSelected(i, true);
				}
            }
        }

        /// <summary>
        /// Remove is enabled whenever at least one item is selected.
        /// </summary>
        private void fListBoxSeeAlso_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (fListBoxSeeAlso.SelectedIndex >= 0)
            {
                EnableButtonsSeeAlso();
            }
            else
            {
                DisableButtonsSeeAlso();
            }
        }

        /// <summary>
        /// Members are always selectable. Namespaces are selectable only when DisplayLabelManager
        /// resolves their label.
        /// </summary>
        private bool CanSelectSeeAlso(TreeNodeReflectionMember member)
        {
            return !member.IsNamespace || DisplayLabelManager.GetNamespace(member.NamespaceLabel) != null;
        }

        private void EnableButtonsSeeAlso()
        {
            fButtonRemoveSeeAlso.Enabled = true;
        }

        private void DisableButtonsSeeAlso()
        {
            fButtonRemoveSeeAlso.Enabled = false;
        }

        /// <summary>
        /// Failures from appending or refilling are reported in a message box and are not rethrown.
        /// </summary>
        private void AddSeeAlso(MemberInfo member)
        {
            try
            {
                fProjectNode.AppendSeeAlso(member);
                FillSeeAlso();
            }
            catch (System.Exception exp)
            {
                MessagesManager.ShowError(this, exp.Message);
            }
        }

        /// <summary>
        /// Same flow as the member overload, for a namespace chosen by its label.
        /// </summary>
        private void AddSeeAlso(string namespaceLabel)
        {
            try
            {
                fProjectNode.AppendSeeAlso(namespaceLabel);
                FillSeeAlso();
            }
            catch (System.Exception exp)
            {
                MessagesManager.ShowError(this, exp.Message);
            }
        }

        /// <summary>
        /// Every entry is checked before any is removed, so a null element throws without leaving a
        /// partial removal.
        /// </summary>
        private void RemoveSeeAlsos(ProjectNodeMemberSeeAlso[] members)
        {
            if (members == null)
            {
                throw new System.ArgumentNullException("ControlEdit.RemoveSeeAlsos(members)");
            }

            for (int i = 0; i < members.Length; i++)
            {
                if (members[i] == null)
                {
                    throw new System.ArgumentException("ControlEdit.RemoveSeeAlsos(members)");
                }
            }

            for (int i = 0; i < members.Length; i++)
            {
                fProjectNode.RemoveSeeAlso(members[i].Name);
			}

            // The list is refilled once after all removals, not after each one.
            FillSeeAlso();
        }

        /// <summary>
        /// Rebuilds the list without redrawing per item and leaves no selection, so Remove ends up
        /// disabled.
        /// </summary>
        public void FillSeeAlso()
        {
            fListBoxSeeAlso.BeginUpdate();
            try
            {
                fListBoxSeeAlso.Items.Clear();

                ProjectNodeMemberSeeAlso[] seeAlsos =fProjectNode.SeeAlso;
                foreach (ProjectNodeMemberSeeAlso seeAlso in seeAlsos)
                {
                    fListBoxSeeAlso.Items.Add(new ListBoxItemSeeAlso(seeAlso));
                }

                DisableButtonsSeeAlso();
            }
            finally
            {
                fListBoxSeeAlso.EndUpdate();
            }
        }

        /// <summary>
        /// Empties the list without reading fProjectNode.
        /// </summary>
        public void ClearSeeAlso()
        {
            fListBoxSeeAlso.Items.Clear();

            DisableButtonsSeeAlso();
        }

        /// <summary>
        /// Validates the whole array first, then stores clones rather than the node's own entry
        /// objects on the internal clipboard.
        /// </summary>
        private void CopySeeAlso(ProjectNodeMemberSeeAlso[] members)
        {
            if (members == null)
            {
                throw new System.ArgumentNullException("ControlEdit.CopySeeAlso(members)");
            }
            for (int i = 0; i < members.Length; i++)
            {
                if (members[i] == null)
                {
                    throw new System.ArgumentException("ControlEdit.CopySeeAlso(members)");
                }
            }

            ProjectNodeMemberSeeAlso[] clone = new ProjectNodeMemberSeeAlso[members.Length];
            for (int i = 0; i < members.Length; i++)
            {
                clone[i] = (ProjectNodeMemberSeeAlso)members[i].Clone();
            }

			InternalClipboardManager.Set(clone);
        }

		/// <summary>
		/// Clipboard contents that are not a see-also array are ignored. A failed append for one
		/// entry is swallowed so the rest still go in, and the list is refilled once at the end.
		/// </summary>
		private void PasteSeeAlso()
		{
			ProjectNodeMemberSeeAlso[] seeAlsos = InternalClipboardManager.Get() as ProjectNodeMemberSeeAlso[];
			if (seeAlsos  != null)
			{
				for (int i = 0; i < seeAlsos.Length; i++)
				{
					try
					{
						fProjectNode.AppendSeeAlso(seeAlsos[i]);
					}
					catch (System.Exception)
					{
					}
				}

                FillSeeAlso();
			}
		}

		#endregion

        #region Variables

        /// <summary>
        /// Builds the layout, sets both Remove buttons and the exception editor to start disabled,
        /// turns on spell checking for the four editors, loads the XML scheme from resources and
        /// wires every event handler used above.
        /// </summary>
        void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectNodeEditorControl));
			this.fSplitterName = new System.Windows.Forms.Splitter();
			this.fButtonRemoveException = new System.Windows.Forms.Button();
			this.fButtonAddException = new System.Windows.Forms.Button();
			this.fButtonRemoveSeeAlso = new System.Windows.Forms.Button();
			this.fButtonAddSeeAlso = new System.Windows.Forms.Button();
			this.fTabControl = new System.Windows.Forms.TabControl();
			this.fTabPageSummary = new System.Windows.Forms.TabPage();
			this.fTextBoxSummary = new EvteRio.Utils.MemberFieldTextBox();
			this.fTabPageExceptions = new System.Windows.Forms.TabPage();
			this.fLabelSelExceptionDescr = new System.Windows.Forms.Label();
			this.fLabelExceptionList = new System.Windows.Forms.Label();
			this.fListBoxExceptions = new EvteRio.Utils.MemberFieldListBox();
			this.fTextBoxExceptionSummary = new EvteRio.Utils.MemberFieldTextBox();
			this.fTabPageRemarks = new System.Windows.Forms.TabPage();
			this.fTextBoxRemarks = new EvteRio.Utils.MemberFieldTextBox();
			this.fTabPageExample = new System.Windows.Forms.TabPage();
			this.fTextBoxExample = new EvteRio.Utils.MemberFieldTextBox();
			this.fTabPageSeeAlso = new System.Windows.Forms.TabPage();
			this.fLabelSeeAlsoItems = new System.Windows.Forms.Label();
			this.fListBoxSeeAlso = new EvteRio.Utils.MemberFieldListBox();
			this.fTextBoxTitle = new System.Windows.Forms.TextBox();
			this.xmlParserStandard = new QWhale.Syntax.XmlParser();
			this.qwEditorSpellChecker1 = new QWEditorSpellChecker();
			this.fTabControl.SuspendLayout();
			this.fTabPageSummary.SuspendLayout();
			this.fTabPageExceptions.SuspendLayout();
			this.fTabPageRemarks.SuspendLayout();
			this.fTabPageExample.SuspendLayout();
			this.fTabPageSeeAlso.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.qwEditorSpellChecker1)).BeginInit();
			this.SuspendLayout();
			// 
			// fSplitterName
			// 
			this.fSplitterName.Dock = System.Windows.Forms.DockStyle.Top;
			this.fSplitterName.Enabled = false;
			this.fSplitterName.Location = new System.Drawing.Point(0, 16);
			this.fSplitterName.MinExtra = 0;
			this.fSplitterName.Name = "fSplitterName";
			this.fSplitterName.Size = new System.Drawing.Size(424, 3);
			this.fSplitterName.TabIndex = 2;
			this.fSplitterName.TabStop = false;
			// 
			// fButtonRemoveException
			// 
			this.fButtonRemoveException.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fButtonRemoveException.Enabled = false;
			this.fButtonRemoveException.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonRemoveException.Location = new System.Drawing.Point(337, 7);
			this.fButtonRemoveException.Name = "fButtonRemoveException";
			this.fButtonRemoveException.Size = new System.Drawing.Size(75, 24);
			this.fButtonRemoveException.TabIndex = 3;
			this.fButtonRemoveException.Text = "Remove";
			this.fButtonRemoveException.Click += new System.EventHandler(this.fButtonRemoveException_Click);
			// 
			// fButtonAddException
			// 
			this.fButtonAddException.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fButtonAddException.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonAddException.Location = new System.Drawing.Point(256, 7);
			this.fButtonAddException.Name = "fButtonAddException";
			this.fButtonAddException.Size = new System.Drawing.Size(75, 24);
			this.fButtonAddException.TabIndex = 2;
			this.fButtonAddException.Text = "Add";
			this.fButtonAddException.Click += new System.EventHandler(this.fButtonAddException_Click);
			// 
			// fButtonRemoveSeeAlso
			// 
			this.fButtonRemoveSeeAlso.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fButtonRemoveSeeAlso.Enabled = false;
			this.fButtonRemoveSeeAlso.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonRemoveSeeAlso.Location = new System.Drawing.Point(337, 7);
			this.fButtonRemoveSeeAlso.Name = "fButtonRemoveSeeAlso";
			this.fButtonRemoveSeeAlso.Size = new System.Drawing.Size(75, 24);
			this.fButtonRemoveSeeAlso.TabIndex = 2;
			this.fButtonRemoveSeeAlso.Text = "Remove";
			this.fButtonRemoveSeeAlso.Click += new System.EventHandler(this.fButtonRemoveSeeAlso_Click);
			// 
			// fButtonAddSeeAlso
			// 
			this.fButtonAddSeeAlso.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fButtonAddSeeAlso.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonAddSeeAlso.Location = new System.Drawing.Point(256, 7);
			this.fButtonAddSeeAlso.Name = "fButtonAddSeeAlso";
			this.fButtonAddSeeAlso.Size = new System.Drawing.Size(75, 24);
			this.fButtonAddSeeAlso.TabIndex = 1;
			this.fButtonAddSeeAlso.Text = "Add";
			this.fButtonAddSeeAlso.Click += new System.EventHandler(this.fButtonAddSeeAlso_Click);
			// 
			// fTabControl
			// 
			this.fTabControl.Controls.Add(this.fTabPageSummary);
			this.fTabControl.Controls.Add(this.fTabPageExceptions);
			this.fTabControl.Controls.Add(this.fTabPageRemarks);
			this.fTabControl.Controls.Add(this.fTabPageExample);
			this.fTabControl.Controls.Add(this.fTabPageSeeAlso);
			this.fTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTabControl.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fTabControl.Location = new System.Drawing.Point(0, 19);
			this.fTabControl.Name = "fTabControl";
			this.fTabControl.SelectedIndex = 0;
			this.fTabControl.Size = new System.Drawing.Size(424, 365);
			this.fTabControl.TabIndex = 1;
			// 
			// fTabPageSummary
			// 
			this.fTabPageSummary.BackColor = System.Drawing.Color.White;
			this.fTabPageSummary.Controls.Add(this.fTextBoxSummary);
			this.fTabPageSummary.Location = new System.Drawing.Point(4, 25);
			this.fTabPageSummary.Name = "fTabPageSummary";
			this.fTabPageSummary.Size = new System.Drawing.Size(416, 336);
			this.fTabPageSummary.TabIndex = 0;
			this.fTabPageSummary.Text = "Summary";
			// 
			// fTextBoxSummary
			// 
			this.fTextBoxSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fTextBoxSummary.BackColor = System.Drawing.SystemColors.Window;
			this.qwEditorSpellChecker1.SetCheckSpelling(this.fTextBoxSummary, true);
			this.fTextBoxSummary.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.fTextBoxSummary.Font = new System.Drawing.Font("Courier New", 10F);
			this.fTextBoxSummary.ForeColor = System.Drawing.Color.Black;
			this.fTextBoxSummary.Location = new System.Drawing.Point(4, 4);
			this.fTextBoxSummary.Name = "fTextBoxSummary";
			this.fTextBoxSummary.Size = new System.Drawing.Size(408, 331);
			this.fTextBoxSummary.Spelling.CheckSpelling = true;
			this.fTextBoxSummary.TabIndex = 0;
			this.fTextBoxSummary.Text = "";
			this.fTextBoxSummary.WordWrap = true;
			// 
			// fTabPageExceptions
			// 
			this.fTabPageExceptions.BackColor = System.Drawing.Color.White;
			this.fTabPageExceptions.Controls.Add(this.fTextBoxExceptionSummary);
			this.fTabPageExceptions.Controls.Add(this.fLabelSelExceptionDescr);
			this.fTabPageExceptions.Controls.Add(this.fLabelExceptionList);
			this.fTabPageExceptions.Controls.Add(this.fListBoxExceptions);
			this.fTabPageExceptions.Controls.Add(this.fButtonAddException);
			this.fTabPageExceptions.Controls.Add(this.fButtonRemoveException);
			this.fTabPageExceptions.Location = new System.Drawing.Point(4, 25);
			this.fTabPageExceptions.Name = "fTabPageExceptions";
			this.fTabPageExceptions.Size = new System.Drawing.Size(416, 336);
			this.fTabPageExceptions.TabIndex = 1;
			this.fTabPageExceptions.Text = "Exceptions";
			// 
			// fLabelSelExceptionDescr
			// 
			this.fLabelSelExceptionDescr.AutoSize = true;
			this.fLabelSelExceptionDescr.Location = new System.Drawing.Point(3, 223);
			this.fLabelSelExceptionDescr.Name = "fLabelSelExceptionDescr";
			this.fLabelSelExceptionDescr.Size = new System.Drawing.Size(187, 16);
			this.fLabelSelExceptionDescr.TabIndex = 5;
			this.fLabelSelExceptionDescr.Text = "Selected Exception Description:";
			// 
			// fLabelExceptionList
			// 
			this.fLabelExceptionList.AutoSize = true;
			this.fLabelExceptionList.Location = new System.Drawing.Point(3, 11);
			this.fLabelExceptionList.Name = "fLabelExceptionList";
			this.fLabelExceptionList.Size = new System.Drawing.Size(90, 16);
			this.fLabelExceptionList.TabIndex = 4;
			this.fLabelExceptionList.Text = "Exception List:";
			// 
			// fListBoxExceptions
			// 
			this.fListBoxExceptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fListBoxExceptions.IntegralHeight = false;
			this.fListBoxExceptions.ItemHeight = 16;
			this.fListBoxExceptions.Location = new System.Drawing.Point(4, 37);
			this.fListBoxExceptions.Name = "fListBoxExceptions";
			this.fListBoxExceptions.Size = new System.Drawing.Size(408, 175);
			this.fListBoxExceptions.TabIndex = 0;
			this.fListBoxExceptions.SelectedIndexChanged += new System.EventHandler(this.fListBoxExceptions_SelectedIndexChanged);
			// 
			// fTextBoxExceptionSummary
			// 
			this.fTextBoxExceptionSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fTextBoxExceptionSummary.BackColor = System.Drawing.Color.White;
			this.qwEditorSpellChecker1.SetCheckSpelling(this.fTextBoxExceptionSummary, true);
			this.fTextBoxExceptionSummary.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.fTextBoxExceptionSummary.Enabled = false;
			this.fTextBoxExceptionSummary.Font = new System.Drawing.Font("Courier New", 10F);
			this.fTextBoxExceptionSummary.ForeColor = System.Drawing.Color.Black;
			this.fTextBoxExceptionSummary.Location = new System.Drawing.Point(3, 244);
			this.fTextBoxExceptionSummary.Name = "fTextBoxExceptionSummary";
			this.fTextBoxExceptionSummary.Size = new System.Drawing.Size(408, 89);
			this.fTextBoxExceptionSummary.Spelling.CheckSpelling = true;
			this.fTextBoxExceptionSummary.TabIndex = 1;
			this.fTextBoxExceptionSummary.Text = "";
			this.fTextBoxExceptionSummary.WordWrap = true;
			this.fTextBoxExceptionSummary.Leave += new System.EventHandler(this.fTextBoxExceptionSummary_Leave);
			// 
			// fTabPageRemarks
			// 
			this.fTabPageRemarks.BackColor = System.Drawing.Color.White;
			this.fTabPageRemarks.Controls.Add(this.fTextBoxRemarks);
			this.fTabPageRemarks.Location = new System.Drawing.Point(4, 25);
			this.fTabPageRemarks.Name = "fTabPageRemarks";
			this.fTabPageRemarks.Size = new System.Drawing.Size(416, 336);
			this.fTabPageRemarks.TabIndex = 2;
			this.fTabPageRemarks.Text = "Remarks";
			// 
			// fTextBoxRemarks
			// 
			this.fTextBoxRemarks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fTextBoxRemarks.BackColor = System.Drawing.Color.White;
			this.qwEditorSpellChecker1.SetCheckSpelling(this.fTextBoxRemarks, true);
			this.fTextBoxRemarks.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.fTextBoxRemarks.Font = new System.Drawing.Font("Courier New", 10F);
			this.fTextBoxRemarks.ForeColor = System.Drawing.Color.Black;
			this.fTextBoxRemarks.Location = new System.Drawing.Point(4, 4);
			this.fTextBoxRemarks.Name = "fTextBoxRemarks";
			this.fTextBoxRemarks.Size = new System.Drawing.Size(408, 331);
			this.fTextBoxRemarks.Spelling.CheckSpelling = true;
			this.fTextBoxRemarks.TabIndex = 0;
			this.fTextBoxRemarks.Text = "";
			this.fTextBoxRemarks.WordWrap = true;
			// 
			// fTabPageExample
			// 
			this.fTabPageExample.BackColor = System.Drawing.Color.White;
			this.fTabPageExample.Controls.Add(this.fTextBoxExample);
			this.fTabPageExample.Location = new System.Drawing.Point(4, 25);
			this.fTabPageExample.Name = "fTabPageExample";
			this.fTabPageExample.Size = new System.Drawing.Size(416, 336);
			this.fTabPageExample.TabIndex = 3;
			this.fTabPageExample.Text = "Example";
			// 
			// fTextBoxExample
			// 
			this.fTextBoxExample.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fTextBoxExample.BackColor = System.Drawing.Color.White;
			this.qwEditorSpellChecker1.SetCheckSpelling(this.fTextBoxExample, true);
			this.fTextBoxExample.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.fTextBoxExample.Font = new System.Drawing.Font("Courier New", 10F);
			this.fTextBoxExample.ForeColor = System.Drawing.Color.Black;
			this.fTextBoxExample.Location = new System.Drawing.Point(4, 4);
			this.fTextBoxExample.Name = "fTextBoxExample";
			this.fTextBoxExample.Size = new System.Drawing.Size(408, 331);
			this.fTextBoxExample.Spelling.CheckSpelling = true;
			this.fTextBoxExample.TabIndex = 0;
			this.fTextBoxExample.Text = "";
			this.fTextBoxExample.WordWrap = true;
			// 
			// fTabPageSeeAlso
			// 
			this.fTabPageSeeAlso.BackColor = System.Drawing.Color.White;
			this.fTabPageSeeAlso.Controls.Add(this.fLabelSeeAlsoItems);
			this.fTabPageSeeAlso.Controls.Add(this.fListBoxSeeAlso);
			this.fTabPageSeeAlso.Controls.Add(this.fButtonRemoveSeeAlso);
			this.fTabPageSeeAlso.Controls.Add(this.fButtonAddSeeAlso);
			this.fTabPageSeeAlso.Location = new System.Drawing.Point(4, 25);
			this.fTabPageSeeAlso.Name = "fTabPageSeeAlso";
			this.fTabPageSeeAlso.Size = new System.Drawing.Size(416, 336);
			this.fTabPageSeeAlso.TabIndex = 4;
			this.fTabPageSeeAlso.Text = "SeeAlso";
			// 
			// fLabelSeeAlsoItems
			// 
			this.fLabelSeeAlsoItems.AutoSize = true;
			this.fLabelSeeAlsoItems.Location = new System.Drawing.Point(3, 11);
			this.fLabelSeeAlsoItems.Name = "fLabelSeeAlsoItems";
			this.fLabelSeeAlsoItems.Size = new System.Drawing.Size(95, 16);
			this.fLabelSeeAlsoItems.TabIndex = 3;
			this.fLabelSeeAlsoItems.Text = "SeeAlso Items:";
			// 
			// fListBoxSeeAlso
			// 
			this.fListBoxSeeAlso.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fListBoxSeeAlso.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fListBoxSeeAlso.IntegralHeight = false;
			this.fListBoxSeeAlso.ItemHeight = 16;
			this.fListBoxSeeAlso.Location = new System.Drawing.Point(4, 37);
			this.fListBoxSeeAlso.Name = "fListBoxSeeAlso";
			this.fListBoxSeeAlso.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.fListBoxSeeAlso.Size = new System.Drawing.Size(408, 296);
			this.fListBoxSeeAlso.TabIndex = 0;
			this.fListBoxSeeAlso.CopyToClipboard += new System.EventHandler(this.fListBoxSeeAlso_CopyToClipboard);
			this.fListBoxSeeAlso.PasteFromClipboard += new System.EventHandler(this.fListBoxSeeAlso_PasteFromClipboard);
			this.fListBoxSeeAlso.SelectedIndexChanged += new System.EventHandler(this.fListBoxSeeAlso_SelectedIndexChanged);
			this.fListBoxSeeAlso.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fListBoxSeeAlso_KeyDown);
			// 
			// fTextBoxTitle
			// 
			this.fTextBoxTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.fTextBoxTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.fTextBoxTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.fTextBoxTitle.Location = new System.Drawing.Point(0, 0);
			this.fTextBoxTitle.Name = "fTextBoxTitle";
			this.fTextBoxTitle.ReadOnly = true;
			this.fTextBoxTitle.Size = new System.Drawing.Size(424, 16);
			this.fTextBoxTitle.TabIndex = 0;
			// 
			// xmlParserStandard
			// 
			this.xmlParserStandard.DefaultState = 0;
			this.xmlParserStandard.Options = ((QWhale.Syntax.SyntaxOptions)((QWhale.Syntax.SyntaxOptions.Outline | QWhale.Syntax.SyntaxOptions.SyntaxErrors)));
			this.xmlParserStandard.XmlScheme = ((string)(resources.GetObject("xmlParserStandard.XmlScheme")));
			// 
			// ProjectNodeEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.Controls.Add(this.fTabControl);
			this.Controls.Add(this.fSplitterName);
			this.Controls.Add(this.fTextBoxTitle);
			this.Name = "ProjectNodeEditorControl";
			this.Size = new System.Drawing.Size(424, 384);
			this.fTabControl.ResumeLayout(false);
			this.fTabPageSummary.ResumeLayout(false);
			this.fTabPageExceptions.ResumeLayout(false);
			this.fTabPageExceptions.PerformLayout();
			this.fTabPageRemarks.ResumeLayout(false);
			this.fTabPageExample.ResumeLayout(false);
			this.fTabPageSeeAlso.ResumeLayout(false);
			this.fTabPageSeeAlso.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.qwEditorSpellChecker1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        /// <summary>
        /// Stays null until Member is set. Most handlers and both fill methods dereference it.
        /// </summary>
        ProjectNode fProjectNode = null;
        ProjectNodeEditFeatures fProjectNodeEditFeatures;
        /// <summary>
        /// The two selection dialogs are created lazily on the first Add click and kept for the
        /// control's lifetime.
        /// </summary>
        SelectMember fFormSelectException;
		SelectMember fFormSelectSeeAlso;

        #endregion
    }
}
