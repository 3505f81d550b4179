/*
 * A modal dialog that lists the available tags in a tree and, on OK, inserts the chosen tag's text
 * into a member's properties. One instance is cached in a static field. Show builds it on first
 * use from the member's project, points every tag at the current member and runs the dialog, then
 * passes the current tag's ToString() to memberProps.Insert when the result is OK. RefreshForm
 * disposes the cached instance so that the next Show builds a new tag list. Selecting a tag node
 * swaps its editor control into the right panel and ties the OK button to the tag's validity.
 */
namespace EvteRio.Utils
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	using System.IO;

	internal class FormInsertTag : System.Windows.Forms.Form
	{
		private TreeView fTreeViewTagList;
		private Splitter fSplitterVert;
		private Button fButtonOK;
		private Button fButtonCancel;
		private Panel fPanelButtons;
		private Panel fPanelRight;
		private Panel fPanelTagProps;
		private Button fButtonHelp;
		private Panel	panel1;

		private static FormInsertTag fFormInsertTag;
		private static string fProjPath;
		
		private ITag	fCurTag;

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInsertTag));
			this.fTreeViewTagList = new System.Windows.Forms.TreeView();
			this.fButtonCancel = new System.Windows.Forms.Button();
			this.fButtonOK = new System.Windows.Forms.Button();
			this.fSplitterVert = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.fPanelButtons = new System.Windows.Forms.Panel();
			this.fButtonHelp = new System.Windows.Forms.Button();
			this.fPanelRight = new System.Windows.Forms.Panel();
			this.fPanelTagProps = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.fPanelButtons.SuspendLayout();
			this.fPanelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// fTreeViewTagList
			// 
			this.fTreeViewTagList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fTreeViewTagList.FullRowSelect = true;
			this.fTreeViewTagList.HideSelection = false;
			this.fTreeViewTagList.HotTracking = true;
			this.fTreeViewTagList.Location = new System.Drawing.Point(4, 4);
			this.fTreeViewTagList.Name = "fTreeViewTagList";
			this.fTreeViewTagList.ShowLines = false;
			this.fTreeViewTagList.ShowRootLines = false;
			this.fTreeViewTagList.Size = new System.Drawing.Size(124, 417);
			this.fTreeViewTagList.Sorted = true;
			this.fTreeViewTagList.TabIndex = 0;
			this.fTreeViewTagList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fTreeViewTagList_AfterSelect);
			// 
			// fButtonCancel
			// 
			this.fButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonCancel.Location = new System.Drawing.Point(396, 4);
			this.fButtonCancel.Name = "fButtonCancel";
			this.fButtonCancel.Size = new System.Drawing.Size(81, 24);
			this.fButtonCancel.TabIndex = 1;
			this.fButtonCancel.Text = "Cancel";
			// 
			// fButtonOK
			// 
			this.fButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.fButtonOK.Enabled = false;
			this.fButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonOK.Location = new System.Drawing.Point(309, 4);
			this.fButtonOK.Name = "fButtonOK";
			this.fButtonOK.Size = new System.Drawing.Size(81, 24);
			this.fButtonOK.TabIndex = 0;
			this.fButtonOK.Text = "OK";
			// 
			// fSplitterVert
			// 
			this.fSplitterVert.Location = new System.Drawing.Point(128, 0);
			this.fSplitterVert.Name = "fSplitterVert";
			this.fSplitterVert.Size = new System.Drawing.Size(3, 421);
			this.fSplitterVert.TabIndex = 3;
			this.fSplitterVert.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.fTreeViewTagList);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
			this.panel1.Size = new System.Drawing.Size(128, 421);
			this.panel1.TabIndex = 0;
			// 
			// fPanelButtons
			// 
			this.fPanelButtons.Controls.Add(this.fButtonHelp);
			this.fPanelButtons.Controls.Add(this.fButtonCancel);
			this.fPanelButtons.Controls.Add(this.fButtonOK);
			this.fPanelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fPanelButtons.Location = new System.Drawing.Point(0, 421);
			this.fPanelButtons.Name = "fPanelButtons";
			this.fPanelButtons.Size = new System.Drawing.Size(568, 32);
			this.fPanelButtons.TabIndex = 2;
			// 
			// fButtonHelp
			// 
			this.fButtonHelp.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.fButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonHelp.Location = new System.Drawing.Point(483, 4);
			this.fButtonHelp.Name = "fButtonHelp";
			this.fButtonHelp.Size = new System.Drawing.Size(81, 24);
			this.fButtonHelp.TabIndex = 2;
			this.fButtonHelp.Text = "Help";
			this.fButtonHelp.Click += new EventHandler(this.fButtonHelp_Click);
			// 
			// fPanelRight
			// 
			this.fPanelRight.Controls.Add(this.fPanelTagProps);
			this.fPanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fPanelRight.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fPanelRight.Location = new System.Drawing.Point(131, 0);
			this.fPanelRight.Name = "fPanelRight";
			this.fPanelRight.Size = new System.Drawing.Size(437, 421);
			this.fPanelRight.TabIndex = 1;
			// 
			// fPanelTagProps
			// 
			this.fPanelTagProps.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.fPanelTagProps.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fPanelTagProps.Location = new System.Drawing.Point(0, 4);
			this.fPanelTagProps.Name = "fPanelTagProps";
			this.fPanelTagProps.Size = new System.Drawing.Size(433, 417);
			this.fPanelTagProps.TabIndex = 0;
			// 
			// FormInsertTag
			// 
			this.AcceptButton = this.fButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.fButtonCancel;
			this.ClientSize = new System.Drawing.Size(568, 453);
			this.Controls.Add(this.fPanelRight);
			this.Controls.Add(this.fSplitterVert);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.fPanelButtons);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(336, 216);
			this.Name = "FormInsertTag";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Tag";
			this.panel1.ResumeLayout(false);
			this.fPanelButtons.ResumeLayout(false);
			this.fPanelRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Public


		/// <summary>
		/// The tag list is built only in the constructor, so disposing the cached form here is how
		/// a later Show gets a freshly populated one.
		/// </summary>
		public static void RefreshForm()
		{
			if (fFormInsertTag != null)
				fFormInsertTag.Dispose();
			fFormInsertTag = null;
		}

		public static void Show(IMember member, IMemberProps memberProps)
		{
			if (member == null) throw new ArgumentNullException("FormInsertTag.Show(member)");
			if (memberProps == null) throw new ArgumentNullException("FormInsertTag.Show(memberProps)");


			if (fFormInsertTag == null)
			{
				// The form is built from the project of the first member shown. Later calls reuse
				// it until RefreshForm clears the cache.
				fFormInsertTag = new FormInsertTag(member.Project.Assemblies, member.Project);
			}

			fFormInsertTag.SetMember(member);

			// Any result other than OK inserts nothing.
			if (fFormInsertTag.ShowDialog() == DialogResult.OK)
			{
				memberProps.Insert(fFormInsertTag.InsertText);
			}
		}

		public static string ProjectPath { get { return fProjPath; } set { fProjPath = value; } }

		#endregion Public


		#region Private

		private FormInsertTag(Assembly[] assemblies, IMember rootMember) 
		{
			InitializeComponent();
			TreeViewPopulate(assemblies, rootMember);
		}

		private void SetMember(IMember member)
		{
			
			foreach (TreeNode node in fTreeViewTagList.Nodes)
			{
				ITag tag = node.Tag as ITag;
				tag.SetMember(member);
			}
		}

		private void fButtonHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				ShowHelp();
				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}
		private void ShowHelp()
		{
			HelpManager.ShowHelp(this, null, "Tags supported by DocMounter.html");
		}

	
		private string InsertText
		{
			get
			{
				if (fCurTag != null)
				{
					return fCurTag.ToString();
				}
				return null;
			}
		}

	
		private void TreeViewPopulate(Assembly[] assemblies, IMember memberRoot)
		{
			// ProjectPath is read here, at construction, so a later change takes effect only after
			// RefreshForm.
			string path = Path.GetDirectoryName(fProjPath);
			ITag[] allTags = ManagerTag.GetTagList(assemblies, memberRoot, path);

			for (int i = 0 ; i < allTags.Length ; i++)
			{
				TreeNode node = new TreeNode(allTags[i].Name);
				node.Tag = allTags[i];
				fTreeViewTagList.Nodes.Add(node);
			}
		}

		private void fTreeViewTagList_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SetCurTag(e.Node.Tag as ITag);
		}

		private void SetCurTag(ITag tag)
		{
			if (tag == null) throw new ArgumentNullException("FormInsertTag.SetCurTag(tag)");

			SetTagControl(tag.Control);
			// OK is enabled from the new tag's IsValid straight away, before its events are
			// hooked. This keeps the button in step with the tag even if the tag never raises
			// IsValidChanged.
			fButtonOK.Enabled = tag.IsValid;

			fCurTag = tag;

			// Removed first, so a tag selected again is not subscribed twice.
			tag.IsValidChanged -= new DelegateIsValidChanged(this.Tag_IsValidChanged);
			tag.ValueEntered -= new MethodInvoker(this.Tag_ValueEntered);
			tag.IsValidChanged += new DelegateIsValidChanged(this.Tag_IsValidChanged);
			tag.ValueEntered += new MethodInvoker(this.Tag_ValueEntered);
		}

		/// <summary>
		/// Lets a tag finish the dialog itself. When the tag reports a value entered and is valid,
		/// the dialog closes with OK, the same result as the OK button.
		/// </summary>
		private void Tag_ValueEntered()
		{
			if (fCurTag != null)
			{
				if (fCurTag.IsValid)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}

		private void Tag_IsValidChanged()
		{
			fButtonOK.Enabled = fCurTag.IsValid;
		}

		/// <summary>
		/// Each tag control is added to the panel once and then reused. Showing one hides every
		/// other control in the panel.
		/// </summary>
		private void SetTagControl(Control control)
		{
			if (control != null && !fPanelTagProps.Controls.Contains(control))
			{
				fPanelTagProps.Controls.Add(control);
				control.Dock = DockStyle.Fill;
			}

			control.BringToFront();
			control.Visible = true;

			foreach (Control c in fPanelTagProps.Controls) if (c != control) c.Visible = false;
		}
		#endregion Private
	}
}
