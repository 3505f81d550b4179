/*
 * Defines the names, characters and prefixes used to read and write XML documentation files. These
 * include element and attribute names (doc, member, summary, param, cref), the single-letter
 * member ID prefixes, and the delimiters used when composing member name strings. Every value is
 * either a compile-time constant or a static readonly field, so callers share one copy and cannot
 * change it.
 */
namespace EvteRio.Utils
{
	internal class ConstsXmlHelpManager
	{
		public const char cStartTag = '<';
		public const char cEndTag = '>';
		public const char cSlash = '/';
		public const char cUnderline = '_';

		/// <summary>
		/// Each row pairs a raw character with its XML entity form, with the raw character in
		/// column 0 and the escaped text in column 1.
		/// </summary>
		public static readonly string[,] cSubstitutes = { { "<", "&lt;" }, { ">", "&gt;" }, {"&", "&amp;"} };

		public const string cAssembly = "assembly";
		public const string cMembers = "members";
		public const string cMember = "member";
		public const string cConstructor = "#ctor";

		public const string cDocument = "doc";
		public const string cName = "name";
		public const string cSummary = "summary";
		public const string cRemarks = "remarks";
		public const string cSee = "see";
		public const string cSeeAlso = "seealso";
		public const string cParagraph = "para";
		public const string cExample = "example";
		public const string cCode = "code";

		public const string cReference = "cref";
		public const string cParameter = "param";
		public const string cReturns = "returns";
		public const string cValue = "value";
		public const string cException = "exception";

		public const string cDelimiter = ".";
		public const string cListOfMembers = "For a list of all members of this type, see ";

		/// <summary>
		/// These symbols build the parts of a member name: the nested type separator, the
		/// by-reference suffix, the parameter list brackets, the array bound text and the parameter
		/// separator.
		/// </summary>
		public const string cNestedClassDelimiter = "+";
		public const string cPointerSuffix = "@";
		public const string cOpenBracket = "(";
		public const string cCloseBracket = ")";
		public const string cOpenSquareBrackets = "[";
		public const string cCloseSquareBrackets = "]";
		public const string cArrayLowerBoundAndSize = "0:";
		public const string cParameterDelimeter = ",";

		/// <summary>
		/// These prefixes mark the kind of a member ID: type, field, method, event, property and
		/// namespace.
		/// </summary>
		public const string cTypePrefix = "T:";
		public const string cFieldPrefix = "F:";
		public const string cMethodPrefix = "M:";
		public const string cEventPrefix = "E:";
		public const string cPropertyPrefix = "P:";
		public const string cNamespacePrefix = "N:";
		public const string cGenericParameterPrexif = "`";

	}
}
