/*
 * A small tool window that asks where one member goes relative to a target: before it, inside it
 * or after it. Options the caller does not allow are disabled, and at least one must be allowed.
 * Once the form is shown, every radio button is cleared and only then does monitoring begin. The
 * next check change closes the form with OK, and the caller reads Before, Inside and After to
 * learn which option was chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils.Forms
{
	internal class PlaceChoose : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton fRadioButtonBefore;
		private System.Windows.Forms.RadioButton fRadioButtonAfter;
		private System.Windows.Forms.RadioButton fRadioButtonInside;
		/// <summary>
		/// Stays false until ClearChecksAndMonitor runs, so check changes made during setup and the
		/// first focus do not close the form.
		/// </summary>
		private bool fMonitorChecked = false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaceChoose));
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
			this.fRadioButtonBefore.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
			this.fRadioButtonAfter.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
			this.fRadioButtonInside.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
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
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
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

		#region constructs / destructs
		public PlaceChoose(string memberName, string targetMemberName, bool canPlaceBefore, bool canPlaceInside, bool canPlaceAfter)
		{
			// Each flag becomes 0 or 1 and the three are summed. For example, false, false, false
			// sums to 0 and throws.
			if(Convert.ToInt32(canPlaceBefore) + Convert.ToInt32(canPlaceInside) + Convert.ToInt32(canPlaceAfter) == 0)
				throw new ArgumentException("FormPlaceChoose.FormPlaceChoose: canPlaceBefore, canPlaceInside, and canPlaceAfter parameters are specified incorrectly.");
			InitializeComponent();
			fRadioButtonBefore.Enabled = canPlaceBefore;
			fRadioButtonInside.Enabled = canPlaceInside;
			fRadioButtonAfter.Enabled = canPlaceAfter;
			fRadioButtonBefore.Text += " \"" + targetMemberName + "\"";
			fRadioButtonInside.Text += " \"" + targetMemberName + "\"";
			fRadioButtonAfter.Text += " \"" + targetMemberName + "\"";
			this.Text += " \"" + memberName + "\"";
			// The width is taken after the labels have been lengthened. The form gets the widest
			// button plus the left margin on both sides; for example, widths 120, 110 and 100 with
			// Left 12 give 144.
			int maxWidth = Math.Max(fRadioButtonAfter.Width, fRadioButtonBefore.Width);
			maxWidth = Math.Max(maxWidth, fRadioButtonInside.Width);
			this.Width = maxWidth + fRadioButtonBefore.Left * 2;
		}
		#endregion

		#region event handlers
		private void FormPlaceChoose_Shown(object sender, EventArgs e)
		{
			// Mono raises Shown before the first radio button gets the focus, which checks it, so
			// the work is done after the pending messages, once the form is shown and focused.
			this.BeginInvoke(new MethodInvoker(this.ClearChecksAndMonitor));
		}

		/// <summary>
		/// The buttons are cleared before the flag is set, so these resets do not close the form
		/// themselves.
		/// </summary>
		private void ClearChecksAndMonitor()
		{
			fRadioButtonBefore.Checked = false;
			fRadioButtonInside.Checked = false;
			fRadioButtonAfter.Checked = false;
			fMonitorChecked = true;
		}

		/// <summary>
		/// Because every button was cleared, the first change after monitoring starts is the user's
		/// pick, and it ends the dialog with OK.
		/// </summary>
		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (fMonitorChecked)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
		#endregion

		#region properties
		public bool Before
		{
			get { return this.fRadioButtonBefore.Checked; }
		}
		public bool Inside
		{
			get { return this.fRadioButtonInside.Checked; }
		}
		public bool After
		{
			get { return this.fRadioButtonAfter.Checked; }
		}
		#endregion
	}
}
