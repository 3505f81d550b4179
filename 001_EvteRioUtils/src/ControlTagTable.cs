/*
 * A user control for entering a table: a header term and a header description in two text boxes,
 * plus a ControlTagTableItems list for the rows. Its properties read the current text straight
 * from the controls, and Clear empties both boxes and the row list.
 */
namespace EvteRio.Utils
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	internal class ControlTagTable : System.Windows.Forms.UserControl
	{
		private TextBox				fTextBoxTermHeader;
		private Label				fLabelTermHeader;
		private Label				fLabelHeaderDesc;
		private TextBox				fTextBoxDescHeader;
		private ControlTagTableItems	fControlListItems;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor, Dispose

		private void InitializeComponent()
		{
			this.fTextBoxTermHeader = new System.Windows.Forms.TextBox();
			this.fLabelTermHeader = new System.Windows.Forms.Label();
			this.fLabelHeaderDesc = new System.Windows.Forms.Label();
			this.fTextBoxDescHeader = new System.Windows.Forms.TextBox();
			this.fControlListItems = new EvteRio.Utils.ControlTagTableItems();
			this.SuspendLayout();
			// 
			// fTextBoxTermHeader
			// 
			this.fTextBoxTermHeader.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.fTextBoxTermHeader.Location = new System.Drawing.Point(0, 16);
			this.fTextBoxTermHeader.Name = "fTextBoxTermHeader";
			this.fTextBoxTermHeader.Size = new System.Drawing.Size(384, 23);
			this.fTextBoxTermHeader.TabIndex = 1;
			// 
			// fLabelTermHeader
			// 
			this.fLabelTermHeader.Location = new System.Drawing.Point(0, 0);
			this.fLabelTermHeader.Name = "fLabelTermHeader";
			this.fLabelTermHeader.Size = new System.Drawing.Size(256, 23);
			this.fLabelTermHeader.TabIndex = 0;
			this.fLabelTermHeader.Text = "Header Term:";
			// 
			// fLabelHeaderDesc
			// 
			this.fLabelHeaderDesc.Location = new System.Drawing.Point(0, 44);
			this.fLabelHeaderDesc.Name = "fLabelHeaderDesc";
			this.fLabelHeaderDesc.Size = new System.Drawing.Size(256, 23);
			this.fLabelHeaderDesc.TabIndex = 2;
			this.fLabelHeaderDesc.Text = "Header Description:";
			// 
			// fTextBoxDescHeader
			// 
			this.fTextBoxDescHeader.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.fTextBoxDescHeader.Location = new System.Drawing.Point(0, 60);
			this.fTextBoxDescHeader.Name = "fTextBoxDescHeader";
			this.fTextBoxDescHeader.Size = new System.Drawing.Size(384, 23);
			this.fTextBoxDescHeader.TabIndex = 3;
			// 
			// fControlListItems
			// 
			this.fControlListItems.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.fControlListItems.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fControlListItems.Location = new System.Drawing.Point(0, 89);
			this.fControlListItems.Name = "fControlListItems";
			this.fControlListItems.Size = new System.Drawing.Size(384, 335);
			this.fControlListItems.TabIndex = 5;
			// 
			// ControlTagTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.fTextBoxDescHeader);
			this.Controls.Add(this.fLabelHeaderDesc);
			this.Controls.Add(this.fTextBoxTermHeader);
			this.Controls.Add(this.fLabelTermHeader);
			this.Controls.Add(this.fControlListItems);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.Name = "ControlTagTable";
			this.Size = new System.Drawing.Size(384, 424);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ControlTagTable()
		{
			InitializeComponent();
		}

		#endregion Constructor, Dispose

		#region Public Members

		public void Clear()
		{

			fTextBoxDescHeader.Text = String.Empty;
			fTextBoxTermHeader.Text = String.Empty;

			fControlListItems.Clear();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose (disposing);
		}

		public string TermHeader { get { return fTextBoxTermHeader.Text; } }
		public string DescHeader { get { return fTextBoxDescHeader.Text; } }

		/// <summary>
		/// Terms from the items control is cast to string[], while Descriptions is returned as it
		/// is.
		/// </summary>
		public string[] TermsItems { get { return (string[])fControlListItems.Terms; } }
		public string[] DescsItems { get { return fControlListItems.Descriptions; } }

		/// <summary>
		/// Fixed at false, with no setter.
		/// </summary>
		public bool FirstColAlwaysHyperlinks { get { return false; } }
		#endregion Public Members
	}
}
