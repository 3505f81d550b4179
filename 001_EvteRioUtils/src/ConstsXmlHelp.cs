/*
 * Holds the string and character constants used to read and write XML documentation and conceptual
 * topic markup. These cover element and attribute names, the member-id prefixes, the punctuation
 * used to spell member ids and titles, and a small table of escapes for tag characters.
 * XmlHelpNameManager builds parameter lists, array suffixes and generic argument lists from the
 * punctuation constants here. It keeps its own private copies of the prefixes and of the '.' and
 * '+' delimiters, so changing those values here does not change the ids it builds.
 */
using System;
namespace EvteRio.Utils {
    internal static class ConstsXmlHelp {
        #region Constant string in topics
        /// <summary>
        /// The topic root element and its attributes. The revision default is the text "0", ready
        /// to be written as an attribute value.
        /// </summary>
        public const string cTopicNodeName = "topic";
        public const string cTopicAttributeIdName = "id";
        public const string cTopicAttributeRevisionNumberName = "revisionNumber";
        public const string cTopicAttributeRevisionNumberDefaultValue = "0";
        public const string cDeveloperConceptualDocument = "developerConceptualDocument";
        public const string cTopicTitle = "title";
        /// <summary>
        /// Element names of a compiled XML documentation file: an assembly element, and a members
        /// element holding one member element per documented item, with the item's id in the name
        /// attribute.
        /// </summary>
        public const string cAssembly = "assembly";
        public const string cMembers = "members";
        public const string cMember = "member";
        public const string cDocument = "doc";
        //    <doc>
        //	  <summary></summary>
        //	  <remarks></remarks>
        //	  <example></example>
        public const string cName = "name";
        public const string cSummary = "summary";
        public const string cRemarks = "remarks";
        public const string cSee = "see";
        /// <summary>
        /// Inline element names of conceptual topic markup. Each value is spelled exactly as the
        /// element appears in the markup, so casing matters, as in "codeEntityReference".
        /// </summary>
        public const string cCodeReference = "codeReference";
        public const string cCodeEntityReference = "codeEntityReference";
        public const string cApplication = "application";
        public const string cCodeInline = "codeInline";
        public const string cCommand = "command";
        public const string cComputerOutputInline = "computerOutputInline";
        public const string cDatabase = "database";
        public const string cEnvironmentVariable = "environmentVariable";
        public const string cErrorInline = "errorInline";
        public const string cFictitiousUri = "fictitiousUri";
        public const string cForeignPhrase = "foreignPhrase";
        public const string cHardware = "hardware";
        public const string cLegacyBold = "legacyBold";
        public const string cLegacyItalic = "legacyItalic";
        public const string cLegacyUnderline = "legacyUnderline";
        public const string cLiteral = "literal";
        public const string cLocalUri = "localUri";
        public const string cMarkup = "markup";
        public const string cMath = "math";
        public const string cNewTerm = "newTerm";
        public const string cPhrase = "phrase";
        public const string cPlaceholder = "placeholder";
        public const string cQuoteInline = "quoteInline";
        public const string cReplaceable = "replaceable";
        public const string cSubscript = "subscript";
        public const string cSuperscript = "superscript";
        public const string cSystem = "system";
        public const string cUi = "ui";
        public const string cUnmanagedCodeEntityReference = "unmanagedCodeEntityReference";
        public const string cUserInput = "userInput";
        public const string cImage = "image";
        /// <summary>
        /// Element names of XML doc comments. The see-topic element is the one
        /// TagSeeConceptualTopic writes, with title and id attributes.
        /// </summary>
        public const string cSeeAlso = "seealso";
        public const string cParagraph = "para";
        public const string cExample = "example";
        public const string cCode = "code";
        public const string cSeeTopic = "see-topic";
        public const string cImg = "img";
        public const string cParamRef = "paramref";
        public const string cTypeParamRef = "typeparamref";
        public const string cB = "b";

        #region see tag or see-also tag
        /// <summary>
        /// Attribute that holds the member id on see and seealso elements, for example
        /// cref="T:System.String".
        /// </summary>
        public const string cReference = "cref";
        #endregion see tag or see-also tag

        //	<see cref=""/>
        //	<seealso cref=""/>
        //	<param name="">
        //		Description
        //	</param>
        public const string cParameter = "param";
        //	<typeparam name="">
        //		Description
        //	</typeparam>
        public const string cTypeParameter = "typeparam";
        //	<returns> If the method returns a value, how should that value be interpreted.</returns>
        public const string cReturns = "returns";
        public const string cValue = "value";//for property
        //	<exception
        //		cref="T:System.ComponentModel.LicenseException">
        //		Description
        //	</exception>
        public const string cException = "exception";
        #endregion Constant string in topics

        #region Custom title elements
        /// <summary>
        /// Punctuation used to spell member ids. A by-reference parameter gets the "@" suffix, and
        /// a rank-2 array parameter is written as "[0:,0:]".
        /// </summary>
        public const string cDelimiter = ".";
        /// <summary>
        /// Reflection writes nested types as Outer+Inner; in member ids this becomes Outer.Inner.
        /// </summary>
        public const string cNestedClassDelimiter = "+";
        public const string cPointerSuffix = "@";
        public const string cOpenBracket = "(";
        public const string cCloseBracket = ")";
        public const string cOpenSquareBrackets = "[";
        public const string cCloseSquareBrackets = "]";
        /// <summary>
        /// Written once per dimension, but only for multidimensional arrays; a one-dimensional
        /// array is written as "[]".
        /// </summary>
        public const string cArrayLowerBoundAndSize = "0:";
        public const string cArrayDimensionDelimeter = ",";
        /// <summary>
        /// The same comma as the array dimension delimiter. It also separates generic type
        /// arguments inside braces.
        /// </summary>
        public const string cParameterDelimeter = ",";
        #endregion Custom title elements

        #region Topic elements

        #region prefixes
        /// <summary>
        /// Member-id prefixes: one letter for the member kind followed by a colon, as in
        /// "T:System.String".
        /// </summary>
        public const string cPropertyPrefix = "P:";
        public const string cMethodPrefix = "M:";
        public const string cEventPrefix = "E:";
        public const string cFieldPrefix = "F:";
        public const string cTypePrefix = "T:";
        public const string cNamespacePrefix = "N:";
        #endregion prefixes

        #region member types
        /// <summary>
        /// Words naming each member kind, one per prefix above and in the same order.
        /// </summary>
        public const string cPropertyTopicSeeAlsoAdd = "Property";
        public const string cMethodTopicSeeAlsoAdd = "Method";
        public const string cEventTopicSeeAlsoAdd = "Event";
        public const string cFieldTopicSeeAlsoAdd = "Field";
        public const string cTypeTopicSeeAlsoAdd = "Type";
        public const string cNamespaceTopicSeeAlsoAdd = "Namespace";
        #endregion member types

        #region generic types
        /// <summary>
        /// One backtick plus a zero-based position marks a type's generic parameter, and two mark a
        /// method's. So a type's second parameter is "`1", and a method with two type parameters
        /// gets the suffix "``2".
        /// </summary>
        public const string cGenericTypeParameterPrexif = "`";
        public const string cGenericMethodParameterPrefix = "``";
        /// <summary>
        /// Braces hold a constructed type's argument list in place of its backtick arity, such as
        /// "List{System.Int32}".
        /// </summary>
        public const string cGenericMethodParameterArgumentListStart = "{";
        public const string cGenericMethodParameterArgumentListEnd = "}";
        #endregion generic types
        #endregion Topic elements

        #region Symbols made substitutes
        /// <summary>
        /// correspondence of char and text have been constructed to keep the maximum semantics and readability of the symbols in the topic title
        /// </summary>
        public const char cStartTag = '<';
        /// <summary>
        /// The markup characters '&lt;', '&gt;' and '/' and the underscore, as single chars for
        /// character-level comparisons.
        /// </summary>
        public const char cEndTag = '>';
        public const char cSlash = '/';
        public const char cUnderline = '_';

        /// <summary>
        /// tag chars --> substitute in topic titles
        /// </summary>
        public static readonly string[,] cSubstitutes = new string[3, 2] { 
            { "<"       , "&lt;" }, 
            { ">"       , "&gt;" } ,
            { "&"       , "&amp;" }
        };
        #endregion Symbols made substitutes
    }
}
