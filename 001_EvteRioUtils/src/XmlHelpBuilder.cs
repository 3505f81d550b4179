/*
 * Generates XML help documents from reflection over assemblies and from free text, taking every
 * description from callbacks held in a DataXmlHelpManager. For each assembly,
 * CreateXmlHelpNoHandleStoppedException writes an intermediate file with a doc/members tree. That
 * tree holds a member element for each type or member that has something to write. An embedded
 * XSLT stylesheet then turns the intermediate file into the final file, and the intermediate file
 * is deleted. CreateMamlXmlTopic follows the same write-then-transform path for a single
 * conceptual topic. All description text passes through WriteText, which splits it at its first
 * top-level tag, copies tags raw, escapes plain text and turns line breaks into para elements.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Resources;
using System.Xml.XPath;

namespace EvteRio.Utils {
	#region XmlHelpBuilder
	/// <summary>
	/// Simple class of generation .NET help topics in XML format.
	/// </summary>
	internal class XmlHelpBuilder {
		#region MamlXmlTopicConsts
		/// <summary>
		/// File name patterns and stylesheet resource for the single-topic path; {0} is the topic
		/// id, the temporary file carries the _mshelpex suffix and the final one uses the bare id.
		/// </summary>
		private static class MamlXmlTopicConsts {
			public const string cTempMsHelpExTopicFileNameFormatString = "{0}_mshelpex.xml";
			public const string cMamlTopicFileNameFormatString = "{0}.xml";
			public const string cMsHelpExToMamlTransformationResourceName = "XSLT.MsHelpExToMaml.xslt";
		}
		#endregion
		#region MemberTopicsXmlConsts
		/// <summary>
		/// Same pattern for the per-assembly path, where {0} is the assembly's simple name from
		/// GetName().Name.
		/// </summary>
		private static class MemberTopicsXmlConsts {
			public const string cTempMsHelpExTopicFileNameFormatString = "{0}_mshelpex.xml";
			public const string cMsHelpTopicFileNameFormatString = "{0}.xml";
			public const string cMsHelpExToMsHelpTransformationResourceName = "XSLT.MsHelpExToMsHelp.xslt";
		}
		#endregion
		#region Public Static Methods
		/// <summary>
		/// Returns the paths of the final files, in the order of the assemblies. Throws
		/// ArgumentNullException when assemblies, outDirectory or data is null, and
		/// ArgumentException for an empty array or a null element; shouldStopCallback may be null.
		/// The callback is polled once before each type. When it returns true, TaskStoppedException
		/// propagates to the caller, and files already produced for earlier assemblies stay on
		/// disk.
		/// </summary>
		public static string[] CreateXmlHelpNoHandleStoppedException(Assembly[] assemblies, string outDirectory, DataXmlHelpManager data, Func<bool> shouldStopCallback) {
			if (assemblies == null || outDirectory == null || data == null) {
				throw new ArgumentNullException();
			}

			if (assemblies.Length == 0) {
				throw new ArgumentException();
			}

			foreach (Assembly assembly in assemblies) {
				// assembly as Assembly is just the element itself, so this rejects null entries.
				if (assembly as Assembly == null) {
					throw new ArgumentException();
				}
			}

			ArrayList list = new ArrayList();
			foreach (Assembly assembly in assemblies) {
				// An assembly named Foo gives Foo_mshelpex.xml in outDirectory; the XmlTextWriter
				// file constructor truncates an existing file of that name.
				string tempOutFile = Path.Combine(outDirectory, string.Format(MemberTopicsXmlConsts.cTempMsHelpExTopicFileNameFormatString, assembly.GetName().Name));
				using (XmlTextWriter writer = new XmlTextWriter(tempOutFile, Encoding.UTF8)) {
					writer.Formatting = Formatting.Indented;
					writer.WriteStartDocument();
					writer.WriteStartElement("doc");
					writer.WriteStartElement("assembly");
					writer.WriteStartElement("name");
					writer.WriteRaw(assembly.GetName().Name);
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.WriteStartElement("members");
					// Assembly.GetTypes also returns nested types, so WriteType never has to
					// descend into them.
					Type[] types = assembly.GetTypes();
					foreach (Type type in types) {
						if (shouldStopCallback != null && shouldStopCallback()) {
							throw new TaskStoppedException();
						}
						WriteType(writer, type, data);
					}
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.WriteEndDocument();
				}
				// Final file named after the assembly, e.g. Foo.xml; FileMode.Create replaces an
				// existing one.
				string outFile = Path.Combine(outDirectory, string.Format(MemberTopicsXmlConsts.cMsHelpTopicFileNameFormatString, assembly.GetName().Name));
				try {
					using (FileStream outStream = new FileStream(outFile, FileMode.Create, FileAccess.Write)) {
						// The transformed output is written as UTF-16 through Encoding.Unicode,
						// while the intermediate file is UTF-8.
						using (XmlTextWriter msHelpExWriter = new XmlTextWriter(outStream, Encoding.Unicode)) {
							// The first use of this property loads and compiles the embedded
							// stylesheet; later calls reuse it.
							XmlHelpBuilder.XmlHelpExToMsHelpXslTransform.Transform(tempOutFile, null, msHelpExWriter);
						}
					}
				}
				finally {
					// The intermediate file is removed whether or not the transform succeeded.
					File.Delete(tempOutFile);
				}
				list.Add(outFile);
			}
			return list.ToArray(typeof(string)) as string[];
		}

		/// <summary>
		/// Writes one conceptual topic: a topic element with the given id and a fixed
		/// revisionNumber of 0, wrapping a developerConceptualDocument that holds a title and the
		/// body built from topicText. It then transforms that into {topicId}.xml and returns the
		/// path. topicText must not be null, because WriteTopic throws for it.
		/// </summary>
		public static string CreateMamlXmlTopic(string outDirectory, string topicTitle, string topicId, string topicText) {
			string tempOutFile = Path.Combine(outDirectory, string.Format(MamlXmlTopicConsts.cTempMsHelpExTopicFileNameFormatString, topicId));
			using (XmlTextWriter writer = new XmlTextWriter(tempOutFile, Encoding.UTF8)) {
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("topic");
				writer.WriteAttributeString("id", topicId);
				writer.WriteAttributeString("revisionNumber", "0");
				writer.WriteStartElement("developerConceptualDocument");
				// The namespace declaration is written as an ordinary attribute so the xlink
				// prefix is declared on this element.
				writer.WriteAttributeString("xmlns:xlink", "http://www.w3.org/1999/xlink");
				// WriteElementString escapes the title, whereas the body below may carry markup.
				writer.WriteElementString("title", topicTitle);
				// The body goes through the tag-aware writer: markup in topicText is copied as-is,
				// plain text is escaped and line breaks start para elements.
				WriteTopic(writer, topicText);

				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}

			string outFile = Path.Combine(outDirectory, string.Format(MamlXmlTopicConsts.cMamlTopicFileNameFormatString, topicId));
			try {
				using (FileStream outStream = new FileStream(outFile, FileMode.Create, FileAccess.Write)) {
					using (XmlTextWriter mamlWriter = new XmlTextWriter(outStream, Encoding.Unicode)) {
						XmlHelpExToMamlXslTransform.Transform(tempOutFile, null, mamlWriter);
					}
				}
			}
			finally {
				File.Delete(tempOutFile);
			}
			return outFile;
		}

		/// <summary>
		/// Public entry to the description writer for callers that own the writer. Any para opened
		/// while writing is closed before the method returns.
		/// </summary>
		public static void WriteTopic(XmlTextWriter writer, string topicText) {
			if (writer == null || topicText == null) {
				throw new ArgumentNullException();
			}
			WriteText(writer, topicText);
		}
		#endregion
		#region Private Static Variables
		/// <summary>
		/// Compiled stylesheets, created by the XmlHelpExToMamlXslTransform and
		/// XmlHelpExToMsHelpXslTransform properties on first access and reused by every later call.
		/// </summary>
		static System.Xml.Xsl.XslCompiledTransform fMsHelpExToMamlXslTransform = null;
		static System.Xml.Xsl.XslCompiledTransform fMsHelpExToMsHelpXslTransform = null;
		#endregion
		#region Constructors
		/// <summary>
		/// Private constructor: every member is static.
		/// </summary>
		private XmlHelpBuilder() { }
		#endregion
		#region Private Static Methods
		/// <summary>
		/// Moves index over characters that char.IsSeparator accepts: space, line and paragraph
		/// separators, but not tabs or CR/LF, which are control characters. It moves forward when
		/// increase is true and backward otherwise, stopping on the first other character. The
		/// result can leave the text: it ends at text.Length going forward and at -1 going
		/// backward, so callers check bounds before indexing. An index at or past the end on entry
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private static void SkipSeparators(string text, ref int index, bool increase) {
			if (text == null) {
				throw new ArgumentNullException();
			}
			if (index >= text.Length) {
				throw new ArgumentOutOfRangeException();
			}
			while (index < text.Length && index >= 0) {
				if (char.IsSeparator(text, index)) {
					if (increase) {
						index++;
					}
					else {
						index--;
					}
				}
				else {
					return;
				}
			}
		}

		/// <summary>
		/// Reads the run of letters, digits and underscores that starts at index and leaves index
		/// on the first character after it. For "&lt;br/&gt;" at index 1 it returns "br" with index
		/// 3. It returns an empty string when the first character already ends the run, and also
		/// when the run reaches the end of the text, leaving index at text.Length.
		/// </summary>
		private static string ReadWord(string text, ref int index) {
			if (text == null) {
				throw new ArgumentNullException();
			}
			if (index >= text.Length) {
				throw new ArgumentOutOfRangeException();
			}
			int tempIndex = index;
			while (index < text.Length) {
				if (!char.IsLetterOrDigit(text, index) && text[index] != '_') {
					if (index > tempIndex) {
						return text.Substring(tempIndex, index - tempIndex);
					}
					else {
						return string.Empty;
					}
				}
				else {
					index++;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Finds the next tag at or after index and returns its name, or null with index -1 when no
		/// '&lt;' remains. startIndex and endIndex receive the positions of '&lt;' and '&gt;', and
		/// index is left on the '&gt;'. isStart marks an opening tag and isEnd a closing one; a
		/// self-closing tag sets both. For "a &lt;br/&gt; b" it returns "br" with startIndex 2 and
		/// endIndex 6. A '&lt;' without a following '&gt;' or a tag such as &lt;/x/&gt; throws
		/// FormatException quoting the whole text.
		/// </summary>
		private static string ReadNextTag(string text, ref int index, out bool isStart, out bool isEnd, out int startIndex, out int endIndex) {
			if (text == null) {
				throw new ArgumentNullException();
			}
			if (index >= text.Length) {
				throw new ArgumentOutOfRangeException();
			}
			startIndex = 0;
			endIndex = 0;
			isEnd = false;
			isStart = false;

			index = text.IndexOf('<', index);
			if (index < 0) {
				return null;
			}
			startIndex = index;
			index++;
			if (index < text.Length) {
				// Separators between '<' and the name are allowed, as in "< b>".
				SkipSeparators(text, ref index, true);
				if (index < text.Length) {
					bool hasName = true;
					if (text[index] == '/') {
						isEnd = true;
						index++;
						hasName = false;
						if (index < text.Length) {
							SkipSeparators(text, ref index, true);
							// Text that ends right after "</" leaves hasName false and reaches the
							// FormatException.
							hasName = index < text.Length;
						}
					}
					else {
						isStart = true;
					}
					if (hasName) {
						string tName = ReadWord(text, ref index);
						// Searching from the end of the name steps over any attributes; a name
						// that ran to the end of the text makes IndexOf return -1.
						index = text.IndexOf('>', index);
						if (index > 0) {
							int tempIndex = index;
							index--;
							// Walks back over separators before '>' to see whether the tag ends in
							// '/', so "<br />" is also self-closing.
							SkipSeparators(text, ref index, false);
							bool closesItself = text[index] == '/';
							// A closing tag that also ends in '/' is rejected.
							if (!closesItself || !isEnd) {
								if (closesItself) {
									isEnd = true;
								}
								index = tempIndex;
								if (text[index] == '>') {
									endIndex = index;
									return tName;
								}
							}
						}
					}
				}
			}
			throw new FormatException("Invalid description format: \"" + text + "\"");
		}

		/// <summary>
		/// Finds the first tag in text and, for a paired tag, its matching end. For "x
		/// &lt;b&gt;y&lt;/b&gt; z" it returns "b" with indexStartTag 2, indexStartValue 5,
		/// indexEndValue 5 and indexEndTag 9; the content is the inclusive span between the value
		/// indexes. A self-closing tag sets both value indexes to -1. Text without any tag,
		/// including empty text, returns null. The end tag is matched by name ignoring case; other
		/// tags in between are stepped over.
		/// </summary>
		private static string SearchStartEndTag(string text, out int indexStartTag, out int indexEndTag, out int indexStartValue, out int indexEndValue) {
			indexStartTag = 0;
			indexEndTag = 0;
			indexStartValue = 0;
			indexEndValue = 0;
			int index = 0;
			int startIndex;
			int endIndex;
			bool isEnd;
			bool isStart;
			string tagName = null;
			// Every path inside returns or throws, so the body runs at most once; the condition
			// only keeps empty text away from ReadNextTag, which would throw on it.
			while (index < text.Length) {
				tagName = ReadNextTag(text, ref index, out isStart, out isEnd, out startIndex, out endIndex);
				if (tagName == null) {
					return null;
				}
				// A closing tag found before any opening tag falls through to the FormatException.
				if (isEnd) {
					if (isStart) {
						indexStartTag = startIndex;
						indexStartValue = -1;
						indexEndValue = -1;
						indexEndTag = endIndex;
						return tagName;
					}
				}
				else {
					indexStartTag = startIndex;
					indexStartValue = endIndex + 1;
					if (!isEnd) {
						while (index < text.Length) {
							string tempTag = ReadNextTag(text, ref index, out isStart, out isEnd, out startIndex, out endIndex);
							if (tempTag == null) {
								break;
							}
							if (string.Compare(tempTag, tagName, true) == 0) {
								// A second opening or self-closing tag of the same name before the
								// end tag is not paired and leads to the FormatException, as does
								// a missing end tag.
								if (!isEnd || isStart) {
									break;
								}
								indexEndValue = startIndex - 1;
								indexEndTag = endIndex;
								return tagName;
							}
						}
					}
				}
				throw new FormatException("Invalid description format: \"" + text + "\"");
			}
			return tagName;
		}

		/// <summary>
		/// Starts with no paragraph open and closes any paragraph it opens before returning.
		/// </summary>
		private static void WriteText(XmlTextWriter writer, string text) {
			bool paragraphWasNotFinished = false;
			WriteText(writer, text, true, ref paragraphWasNotFinished, false);
		}

		/// <summary>
		/// Recursive core of the description writer. It splits text at its first top-level tag into
		/// the part before it, the tag with its content, and the rest, and handles each part with a
		/// recursive call. paragraphWasNotFinished is shared by every level and records that a para
		/// element opened here is still open. finishParagraphIfStarted says whether this call must
		/// close that para before returning. preserveEmptyParagraphs is set only for the content of
		/// a code tag.
		/// </summary>
		private static void WriteText(XmlTextWriter writer, string text, bool finishParagraphIfStarted, ref bool paragraphWasNotFinished, bool preserveEmptyParagraphs) {
			// Inside code one leading and one trailing line break are dropped, so "\r\nx = 1;\r\n"
			// becomes "x = 1;" when Environment.NewLine is "\r\n" and no empty paragraph appears
			// at either edge.
			if (preserveEmptyParagraphs) {
				if (text.EndsWith(Environment.NewLine)) {
					text = text.Substring(0, text.Length - Environment.NewLine.Length);
				}
				if (text.StartsWith(Environment.NewLine)) {
					text = text.Substring(Environment.NewLine.Length);
				}
			}
			int indexStartTag;
			int indexEndTag;
			int indexStartValue;
			int indexEndValue;
			string tagName = SearchStartEndTag(text, out indexStartTag, out indexEndTag, out indexStartValue, out indexEndValue);
			bool codeTag;
			bool singleTag;
			bool paragraphTag;
			if (tagName != null) {
				codeTag = string.Compare(tagName, "code", true) == 0;
				singleTag = indexStartValue < 0;
				// Any tag outside this inline list counts as a block tag; names compare ignoring
				// case. Text before a block tag closes its open paragraph. Text before an inline
				// tag leaves the paragraph open, so the inline element lands inside the same para.
				paragraphTag = (
										string.Compare(tagName, "application", true) != 0 &&
										string.Compare(tagName, "codeInline", true) != 0 &&
										string.Compare(tagName, "command", true) != 0 &&
										string.Compare(tagName, "computerOutputInline", true) != 0 &&
										string.Compare(tagName, "database", true) != 0 &&
										string.Compare(tagName, "environmentVariable", true) != 0 &&
										string.Compare(tagName, "errorInline", true) != 0 &&
										string.Compare(tagName, "fictitiousUri", true) != 0 &&
										string.Compare(tagName, "foreignPhrase", true) != 0 &&
										string.Compare(tagName, "hardware", true) != 0 &&
										string.Compare(tagName, "legacyBold", true) != 0 &&
										string.Compare(tagName, "legacyItalic", true) != 0 &&
										string.Compare(tagName, "legacyUnderline", true) != 0 &&
										string.Compare(tagName, "literal", true) != 0 &&
										string.Compare(tagName, "localUri", true) != 0 &&
										string.Compare(tagName, "math", true) != 0 &&
										string.Compare(tagName, "newTerm", true) != 0 &&
										string.Compare(tagName, "phrase", true) != 0 &&
										string.Compare(tagName, "placeholder", true) != 0 &&
										string.Compare(tagName, "quoteInline", true) != 0 &&
										string.Compare(tagName, "replaceable", true) != 0 &&
										string.Compare(tagName, "subscript", true) != 0 &&
										string.Compare(tagName, "superscript", true) != 0 &&
										string.Compare(tagName, "system", true) != 0 &&
										string.Compare(tagName, "ui", true) != 0 &&
										string.Compare(tagName, "unmanagedCodeEntityReference", true) != 0 &&
										string.Compare(tagName, "userInput", true) != 0 &&
										string.Compare(tagName, "codeReference", true) != 0 &&
										string.Compare(tagName, "codeEntityReference", true) != 0 &&
										string.Compare(tagName, "see", true) != 0 &&
										string.Compare(tagName, "see-topic", true) != 0 &&
										string.Compare(tagName, "img", true) != 0 &&
										string.Compare(tagName, "paramref", true) != 0 &&
										string.Compare(tagName, "typeparamref", true) != 0 && string.Compare(tagName, "b", true) != 0);
				if (indexStartTag > 0) {
					WriteText(writer, text.Substring(0, indexStartTag), paragraphTag, ref paragraphWasNotFinished, false);
				}
				else if (indexStartTag == 0) { // Start of text.
					// A paired tag at the very start closes a paragraph left open by earlier text
					// when this call must finish one; a self-closing tag stays inside it.
					if (!singleTag) {
						if (finishParagraphIfStarted) {
							if (paragraphWasNotFinished) {
								writer.WriteEndElement();
								paragraphWasNotFinished = false;
							}
						}
					}
				}
				if (!singleTag) {
					// The start and end tags are copied raw with their attributes, and the content
					// between them is written recursively, so nested tags are handled the same
					// way. For "<b></b>", indexStartValue 3 and indexEndValue 2 give empty
					// content, which only finishes a paragraph.
					writer.WriteRaw(text.Substring(indexStartTag, indexStartValue - indexStartTag));
					// Content of a block tag closes its own paragraphs and content of an inline
					// tag does not; only a code tag turns on preserveEmptyParagraphs.
					WriteText(writer, text.Substring(indexStartValue, indexEndValue - indexStartValue + 1), paragraphTag, ref paragraphWasNotFinished, codeTag);
					writer.WriteRaw(text.Substring(indexEndValue + 1, indexEndTag - indexEndValue));
				}
				else {
					writer.WriteRaw(text.Substring(indexStartTag, indexEndTag - indexStartTag + 1));
				}
				// Text after the tag is always written with finishing on, so a paragraph opened
				// there closes at its end.
				if (indexEndTag + 1 < text.Length) {
					WriteText(writer, text.Substring(indexEndTag + 1), true, ref paragraphWasNotFinished, false);
				}
				if (finishParagraphIfStarted) {
					FinishParagraphIfStarted(writer, ref paragraphWasNotFinished);
				}
			}
			else {
				// Empty text writes nothing but may still close the open paragraph.
				if (text.Length == 0) {
					if (finishParagraphIfStarted) {
						FinishParagraphIfStarted(writer, ref paragraphWasNotFinished);
					}
					return;
				}
				// Applies the ConstsXmlHelp.cSubstitutes pairs from the last row to the first,
				// replacing each row's second column with its first. The table is treated as
				// pairs, so Length / 2 is its row count. WriteString escapes the result
				// afterwards.
				for (int i = ConstsXmlHelp.cSubstitutes.Length / 2 - 1; i >= 0; i--) {
					text = text.Replace(ConstsXmlHelp.cSubstitutes[i, 1], ConstsXmlHelp.cSubstitutes[i, 0]);
				}
				int index = 0;
				string delimiter = Environment.NewLine;
				// Each line break ends the current piece and opens a new para for what follows.
				// With "\r\n" as the break, "A\r\nB" writes A in the current element and then
				// <para>B. That para is closed by the next break or by FinishParagraphIfStarted.
				while (index < text.Length) {
					int index2 = text.IndexOf(delimiter, index);
					if (index2 < 0) {
						break;
					}
					string stDescription = text.Substring(index, index2 - index);
					if (preserveEmptyParagraphs && stDescription.Trim().Length == 0) {
						// In code content a blank line becomes a non-breaking space character
						// reference, so its paragraph is not empty.
						writer.WriteRaw(@"&#160;");
					}
					else {
						writer.WriteString(stDescription);
					}
					// The previous paragraph must be closed before the next one opens, or
					// paragraphs would nest.
					if (paragraphWasNotFinished) {
						writer.WriteEndElement();
					}
					writer.WriteStartElement("para");
					paragraphWasNotFinished = true;
					index = index2 + delimiter.Length;
				}// All new pharagraphs are replaced.

				// Text after the last break, or the whole text when there is none, goes into
				// whatever element is open at this point.
				if (index < text.Length) {
					writer.WriteString(text.Substring(index));
				}
				if (finishParagraphIfStarted) {
					FinishParagraphIfStarted(writer, ref paragraphWasNotFinished);
				}

			}
		}

		/// <summary>
		/// Closes the para opened by the description writer, if any, and clears the flag; with no
		/// open para it only clears the flag.
		/// </summary>
		private static void FinishParagraphIfStarted(XmlTextWriter writer, ref bool paragraphWasNotFinished) {
			if (paragraphWasNotFinished) {
				writer.WriteEndElement();
			}
			paragraphWasNotFinished = false;
		}

		/// <summary>
		/// Visibility filters: a type or member is written only when ReflectionManager.IsExternal
		/// returns true for it.
		/// </summary>
		private static bool ShowMember(PropertyInfo prop) {
			return ReflectionManager.IsExternal(prop);
		}

		private static bool ShowMember(MethodBase method) {
			return ReflectionManager.IsExternal(method);
		}

		private static bool ShowMember(FieldInfo field) {
			return ReflectionManager.IsExternal(field);
		}

		private static bool ShowMember(EventInfo evt) {
			return ReflectionManager.IsExternal(evt);
		}

		private static bool ShowType(Type type) {
			return ReflectionManager.IsExternal(type);
		}

		/// <summary>
		/// Writes a typeparam element for each type parameter, with text from
		/// GetTypeParamHelpDelegate through a DataXmlHelpTypeParam. If memberStarted is false, the
		/// enclosing member element is opened first, chosen by declareMember's kind. Any type or
		/// member with type parameters therefore gets a member element even without a summary.
		/// declareMember must be a type, nested type, property, method or constructor; otherwise
		/// ArgumentException is thrown.
		/// </summary>
		private static void WriteTypeParams(XmlTextWriter writer, Type[] typeParameters, MemberInfo declareMember, DataXmlHelpManager data, ref bool memberStarted) {
			if (declareMember == null) {
				throw new ArgumentNullException();
			}
			if (declareMember.MemberType != MemberTypes.NestedType && declareMember.MemberType != MemberTypes.TypeInfo && declareMember.MemberType != MemberTypes.Property && declareMember.MemberType != MemberTypes.Method && declareMember.MemberType != MemberTypes.Constructor) {
				throw new ArgumentException();
			}
			foreach (Type typeParam in typeParameters) {
				if (!memberStarted) {
					if (declareMember.MemberType == MemberTypes.NestedType || declareMember.MemberType == MemberTypes.TypeInfo) {
						WriteStartType(writer, declareMember as Type);
					}
					else if (declareMember.MemberType == MemberTypes.Property) {
						WriteStartProp(writer, declareMember as PropertyInfo);
					}
					else if (declareMember.MemberType == MemberTypes.Constructor) {
						WriteStartConstructor(writer, declareMember as ConstructorInfo);
					}
					else if (declareMember.MemberType == MemberTypes.Method) {
						WriteStartMethod(writer, declareMember as MethodInfo);
					}
					memberStarted = true;
				}

				writer.WriteStartElement("typeparam");
				writer.WriteAttributeString("name", typeParam.Name);
				// The callback fills Summary on this object; a null or empty Summary leaves the
				// typeparam element without text.
				DataXmlHelpTypeParam data2 = new DataXmlHelpTypeParam(typeParam, declareMember);
				if (data.GetTypeParamHelpDelegate != null) {
					data.GetTypeParamHelpDelegate(data2);
				}
				if (data2.Summary != null && data2.Summary.Length > 0) {
					WriteText(writer, data2.Summary);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Same pattern as WriteTypeParams for ordinary parameters, using GetParamHelpDelegate with
		/// a DataXmlHelpParam; every parameter gets a param element, described or not.
		/// </summary>
		private static void WriteParams(XmlTextWriter writer, ParameterInfo[] parameters, MemberInfo declareMember, DataXmlHelpManager data, ref bool memberStarted) {
			if (declareMember == null) {
				throw new ArgumentNullException();
			}
			if (declareMember.MemberType != MemberTypes.NestedType && declareMember.MemberType != MemberTypes.TypeInfo && declareMember.MemberType != MemberTypes.Property && declareMember.MemberType != MemberTypes.Method && declareMember.MemberType != MemberTypes.Constructor) {
				throw new ArgumentException();
			}
			foreach (ParameterInfo parameter in parameters) {
				if (!memberStarted) {
					if (declareMember.MemberType == MemberTypes.NestedType || declareMember.MemberType == MemberTypes.TypeInfo) {
						WriteStartType(writer, declareMember as Type);
					}
					else if (declareMember.MemberType == MemberTypes.Property) {
						WriteStartProp(writer, declareMember as PropertyInfo);
					}
					else if (declareMember.MemberType == MemberTypes.Constructor) {
						WriteStartConstructor(writer, declareMember as ConstructorInfo);
					}
					else if (declareMember.MemberType == MemberTypes.Method) {
						WriteStartMethod(writer, declareMember as MethodInfo);
					}
					memberStarted = true;
				}

				writer.WriteStartElement("param");
				writer.WriteAttributeString("name", parameter.Name);
				DataXmlHelpParam data2 = new DataXmlHelpParam(parameter, declareMember);
				if (data.GetParamHelpDelegate != null) {
					data.GetParamHelpDelegate(data2);
				}
				if (data2.Summary != null && data2.Summary.Length > 0) {
					WriteText(writer, data2.Summary);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes a method's parameters and return value. For a delegate the parameters belong to
		/// the delegate type, so info.DeclaringType is passed and the type's member element is the
		/// one opened. The return value is requested through GetParamHelpDelegate with a null
		/// parameter. A returns element, and the member element if still closed, appears only when
		/// that request yields text.
		/// </summary>
		private static void WriteParamsAndRet(XmlTextWriter writer, MethodInfo info, DataXmlHelpManager data, ref bool methodStarted, bool isDelegate) {
			if (isDelegate) {
				WriteParams(writer, info.GetParameters(), info.DeclaringType, data, ref methodStarted);
			}
			else {
				WriteParams(writer, info.GetParameters(), info, data, ref methodStarted);
			}
			if (info.ReturnType != typeof(void)) {
				DataXmlHelpParam data2 = new DataXmlHelpParam(null, info);
				if (data.GetParamHelpDelegate != null) {
					data.GetParamHelpDelegate(data2);
				}
				if (data2.Summary != null && data2.Summary.Length > 0) {
					if (!methodStarted) {
						if (isDelegate) {
							WriteStartType(writer, info.DeclaringType);
						}
						else {
							WriteStartMethod(writer, info);
						}
						methodStarted = true;
					}

					writer.WriteStartElement("returns");
					WriteText(writer, data2.Summary);
					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Writes a single member element for a property, or nothing. The element opens at once
		/// when a summary, remarks or example exists; otherwise later writers open it on demand
		/// through memberStarted. Child order is summary, typeparam, param, value, exception,
		/// remarks, example, seealso.
		/// </summary>
		private static void WriteProperty(XmlTextWriter writer, PropertyInfo info, DataXmlHelpManager data) {
			if (!ShowMember(info)) {
				return;
			}
			DataXmlHelpProperty data2 = new DataXmlHelpProperty(info);
			if (data.GetPropertyHelpDelegate != null) {
				data.GetPropertyHelpDelegate(data2);
			}
			bool hasDescription;
			bool hasRemarks;
			bool hasExample;
			// hasRemarks or hasExample already makes memberStarted true, which is why remarks and
			// example below need no open-on-demand step.
			bool memberStarted = hasDescription = IsWriteDescription(data2.Summary);
			memberStarted |= hasRemarks = IsWriteDescription(data2.Remarks);
			memberStarted |= hasExample = IsWriteDescription(data2.Example);
			if (memberStarted) {
				WriteStartProp(writer, info);
			}
			if (hasDescription) {
				WriteSummary(writer, data2.Summary);
			}
			if (ReflectionManager.ContainsGenericParameters(info)) {
				WriteTypeParams(writer, ReflectionManager.GetGenericArguments(info), info, data, ref memberStarted);
			}
			// Parameters from ReflectionManager.GetParameters become param elements; an empty
			// array writes nothing.
			ParameterInfo[] parameters = ReflectionManager.GetParameters(info);
			WriteParams(writer, parameters, info, data, ref memberStarted);
			WriteValue(writer, info, data, ref memberStarted);
			WriteExceptions(writer, info, data2.ExceptionsNames, data2.ExceptionsSummaries, ref memberStarted);
			if (hasRemarks) {
				WriteRemarks(writer, data2.Remarks);
			}
			if (hasExample) {
				WriteExample(writer, data2.Example);
			}
			WriteSeeAlso(writer, info, data2.SeeAlso, ref memberStarted);
			if (memberStarted) {
				WriteEndProp(writer);
			}
		}

		private static void WriteStartProp(XmlTextWriter writer, PropertyInfo info) {
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", XmlHelpNameManager.Get(info));
		}

		private static void WriteEndProp(XmlTextWriter writer) {
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a single member element for a field, or nothing. DataXmlHelpField is told whether
		/// the reflected type is an enum.
		/// </summary>
		private static void WriteField(XmlTextWriter writer, FieldInfo info, DataXmlHelpManager data) {
			if (!ShowMember(info)) {
				return;
			}
			DataXmlHelpField data2 = new DataXmlHelpField(info, info.ReflectedType.IsEnum);
			if (data.GetFieldHelpDelegate != null) {
				data.GetFieldHelpDelegate(data2);
			}
			bool hasDescription;
			bool hasRemarks;
			bool hasExample;
			bool memberStarted = hasDescription = IsWriteDescription(data2.Summary);
			memberStarted |= hasRemarks = IsWriteDescription(data2.Remarks);
			memberStarted |= hasExample = IsWriteDescription(data2.Example);
			if (memberStarted) {
				WriteStartField(writer, info);
			}
			if (hasDescription) {
				WriteSummary(writer, data2.Summary);
			}
			// Enum fields keep only their summary. WriteSeeAlso rejects enum fields with
			// ArgumentException, so it has to stay inside this branch. Remarks or an example on an
			// enum field still open the member element above, although their text is not written.
			if (!info.ReflectedType.IsEnum) {
				if (hasRemarks) {
					WriteRemarks(writer, data2.Remarks);
				}
				if (hasExample) {
					WriteExample(writer, data2.Example);
				}
				WriteSeeAlso(writer, info, data2.SeeAlso, ref memberStarted);
			}
			if (memberStarted) {
				WriteEndFeild(writer);
			}
		}

		private static void WriteStartField(XmlTextWriter writer, FieldInfo info) {
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", XmlHelpNameManager.Get(info));
		}

		private static void WriteEndFeild(XmlTextWriter writer) {
			writer.WriteEndElement();
		}

		/// <summary>
		/// Constructor help comes from GetMethodHelpDelegate, the callback also used for methods,
		/// through DataXmlHelpMethod. Unlike methods there are no type parameters and no return
		/// value.
		/// </summary>
		private static void WriteConstructor(XmlTextWriter writer, ConstructorInfo info, DataXmlHelpManager data) {
			if (!ShowMember(info)) {
				return;
			}
			DataXmlHelpMethod data2 = new DataXmlHelpMethod(info);
			if (data.GetMethodHelpDelegate != null) {
				data.GetMethodHelpDelegate(data2);
			}
			bool hasDescription;
			bool hasRemarks;
			bool hasExample;
			bool memberStarted = hasDescription = IsWriteDescription(data2.Summary);
			memberStarted |= hasRemarks = IsWriteDescription(data2.Remarks);
			memberStarted |= hasExample = IsWriteDescription(data2.Example);
			if (memberStarted) {
				WriteStartConstructor(writer, info);
			}
			if (hasDescription) {
				WriteSummary(writer, data2.Summary);
			}
			ParameterInfo[] parameters = info.GetParameters();
			WriteParams(writer, parameters, info, data, ref memberStarted);
			WriteExceptions(writer, info, data2.ExceptionsNames, data2.ExceptionsSummaries, ref memberStarted);
			if (hasRemarks) {
				WriteRemarks(writer, data2.Remarks);
			}
			if (hasExample) {
				WriteExample(writer, data2.Example);
			}
			WriteSeeAlso(writer, info, data2.SeeAlso, ref memberStarted);
			if (memberStarted) {
				WriteEndConstructor(writer);
			}
		}

		private static void WriteStartConstructor(XmlTextWriter writer, ConstructorInfo info) {
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", XmlHelpNameManager.Get(info));
		}

		private static void WriteEndConstructor(XmlTextWriter writer) {
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same lazy-open pattern for a method. Child order is summary, typeparam, param, returns,
		/// exception, remarks, example, seealso.
		/// </summary>
		private static void WriteMethod(XmlTextWriter writer, MethodInfo info, DataXmlHelpManager data) {
			if (!ShowMember(info)) {
				return;
			}
			DataXmlHelpMethod data2 = new DataXmlHelpMethod(info);
			if (data.GetMethodHelpDelegate != null) {
				data.GetMethodHelpDelegate(data2);
			}
			bool hasDescription;
			bool hasRemarks;
			bool hasExample;
			bool memberStarted = hasDescription = IsWriteDescription(data2.Summary);
			memberStarted |= hasRemarks = IsWriteDescription(data2.Remarks);
			memberStarted |= hasExample = IsWriteDescription(data2.Example);
			if (memberStarted) {
				WriteStartMethod(writer, info);
			}
			if (hasDescription) {
				WriteSummary(writer, data2.Summary);
			}
			if (info.ContainsGenericParameters && !info.IsConstructor) {
				WriteTypeParams(writer, info.GetGenericArguments(), info, data, ref memberStarted);
			}
			ParameterInfo[] parameters = info.GetParameters();
			// WriteParamsAndRet reads the parameters from info itself.
			WriteParamsAndRet(writer, info, data, ref memberStarted, false);
			WriteExceptions(writer, info, data2.ExceptionsNames, data2.ExceptionsSummaries, ref memberStarted);
			if (hasRemarks) {
				WriteRemarks(writer, data2.Remarks);
			}
			if (hasExample) {
				WriteExample(writer, data2.Example);
			}
			WriteSeeAlso(writer, info, data2.SeeAlso, ref memberStarted);
			if (memberStarted) {
				WriteEndMethod(writer);
			}
		}

		private static void WriteStartMethod(XmlTextWriter writer, MethodInfo info) {
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", XmlHelpNameManager.Get(info));
		}

		private static void WriteEndMethod(XmlTextWriter writer) {
			writer.WriteEndElement();
		}

		private static void WriteSummary(XmlTextWriter writer, string summary) {
			writer.WriteStartElement("summary");
			WriteText(writer, summary);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The value description is requested through GetParamHelpDelegate with a null parameter
		/// and the PropertyInfo, in the same way as a method's return value. A value element, and
		/// the member element if still closed, is written only when text comes back.
		/// </summary>
		private static void WriteValue(XmlTextWriter writer, PropertyInfo prop, DataXmlHelpManager data, ref bool propStarted) {
			if (prop.PropertyType != typeof(void)) {
				DataXmlHelpParam data2 = new DataXmlHelpParam(null, prop);
				if (data.GetParamHelpDelegate != null) {
					data.GetParamHelpDelegate(data2);
				}
				if (data2.Summary != null && data2.Summary.Length > 0) {
					if (!propStarted) {
						WriteStartProp(writer, prop);
						propStarted = true;
					}
					writer.WriteStartElement("value");
					WriteText(writer, data2.Summary);
					writer.WriteEndElement();
				}
			}
		}

		private static void WriteRemarks(XmlTextWriter writer, string remarks) {
			writer.WriteStartElement("remarks");
			WriteText(writer, remarks);
			writer.WriteEndElement();
		}

		private static void WriteExample(XmlTextWriter writer, string example) {
			writer.WriteStartElement("example");
			WriteText(writer, example);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one exception element per name, with the name as cref and the matching summary as
		/// its text; a null summary gives an element without text. Both arrays null writes nothing.
		/// Otherwise the arrays must pair one to one with no null name, and info must be a
		/// property, method or constructor. Two empty arrays still open the member element.
		/// </summary>
		private static void WriteExceptions(XmlTextWriter writer, MemberInfo info, string[] names, string[] summaries, ref bool memberStarted) {
			if (names == null && summaries == null) {
				return;
			}
			if (names == null && summaries != null && summaries.Length > 0 || summaries == null && names != null && names.Length > 0 || names.Length != summaries.Length || info.MemberType != MemberTypes.Property && info.MemberType != MemberTypes.Method && info.MemberType != MemberTypes.Constructor) {
				throw new ArgumentException();
			}
			for (int i = 0; i < names.Length; i++) {
				if (names[i] == null) {
					throw new ArgumentNullException();
				}
			}

			if (!memberStarted) {
				if (info.MemberType == MemberTypes.Property) {
					WriteStartProp(writer, info as PropertyInfo);
				}
				else if (info.MemberType == MemberTypes.Constructor) {
					WriteStartConstructor(writer, info as ConstructorInfo);
				}
				else {
					WriteStartMethod(writer, info as MethodInfo);
				}
				memberStarted = true;
			}

			for (int i = 0; i < names.Length; i++) {
				writer.WriteStartElement("exception");
				writer.WriteAttributeString("cref", names[i]);
				if (summaries[i] != null) {
					WriteText(writer, summaries[i]);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Events get only summary, remarks, example and seealso, taken from GetEventHelpDelegate.
		/// </summary>
		private static void WriteEvent(XmlTextWriter writer, EventInfo info, DataXmlHelpManager data) {
			if (!ShowMember(info)) {
				return;
			}
			DataXmlHelpEvent data2 = new DataXmlHelpEvent(info);
			if (data.GetEventHelpDelegate != null) {
				data.GetEventHelpDelegate(data2);
			}
			bool hasDescription;
			bool hasRemarks;
			bool hasExample;
			bool memberStarted = hasDescription = IsWriteDescription(data2.Summary);
			memberStarted |= hasRemarks = IsWriteDescription(data2.Remarks);
			memberStarted |= hasExample = IsWriteDescription(data2.Example);
			if (memberStarted) {
				WriteStartEvent(writer, info);
			}
			if (hasDescription) {
				WriteSummary(writer, data2.Summary);
			}
			if (hasRemarks) {
				WriteRemarks(writer, data2.Remarks);
			}
			if (hasExample) {
				WriteExample(writer, data2.Example);
			}
			WriteSeeAlso(writer, info, data2.SeeAlso, ref memberStarted);
			if (memberStarted) {
				writer.WriteEndElement();
			}
		}

		private static void WriteStartEvent(XmlTextWriter writer, EventInfo info) {
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", XmlHelpNameManager.Get(info));
		}

		private static void WriteEntEvent(XmlTextWriter writer) {
			writer.WriteEndElement();
		}

		private static BindingFlags GetBindingFlags() {
			return ReflectionManager.GetBindingFlags();
		}

		/// <summary>
		/// A description counts when it is non-null and non-empty; whitespace-only text counts too.
		/// </summary>
		private static bool IsWriteDescription(string desc) {
			return desc != null && desc.Length > 0;
		}

		/// <summary>
		/// Writes the member element for a type, then a sibling member element for each field,
		/// method, constructor, property and event, so members are not nested inside the type's
		/// element. Types rejected by ShowType are skipped together with their members. Delegates
		/// get their signature's parameters and return value on the type element and stop there, so
		/// none of their own members are written.
		/// </summary>
		private static void WriteType(XmlTextWriter writer, Type type, DataXmlHelpManager data) {
			if (!ShowType(type)) {
				return;
			}
			#region IsDelegate
			bool isDelegate = ReflectionManager.IsDelegate(type);
			#endregion
			DataXmlHelpType data2 = new DataXmlHelpType(type);
			if (data.GetTypeHelpDelegate != null) {
				data.GetTypeHelpDelegate(data2);
			}
			#region IsWriteDescription
			bool hasDescription;
			bool hasRemarks;
			bool hasExample;
			bool typeStarted = hasDescription = IsWriteDescription(data2.Summary);
			typeStarted |= hasRemarks = IsWriteDescription(data2.Remarks);
			typeStarted |= hasExample = IsWriteDescription(data2.Example);
			#endregion
			if (typeStarted) {
				WriteStartType(writer, type);
			}
			if (hasDescription) {
				WriteSummary(writer, data2.Summary);
			}
			// Each type parameter of an open generic type opens the type's element if no
			// description did.
			if (type.ContainsGenericParameters) {
				WriteTypeParams(writer, type.GetGenericArguments(), type, data, ref typeStarted);
			}
			if (isDelegate) {
				#region GetDelegateMethod
				// ReflectionManager supplies the method that carries the delegate signature; when
				// it returns null, no parameters or return value are written.
				MethodInfo info = ReflectionManager.GetDelegateMethod(type);
				#endregion
				if (info != null) {
					WriteParamsAndRet(writer, info, data, ref typeStarted, true);
				}
			}
			if (hasRemarks) {
				WriteRemarks(writer, data2.Remarks);
			}
			if (hasExample) {
				WriteExample(writer, data2.Example);
			}
			WriteSeeAlso(writer, type, data2.SeeAlso, ref typeStarted);
			if (typeStarted) {
				WriteEndType(writer);
			}
			if (isDelegate) {
				return;
			}

			// All five member lists use ReflectionManager's binding flags, and every member is
			// filtered again by ShowMember.
			FieldInfo[] fields = type.GetFields(GetBindingFlags());
			foreach (FieldInfo field in fields) {
				WriteField(writer, field, data);
			}
			MethodInfo[] methods = type.GetMethods(GetBindingFlags());
			foreach (MethodInfo method in methods) {
				WriteMethod(writer, method, data);
			}
			ConstructorInfo[] constructors = type.GetConstructors(GetBindingFlags());
			foreach (ConstructorInfo constructor in constructors) {
				WriteConstructor(writer, constructor, data);
			}
			PropertyInfo[] props = type.GetProperties(GetBindingFlags());
			foreach (PropertyInfo prop in props) {
				WriteProperty(writer, prop, data);
			}
			EventInfo[] events = type.GetEvents(GetBindingFlags());
			foreach (EventInfo evt in events) {
				WriteEvent(writer, evt, data);
			}
		}

		private static void WriteStartType(XmlTextWriter writer, Type type) {
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", XmlHelpNameManager.Get(type));
		}

		private static void WriteEndType(XmlTextWriter writer) {
			writer.WriteEndElement();
		}

		/// <summary>
		/// Opens the member element through the writer for info's kind; kinds not listed, such as
		/// Custom, open nothing. A null info throws ArgumentException.
		/// </summary>
		private static void WriteStartMember(XmlTextWriter writer, MemberInfo info) {
			if (info == null) {
				throw new ArgumentException();
			}
			switch (info.MemberType) {
				case MemberTypes.Constructor:
					WriteStartConstructor(writer, info as ConstructorInfo);
					break;
				case MemberTypes.Event:
					WriteStartEvent(writer, info as EventInfo);
					break;
				case MemberTypes.Field:
					WriteStartField(writer, info as FieldInfo);
					break;
				case MemberTypes.Method:
					WriteStartMethod(writer, info as MethodInfo);
					break;
				case MemberTypes.TypeInfo:
				case MemberTypes.NestedType:
					WriteStartType(writer, info as Type);
					break;
				case MemberTypes.Property:
					WriteStartProp(writer, info as PropertyInfo);
					break;
			}
		}

		/// <summary>
		/// Writes one seealso element per cref, with a short display text as its content. A null
		/// array writes nothing. Custom members and enum fields throw ArgumentException, and a null
		/// entry throws ArgumentNullException before any output.
		/// </summary>
		private static void WriteSeeAlso(XmlTextWriter writer, MemberInfo info, string[] seealso, ref bool memberStarted) {
			if (seealso == null) {
				return;
			}
			if (info.MemberType == MemberTypes.Custom || info.MemberType == MemberTypes.Field && info.ReflectedType != null && info.DeclaringType.IsEnum) {
				throw new ArgumentException();
			}

			for (int i = 0; i < seealso.Length; i++) {
				if (seealso[i] == null) {
					throw new ArgumentNullException();
				}
			}

			if (!memberStarted) {
				WriteStartMember(writer, info);
				memberStarted = true;
			}

			for (int i = 0; i < seealso.Length; i++) {
				writer.WriteStartElement("seealso");
				writer.WriteAttributeString("cref", seealso[i]);
				// The display text drops the kind prefix, cuts the parameter list at the last '(',
				// keeps the last two dotted parts and appends the kind.
				// "M:A.B.C.Run(System.Int32)" gives "C.Run Method", and "T:Foo" gives "Foo Type".
				// A cref without a known prefix keeps its text and gets no kind word.
				string helpName = seealso[i];
				string displayName = helpName;
				if (displayName.StartsWith("P:")) {
					displayName = displayName.Substring("P:".Length);
				}
				else if (displayName.StartsWith("M:")) {
					displayName = displayName.Substring("M:".Length);
				}
				else if (displayName.StartsWith("E:")) {
					displayName = displayName.Substring("E:".Length);
				}
				else if (displayName.StartsWith("F:")) {
					displayName = displayName.Substring("F:".Length);
				}
				else if (displayName.StartsWith("T:")) {
					displayName = displayName.Substring("T:".Length);
				}
				else if (displayName.StartsWith("N:")) {
					displayName = displayName.Substring("N:".Length);
				}
				int nameInd = displayName.LastIndexOf('(');
				if (nameInd >= 0) {
					displayName = displayName.Substring(0, nameInd);
				}

				string[] names = displayName.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
				if (names.Length >= 2) {
					displayName = names[names.Length - 2] + "." + names[names.Length - 1];
				}

				if (helpName.StartsWith("P:")) {
					displayName += " Property";
				}
				else if (helpName.StartsWith("M:")) {
					displayName += " Method";
				}
				else if (helpName.StartsWith("E:")) {
					displayName += " Event";
				}
				else if (helpName.StartsWith("F:")) {
					displayName += " Field";
				}
				else if (helpName.StartsWith("T:")) {
					displayName += " Type";
				}
				else if (helpName.StartsWith("N:")) {
					displayName += " Namespace";
				}

				// The display text passes through WriteText, so it is escaped like any
				// description.
				WriteText(writer, displayName);
				writer.WriteEndElement();
			}
		}

		#region XmlHelpExToMamlXslTransform
		/// <summary>
		/// Compiles the MsHelpEx-to-MAML stylesheet on first access and returns the cached instance
		/// after that.
		/// </summary>
		private static System.Xml.Xsl.XslCompiledTransform XmlHelpExToMamlXslTransform {
			get {
				if (fMsHelpExToMamlXslTransform == null) {
					fMsHelpExToMamlXslTransform = new System.Xml.Xsl.XslCompiledTransform();
					// GetManifestResourceStream(Type, string) prefixes the name with
					// XmlHelpBuilder's namespace, so the resource is looked up as
					// EvteRio.Utils.XSLT.MsHelpExToMaml.xslt.
					using (Stream stylesheet = typeof(XmlHelpBuilder).Assembly.GetManifestResourceStream(typeof(XmlHelpBuilder), MamlXmlTopicConsts.cMsHelpExToMamlTransformationResourceName)) {
						XmlTextReader stylesheetReader = new XmlTextReader(stylesheet);
						// Null settings and resolver give default XSLT settings and leave external
						// references in the stylesheet unresolved.
						fMsHelpExToMamlXslTransform.Load(stylesheetReader, null, null);
					}
				}
				return fMsHelpExToMamlXslTransform;
			}
		}
		#endregion
		#region XmlHelpExToMsHelpXslTransform
		/// <summary>
		/// Same lazy load, for the stylesheet used by CreateXmlHelpNoHandleStoppedException.
		/// </summary>
		private static System.Xml.Xsl.XslCompiledTransform XmlHelpExToMsHelpXslTransform {
			get {
				if (fMsHelpExToMsHelpXslTransform == null) {
					fMsHelpExToMsHelpXslTransform = new System.Xml.Xsl.XslCompiledTransform();
					using (Stream stylesheet = typeof(XmlHelpBuilder).Assembly.GetManifestResourceStream(typeof(XmlHelpBuilder), MemberTopicsXmlConsts.cMsHelpExToMsHelpTransformationResourceName)) {
						XmlTextReader stylesheetReader = new XmlTextReader(stylesheet);
						fMsHelpExToMsHelpXslTransform.Load(stylesheetReader, null, null);
					}
				}
				return fMsHelpExToMsHelpXslTransform;
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
