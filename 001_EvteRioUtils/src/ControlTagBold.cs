using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// Entry of the bold text; its Text is the text to mark bold.
	/// </summary>
	internal class ControlTagBold : UserControl
	{
		private Label fLabelText;
		private TextBox fTextBoxText;

		public ControlTagBold()
		{
			fLabelText = new Label();
			fLabelText.Dock = DockStyle.Top;
			fLabelText.Height = 20;
			fLabelText.Text = "Bold text:";
			fTextBoxText = new TextBox();
			fTextBoxText.Dock = DockStyle.Top;
			Controls.Add(fTextBoxText);
			Controls.Add(fLabelText);
		}

		public override string Text
		{
			get { return fTextBoxText.Text; }
			set { fTextBoxText.Text = value; }
		}
	}
}
