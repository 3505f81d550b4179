/*
 * Turns the contents of the multi-column table control into a table markup block: a header of
 * caption cells, then one row element per data row. The control is created on first use through
 * ControlInternal, and its Changed event is forwarded as IsValidChanged. SetMember clears the
 * control and enables it only for Topic members, and Control shows a red notice for any other
 * member.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class TagComplexTable : ITag
	{
		ControlTagComplexTable fControl;
		IMember fMember;
		string cName = "Multi-column Table";

		static string cStringTagStartTable =
				"<table first-col-always-hyperlinks=\"{0}\">\r\n";
		static string cStringTagEndTable =
				"</table>\r\n";
		static string cStringTagStartHeader =
				"  <header>\r\n";
		static string cStringTagEndHeader =
				"  </header>\r\n";
		static string cStringTagStartCell =
				"    <cell>\r\n";
		static string cStringTagEndCell =
				"    </cell>\r\n";
		static string cStringTagStartRow =
				"  <row>\r\n";
		static string cStringTagEndRow =
				"  </row>\r\n";
		static string cStringValueIndent = "      ";

		public TagComplexTable()
		{
		}

		string ITag.ToString()
		{
			// If the control has never been created, the result is an empty string.
			if (fControl == null)
				return string.Empty;

			string[] captions = fControl.Captions;
			string[,] cells = fControl.Cells;

			StringBuilder res = new StringBuilder();
			res.Append(String.Format(
						cStringTagStartTable, fControl.FirstColAlwaysHyperlinks.ToString().ToLower()));
			res.Append(cStringTagStartHeader);
			foreach (string cap in captions)
			{
				res.Append(cStringTagStartCell);
				res.Append(cStringValueIndent);
				// Each value is trimmed, and its inner line breaks are followed by the six-space
				// indent. For example, a\r\nb becomes "      a\r\n      b".
				res.Append(cap.Trim().Replace("\r\n", "\r\n" + cStringValueIndent));
				res.Append("\r\n");
				res.Append(cStringTagEndCell);
			}
			res.Append(cStringTagEndHeader);
			for (int rowIndex = 0; rowIndex < cells.GetLength(0); rowIndex++)
			{
				res.Append(cStringTagStartRow);
				for (int colIndex = 0; colIndex < cells.GetLength(1); colIndex++)
				{
					res.Append(cStringTagStartCell);
					res.Append(cStringValueIndent);
					res.Append(cells[rowIndex, colIndex].Trim().Replace("\r\n", "\r\n" + cStringValueIndent));
					res.Append("\r\n");
					res.Append(cStringTagEndCell);
				}
				res.Append(cStringTagEndRow);
			}
			res.Append(cStringTagEndTable);
			res.Append("\r\n");

			return res.ToString();
		}

		public void SetMember(IMember member)
		{
			// Reading ControlInternal here creates the control if needed. SetMember must run
			// before Control is read, because Control reads fMember.Type.
			ControlInternal.Clear();
			if (member.Type == MemberTypes.Topic)
				ControlInternal.Enabled = true;
			else
				ControlInternal.Enabled = false;
			fMember = member;
		}

		private void fControl_Changed(object sender, EventArgs e)
		{
			OnIsValidChanged();
		}

		private void OnIsValidChanged()
		{
			if (IsValidChanged != null)
				IsValidChanged();
		}

		public bool IsValid
		{
			get
			{
				// The tag is valid whenever the table has at least one column.
				return !(fControl.Captions.Length == 0);
			}
		}

		public String Name
		{
			get
			{
				return cName;
			}
		}

		private ControlTagComplexTable ControlInternal
		{
			get
			{
				if (fControl == null)
				{
					fControl = new ControlTagComplexTable();
					fControl.Changed += new EventHandler(fControl_Changed);
				}
				return fControl;
			}
		}

		public Control Control
		{
			get
			{
				if (fMember.Type != MemberTypes.Topic)
					return ManagerTag.GetNotSupportControl(
								"This tag is valid for additional topics only.");

				return ControlInternal;
			}
		}
		#region ITag Members

		public event DelegateIsValidChanged IsValidChanged;

		/// <summary>
		/// Handlers added to ValueEntered are discarded, so it is never raised.
		/// </summary>
		event MethodInvoker ITag.ValueEntered
		{
			add
			{
			}
			remove
			{
			}
		}

		#endregion
	}
}
