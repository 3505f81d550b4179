namespace EvteRio.Utils
{
	using System.Windows.Forms;
	using System.Drawing;
	using QWhale.Common;
	using QWhale.Editor;

	/// <summary>
	/// Member field textbox (QWhale syntax editor)
	/// </summary>
	internal class MemberFieldTextBox : SyntaxEdit
	{
		/// <summary>
		/// Creates a new instance of the <see cref="MemberFieldTextBox"/> class.
		/// </summary>
		public MemberFieldTextBox()
		{
			// Long member text wraps inside the field instead of needing horizontal scrolling.
			WordWrap = true;

			// Force to use Visual Studio default background/fore color, the SyntaxEdit control is using the System Color which leads to an ugly appearance when using dark mode.
			BackColor = Color.White;
			ForeColor = Color.Black;
		}

		/// <summary>
		/// Loads the text and moves the cursor back to the top (0,0)
		/// </summary>
		/// <param name="text"></param>
		public void LoadTextAndScrollToTop(string text)
		{
			// The text swap and the cursor move sit between BeginUpdate and EndUpdate, so the
			// editor treats both as a single update.
			Source.BeginUpdate();

			Text = text;
			// Runs after Text is set, so the cursor lands on the first line and column of the new
			// text.
			MoveTo(0, 0);

			Source.EndUpdate();
		}
	}
}
