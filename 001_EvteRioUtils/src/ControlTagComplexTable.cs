/*
 * Lets the user edit a multi-column table in a grid. Row 0 is a frozen grey row holding column
 * captions. The rows after it hold data, and the grid's own new-row comes last. Buttons add a
 * column or remove the current one, and a check box records whether the first column is always
 * hyperlinks. Row additions and removals, finished cell edits and column changes raise Changed,
 * except while fInitializing is set during setup or Clear. Callers read the results through
 * Captions, Cells and FirstColAlwaysHyperlinks.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace EvteRio.Utils
{
	internal class ControlTagMultiColTable : UserControl
	{
		private Button fButtonAddColumn;
		private Button fButtonRemoveColumn;
		private CheckBox fCheckBoxAlwaysHyperlinks;
		private DataGridView fDataGridView;
		private Container components;

		/// <summary>
		/// Changed is a public delegate field rather than an event. OnChanged raises it with this
		/// control as the sender.
		/// </summary>
		public EventHandler Changed;
		/// <summary>
		/// This flag is true only inside InitializeGrid and Clear. The RowsAdded and RowsRemoved
		/// handlers check it so that rows added or removed by code do not raise Changed.
		/// </summary>
		bool fInitializing;

		private void InitializeComponent()
		{
			fButtonAddColumn = new Button();
			fButtonRemoveColumn = new Button();
			fCheckBoxAlwaysHyperlinks = new CheckBox();
			fDataGridView = new DataGridView();
			((ISupportInitialize)fDataGridView).BeginInit();
			SuspendLayout();
			// 
			// fButtonAddColumn
			// 
			fButtonAddColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			fButtonAddColumn.FlatStyle = FlatStyle.System;
			fButtonAddColumn.Location = new Point(0, 300);
			fButtonAddColumn.Name = "fButtonAddColumn";
			fButtonAddColumn.Size = new Size(112, 24);
			fButtonAddColumn.TabIndex = 1;
			fButtonAddColumn.Text = "Add Column";
			fButtonAddColumn.Click += new EventHandler(fButtonAddColumn_Click);
			// 
			// fButtonRemoveColumn
			// 
			fButtonRemoveColumn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			fButtonRemoveColumn.FlatStyle = FlatStyle.System;
			fButtonRemoveColumn.Location = new Point(118, 300);
			fButtonRemoveColumn.Name = "fButtonRemoveColumn";
			fButtonRemoveColumn.Size = new Size(112, 24);
			fButtonRemoveColumn.TabIndex = 2;
			fButtonRemoveColumn.Text = "Remove Column";
			fButtonRemoveColumn.Click += new EventHandler(fButtonRemoveColumn_Click);
			// 
			// fCheckBoxAlwaysHyperlinks
			// 
			fCheckBoxAlwaysHyperlinks.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fCheckBoxAlwaysHyperlinks.FlatStyle = FlatStyle.System;
			fCheckBoxAlwaysHyperlinks.Location = new Point(0, 325);
			fCheckBoxAlwaysHyperlinks.Name = "fCheckBoxAlwaysHyperlinks";
			fCheckBoxAlwaysHyperlinks.Size = new Size(222, 24);
			fCheckBoxAlwaysHyperlinks.TabIndex = 5;
			fCheckBoxAlwaysHyperlinks.Text = "1st Column Always Hyperlinks";
			fCheckBoxAlwaysHyperlinks.UseVisualStyleBackColor = true;
			// 
			// fDataGridView
			// 
			fDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			fDataGridView.BorderStyle = BorderStyle.None;
			fDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			fDataGridView.Location = new Point(0, 0);
			fDataGridView.Name = "fDataGridView";
			fDataGridView.Size = new Size(416, 294);
			fDataGridView.TabIndex = 6;
			// 
			// ControlTagComplexTable
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(fDataGridView);
			Controls.Add(fCheckBoxAlwaysHyperlinks);
			Controls.Add(fButtonRemoveColumn);
			Controls.Add(fButtonAddColumn);
			Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
			Name = "ControlTagComplexTable";
			Size = new Size(416, 352);
			((ISupportInitialize)fDataGridView).EndInit();
			ResumeLayout(false);
		}

		public ControlTagMultiColTable()
		{
			InitializeComponent();

			// The grid must be set up before AdjustButtons, because AdjustButtons reads the grid's
			// current cell and column count.
			InitializeGrid();

			AdjustButtons();
		}

		private void InitializeGrid()
		{
			fInitializing = true;
			try
			{
				fDataGridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
				fDataGridView.RowHeadersWidth = 25;

				// The row template height is measured before the initial rows are added so that
				// those rows take the measured height.
				AdjustDefaultRowHeight();

				InitializeGridColsAndRows();

				// Handlers are attached only after the initial columns and rows exist, so building
				// the grid triggers none of them.
				fDataGridView.CurrentCellChanged += new EventHandler(fDataGridView_CurrentCellChanged);
				fDataGridView.CellEndEdit += new DataGridViewCellEventHandler(fDataGridView_CellEndEdit);
				fDataGridView.CellPainting += new DataGridViewCellPaintingEventHandler(fDataGridView_CellPainting);
				fDataGridView.RowStateChanged += new DataGridViewRowStateChangedEventHandler(fDataGridView_RowStateChanged);
				fDataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(fDataGridView_RowsRemoved);
				fDataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(fDataGridView_RowsAdded);
			}
			finally
			{
				fInitializing = false;
			}
		}

		void fDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			if (fInitializing)
				return;

			OnChanged();
		}

		void fDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			if (fInitializing)
				return;

			// A removed row may have held the current cell, so the Remove button state is
			// recomputed.
			AdjustButtons();
			OnChanged();
		}

		private void InitializeGridColsAndRows()
		{
			// The result is two columns, one header row and one empty data row, plus the grid's
			// new-row after them.
			AddColumns(2);
			SetupHeaderText();

			int runIndex = fDataGridView.Rows.Add();
			fDataGridView.Rows[runIndex].Frozen = true;
			fDataGridView.Rows[runIndex].DefaultCellStyle.BackColor = SystemColors.Control;
			fDataGridView.Rows.Add();
		}

		private void fDataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Negative indices are header or row-header cells, which keep their default painting.
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
				return;

			string value = fDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
			if (value == null || value == String.Empty)
			{
				StringFormat stringFormat = new StringFormat();
				stringFormat.Alignment = StringAlignment.Center;
				stringFormat.LineAlignment = StringAlignment.Center;

				string text;
				if (e.RowIndex == 0)
					text = "Enter Column Header Text Here";
				else
					text = "Enter Cell Text Here";

				// For an empty cell, the background is painted and a grey prompt is centred in it.
				// Setting Handled stops the grid from painting over the prompt.
				e.PaintBackground(e.ClipBounds, true);
				e.Graphics.DrawString(
					text,
					fDataGridView.Font,
					SystemBrushes.ControlDark,
					e.CellBounds,
					stringFormat);
				stringFormat.Dispose();

				e.Handled = true;
			}
		}

		private void fDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewRow row = fDataGridView.Rows[e.RowIndex];
			// The row is resized to fit its wrapped text but never below the template height. For
			// example, with a template of 38 and a preferred height of 20, the row height becomes
			// 38.
			int height = row.GetPreferredHeight(e.RowIndex, DataGridViewAutoSizeRowMode.AllCells, true);
			if (height < fDataGridView.RowTemplate.Height)
				height = fDataGridView.RowTemplate.Height;
			row.Height = height;

			OnChanged();
		}

		private void fDataGridView_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
		{
			// Row 0 holds the captions and is kept unselectable by clearing its selection whenever
			// it becomes selected.
			if (e.Row.Index == 0 && e.StateChanged == DataGridViewElementStates.Selected)
				e.Row.Selected = false;
		}

		private int AddColumns(int count)
		{
			// A negative count throws. A count of zero adds nothing and returns the current column
			// count.
			if (count < 0)
				throw new ArgumentNullException("ControlTagComplexTable.AddColumns(count)");

			for (int runIndex = 0; runIndex < count; runIndex++)
			{
				int colIndex = fDataGridView.Columns.Add(String.Empty, String.Empty);
				DataGridViewColumn column = fDataGridView.Columns[colIndex];
				column.SortMode = DataGridViewColumnSortMode.NotSortable;
				column.Width = 150;
			}

			// The result is the index of the first new column. For example, with 2 columns,
			// AddColumns(1) makes the count 3 and returns 2.
			return fDataGridView.Columns.Count - count;
		}

		private void SetupHeaderText()
		{
			// Headers are renumbered from 1 after every add or remove, so they stay sequential
			// whatever column was removed.
			foreach (DataGridViewColumn column in fDataGridView.Columns)
				column.HeaderText = "Column #" + 
					(column.Index + 1).ToString();
		}

		public void Clear()
		{
			// The grid is rebuilt to its initial two-column state without raising Changed.
			fInitializing = true;
			try
			{
				fDataGridView.Rows.Clear();
				fDataGridView.Columns.Clear();
				InitializeGridColsAndRows();
				AdjustButtons();
			}
			finally
			{
				fInitializing = false;
			}
		}

		private void AdjustDefaultRowHeight()
		{
			int colIndex = fDataGridView.Columns.Add(String.Empty, String.Empty);
			int rowIndex = fDataGridView.Rows.Add();
			try
			{
				// A two-line value is measured under the wrap mode set earlier, and the result
				// becomes the template height. The temporary row and column are removed in finally
				// even if measuring throws.
				fDataGridView.Rows[rowIndex].Cells[colIndex].Value = "M\r\nM";
				fDataGridView.RowTemplate.Height = fDataGridView.Rows[rowIndex].
						GetPreferredHeight(rowIndex, DataGridViewAutoSizeRowMode.AllCells, true);
			}
			finally
			{
				fDataGridView.Rows.RemoveAt(rowIndex);
				fDataGridView.Columns.RemoveAt(colIndex);
			}
		}

		private void fButtonAddColumn_Click(object sender, EventArgs e)
		{
			int result = AddColumns(1);
			SetupHeaderText();
			// Focus moves to the caption cell of the new column.
			fDataGridView.CurrentCell = fDataGridView.Rows[0].Cells[result];

			OnChanged();
		}

		private void fDataGridView_CurrentCellChanged(object sender, EventArgs e)
		{
			AdjustButtons();
		}

		private void AdjustButtons()
		{
			// Remove is enabled only when there is a current cell and more than one column, so the
			// button can never remove the last column.
			if (fDataGridView.CurrentCell != null &&
							fDataGridView.Columns.Count > 1)
				fButtonRemoveColumn.Enabled = true;
			else
				fButtonRemoveColumn.Enabled = false;
		}

		private void fButtonRemoveColumn_Click(object sender, EventArgs e)
		{
			if (fDataGridView.CurrentCell != null)
			{
				int rowIndex = fDataGridView.CurrentCell.RowIndex;
				int colIndex = fDataGridView.CurrentCell.ColumnIndex;
				fDataGridView.Columns.RemoveAt(colIndex);
				SetupHeaderText();

				// After removal, the current cell keeps the same index if it still exists,
				// otherwise moves one column left. For example, removing index 2 of 3 columns
				// selects index 1. If neither exists, AdjustButtons runs directly. Setting
				// CurrentCell already triggers AdjustButtons through CurrentCellChanged.
				if (colIndex < fDataGridView.Columns.Count)
					fDataGridView.CurrentCell = fDataGridView.Rows[rowIndex].Cells[colIndex];
				else if (colIndex > 0)
					fDataGridView.CurrentCell = fDataGridView.Rows[rowIndex].Cells[colIndex - 1];
				else
					AdjustButtons();
			}
			OnChanged();
		}

		protected override void  Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		protected virtual void OnChanged()
		{
			if (Changed != null)
				Changed(this, new EventArgs());
		}

		public string[] Captions
		{
			get
			{
				// Each caption is the value of row 0 in that column, with a null value becoming an
				// empty string.
				string[] res = new string[fDataGridView.Columns.Count];
				for (int colIndex = 0; colIndex < fDataGridView.Columns.Count; colIndex++)
				{
					string value = fDataGridView.Rows[0].Cells[colIndex].Value as string;
					if (value == null)
						value = String.Empty;
					res[colIndex] = value;
				}
				return res;
			}
		}

		public string[,] Cells
		{
			get
			{
				// Two rows are excluded from the size: the caption row and the trailing new-row.
				// For example, 4 grid rows give 2 data rows. Data row r goes to res[r - 1], and
				// the skipped new-row writes nothing.
				string[,] res = new string[fDataGridView.Rows.Count - 2, fDataGridView.Columns.Count];

				for (int rowIndex = 1; rowIndex < fDataGridView.Rows.Count; rowIndex++)
				{
					DataGridViewRow row = fDataGridView.Rows[rowIndex];
					if (row.IsNewRow == false)
					{
						for (int colIndex = 0; colIndex < fDataGridView.Columns.Count; colIndex++)
						{
							string value = row.Cells[colIndex].Value as string;
							if (value == null)
								value = String.Empty;
							res[rowIndex - 1, colIndex] = value;
						}
					}
				}

				return res;
			}
		}

		public bool FirstColAlwaysHyperlinks
		{
			get
			{
				return fCheckBoxAlwaysHyperlinks.Checked;
			}
		}
	}
}
