/*
 * Stacks a labelled one-line title box over a labelled multi-line contents box. The contents box
 * scrolls vertically and fills the rest of the control. The two properties read and write the
 * boxes' text directly.
 */
using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// Edits the title and the contents of a section.
	/// </summary>
	internal class ControlTagSection : UserControl
	{
		private Label fLabelTitle;
		private TextBox fTextBoxTitle;
		private Label fLabelContents;
		private TextBox fTextBoxContents;

		public ControlTagSection()
		{
			fLabelTitle = new Label();
			fLabelTitle.Dock = DockStyle.Top;
			fLabelTitle.Height = 20;
			fLabelTitle.Text = "Section title:";
			fTextBoxTitle = new TextBox();
			fTextBoxTitle.Dock = DockStyle.Top;
			fLabelContents = new Label();
			fLabelContents.Dock = DockStyle.Top;
			fLabelContents.Height = 20;
			fLabelContents.Text = "Section contents:";
			fTextBoxContents = new TextBox();
			fTextBoxContents.Dock = DockStyle.Fill;
			fTextBoxContents.Multiline = true;
			fTextBoxContents.AcceptsReturn = true;
			fTextBoxContents.ScrollBars = ScrollBars.Vertical;
			// Added in reverse order, because the control added last docks first: the title label
			// ends up topmost and the Fill contents box gets the rest.
			Controls.Add(fTextBoxContents);
			Controls.Add(fLabelContents);
			Controls.Add(fTextBoxTitle);
			Controls.Add(fLabelTitle);
		}

		public string SectionTitle
		{
			get { return fTextBoxTitle.Text; }
			set { fTextBoxTitle.Text = value; }
		}

		public string SectionContents
		{
			get { return fTextBoxContents.Text; }
			set { fTextBoxContents.Text = value; }
		}
	}
}
