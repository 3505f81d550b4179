namespace EvteRio.Utils
{
	using System;
	using System.Windows.Forms;

	/// <summary>Derives from ListBox and provides additional event handling</summary>
	/// <remarks>Before using this class, please make sure that the task you want to 
	/// accomplish is not possible with an instance of the <see cref="ListBox"/> class.</remarks>
	internal class MemberFieldListBox : ListBox 
	{
		#region Events

		/// <summary>
		/// Occurs when the contents are copied to the Clipboard.
		/// </summary>
		public event EventHandler CopyToClipboard;

		/// <summary>
		/// Occurs when the contents are pasted from the Clipboard.
		/// </summary>
		public event EventHandler PasteFromClipboard;

		#endregion Events

		#region Event Triggers

		/// <summary>
		/// Triggers the <see cref="CopyToClipboard"/> event.
		/// </summary>
		/// <param name="e">EventArgs</param>
		/// <seealso cref="OnPasteFromClipboard"/>
		private void OnCopyToClipboard(EventArgs e) 
		{
			// With no subscribers the key is still swallowed, and nothing happens.
			if (CopyToClipboard != null)
				CopyToClipboard(this, e);
		}

		/// <summary>
		/// Triggers the <see cref="PasteFromClipboard"/> event.
		/// </summary>
		/// <param name="e">EventArgs</param>
		/// <seealso cref="OnCopyToClipboard"/>
		private void OnPasteFromClipboard(EventArgs e) 
		{
			if (PasteFromClipboard != null)
				PasteFromClipboard(this, e);
		}

		#endregion Event Triggers

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberFieldListBox"/> class.
		/// </summary>
		public MemberFieldListBox() : base()
		{
		}

		#region ProcessCmdKey

		/// <summary>
		/// Processes a command key.
		/// </summary>
		/// <param name="msg">The Window Message to process.</param>
		/// <param name="keyData">A <see cref="Keys"/> representing the key to process.</param>
		/// <returns>True if the character was processed, otherwise false.</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			// Ctrl+A is only taken over when several items can be selected; in other modes the key
			// goes on to the base handling.
			if (keyData == (Keys.Control | Keys.A) 
				&& (SelectionMode == SelectionMode.MultiExtended 
				|| SelectionMode == SelectionMode.MultiSimple)) 
			{
				SelectAll();
				return true;
			}

			// Returning true marks the key as handled, so the base ListBox never sees these copy
			// shortcuts. The key is consumed even when nobody listens to CopyToClipboard.
			if (keyData == (Keys.Control | Keys.C)
				|| keyData == (Keys.Control | Keys.Insert)) 
			{
				OnCopyToClipboard(EventArgs.Empty);
				return true;
			}

			// Paste works the same way, with both the Ctrl+V and Shift+Insert shortcuts.
			if (keyData == (Keys.Control | Keys.V) 
				|| keyData == (Keys.Shift | Keys.Insert)) 
			{
				OnPasteFromClipboard(EventArgs.Empty);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#region SelectAll

		/// <summary>
		/// Selects all items from the list.
		/// </summary>
		void SelectAll() 
		{
			// An empty list selects nothing and leaves the loop at once.
			for (int i = 0; i < Items.Count; i++) 
			{
				this.SetSelected(i, true);
			}
		}

		#endregion SelectAll

		#endregion ProcessCmdKey
	}
}
