// Stand-in for the QWhale Editor.NET syntax editor (no registry serves it): a multiline TextBox
// that does real text editing. Lexer, outlining and spelling settings are kept without effect.
using System;
using System.Windows.Forms;

namespace QWhale.Common
{
	public interface INotifier
	{
		void Notification(object sender, EventArgs e);
	}
}

namespace QWhale.Editor
{
	using QWhale.Common;

	public class SyntaxEdit : TextBox
	{
		private readonly SyntaxEditSource fSource = new SyntaxEditSource();
		private readonly SyntaxEditSelection fSelection;
		private readonly SyntaxEditOutlining fOutlining = new SyntaxEditOutlining();
		private readonly SyntaxEditSpelling fSpelling = new SyntaxEditSpelling();

		public SyntaxEdit()
		{
			Multiline = true;
			AcceptsReturn = true;
			AcceptsTab = true;
			ScrollBars = ScrollBars.Vertical;
			fSelection = new SyntaxEditSelection(this);
		}

		/// <summary>
		/// Lines are always separated by "\r\n", whatever the platform's text box keeps.
		/// </summary>
		public override string Text
		{
			get { return base.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"); }
			set { base.Text = value; }
		}

		/// <summary>
		/// The editor counts as focused while it is the active control of its form, so also while
		/// a dialog opened from it is shown and after that dialog closes, whatever Enter and Leave
		/// events the platform raises meanwhile.
		/// </summary>
		public new bool Focused
		{
			get
			{
				Control active = FindForm();
				while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null)
					active = ((ContainerControl)active).ActiveControl;
				return base.Focused || active == this;
			}
		}

		public object Lexer { get; set; }
		public SyntaxEditSource Source { get { return fSource; } }
		public SyntaxEditSelection Selection { get { return fSelection; } }
		public SyntaxEditOutlining Outlining { get { return fOutlining; } }
		public SyntaxEditSpelling Spelling { get { return fSpelling; } }

		/// <summary>
		/// Moves the caret to column x of line y.
		/// </summary>
		public void MoveTo(int x, int y)
		{
			int position = 0;
			string[] lines = Lines;
			for (int i = 0; i < y && i < lines.Length; i++)
				position += lines[i].Length + Environment.NewLine.Length;
			SelectionStart = Math.Min(position + x, TextLength);
			SelectionLength = 0;
			ScrollToCaret();
		}
	}

	public class SyntaxEditSource : INotifier
	{
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}

		public void Notification(object sender, EventArgs e)
		{
		}
	}

	public class SyntaxEditSelection
	{
		private readonly SyntaxEdit fEditor;

		public SyntaxEditSelection(SyntaxEdit editor)
		{
			fEditor = editor;
		}

		/// <summary>
		/// Setting replaces the selection, or inserts at the caret when nothing is selected.
		/// </summary>
		public string SelectedText
		{
			get { return fEditor.SelectedText; }
			set { fEditor.SelectedText = value; }
		}
	}

	public class SyntaxEditOutlining
	{
		public bool AllowOutlining { get; set; }
	}

	public class SyntaxEditSpelling
	{
		public bool CheckSpelling { get; set; }
	}
}

namespace QWhale.Syntax
{
	using System.ComponentModel;
	using QWhale.Editor;

	[Flags]
	public enum SyntaxOptions
	{
		Outline = 1,
		SyntaxErrors = 2
	}

	public class XmlParser
	{
		public int DefaultState { get; set; }
		public SyntaxOptions Options { get; set; }
		public string XmlScheme { get; set; }
	}

	public class QWEditorSpellChecker : Component, ISupportInitialize
	{
		private static string fCustomDictionaryPath;

		public static void InitGeneral()
		{
		}

		public static void InitCustomDictionary(string path)
		{
			fCustomDictionaryPath = path;
		}

		public void SetCheckSpelling(SyntaxEdit editor, bool checkSpelling)
		{
			editor.Spelling.CheckSpelling = checkSpelling;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
