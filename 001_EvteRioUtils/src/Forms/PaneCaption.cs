/*
 * Builds a pane caption bar: a bold caption label that fills the width, and a 16-pixel "x" label
 * docked right that serves as the close button. Clicking the x raises CloseButtonClick with this
 * control as sender. Both labels use the highlight-text color, and no background color is set
 * here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvteRio.Utils.Forms
{
	/// <summary>
	/// Caption bar of a pane: the caption text and a close button.
	/// </summary>
	internal class PaneCaption : UserControl
	{
		private Label fLabelCaption;
		private Label fButtonClose;

		public event EventHandler CloseButtonClick;

		public PaneCaption()
		{
			fButtonClose = new Label();
			fButtonClose.Dock = DockStyle.Right;
			fButtonClose.Cursor = Cursors.Hand;
			fButtonClose.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			fButtonClose.ForeColor = SystemColors.HighlightText;
			fButtonClose.Text = "x";
			fButtonClose.TextAlign = ContentAlignment.MiddleCenter;
			fButtonClose.Width = 16;
			fButtonClose.Click += new EventHandler(fButtonClose_Click);

			fLabelCaption = new Label();
			fLabelCaption.Dock = DockStyle.Fill;
			fLabelCaption.ForeColor = SystemColors.HighlightText;
			fLabelCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			fLabelCaption.TextAlign = ContentAlignment.MiddleLeft;

			// The Fill label is added first so the right-docked close label takes its 16 pixels
			// before the caption gets the rest.
			Controls.Add(fLabelCaption);
			Controls.Add(fButtonClose);
		}

		public string CaptionText
		{
			get { return fLabelCaption.Text; }
			set { fLabelCaption.Text = value; }
		}

		private void fButtonClose_Click(object sender, EventArgs e)
		{
			if (CloseButtonClick != null)
				CloseButtonClick(this, EventArgs.Empty);
		}
	}
}
