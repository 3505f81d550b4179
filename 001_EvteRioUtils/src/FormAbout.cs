/*
 * Shows a borderless about dialog. The form's background colour is also its transparency key, so
 * only the logo strip and the bordered panel with name, version, links and OK button stay visible.
 * On load the version label is filled from the running assembly's version. The panel paints a
 * diagonal white-to-cream gradient, and clicking either link label passes a mail or web address to
 * iGManagerLink.GoToLink.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using EvteRio.Utils;

namespace EvteRio.Utils
{
	internal class InfoAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox fPictureBox;
		private System.Windows.Forms.Label fLabelName;
		private System.Windows.Forms.Button fButtonOK;
		private System.Windows.Forms.Label fLabelVersion;
		private System.Windows.Forms.Panel fPanel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label linkLabelMail;
		private System.Windows.Forms.Label linkLabelWWW;
		private System.ComponentModel.Container components = null;

		public InfoAbout()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoAbout));
			this.fPictureBox = new System.Windows.Forms.PictureBox();
			this.fLabelName = new System.Windows.Forms.Label();
			this.fPanel = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.linkLabelMail = new System.Windows.Forms.Label();
			this.linkLabelWWW = new System.Windows.Forms.Label();
			this.fLabelVersion = new System.Windows.Forms.Label();
			this.fButtonOK = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.fPictureBox)).BeginInit();
			this.fPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// fPictureBox
			// 
			this.fPictureBox.BackColor = System.Drawing.Color.Transparent;
			this.fPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("fPictureBox.Image")));
			this.fPictureBox.Location = new System.Drawing.Point(33, 70);
			this.fPictureBox.Name = "fPictureBox";
			this.fPictureBox.Size = new System.Drawing.Size(64, 64);
			this.fPictureBox.TabIndex = 0;
			this.fPictureBox.TabStop = false;
			// 
			// fLabelName
			// 
			this.fLabelName.BackColor = System.Drawing.Color.Transparent;
			this.fLabelName.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fLabelName.Location = new System.Drawing.Point(96, 16);
			this.fLabelName.Name = "fLabelName";
			this.fLabelName.Size = new System.Drawing.Size(176, 32);
			this.fLabelName.TabIndex = 1;
			this.fLabelName.Text = "pelvoRia DocMounter";
			this.fLabelName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// fPanel
			// 
			this.fPanel.BackColor = System.Drawing.SystemColors.Control;
			this.fPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fPanel.Controls.Add(this.label3);
			this.fPanel.Controls.Add(this.linkLabelMail);
			this.fPanel.Controls.Add(this.linkLabelWWW);
			this.fPanel.Controls.Add(this.fLabelVersion);
			this.fPanel.Controls.Add(this.fButtonOK);
			this.fPanel.Controls.Add(this.fLabelName);
			this.fPanel.Controls.Add(this.fPictureBox);
			this.fPanel.Location = new System.Drawing.Point(40, 0);
			this.fPanel.Name = "fPanel";
			this.fPanel.Size = new System.Drawing.Size(288, 184);
			this.fPanel.TabIndex = 2;
			this.fPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.fPanel_Paint);
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label3.Location = new System.Drawing.Point(131, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(133, 32);
			this.label3.TabIndex = 9;
			this.label3.Text = "(c) pelvoRia Company\r\n2004-2007";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// linkLabelMail
			// 
			this.linkLabelMail.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelMail.Cursor = System.Windows.Forms.Cursors.Hand;
			this.linkLabelMail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkLabelMail.ForeColor = System.Drawing.Color.Blue;
			this.linkLabelMail.Location = new System.Drawing.Point(120, 88);
			this.linkLabelMail.Name = "linkLabelMail";
			this.linkLabelMail.Size = new System.Drawing.Size(144, 23);
			this.linkLabelMail.TabIndex = 8;
			this.linkLabelMail.TabStop = true;
			this.linkLabelMail.Text = "e-mail: info@vendor.example";
			this.linkLabelMail.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.linkLabelMail.Click += new System.EventHandler(this.linkLabelMail_Click);
			// 
			// linkLabelWWW
			// 
			this.linkLabelWWW.BackColor = System.Drawing.Color.Transparent;
			this.linkLabelWWW.Cursor = System.Windows.Forms.Cursors.Hand;
			this.linkLabelWWW.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.linkLabelWWW.ForeColor = System.Drawing.Color.Blue;
			this.linkLabelWWW.Location = new System.Drawing.Point(120, 72);
			this.linkLabelWWW.Name = "linkLabelWWW";
			this.linkLabelWWW.Size = new System.Drawing.Size(144, 23);
			this.linkLabelWWW.TabIndex = 7;
			this.linkLabelWWW.TabStop = true;
			this.linkLabelWWW.Text = "http://www.vendor.example/";
			this.linkLabelWWW.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.linkLabelWWW.Click += new System.EventHandler(this.linkLabelWWW_Click);
			// 
			// fLabelVersion
			// 
			this.fLabelVersion.BackColor = System.Drawing.Color.Transparent;
			this.fLabelVersion.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.fLabelVersion.Location = new System.Drawing.Point(128, 40);
			this.fLabelVersion.Name = "fLabelVersion";
			this.fLabelVersion.Size = new System.Drawing.Size(112, 23);
			this.fLabelVersion.TabIndex = 3;
			this.fLabelVersion.Text = "Version: x.x.x.x";
			this.fLabelVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// fButtonOK
			// 
			this.fButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.fButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fButtonOK.Location = new System.Drawing.Point(192, 144);
			this.fButtonOK.Name = "fButtonOK";
			this.fButtonOK.Size = new System.Drawing.Size(75, 24);
			this.fButtonOK.TabIndex = 2;
			this.fButtonOK.Text = "OK";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 16);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(136, 43);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			// 
			// FormAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(328, 184);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.fPanel);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormAbout";
			this.TransparencyKey = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.Load += new System.EventHandler(this.FormAbout_Load);
			((System.ComponentModel.ISupportInitialize)(this.fPictureBox)).EndInit();
			this.fPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void FormAbout_Load(object sender, System.EventArgs e)
		{
			// Replaces the placeholder set in InitializeComponent with the version of the assembly
			// that holds this form class; the mail link later puts this label's text into its
			// subject.
			this.fLabelVersion.Text = "Version: " + this.GetType().Assembly.GetName().Version.ToString();
		}

		private void fPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The gradient spans the whole form client rectangle at 225 degrees, but only the clip
			// rectangle is filled, so partial repaints match the full gradient; the using block
			// disposes the brush.
			using (LinearGradientBrush lgb = new LinearGradientBrush(this.ClientRectangle, System.Drawing.Color.White, System.Drawing.Color.FromArgb(255, 243, 208), 225))
				e.Graphics.FillRectangle(lgb, e.ClipRectangle);
		}

		private void linkLabelMail_Click(object sender, System.EventArgs e)
		{
			iGManagerLink.GoToLink("mailto:info@vendor.example?subject=DocMounter " + this.fLabelVersion.Text);
		}

		private void linkLabelWWW_Click(object sender, System.EventArgs e)
		{
			iGManagerLink.GoToLink("http://www.vendor.example/");
		}
	}
}
