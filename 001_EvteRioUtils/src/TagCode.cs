/*
 * Provides the code-block tag editor: a multi-line, no-wrap, fixed-width text box that accepts
 * Enter and Tab. ToString wraps the typed text as is in code tags with a trailing line break; "x =
 * 1" gives "<code>x = 1</code>\r\n". The tag is valid once the text has a non-whitespace
 * character, and every text change raises IsValidChanged.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// <b>&lt;code> Code &lt;/code></b> - a block of code, kept line by line.
	/// </summary>
	internal class TagCode : ITag
	{
		private const string cName = "Code";
		private const string cFormat = "<code>{0}</code>\r\n";
		private TextBox fControl;

		public TagCode()
		{
			fControl = new TextBox();
			fControl.Multiline = true;
			fControl.AcceptsReturn = true;
			fControl.AcceptsTab = true;
			fControl.ScrollBars = ScrollBars.Both;
			fControl.WordWrap = false;
			fControl.Font = new System.Drawing.Font("Courier New", 10F);
			fControl.TextChanged += new EventHandler(fControl_TextChanged);
		}

		string ITag.ToString()
		{
			return string.Format(cFormat, fControl.Text);
		}

		public void SetMember(IProjectNode member)
		{
			// The member is ignored; choosing any member only clears the code typed so far.
			fControl.Text = string.Empty;
		}

		private void fControl_TextChanged(object sender, EventArgs e)
		{
			if (IsValidChanged != null)
				IsValidChanged();
		}

		public bool IsValid
		{
			get { return fControl.Text.Trim().Length > 0; }
		}

		public string Name
		{
			get { return cName; }
		}

		public Control Control
		{
			get { return fControl; }
		}

		public event DelegateIsValidChanged IsValidChanged;

		/// <summary>
		/// Enter starts a new code line, so nothing raises ValueEntered.
		/// </summary>
		event MethodInvoker ITag.ValueEntered
		{
			add { }
			remove { }
		}
	}
}
