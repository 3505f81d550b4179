/*
 * Shows a dialog with a checkable node for each ProjectNodeEditorPages value except None. After
 * OK, Result combines the checked nodes into one flags value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class GetNonDescrNodes : Form
	{
		private Button fButtonCancel;
		private TreeView fTreeView;
		private Button fButtonOK;

		public GetNonDescrNodes()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			fButtonOK = new Button();
			fButtonCancel = new Button();
			fTreeView = new TreeView();
			SuspendLayout();
			// 
			// fButtonOK
			// 
			fButtonOK.Anchor = AnchorStyles.Bottom;
			fButtonOK.DialogResult = DialogResult.OK;
			fButtonOK.FlatStyle = FlatStyle.System;
			fButtonOK.Location = new Point(24, 139);
			fButtonOK.Name = "fButtonOK";
			fButtonOK.Size = new Size(75, 24);
			fButtonOK.TabIndex = 1;
			fButtonOK.Text = "OK";
			// 
			// fButtonCancel
			// 
			fButtonCancel.Anchor = AnchorStyles.Bottom;
			fButtonCancel.DialogResult = DialogResult.Cancel;
			fButtonCancel.FlatStyle = FlatStyle.System;
			fButtonCancel.Location = new Point(103, 139);
			fButtonCancel.Name = "fButtonCancel";
			fButtonCancel.Size = new Size(75, 24);
			fButtonCancel.TabIndex = 2;
			fButtonCancel.Text = "Cancel";
			// 
			// fTreeView
			// 
			fTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fTreeView.CheckBoxes = true;
			fTreeView.FullRowSelect = true;
			fTreeView.Location = new Point(4, 4);
			fTreeView.Name = "fTreeView";
			fTreeView.ShowLines = false;
			fTreeView.ShowPlusMinus = false;
			fTreeView.Size = new Size(194, 131);
			fTreeView.TabIndex = 0;
			// 
			// FormChooseMemberProps
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(202, 167);
			Controls.Add(fTreeView);
			Controls.Add(fButtonCancel);
			Controls.Add(fButtonOK);
			Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormChooseMemberProps";
			Text = "Choose Member Properties";
			Load += new EventHandler(FormChooseMemberProps_Load);
			ResumeLayout(false);
		}

		private void FormChooseMemberProps_Load(object sender, EventArgs e)
		{
			ProjectNodeEditorPages[] properties = (ProjectNodeEditorPages[])Enum.GetValues(typeof(ProjectNodeEditorPages));

			foreach (ProjectNodeEditorPages property in properties)
			{
				if (property == ProjectNodeEditorPages.None)
					continue;
				fTreeView.Nodes.Add(property.ToString());
			}
		}

		public ProjectNodeEditorPages Result
		{
			get
			{
				// Each checked node's text is parsed back to its enum value and ORed in. If no
				// node is checked, the result is None.
				ProjectNodeEditorPages res = ProjectNodeEditorPages.None;

				foreach (TreeNode node in fTreeView.Nodes)
				{
					if (node.Checked)
						res |= (ProjectNodeEditorPages)Enum.Parse(typeof(ProjectNodeEditorPages), node.Text);
				}

				return res;
			}
		}
	}
}
