/*
 * Builds a small editor for a list of text items from three docked parts: a multi-line entry box
 * at the top, a row with Add and Remove, and a list box below. Add moves the entry text into the
 * list and empties the box. Remove drops the selected entry. Clear empties both the box and the
 * list. Each of these three changes raises ItemCountChanged so that listeners can read ItemCount
 * or Items again.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// Editor for the items of a one-column list: the text box holds a new item, Add appends it,
	/// Remove deletes the selected one.
	/// </summary>
	internal class ControlTagList : UserControl
	{
		private TextBox fTextBoxItem;
		private ListBox fListBoxItems;
		private Panel fPanelButtons;
		private Button fButtonAdd;
		private Button fButtonRemove;

		public event EventHandler ItemCountChanged;

		public ControlTagList()
		{
			fTextBoxItem = new TextBox();
			fTextBoxItem.Dock = DockStyle.Top;
			// AcceptsReturn lets Enter start a new line inside one item instead of pressing a
			// default button.
			fTextBoxItem.Multiline = true;
			fTextBoxItem.AcceptsReturn = true;
			fTextBoxItem.Height = 48;
			fButtonAdd = new Button();
			fButtonAdd.Text = "Add";
			fButtonAdd.Dock = DockStyle.Left;
			fButtonAdd.Click += new EventHandler(fButtonAdd_Click);
			fButtonRemove = new Button();
			fButtonRemove.Text = "Remove";
			fButtonRemove.Dock = DockStyle.Left;
			fButtonRemove.Click += new EventHandler(fButtonRemove_Click);
			fPanelButtons = new Panel();
			fPanelButtons.Dock = DockStyle.Top;
			fPanelButtons.Height = 26;
			// Docked controls are laid out from the last added to the first, so Add, added last,
			// sits leftmost.
			fPanelButtons.Controls.Add(fButtonRemove);
			fPanelButtons.Controls.Add(fButtonAdd);
			fListBoxItems = new ListBox();
			fListBoxItems.Dock = DockStyle.Fill;
			fListBoxItems.IntegralHeight = false;
			// The Fill list must be added first so it takes what the text box and the button panel
			// leave; the text box, added last, docks topmost.
			Controls.Add(fListBoxItems);
			Controls.Add(fPanelButtons);
			Controls.Add(fTextBoxItem);
		}

		public string[] Items
		{
			get
			{
				string[] items = new string[fListBoxItems.Items.Count];
				// The items are copied into a new array, so changing it leaves the list box as it
				// is.
				fListBoxItems.Items.CopyTo(items, 0);
				return items;
			}
		}

		public int ItemCount
		{
			get { return fListBoxItems.Items.Count; }
		}

		public void Clear()
		{
			fTextBoxItem.Text = string.Empty;
			fListBoxItems.Items.Clear();
			// Raised even when the list was already empty.
			OnItemCountChanged();
		}

		private void fButtonAdd_Click(object sender, EventArgs e)
		{
			// Text made only of whitespace is ignored, but otherwise the text is stored untrimmed;
			// for example " a " stays " a ".
			if (fTextBoxItem.Text.Trim().Length == 0)
				return;
			fListBoxItems.Items.Add(fTextBoxItem.Text);
			fTextBoxItem.Text = string.Empty;
			OnItemCountChanged();
		}

		private void fButtonRemove_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected.
			if (fListBoxItems.SelectedIndex < 0)
				return;
			fListBoxItems.Items.RemoveAt(fListBoxItems.SelectedIndex);
			OnItemCountChanged();
		}

		private void OnItemCountChanged()
		{
			if (ItemCountChanged != null)
				ItemCountChanged(this, EventArgs.Empty);
		}
	}
}
