using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// This class is used to display all standard messages.
	/// </summary>
	class ManagerMessages
	{
		#region methods

		/// <summary>Returns the file name of the executable file without extension.</summary>
		private static string GetExeName()
		{
			// Used as the message box caption, so "Tool.exe" gives "Tool".
			return System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
		}

		/// <summary>
		/// Shows standard message box with Error type
		/// </summary>
		public static DialogResult ShowError(Control control, string message)
		{
			// Invoke runs the box on the control's UI thread and blocks until it closes, so worker
			// threads may call this. The control must not be null and must have a handle.
			return (DialogResult)control.Invoke(new ShowMessageDelegate(ShowErrorInternal), new object[] { control, message });
		}
		/// <summary>
		/// Shows standard message box with Question type
		/// </summary>
		public static DialogResult ShowQuestion(Control control, string message, MessageBoxButtons buttons)
		{
			return (DialogResult)control.Invoke(new ShowQuestionDelegate(ShowQuestionInternal), new object[] { control, message, buttons });
		}
		/// <summary>
		/// Shows standard message box with Information type
		/// </summary>
		public static DialogResult ShowInfo(Control control, string message)
		{
			return (DialogResult)control.Invoke(new ShowMessageDelegate(ShowInfoInternal), new object[] { control, message });
		}

		private static DialogResult ShowErrorInternal(Control control, string message)
		{
			// Passing the control as owner keeps the box modal to that window.
			return MessageBox.Show(control, message, GetExeName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		private static DialogResult ShowQuestionInternal(Control control, string message, MessageBoxButtons buttons)
		{
			return MessageBox.Show(control, message, GetExeName(), buttons, MessageBoxIcon.Question);
		}
		private static DialogResult ShowInfoInternal(Control control, string message)
		{
			return MessageBox.Show(control, message, GetExeName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


		/// <summary>
		/// Invoke needs a concrete delegate type, and these match the signatures of the Internal
		/// methods.
		/// </summary>
		private delegate DialogResult ShowMessageDelegate(Control control, string message);
		private delegate DialogResult ShowQuestionDelegate(Control control, string message, MessageBoxButtons buttons);
		#endregion
	}
}
