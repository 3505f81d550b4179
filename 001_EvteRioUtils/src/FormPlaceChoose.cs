/*
 * Asks which of up to three places, before, inside or after a target member, to move a member to,
 * and closes itself as soon as one is picked. The constructor enables only the allowed choices and
 * adds the names to the captions. The Shown handler clears every radio button and only then turns
 * on monitoring, so the first check the user makes sets DialogResult to OK and closes the form.
 * The caller then reads Before, Inside or After to learn the choice.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// This form chooses where the of the three valid choices to move something to. It automatically returns, when choice is made.
	/// </summary>
	internal class FormPlaceChoose : Form
	{
		private System.ComponentModel.IContainer components;

		private RadioButton fRadioButtonBefore;
		private RadioButton fRadioButtonAfter;
		private RadioButton fRadioButtonInside;

		/// <summary>Constructor.</summary>
		public FormPlaceChoose(string memberName, string targetMembeName, bool canPlaceBefore, bool canPlaceInside, bool canPlaceAfter)
		{
			// Each flag counts as 0 or 1, so the sum is zero only when all three are false, e.g.
			// (false, false, false) throws while (true, false, false) passes.
			if ((Convert.ToInt32(canPlaceBefore) + Convert.ToInt32(canPlaceInside) + Convert.ToInt32(canPlaceAfter)) == 0)
				throw new ArgumentException("FormPlaceChoose.FormPlaceChoose: canPlaceBefore, canPlaceInside, and canPlaceAfter parameters are specified incorrectly.");

			InitializeComponent();

			fRadioButtonBefore.Enabled = canPlaceBefore;
			fRadioButtonInside.Enabled = canPlaceInside;
			fRadioButtonAfter.Enabled = canPlaceAfter;

			// Each caption becomes e.g. "Before Target", and the title becomes "Move Item".
			fRadioButtonBefore.Text += " " + targetMembeName;
			fRadioButtonInside.Text += " " + targetMembeName;
			fRadioButtonAfter.Text += " " + targetMembeName;

			Text += " " + memberName;
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPlaceChoose));
			this.fRadioButtonBefore = new System.Windows.Forms.RadioButton();
			this.fRadioButtonAfter = new System.Windows.Forms.RadioButton();
			this.fRadioButtonInside = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// fRadioButtonBefore
			// 
			this.fRadioButtonBefore.AutoSize = true;
			this.fRadioButtonBefore.Location = new System.Drawing.Point(12, 13);
			this.fRadioButtonBefore.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fRadioButtonBefore.Name = "fRadioButtonBefore";
			this.fRadioButtonBefore.Size = new System.Drawing.Size(63, 20);
			this.fRadioButtonBefore.TabIndex = 0;
			this.fRadioButtonBefore.TabStop = true;
			this.fRadioButtonBefore.Text = "Before";
			this.fRadioButtonBefore.UseVisualStyleBackColor = true;
			this.fRadioButtonBefore.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			// 
			// fRadioButtonAfter
			// 
			this.fRadioButtonAfter.AutoSize = true;
			this.fRadioButtonAfter.Location = new System.Drawing.Point(12, 69);
			this.fRadioButtonAfter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fRadioButtonAfter.Name = "fRadioButtonAfter";
			this.fRadioButtonAfter.Size = new System.Drawing.Size(54, 20);
			this.fRadioButtonAfter.TabIndex = 1;
			this.fRadioButtonAfter.TabStop = true;
			this.fRadioButtonAfter.Text = "After";
			this.fRadioButtonAfter.UseVisualStyleBackColor = true;
			this.fRadioButtonAfter.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			// 
			// fRadioButtonInside
			// 
			this.fRadioButtonInside.AutoSize = true;
			this.fRadioButtonInside.Location = new System.Drawing.Point(12, 41);
			this.fRadioButtonInside.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.fRadioButtonInside.Name = "fRadioButtonInside";
			this.fRadioButtonInside.Size = new System.Drawing.Size(60, 20);
			this.fRadioButtonInside.TabIndex = 2;
			this.fRadioButtonInside.TabStop = true;
			this.fRadioButtonInside.Text = "Inside";
			this.fRadioButtonInside.UseVisualStyleBackColor = true;
			this.fRadioButtonInside.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			// 
			// FormPlaceChoose
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(175, 105);
			this.Controls.Add(this.fRadioButtonInside);
			this.Controls.Add(this.fRadioButtonAfter);
			this.Controls.Add(this.fRadioButtonBefore);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPlaceChoose";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Move";
			this.Shown += new System.EventHandler(this.FormPlaceChoose_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The resets run while fMonitorChecked is still false, so their CheckedChanged events do
		/// not close the form.
		/// </summary>
		private void FormPlaceChoose_Shown(object sender, System.EventArgs e)
		{
			fRadioButtonBefore.Checked = false;
			fRadioButtonInside.Checked = false;
			fRadioButtonAfter.Checked = false;

			fMonitorChecked = true;
		}

		private bool fMonitorChecked;
		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (fMonitorChecked)
			{
				// Any button becoming checked closes the dialog, so the user makes exactly one
				// click.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		#region PROPERTIES
		public bool Before
		{
			get { return fRadioButtonBefore.Checked; }
		}
		public bool Inside
		{
			get { return fRadioButtonInside.Checked; }
		}
		public bool After
		{
			get { return fRadioButtonAfter.Checked; }
		}
		#endregion
	}
}
