/*
 * Builds an options dialog in code: two folder rows, two check boxes, and OK and Cancel buttons
 * that carry their DialogResult. The constructor first lays out the controls, then loads their
 * values from Settings.Default. The FormClosing handler writes the values back and saves them.
 * Leaving by Cancel, Esc or the close box gives a result other than OK, so the edits are dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvteRio.Utils.Properties;

namespace EvteRio.Utils.Forms
{
	/// <summary>
	/// Edits the program options; they are saved only when the dialog closes with OK.
	/// </summary>
	internal class Options : Form
	{
		private TextBox fTextBoxHxToolsPath;
		private TextBox fTextBoxDExplorePath;
		private CheckBox fCheckBoxDeleteIntermediateFiles;
		private CheckBox fCheckBoxAutoSaveProject;
		private FolderBrowserDialog fFolderBrowserDialog;

		public Options()
		{
			fFolderBrowserDialog = new FolderBrowserDialog();
			// Each folder row is 48 pixels high: the label at top, the text box at top+18 and the
			// button at top+17. The rows therefore start at 12 and 60, and the check boxes follow
			// at 108.
			fTextBoxHxToolsPath = AddFolderRow("HxTools folder (hxreg.exe):", 12);
			fTextBoxDExplorePath = AddFolderRow("Document Explorer folder (dexplore.exe):", 60);
			fCheckBoxDeleteIntermediateFiles = new CheckBox();
			fCheckBoxDeleteIntermediateFiles.Text = "Delete intermediate files after building";
			fCheckBoxDeleteIntermediateFiles.SetBounds(12, 108, 400, 20);
			fCheckBoxAutoSaveProject = new CheckBox();
			fCheckBoxAutoSaveProject.Text = "Save the project automatically before building";
			fCheckBoxAutoSaveProject.SetBounds(12, 132, 400, 20);
			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(262, 164, 75, 23);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(343, 164, 75, 23);
			Controls.AddRange(new Control[] { fCheckBoxDeleteIntermediateFiles, fCheckBoxAutoSaveProject, buttonOK, buttonCancel });
			// With these set, Enter closes the dialog as OK and Esc closes it as Cancel.
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new Size(430, 198);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Options";

			fTextBoxHxToolsPath.Text = Settings.Default.OptionHxToolsPath;
			fTextBoxDExplorePath.Text = Settings.Default.OptionDExplorePath;
			fCheckBoxDeleteIntermediateFiles.Checked = Settings.Default.OptionDeleteIntermediateFiles;
			fCheckBoxAutoSaveProject.Checked = Settings.Default.OptionAutoSaveProject;
			FormClosing += new FormClosingEventHandler(Options_FormClosing);
		}

		private TextBox AddFolderRow(string caption, int top)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(12, top, 400, 16);
			TextBox textBox = new TextBox();
			textBox.SetBounds(12, top + 18, 370, 21);
			Button button = new Button();
			button.Text = "...";
			button.SetBounds(388, top + 17, 30, 23);
			// The handler captures its own text box, so each "..." button fills only its row. The
			// single folder dialog is shared and opens at the row's current text.
			button.Click += delegate
			{
				fFolderBrowserDialog.SelectedPath = textBox.Text;
				if (fFolderBrowserDialog.ShowDialog(this) == DialogResult.OK)
					textBox.Text = fFolderBrowserDialog.SelectedPath;
			};
			Controls.AddRange(new Control[] { label, textBox, button });
			return textBox;
		}

		private void Options_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing by the title-bar box sets DialogResult to Cancel, so nothing is saved then.
			if (DialogResult != DialogResult.OK)
				return;
			Settings.Default.OptionHxToolsPath = fTextBoxHxToolsPath.Text;
			Settings.Default.OptionDExplorePath = fTextBoxDExplorePath.Text;
			Settings.Default.OptionDeleteIntermediateFiles = fCheckBoxDeleteIntermediateFiles.Checked;
			Settings.Default.OptionAutoSaveProject = fCheckBoxAutoSaveProject.Checked;
			Settings.Default.Save();
		}
	}
}
