/*
 * Produces XML documentation markup for a table-type list: one header row, then one item per
 * term/description pair read from the editor control. The control is created on first access.
 * SetMember clears it and ignores the member it is given.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System;
using System.Text;

namespace EvteRio.Utils
{
	class TagDefinitionList: ITag
	{
		const string cName = "Definition List (Table)";

		static string cStringTagStart = "<list type=\"table\">";
		static string cStringTagEnd = "</list>";
		static string cStringHeaderFormat = "  <listheader>\r\n"
											+ "    <term>{0}</term>\r\n"
											+ "    <description>{1}</description>\r\n"
											+ "  </listheader>";
		static string cStringItemFormat = "  <item>\r\n"
										+ "    <term>\r\n"
										+ "      {0}\r\n"
										+ "    </term>\r\n"
										+ "    <description>\r\n"
										+ "      {1}\r\n"
										+ "    </description>\r\n"
										+ "  </item>";
		static string cStringIndent = "      ";

		private ControlTagDefinitionList fControl;

		public TagDefinitionList() {}

		string ITag.ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Format(cStringTagStart, ControlInternal.FirstColAlwaysHyperlinks.ToString().ToLower()));
			sb.Append(Environment.NewLine);
			
			sb.Append(string.Format(cStringHeaderFormat, ControlInternal.TermHeader, ControlInternal.DescHeader));

			string[] termStrings		= ControlInternal.TermsItems;
			string[] descStrings		= ControlInternal.DescsItems;

			// Descriptions are indexed by the term count, so there must be at least as many
			// descriptions as terms.
			for (int i = 0; i < termStrings.Length; i++)
			{
				// Each value is trimmed, and every inner line break gets the six-space indent so
				// continuation lines line up inside the element; for example, "a" + NewLine + "b"
				// becomes "a" + NewLine + "      b".
				string commentsTerm		= termStrings[i].Trim();
				commentsTerm			= commentsTerm.Replace(Environment.NewLine, Environment.NewLine + cStringIndent);
				string commentsDesc		= descStrings[i].Trim();
				commentsDesc			= commentsDesc.Replace(Environment.NewLine, Environment.NewLine + cStringIndent);

				sb.Append(Environment.NewLine);
				sb.Append(string.Format(cStringItemFormat, commentsTerm, commentsDesc));
			}

			sb.Append(Environment.NewLine);
			sb.Append(cStringTagEnd);
			sb.Append(Environment.NewLine);

			return sb.ToString();
		}
		
		public void SetMember(IProjectNode member)
		{
			ControlInternal.Clear();
		}

		/// <summary>
		/// Any content is accepted, including empty columns.
		/// </summary>
		public bool IsValid
		{get{return true;}}
		
		public string Name
		{get{return cName;}}

		private ControlTagDefinitionList ControlInternal
		{
			get
			{
				if (fControl == null)
				{
					fControl = new ControlTagDefinitionList();
				}
				return fControl;
			}
		}

		public Control Control
		{get{return ControlInternal;}}

		/// <summary>
		/// The accessors are empty, so subscriptions are dropped and the event never fires, which
		/// matches the constant IsValid.
		/// </summary>
		event DelegateIsValidChanged ITag.IsValidChanged
		{
			add{}
			remove{}
		}

		event MethodInvoker ITag.ValueEntered
		{
			add{}
			remove{}
		}
	}
}
