using System.Windows.Forms;
using System.IO;

namespace EvteRio.Utils
{
  /// <summary>
  /// Manages display of messages
  /// </summary>
  internal class MessagesManager
  {
    /// <summary>
    /// Gets name of exe file.
    /// </summary>
    private static string GetExeName()
    {
      return Path.GetFileNameWithoutExtension(Application.ExecutablePath);
    }

    /// <summary>
    /// delegate for message box.
    /// </summary>
    private delegate DialogResult ShowMessageDelegate(Control control, string message);

    /// <summary>
    /// delegate for message box.
    /// </summary>
    private delegate DialogResult ShowQuestionDelegate(Control control, string message,
      MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton);

    /// <summary>
    /// Shows error message.
    /// </summary>
    /// <param name="message">message</param>
    /// <returns>same as MessageBox</returns>
    public static DialogResult ShowError(Control control, string message)
    {
      // Control.Invoke marshals the dialog onto the control's UI thread, so these helpers can be
      // called from worker threads; the control must already have a handle or Invoke throws.
      return (DialogResult)control.Invoke(new ShowMessageDelegate(ShowErrorInternal), new object[] { control, message });
    }

    /// <summary>
    /// Shows question message box.
    /// </summary>
    /// <param name="message">message</param>
    /// <returns>same as  MessageBox</returns>
    public static DialogResult ShowQuestion(Control control, string message, MessageBoxButtons buttons)
    {
      // Defaults to the first button, so Enter picks it unless the overload with a default button
      // is used.
      return (DialogResult)control.Invoke(new ShowQuestionDelegate(ShowQuestionInternal), new object[] { control, 
        message, buttons, MessageBoxDefaultButton.Button1});
    }

    /// <summary>
    /// Shows question message box.
    /// </summary>
    /// <param name="message">message</param>
    /// <returns>same as  MessageBox</returns>
    public static DialogResult ShowQuestion(Control control, string message, MessageBoxButtons buttons, 
      MessageBoxDefaultButton defaultButton)
    {
      return (DialogResult)control.Invoke(new ShowQuestionDelegate(ShowQuestionInternal), new object[] { control, message, buttons, defaultButton });
    }

    /// <summary>
    /// Shows info message.
    /// </summary>
    /// <param name="message">message</param>
    /// <returns>same as MessageBox</returns>
    public static DialogResult ShowInfo(Control control, string message)
    {
      return (DialogResult)control.Invoke(new ShowMessageDelegate(ShowInfoInternal), new object[] { control, message });
    }

    private static DialogResult ShowErrorInternal(Control control, string message)
    {
      // The caption is always the executable name without extension, for example "Tool" for
      // "Tool.exe".
      return MessageBox.Show(control, message, GetExeName(), MessageBoxButtons.OK, MessageBoxIcon.Error,
          MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// Uses the question icon whatever buttons are passed; only the buttons and default button
    /// vary.
    /// </summary>
    private static DialogResult ShowQuestionInternal(Control control, string message,
      MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
    {
      return MessageBox.Show(control, message, GetExeName(), buttons, MessageBoxIcon.Question, defaultButton);
    }

    private static DialogResult ShowInfoInternal(Control control, string message)
    {
      return MessageBox.Show(control, message, GetExeName(), MessageBoxButtons.OK, MessageBoxIcon.Information,
        MessageBoxDefaultButton.Button1);
    }
  }
}
