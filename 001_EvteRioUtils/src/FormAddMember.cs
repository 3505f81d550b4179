/*
 * Dialog that asks where a new member goes (under the root or under the selected node), what kind
 * of member it is, and what it is called. The constructor receives two MemberTypes masks, one for
 * each target. The checked radio button picks which mask FillUpListBox turns into the list of
 * kinds, and each radio change refills the list and re-checks OK. The list selection sets the
 * caption, the name label and whether OK is enabled. Callers read AddToProject, AddToSelected,
 * MemberName and MemberType after the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class FormAddMember : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Label fLabelType;
		private System.Windows.Forms.RadioButton fRadioButtonProject;
		private System.Windows.Forms.RadioButton fRadioButtonSelected;
		private System.Windows.Forms.TextBox fTextBoxName;
		private System.Windows.Forms.Label fLabelName;
		private System.Windows.Forms.Button fButtonCancel;
		private System.Windows.Forms.ListBox fListBox;
		private System.Windows.Forms.Panel fPanelSelectMemberType;
		private System.Windows.Forms.Button fButtonOK;
		/// <summary>
		/// Mask of member kinds allowed under the root; None disables the root option.
		/// </summary>
		private MemberTypes fProjectMemberTypes;
		private MemberTypes fSelectedMemberTypes;
		/// <summary>
		/// True while the type panel is hidden and its height has been taken off the form.
		/// </summary>
		private bool fPanelSelectMemberTypeHidden;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAddMember));
			this.fLabelType = new System.Windows.Forms.Label();
			this.fRadioButtonProject = new System.Windows.Forms.RadioButton();
			this.fRadioButtonSelected = new System.Windows.Forms.RadioButton();
			this.fTextBoxName = new System.Windows.Forms.TextBox();
			this.fLabelName = new System.Windows.Forms.Label();
			this.fButtonCancel = new System.Windows.Forms.Button();
			this.fButtonOK = new System.Windows.Forms.Button();
			this.fPanelSelectMemberType = new System.Windows.Forms.Panel();
			this.fListBox = new System.Windows.Forms.ListBox();
			this.fPanelSelectMemberType.SuspendLayout();
			this.SuspendLayout();
			// 
			// fLabelType
			// 
			this.fLabelType.Location = new System.Drawing.Point(0, 0);
			this.fLabelType.Name = "fLabelType";
			this.fLabelType.Size = new System.Drawing.Size(152, 23);
			this.fLabelType.TabIndex = 0;
			this.fLabelType.Text = "Select Member Type:";
			// 
			// fRadioButtonProject
			// 
			this.fRadioButtonProject.Checked = true;
			this.fRadioButtonProject.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fRadioButtonProject.Location = new System.Drawing.Point(8, 8);
			this.fRadioButtonProject.Name = "fRadioButtonProject";
			this.fRadioButtonProject.Size = new System.Drawing.Size(104, 24);
			this.fRadioButtonProject.TabIndex = 0;
			this.fRadioButtonProject.TabStop = true;
			this.fRadioButtonProject.Text = "Add to Root";
			this.fRadioButtonProject.CheckedChanged += new System.EventHandler(this.fRadioButtonProject_CheckedChanged);
			// 
			// fRadioButtonSelected
			// 
			this.fRadioButtonSelected.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fRadioButtonSelected.Location = new System.Drawing.Point(8, 32);
			this.fRadioButtonSelected.Name = "fRadioButtonSelected";
			this.fRadioButtonSelected.Size = new System.Drawing.Size(168, 24);
			this.fRadioButtonSelected.TabIndex = 1;
			this.fRadioButtonSelected.Text = "Add to Selected Node";
			this.fRadioButtonSelected.CheckedChanged += new System.EventHandler(this.fRadioButtonSelected_CheckedChanged);
			// 
			// fTextBoxName
			// 
			this.fTextBoxName.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.fTextBoxName.Location = new System.Drawing.Point(8, 188);
			this.fTextBoxName.Name = "fTextBoxName";
			this.fTextBoxName.Size = new System.Drawing.Size(200, 23);
			this.fTextBoxName.TabIndex = 4;
			// 
			// fLabelName
			// 
			this.fLabelName.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.fLabelName.Location = new System.Drawing.Point(8, 166);
			this.fLabelName.Name = "fLabelName";
			this.fLabelName.Size = new System.Drawing.Size(100, 23);
			this.fLabelName.TabIndex = 3;
			this.fLabelName.Text = "Member Name:";
			// 
			// fButtonCancel
			// 
			this.fButtonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonCancel.Location = new System.Drawing.Point(133, 221);
			this.fButtonCancel.Name = "fButtonCancel";
			this.fButtonCancel.Size = new System.Drawing.Size(75, 24);
			this.fButtonCancel.TabIndex = 6;
			this.fButtonCancel.Text = "Cancel";
			// 
			// fButtonOK
			// 
			this.fButtonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.fButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonOK.Location = new System.Drawing.Point(50, 221);
			this.fButtonOK.Name = "fButtonOK";
			this.fButtonOK.Size = new System.Drawing.Size(75, 24);
			this.fButtonOK.TabIndex = 5;
			this.fButtonOK.Text = "OK";
			// 
			// fPanelSelectMemberType
			// 
			this.fPanelSelectMemberType.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.fPanelSelectMemberType.Controls.Add(this.fListBox);
			this.fPanelSelectMemberType.Controls.Add(this.fLabelType);
			this.fPanelSelectMemberType.Location = new System.Drawing.Point(8, 62);
			this.fPanelSelectMemberType.Name = "fPanelSelectMemberType";
			this.fPanelSelectMemberType.Size = new System.Drawing.Size(200, 103);
			this.fPanelSelectMemberType.TabIndex = 2;
			// 
			// fListBox
			// 
			this.fListBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.fListBox.HorizontalScrollbar = true;
			this.fListBox.IntegralHeight = false;
			this.fListBox.ItemHeight = 16;
			this.fListBox.Location = new System.Drawing.Point(0, 20);
			this.fListBox.Name = "fListBox";
			this.fListBox.Size = new System.Drawing.Size(200, 76);
			this.fListBox.TabIndex = 1;
			this.fListBox.SelectedIndexChanged += new System.EventHandler(this.fListBox_SelectedIndexChanged);
			// 
			// FormAddMember
			// 
			this.AcceptButton = this.fButtonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.fButtonCancel;
			this.ClientSize = new System.Drawing.Size(216, 253);
			this.Controls.Add(this.fButtonOK);
			this.Controls.Add(this.fButtonCancel);
			this.Controls.Add(this.fRadioButtonSelected);
			this.Controls.Add(this.fRadioButtonProject);
			this.Controls.Add(this.fTextBoxName);
			this.Controls.Add(this.fLabelName);
			this.Controls.Add(this.fPanelSelectMemberType);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAddMember";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add New Member";
			this.Load += new System.EventHandler(this.FormAddMember_Load);
			this.fPanelSelectMemberType.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public FormAddMember(MemberTypes projectMemberTypes, MemberTypes selectedMemberTypes, bool checkSelectedMember)
		{

			InitializeComponent();

			fProjectMemberTypes = projectMemberTypes;
			fSelectedMemberTypes = selectedMemberTypes;

			// Setting Checked here already fires the CheckedChanged handlers wired in
			// InitializeComponent, so the list may be filled several times. The explicit calls at
			// the end cover the case where no change fires, such as the root option staying
			// checked as InitializeComponent left it.
			if (fProjectMemberTypes != MemberTypes.None)
			{
				fRadioButtonProject.Enabled = true;
				fRadioButtonProject.Checked = true;
			}
			else
			{
				fRadioButtonProject.Enabled = false;
				fRadioButtonProject.Checked = false;
			}

			if (fSelectedMemberTypes != MemberTypes.None)
			{
				fRadioButtonSelected.Enabled = true;
				if (fProjectMemberTypes == MemberTypes.None)
				{
					fRadioButtonSelected.Checked = true;
				}
				else
				{
					fRadioButtonSelected.Checked = false;
				}
			}
			else
			{
				fRadioButtonSelected.Enabled = false;
				fRadioButtonSelected.Checked = false;
			}

			// Both radio buttons share the form as parent, so checking this one unchecks the root
			// option.
			if (checkSelectedMember && fRadioButtonSelected.Enabled)
			{
				fRadioButtonSelected.Checked = true;
			}

			FillUpListBox();
			AdjustButtons();

		}

		private void FillUpListBox()
		{

			MemberTypes memberTypes;
			if (fRadioButtonProject.Checked)
			{
				memberTypes = fProjectMemberTypes;
			}
			else if (fRadioButtonSelected.Checked)
			{
				memberTypes = fSelectedMemberTypes;
			}
			else
			{
				return;
			}

			fListBox.BeginUpdate();
			try
			{

				fListBox.Items.Clear();

				foreach (MemberTypes one in Enum.GetValues(typeof(MemberTypes)))
				{
					// A kind is listed when all its bits lie inside the mask; with a mask of
					// Field|Method, Field and Method both pass and a kind with other bits is
					// skipped.
					if ((one | memberTypes) == memberTypes)
					{
						fListBox.Items.Add(one);
					}
				}

			}
			finally
			{
				fListBox.EndUpdate();
			}

			if (fListBox.Items.Count > 0)
			{
				fListBox.SelectedIndex = 0;
			}

			// With one choice or none the list is hidden and the form shrinks by the panel height;
			// this can run more than once as the radio buttons change, so the form shrinks only
			// once and grows back when a later list has several choices.
			if (fListBox.Items.Count <= 1)
			{
				if (!fPanelSelectMemberTypeHidden)
				{
					fPanelSelectMemberType.Visible = false;
					this.Height -= fPanelSelectMemberType.Height;
					this.FormBorderStyle = FormBorderStyle.FixedDialog;
					fPanelSelectMemberTypeHidden = true;
				}
			}
			else if (fPanelSelectMemberTypeHidden)
			{
				fPanelSelectMemberType.Visible = true;
				this.Height += fPanelSelectMemberType.Height;
				this.FormBorderStyle = FormBorderStyle.Sizable;
				fPanelSelectMemberTypeHidden = false;
			}

		}

		private void fListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			AdjustButtons();
			if (fListBox.SelectedItem != null)
			{
				this.Text = "Add New " + fListBox.SelectedItem.ToString();
				fLabelName.Text = fListBox.SelectedItem.ToString() + " Name";
			}
		}

		private void AdjustButtons()
		{
			if (fListBox.SelectedItem != null)
			{
				fButtonOK.Enabled = true;
			}
			else
			{
				fButtonOK.Enabled = false;
			}
		}

		private void fRadioButtonProject_CheckedChanged(object sender, EventArgs e)
		{
			FillUpListBox();
			AdjustButtons();
		}

		private void fRadioButtonSelected_CheckedChanged(object sender, EventArgs e)
		{
			FillUpListBox();
			AdjustButtons();
		}

		private void FormAddMember_Load(object sender, EventArgs e)
		{
			fTextBoxName.Select();
		}

		public bool AddToProject
		{
			get
			{
				return fRadioButtonProject.Checked;
			}
		}

		public bool AddToSelected
		{
			get
			{
				return fRadioButtonSelected.Checked;
			}
		}

		public string MemberName
		{
			get
			{
				return fTextBoxName.Text;
			}
		}

		/// <summary>
		/// None when the list has no selection.
		/// </summary>
		public MemberTypes MemberType
		{
			get
			{
				if (fListBox.SelectedItem == null)
				{
					return MemberTypes.None;
				}
				return (MemberTypes)fListBox.SelectedItem;
			}
		}

	}

}
