/*
 * A user control that collects a header term, a header description and a list of term and
 * description pairs. The rows live in the ControlTagDefListItems child, which this control clears
 * and reads from on its behalf. Callers read every value through read-only properties that return
 * the controls' current contents.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	#region ControlTagDefinitionList
	internal class ControlTagDefinitionList : System.Windows.Forms.UserControl
	{
		#region Fields
		private System.Windows.Forms.TextBox fTextBoxTermHeader;
		private System.Windows.Forms.Label fLabelTermHeader;
		private System.Windows.Forms.Label fLabelHeaderDesc;
		private System.Windows.Forms.TextBox fTextBoxDescHeader;
		private ControlTagDefListItems fControlListItems;
		private System.ComponentModel.Container components;
		#endregion // Fields

		private void InitializeComponent()
		{
			fTextBoxTermHeader = new System.Windows.Forms.TextBox();
			fLabelTermHeader = new System.Windows.Forms.Label();
			fLabelHeaderDesc = new System.Windows.Forms.Label();
			fTextBoxDescHeader = new System.Windows.Forms.TextBox();
			fControlListItems = new ControlTagDefListItems();
			SuspendLayout();
			// 
			// fTextBoxTermHeader
			// 
			fTextBoxTermHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			                                                                  | System.Windows.Forms.AnchorStyles.Right));
			fTextBoxTermHeader.Location = new System.Drawing.Point(0, 16);
			fTextBoxTermHeader.Name = "fTextBoxTermHeader";
			fTextBoxTermHeader.Size = new System.Drawing.Size(384, 23);
			fTextBoxTermHeader.TabIndex = 1;
			// 
			// fLabelTermHeader
			// 
			fLabelTermHeader.Location = new System.Drawing.Point(0, 0);
			fLabelTermHeader.Name = "fLabelTermHeader";
			fLabelTermHeader.Size = new System.Drawing.Size(256, 23);
			fLabelTermHeader.TabIndex = 0;
			fLabelTermHeader.Text = "Header Term:";
			// 
			// fLabelHeaderDesc
			// 
			fLabelHeaderDesc.Location = new System.Drawing.Point(0, 44);
			fLabelHeaderDesc.Name = "fLabelHeaderDesc";
			fLabelHeaderDesc.Size = new System.Drawing.Size(256, 23);
			fLabelHeaderDesc.TabIndex = 2;
			fLabelHeaderDesc.Text = "Header Description:";
			// 
			// fTextBoxDescHeader
			// 
			fTextBoxDescHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			                                                                 | System.Windows.Forms.AnchorStyles.Right));
			fTextBoxDescHeader.Location = new System.Drawing.Point(0, 60);
			fTextBoxDescHeader.Name = "fTextBoxDescHeader";
			fTextBoxDescHeader.Size = new System.Drawing.Size(384, 23);
			fTextBoxDescHeader.TabIndex = 3;
			// 
			// fControlListItems
			// 
			fControlListItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			                                                                 | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			fControlListItems.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			fControlListItems.Location = new System.Drawing.Point(0, 89);
			fControlListItems.Name = "fControlListItems";
			fControlListItems.Size = new System.Drawing.Size(384, 335);
			fControlListItems.TabIndex = 5;
			// 
			// ControlTagTable
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Controls.Add(fTextBoxDescHeader);
			Controls.Add(fLabelHeaderDesc);
			Controls.Add(fTextBoxTermHeader);
			Controls.Add(fLabelTermHeader);
			Controls.Add(fControlListItems);
			Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			Name = "ControlTagTable";
			Size = new System.Drawing.Size(384, 424);
			ResumeLayout(false);
			PerformLayout();
		}

		#region Construct/destruct
		public ControlTagDefinitionList()
		{
			InitializeComponent();
		}
		#endregion // Construct/destruct

		#region Methods
		/// <summary>
		/// Resets the whole control: both header boxes become empty and the item list is asked to
		/// clear its own rows.
		/// </summary>
		public void Clear()
		{
			fTextBoxDescHeader.Text = System.String.Empty;
			fTextBoxTermHeader.Text = System.String.Empty;
			fControlListItems.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion // Methods

		#region Accessors and mutators
		public string TermHeader
		{
			get { return fTextBoxTermHeader.Text; }
		}

		public string DescHeader
		{
			get { return fTextBoxDescHeader.Text; }
		}

		/// <summary>
		/// Read from the child list on each access; this control keeps no copy of its own.
		/// </summary>
		public string[] TermsItems
		{
			get { return fControlListItems.Terms; }
		}

		public string[] DescsItems
		{
			get { return fControlListItems.Descriptions; }
		}

		/// <summary>
		/// Always false, whatever the user has entered.
		/// </summary>
		public bool FirstColAlwaysHyperlinks
		{
			get { return false; }
		}
		#endregion // Accessors and mutators
	}
	#endregion // ControlTagDefinitionList
}
