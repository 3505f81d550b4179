/*
 * Turns the two-column table control into a list of type table with a listheader and one item per
 * term. Each item holds a term and a description.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class TagTable : ITag
	{
		const string cName = "Two-column Table";
		private ControlTagTable fControl;

		static string cStringTagStart =
				"<list type=\"table\" first-col-always-hyperlinks=\"{0}\">";
		static string cStringTagEnd =
				"</list>";
		static string cStringHeaderFormat =
				"  <listheader>\r\n" +
				"    <term>{0}</term>\r\n" +
				"    <description>{1}</description>\r\n" +
				"  </listheader>";
		static string cStringItemFormat =
				"  <item>\r\n" +
				"    <term>\r\n      {0}\r\n    </term>\r\n" +
				"    <description>\r\n      {1}\r\n    </description>\r\n" +
				"  </item>";
		static string cStringIndent = "      ";

		public TagTable()
		{
		}

		#region ITag Members
		string ITag.ToString()
		{
			StringBuilder res = new StringBuilder();

			// The attribute value is the check box state in lower case, true or false.
			res.Append(String.Format(cStringTagStart, ControlInternal
						.FirstColAlwaysHyperlinks.ToString().ToLower()));
			res.Append(Environment.NewLine);

			// The header values are inserted as they are, without trimming or indentation.
			res.Append(String.Format(cStringHeaderFormat, ControlInternal.TermHeader,
											ControlInternal.DescHeader));
			string[] terms = ControlInternal.TermsItems;
			string[] descs = ControlInternal.DescsItems;
			int runIndex;
			string termItem, descItem;
			// Terms and descriptions are paired by index, so the description array must be at
			// least as long as the term array. Item text is trimmed and indented after each line
			// break. For example, x\r\ny becomes "x\r\n      y".
			for (runIndex = 0; runIndex < terms.Length; runIndex++)
			{
				termItem = terms[runIndex].Trim();
				termItem = termItem.Replace(Environment.NewLine, Environment.NewLine + cStringIndent);
				descItem = descs[runIndex].Trim();
				descItem = descItem.Replace(Environment.NewLine, Environment.NewLine + cStringIndent);

				res.Append(Environment.NewLine);
				res.Append(String.Format(cStringItemFormat, termItem, descItem));
			}
			res.Append(Environment.NewLine);

			res.Append(cStringTagEnd);
			res.Append(Environment.NewLine);
			return res.ToString();
		}

		public void SetMember(IMember member)
		{
			ControlInternal.Clear();
		}

		public bool IsValid
		{
			// The tag is always valid. Its IsValidChanged and ValueEntered accessors discard every
			// handler, so neither event is ever raised.
			get { return true; }
		}

		public string Name
		{
			get { return cName; }
		}

		private ControlTagTable ControlInternal
		{
			get
			{
				if (fControl == null)
				{
					fControl = new ControlTagTable();
				}
				return fControl;
			}
		}

		public Control Control
		{
			get
			{
				return ControlInternal;
			}
		}

		event DelegateIsValidChanged ITag.IsValidChanged
		{
			add
			{
			}
			remove
			{
			}
		}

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
