/*
 * Shows a borderless start-up dialog that offers loading the last file, creating a new manual,
 * loading another file or cancelling. Every button carries a DialogResult, so a click closes the
 * modal form; its Click handler records the choice in fAction first. The caller shows the form
 * modally and then reads Action. The constructor disables the "load last" button when the given
 * path is not an existing file. The Paint handler draws a one-pixel frame, because the form has no
 * border of its own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace EvteRio.Utils
{
    /// <summary>
    /// This form is displayed when the application is starting to let user to choose one of the following options
    /// 1. Open last opened file.
    /// 2. Open manual file.
    /// 3. Create new empty manual.
    /// </summary>
    internal class FormStartAction : Form
    {
        #region fields

        private System.Windows.Forms.Button fButtonNew;
        private System.Windows.Forms.Button fButtonLoadLast;
        private System.Windows.Forms.Button fButtonLoad;
        private System.Windows.Forms.Button fButtonCancel;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Declares action choosen by user.
        /// </summary>
        internal enum Actions
        {
            LoadLast,
            New,
            Load,
            Cancel
        }
        /// <summary>
        /// Stays Cancel unless a button handler runs.
        /// </summary>
        private Actions fAction = Actions.Cancel;
        #endregion

        #region methods

        /// <summary>Constructor.</summary>
        /// <param name="loadPath">
        /// The name of last file to load.
        /// If specified is not valid option "Load last fileName.hlp" will be disabled.
        /// </param>
        public FormStartAction(string loadPath)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The button caption keeps only the file name, e.g. "Load "manual.hlp"".
            if (File.Exists(loadPath))
                fButtonLoadLast.Text = "Load " + '"' + Path.GetFileName(loadPath) + '"';
            else
                fButtonLoadLast.Enabled = false;
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fButtonLoadLast = new System.Windows.Forms.Button();
            this.fButtonNew = new System.Windows.Forms.Button();
            this.fButtonLoad = new System.Windows.Forms.Button();
            this.fButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // fButtonLoadLast
            // 
            this.fButtonLoadLast.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonLoadLast.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonLoadLast.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonLoadLast.Location = new System.Drawing.Point(8, 8);
            this.fButtonLoadLast.Name = "fButtonLoadLast";
            this.fButtonLoadLast.Size = new System.Drawing.Size(287, 23);
            this.fButtonLoadLast.TabIndex = 0;
            this.fButtonLoadLast.Text = "Load ";
            this.fButtonLoadLast.Click += new System.EventHandler(this.fButtonLoadLast_Click);
            // 
            // fButtonNew
            // 
            this.fButtonNew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonNew.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonNew.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonNew.Location = new System.Drawing.Point(8, 39);
            this.fButtonNew.Name = "fButtonNew";
            this.fButtonNew.Size = new System.Drawing.Size(287, 23);
            this.fButtonNew.TabIndex = 1;
            this.fButtonNew.Text = "New...";
            this.fButtonNew.Click += new System.EventHandler(this.fButtonNew_Click);
            // 
            // fButtonLoad
            // 
            this.fButtonLoad.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonLoad.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.fButtonLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonLoad.Location = new System.Drawing.Point(8, 72);
            this.fButtonLoad.Name = "fButtonLoad";
            this.fButtonLoad.Size = new System.Drawing.Size(287, 23);
            this.fButtonLoad.TabIndex = 2;
            this.fButtonLoad.Text = "Load...";
            this.fButtonLoad.Click += new System.EventHandler(this.fButtonLoad_Click);
            // 
            // fButtonCancel
            // 
            this.fButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.fButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.fButtonCancel.Location = new System.Drawing.Point(8, 104);
            this.fButtonCancel.Name = "fButtonCancel";
            this.fButtonCancel.Size = new System.Drawing.Size(287, 23);
            this.fButtonCancel.TabIndex = 3;
            this.fButtonCancel.Text = "Cancel";
            this.fButtonCancel.Click += new System.EventHandler(this.fButtonCancel_Click);
            // 
            // FormStartAction
            // 
            this.AcceptButton = this.fButtonLoadLast;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.fButtonCancel;
            this.ClientSize = new System.Drawing.Size(304, 136);
            this.ControlBox = false;
            this.Controls.Add(this.fButtonLoad);
            this.Controls.Add(this.fButtonNew);
            this.Controls.Add(this.fButtonLoadLast);
            this.Controls.Add(this.fButtonCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormStartAction";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormStartAction_Paint);
            this.ResumeLayout(false);

        }
		#region DRAWING
        private void FormStartAction_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the right
            // and bottom edges inside the client area, e.g. 304x136 draws to x=303, y=135.
            rect.Width -= 1; rect.Height -= 1;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
        }

		#endregion
		#region EVENT HANDLERS
		/// <summary>
		/// Each handler sets fAction before the button's DialogResult closes the form, so Action
		/// holds the choice after ShowDialog returns.
		/// </summary>
		private void fButtonLoadLast_Click(object sender, System.EventArgs e)
		{
			fAction = Actions.LoadLast;
		}

		private void fButtonNew_Click(object sender, System.EventArgs e)
		{
			fAction = Actions.New;
		}

		private void fButtonCancel_Click(object sender, System.EventArgs e)
		{
			fAction = Actions.Cancel;
		}

		private void fButtonLoad_Click(object sender, System.EventArgs e)
		{
			fAction = Actions.Load;
		}
		#endregion

		#region properties
		/// <summary>
		/// Gets action choosen by user.
		/// </summary>
		public Actions Action
		{
			get { return fAction; }
		}
		#endregion
	}
}
