/*
 * Generates .NET XML documentation files (a doc element holding assembly and members) by
 * reflecting over assemblies. The text comes from callbacks that the caller supplies in
 * DataXmlHelpManager. CreateXmlHelp writes one file per assembly and passes each type to
 * WriteType, which writes the type's entry and then its fields, methods, constructors, properties
 * and events. A member element is opened only when some part has text to write: a started flag,
 * passed by ref through the param, returns, value, exception and seealso writers, lets the first
 * writer open the element and the caller close it. All description text goes through WriteText,
 * which copies tags found in the text as raw markup, escapes the rest, and turns each
 * Environment.NewLine into a new para element.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

namespace EvteRio.Utils
{
	/// <summary>
	/// Class writes xml helper file from .NET executable files.
	/// </summary>
	internal class ManagerXmlHelp
	{
		/// <summary>
		/// Creates xml helper files for executable files of .NET application.
		/// </summary>
		/// <param name="assemblies">Assemblies to create xml help files.</param>
		/// <param name="outDirectory">Directory for write xml help files.</param>
		/// <param name="data">Data for creating xml helper documentation.</param>
		/// <returns>Names of the created xml helper files with full path.</returns>
		public static string[] CreateXmlHelp(Assembly[] assemblies, string outDirectory, DataXmlHelpManager data)
		{
			if (((assemblies == null) || (outDirectory == null)) || (data == null))
			{
				throw new ArgumentNullException();
			}
			if (assemblies.Length == 0)
			{
				throw new ArgumentException();
			}
			// An element that is null fails the is test, so a null entry in the array raises
			// ArgumentException before any file is created.
			foreach (object item in assemblies)
			{
				if ((item is Assembly) == false)
				{
					throw new ArgumentException();
				}
			}
			string fileName;
			XmlTextWriter writer;
			Type[] types;
			{
				ArrayList result = new ArrayList();
				foreach (Assembly assembly in assemblies)
				{
					// Output path is the directory, a backslash and the assembly's simple name;
					// for example, directory C:\out and assembly Lib give C:\out\Lib.xml.
					// XmlTextWriter truncates a file that already exists there.
					fileName = outDirectory + "\\" + assembly.GetName().Name + ".xml";
					writer = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
					try
					{
						writer.Formatting = Formatting.Indented;
						writer.WriteStartDocument();
						writer.WriteStartElement("doc");
						writer.WriteStartElement("assembly");
						writer.WriteStartElement("name");
						writer.WriteRaw(assembly.GetName().Name);
						writer.WriteEndElement();
						writer.WriteEndElement();
						writer.WriteStartElement("members");
						// GetTypes also returns nested types, so each nested type gets its own
						// WriteType call from this loop, and WriteType itself does not descend
						// into nested types.
						types = assembly.GetTypes();
						foreach (Type type in types)
						{
							WriteType(writer, type, data);
						}
						writer.WriteEndElement();
						writer.WriteEndElement();
						writer.WriteEndDocument();
					}
					finally
					{
						// Flush and Close run even when writing throws, so the handle is released.
						// The partly written file stays on disk, and its name is not added to the
						// result because the exception leaves the loop.
						writer.Flush();
						writer.Close();
					}
					result.Add(fileName);
				}
				// ToArray with typeof(string) builds a string[], and the as cast only retypes it.
				return result.ToArray(typeof(string)) as string[];
			}
		}

		/// <summary>
		/// Writes source of topic to xml file.
		/// </summary>
		/// <param name="writer">Writer in xml tags.</param>
		/// <param name="topicText">Text of topic.</param>
		public static void WriteTopic(XmlTextWriter writer, string topicText)
		{
			if ((writer == null) || (topicText == null))
			{
				throw new ArgumentNullException();
			}
			// Uses the same tag and paragraph conversion as member descriptions, and asks for any
			// paragraph it opens to be closed before returning.
			WriteText(writer, topicText);
		}

		#region - PRIVATE WRITE METHODS -

		/// <summary>
		/// Private constructor, since every member is static and no instance is needed.
		/// </summary>
		private ManagerXmlHelp()
		{
		}

		/// <summary>
		/// Moves index forward or backward past characters that char.IsSeparator accepts (Unicode
		/// space, line and paragraph separators, but not tab, CR or LF) and stops on the first
		/// other character. Going forward it can stop at text.Length. A negative starting index is
		/// not rejected: the loop simply does not run.
		/// </summary>
		private static void SkipSeparators(string text, ref int index, bool increase)
		{
			if (text == null)
			{
				throw new ArgumentNullException();
			}
			if (index >= text.Length)
			{
				throw new ArgumentOutOfRangeException();
			}
			while ((index < text.Length) && (index >= 0))
			{
				if (char.IsSeparator(text, index))
				{
					if (increase)
					{
						++index;
					}
					else
					{
						--index;
					}
				}
				else
				{
					break;
				}
			}
		}

		/// <summary>
		/// Reads a run of letters, digits and underscores from index, returns it, and leaves index
		/// on the first character after it. If the character at index is not a word character, it
		/// returns empty with index unchanged. If the run reaches the end of the text, it returns
		/// empty with index at text.Length. Example: "&lt;see/&gt;" with index 1 returns "see" and
		/// leaves index 4 on the '/'.
		/// </summary>
		private static string ReadWord(string text, ref int index)
		{
			if (text == null)
			{
				throw new ArgumentNullException();
			}
			if (index >= text.Length)
			{
				throw new ArgumentOutOfRangeException();
			}
			int start = index;
			while (index < text.Length)
			{

				if ((char.IsLetterOrDigit(text, index) == false) && (text[index] != '_'))
				{
					if (index > start)
					{
						return text.Substring(start, index - start);
					}
					else
					{
						return string.Empty;
					}
				}
				++index;
			}
			return string.Empty;
		}

		/// <summary>
		/// Finds the next '&lt;' at or after index, parses one tag and returns its name, or returns
		/// null when no '&lt;' is left. startIndex and endIndex receive the positions of '&lt;' and
		/// '&gt;', and index is left on the '&gt;' itself. isStart and isEnd give the kind: opening
		/// tag (true, false), closing tag (false, true), self-closing tag (true, true). A '&lt;'
		/// with no name after it, or with no '&gt;' after the name, raises FormatException.
		/// </summary>
		private static string ReadNextTag(string text, ref int index, out bool isStart, out bool isEnd, out int startIndex, out int endIndex)
		{
			if (text == null)
			{
				throw new ArgumentNullException();
			}
			if (index >= text.Length)
			{
				throw new ArgumentOutOfRangeException();
			}
			startIndex = 0;
			endIndex = 0;
			isEnd = false;
			isStart = false;
			// нахождение символа открытия тега;
			index = text.IndexOf('<', index);
			if (index < 0)
			{
				return null;
			}
			startIndex = index;
			index++;
			if (index < text.Length)
			{
				// пропускам пробелы;
				SkipSeparators(text, ref index, true);
				if (index < text.Length)
				{
					bool readName = true;
					// A '/' right after '<' marks a closing tag, and its name is read only if
					// characters remain after the slash.
					if (text[index] == '/')
					{
						isEnd = true;
						index++;
						readName = false;
						if (index < text.Length)
						{
							// пропускаем пробелы;
							SkipSeparators(text, ref index, true);
							readName = index < text.Length;
						}
					}
					else
					{
						isStart = true;
					}
					if (readName)
					{
						// считывание имени тега;
						string tagName = ReadWord(text, ref index);
						// переходим на конец тега
						index = text.IndexOf('>', index);
						if (index > 0)
						{
							// переходим к тегу
							int closeIndex = index;
							// Stepping back from the '>' over spaces detects the slash of a
							// self-closing tag; for example, "<br />" gives name "br" with isStart
							// and isEnd both true.
							index--;
							// пропускам пробелы;
							SkipSeparators(text, ref index, false);
							if (text[index] == '/')
							{
								// повторный конец не возможен
								if (isEnd)
								{
									throw new FormatException("Invalid description format: \"" + text + "\"");
								}
								else
								{
									isEnd = true;
								}
							}
							// index returns to the '>' so the next search for '<' starts there.
							index = closeIndex;
							if (text[index] == '>')
							{
								endIndex = index;
								return tagName;
							}
						}
					}
				}
			}
			throw new FormatException("Invalid description format: \"" + text + "\"");
		}


		/// <summary>
		/// Locates the first tag in text and, for an opening tag, its matching closing tag,
		/// comparing names without regard to case. Returns false only when no '&lt;' is found. For
		/// a self-closing first tag both value indexes are -1. A closing tag first, an opening tag
		/// never closed, or a same-named tag found before the close all raise FormatException, so
		/// same-named tags cannot nest. Example: "a &lt;b&gt;x&lt;/b&gt; c" gives tag 2..9 and
		/// value 5..5.
		/// </summary>
		private static bool SearchStartEndTag(string text, out int indexStartTag, out int indexEndTag, out int indexStartValue, out int indexEndValue)
		{
			indexStartTag = 0;
			indexEndTag = 0;
			indexStartValue = 0;
			indexEndValue = 0;
			int position = 0;
			// The body returns, breaks or throws on its first pass, so only the first tag is
			// examined here; later tags are handled when WriteText recurses on the remaining text.
			while (position < text.Length)
			{
				int tagStart;
				int tagEnd;
				bool isEnd;
				bool isStart;
				string tagName = ReadNextTag(text, ref position, out isStart, out isEnd, out tagStart, out tagEnd);
				if (tagName == null)
				{
					break;
				}
				if (isEnd)
				{
					if (isStart)
					{
						indexStartTag = tagStart;
						indexStartValue = -1;
						indexEndValue = -1;
						indexEndTag = tagEnd;
						return true;
					}
				}
				else
				{
					indexStartTag = tagStart;
					indexStartValue = tagEnd + 1;
					if (isEnd == false)
					{
						while (position < text.Length)
						{
							string closeName = ReadNextTag(text, ref position, out isStart, out isEnd, out tagStart, out tagEnd);
							if (closeName == null)
							{
								break;
							}
							// Tags with other names between the opening and closing tag are passed
							// over here and handled when WriteText recurses into the value.
							if (string.Compare(closeName, tagName, true) == 0)
							{
								if ((isEnd == false) || isStart)
								{
									break;
								}
								// The value ends on the character before the closing tag's '<';
								// for "<b></b>" this gives an empty value with valueEnd equal to
								// valueStart minus one.
								indexEndValue = tagStart - 1;
								indexEndTag = tagEnd;
								return true;
							}
						}
					}
				}
				throw new FormatException("Invalid description format: \"" + text + "\"");
			}
			return false;
		}

		private static void WriteText(XmlTextWriter writer, string text)
		{
			bool paragraphWasNotFinished = false;
			WriteText(writer, text, true, ref paragraphWasNotFinished);
		}

		/// <summary>
		/// Splits text around its first tag into the text before it, the tag, and the rest, and
		/// handles each piece with a recursive call. A paired tag is written as raw opening markup,
		/// its value converted recursively, then raw closing markup. Plain text goes through
		/// WriteString and is escaped. paragraphWasNotFinished carries an open para element between
		/// calls, and finishParagraphIfStarted says whether this call must close it.
		/// </summary>
		private static void WriteText(XmlTextWriter writer, string text, bool finishParagraphIfStarted, ref bool paragraphWasNotFinished)
		{
			
			int tagStart;
			int tagEnd;
			int valueStart;
			int valueEnd;
			if (SearchStartEndTag(text, out tagStart, out tagEnd, out valueStart, out valueEnd))
			{
				bool hasValue = valueStart >= 0;
				if (tagStart > 0)
				{
					// Text before a self-closing tag keeps its paragraph open, so the tag lands
					// inside the same para; before a paired tag the paragraph is closed first.
					// Example with CRLF as NewLine: "A\r\nB <c/> D" gives A<para>B <c/> D</para>.
					WriteText(writer, text.Substring(0, tagStart), hasValue, ref paragraphWasNotFinished);
				}
				else if (tagStart == 0)
				{
					// A paired tag at the very start closes a paragraph left open by an earlier
					// piece, but only when this call may finish it.
					if (hasValue)
					{
						if (finishParagraphIfStarted)
						{
							if (paragraphWasNotFinished)
							{
								writer.WriteEndElement();
								paragraphWasNotFinished = false;
							}
						}
					}
				}
				if (hasValue)
				{
					// Raw markup from '<' up to the value, then the value with its own tags and
					// line breaks, then raw markup from after the value through the final '>'.
					writer.WriteRaw(text.Substring(tagStart, valueStart - tagStart));
					WriteText(writer, text.Substring(valueStart, valueEnd - valueStart + 1), true, ref paragraphWasNotFinished);
					writer.WriteRaw(text.Substring(valueEnd + 1, tagEnd - valueEnd));
				}
				if (hasValue == false)
				{
					writer.WriteRaw(text.Substring(tagStart, tagEnd - tagStart + 1));
				}
				if ((tagEnd + 1) < text.Length)
				{
					// The rest is converted with finishing on, so a paragraph still open from the
					// prefix before a self-closing tag is closed at the end of the rest.
					WriteText(writer, text.Substring(tagEnd + 1), true, ref paragraphWasNotFinished);
				}
				// A paragraph opened before a closing self-closing tag is ended here, when the
				// caller asked to finish, so the caller's own end call closes its own element.
				if (finishParagraphIfStarted && paragraphWasNotFinished)
				{
					writer.WriteEndElement();
					paragraphWasNotFinished = false;
				}
			}
			else
			{
				// Empty text writes nothing and leaves the paragraph flag as it was.
				if (text.Length == 0)
				{
					return;
				}
				int position = 0;
				int index;
				string newLine = Environment.NewLine;
				// cSubstitutes is read as Length / 2 rows, last row first; in each row,
				// occurrences of column 1 are replaced by column 0 before WriteString escapes the
				// text.
				for (index = (ConstsXmlHelpManager.cSubstitutes.Length / 2) - 1; index >= 0; index--)
				{
					text = text.Replace(ConstsXmlHelpManager.cSubstitutes[index, 1],
						ConstsXmlHelpManager.cSubstitutes[index, 0]);
				}
				// Starting from the caller's flag lets a paragraph opened in an earlier piece end
				// at this text's first line break, instead of a new para being nested inside it.
				bool paragraphStarted = paragraphWasNotFinished;
				while (position < text.Length)
				{
					// Each Environment.NewLine closes the current para and opens a new one, so the
					// first line stays outside any para. Example: "A\r\nB\r\nC" gives
					// A<para>B</para><para>C</para> when finished. A lone LF is not a break where
					// NewLine is CRLF.
					index = text.IndexOf(newLine, position);
					if (index < 0)
					{
						break;
					}
					writer.WriteString(text.Substring(position, index - position));
					if (paragraphStarted)
					{
						writer.WriteEndElement();
					}
					writer.WriteStartElement("para");
					paragraphStarted = true;
					position = index + newLine.Length;
				}
				if (position < text.Length)
				{
					writer.WriteString(text.Substring(position));
				}
				if (finishParagraphIfStarted)
				{
					if (paragraphStarted)
					{
						writer.WriteEndElement();
					}
					paragraphWasNotFinished = false;
				}
				else
				{
					// When this call is not finishing, the open para is handed back to the caller,
					// which closes it after the tag that follows.
					paragraphWasNotFinished = paragraphStarted;
				}
			}
		}

		/// <summary>
		/// ShowMember and ShowType leave the choice to AssistantReflection.IsExternal, and a member
		/// or type for which it returns false gets no entry.
		/// </summary>
		private static bool ShowMember(PropertyInfo prop)
		{
			return AssistantReflection.IsExternal(prop);
		}

		private static bool ShowMember(MethodBase method)
		{
			return AssistantReflection.IsExternal(method);
		}

		private static bool ShowMember(FieldInfo field)
		{
			return AssistantReflection.IsExternal(field);
		}

		private static bool ShowMember(EventInfo evet)
		{
			return AssistantReflection.IsExternal(evet);
		}

		private static bool ShowType(Type type)
		{
			return AssistantReflection.IsExternal(type);
		}

		/// <summary>
		/// Writes one param element per parameter, with text from GetParamHelpDelegate when that
		/// delegate is set. The enclosing entry is opened on the first parameter if nothing opened
		/// it yet, and memberStarted then tells the caller to close it. A param element is written
		/// even without text, so a shown method or constructor with at least one parameter gets an
		/// entry.
		/// </summary>
		private static void WriteParams(XmlTextWriter writer, ParameterInfo[] parameters, MemberInfo declareMember, DataXmlHelpManager data, ref bool memberStarted, bool isDelegate)
		{
			if (declareMember == null)
			{
				throw new ArgumentNullException();
			}
			// Only types, properties, methods and constructors may own parameters here; any other
			// kind raises ArgumentException.
			if ((declareMember.MemberType != MemberTypes.NestedType) && 
				(declareMember.MemberType != MemberTypes.TypeInfo) &&
				(declareMember.MemberType != MemberTypes.Property) &&
				(declareMember.MemberType != MemberTypes.Method) &&
				(declareMember.MemberType != MemberTypes.Constructor))
			{
				throw new ArgumentException();
			}
			foreach (ParameterInfo param in parameters)
			{
				if (!memberStarted)
				{
					if (isDelegate)
					{
						WriteStartType(writer, declareMember as Type);
					}
					else if (declareMember.MemberType == MemberTypes.Property)
					{
						WriteStartProp(writer, declareMember as PropertyInfo);
					}
					else if (declareMember.MemberType == MemberTypes.Constructor)
					{
						WriteStartConstructor(writer, declareMember as ConstructorInfo);
					}
					else if (declareMember.MemberType == MemberTypes.Method)
					{
						WriteStartMethod(writer, declareMember as MethodInfo);
					}
					memberStarted = true;
				}
				writer.WriteStartElement("param");
				writer.WriteAttributeString("name", param.Name);
				// The callback receives the parameter and its owner and fills in Summary; a null
				// or empty Summary leaves the param element empty.
				DataXmlHelpParam dataParam = new DataXmlHelpParam(param, declareMember);
				if (data.GetParamHelpDelegate != null)
				{
					data.GetParamHelpDelegate(dataParam);
				}
				if (dataParam.Summary != null && dataParam.Summary.Length > 0)
				{
					WriteText(writer, dataParam.Summary);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// For a delegate, the parameters of its method are attributed to the delegate type, so
		/// they go under the type's entry. A return is written only for a non-void method and only
		/// when the callback, given no parameter, supplies text; only then can this part open the
		/// entry.
		/// </summary>
		private static void WriteParamsAndRet(XmlTextWriter writer, MethodInfo info, DataXmlHelpManager data, ref bool methodStarted, bool isDelegate)
		{
			if (isDelegate)
			{
				WriteParams(writer, info.GetParameters(), info.DeclaringType, data, ref methodStarted, isDelegate);
			}
			else
			{
				WriteParams(writer, info.GetParameters(), info, data, ref methodStarted, isDelegate);
			}
			if (info.ReturnType != typeof(void))
			{
				DataXmlHelpParam dataParam = new DataXmlHelpParam(null, info);
				if (data.GetParamHelpDelegate != null)
				{
					data.GetParamHelpDelegate(dataParam);
				}
				if (dataParam.Summary != null && dataParam.Summary.Length > 0)
				{
					if (!methodStarted)
					{
						if (isDelegate)
						{
							WriteStartType(writer, info.DeclaringType);
						}
						else
						{
							WriteStartMethod(writer, info);
						}
						methodStarted = true;
					}
					writer.WriteStartElement("returns");
					WriteText(writer, dataParam.Summary);
					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Writes the property entry in this order: summary, parameters, value, exceptions,
		/// remarks, example, seealso. started is true up front if summary, remarks or example has
		/// text. Any later part that writes something sets it through its ref argument, so the
		/// element is closed here when some part opened it.
		/// </summary>
		private static void WriteProperty(XmlTextWriter writer, PropertyInfo info, DataXmlHelpManager data)
		{
			if (ShowMember(info) == false)
			{
				return;
			}
			DataXmlHelpProperty dataProperty = new DataXmlHelpProperty(info);
			if (data.GetPropertyHelpDelegate != null)
			{
				data.GetPropertyHelpDelegate(dataProperty);
			}
			bool hasSummary = IsWriteDescription(dataProperty.Summary);
			bool hasRemarks = IsWriteDescription(dataProperty.Remarks);
			bool hasExample = IsWriteDescription(dataProperty.Example);
			bool started = (hasSummary || hasRemarks) || hasExample;
			if (started)
			{
				WriteStartProp(writer, info);
			}
			if (hasSummary)
			{
				WriteSummary(writer, dataProperty.Summary);
			}
			ParameterInfo[] pInfo = AssistantReflection.GetParameters(info);
			WriteParams(writer, pInfo, info, data, ref started, false);
			WriteValue(writer, info, data, ref started);
			WriteExceptions(writer, info, dataProperty.ExceptionsNames, dataProperty.ExceptionsSummaries, ref started);
			if (hasRemarks)
			{
				WriteRemarks(writer, dataProperty.Remarks);
			}
			if (hasExample)
			{
				WriteExample(writer, dataProperty.Example);
			}
			WriteSeeAlso(writer, info, dataProperty.SeeAlso, ref started);

			if (started)
			{
				WriteEndProp(writer);
			}
		}

		private static void WriteStartProp(XmlTextWriter writer, PropertyInfo info)
		{
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", ManagerXmlName.Get(info));
		}

		private static void WriteEndProp(XmlTextWriter writer)
		{
			writer.WriteEndElement();
		}

		/// <summary>
		/// Enum fields get only a summary; remarks, example and seealso are skipped for them, which
		/// also keeps WriteSeeAlso from throwing, since it rejects enum fields.
		/// </summary>
		private static void WriteField(XmlTextWriter writer, FieldInfo info, DataXmlHelpManager data)
		{
			if (ShowMember(info) == false)
			{
				return;
			}
			DataXmlHelpField dataField = new DataXmlHelpField(info, info.ReflectedType.IsEnum);
			if (data.GetFieldHelpDelegate != null)
			{
				data.GetFieldHelpDelegate(dataField);
			}
			bool hasSummary = IsWriteDescription(dataField.Summary);
			bool hasRemarks = IsWriteDescription(dataField.Remarks);
			bool hasExample = IsWriteDescription(dataField.Example);
			bool started = (hasSummary || hasRemarks) || hasExample;
			if (started)
			{
				WriteStartField(writer, info);
			}
			if (hasSummary)
			{
				WriteSummary(writer, dataField.Summary);
			}
			if (info.ReflectedType.IsEnum == false)
			{
				if (hasRemarks)
				{
					WriteRemarks(writer, dataField.Remarks);
				}
				if (hasExample)
				{
					WriteExample(writer, dataField.Example);
				}
				WriteSeeAlso(writer, info, dataField.SeeAlso, ref started);
			}

			if (started)
			{
				WriteEndFeild(writer);
			}
		}

		private static void WriteStartField(XmlTextWriter writer, FieldInfo info)
		{
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", ManagerXmlName.Get(info));
		}

		private static void WriteEndFeild(XmlTextWriter writer)
		{
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same sequence as WriteMethod but with no returns part; constructors use
		/// GetMethodHelpDelegate and DataXmlHelpMethod, like methods do.
		/// </summary>
		private static void WriteConstructor(XmlTextWriter writer, ConstructorInfo info, DataXmlHelpManager data)
		{
			if (ShowMember(info) == false)
			{
				return;
			}
			DataXmlHelpMethod dataMethod = new DataXmlHelpMethod(info);
			if (data.GetMethodHelpDelegate != null)
			{
				data.GetMethodHelpDelegate(dataMethod);
			}
			bool hasSummary = IsWriteDescription(dataMethod.Summary);
			bool hasRemarks = IsWriteDescription(dataMethod.Remarks);
			bool hasExample = IsWriteDescription(dataMethod.Example);
			bool started = (hasSummary || hasRemarks) || hasExample;
			if (started)
			{
				WriteStartConstructor(writer, info);
			}
			if (hasSummary)
			{
				WriteSummary(writer, dataMethod.Summary);
			}
			ParameterInfo[] parameters = info.GetParameters();
			WriteParams(writer, parameters, info, data, ref started, false);
			WriteExceptions(writer, info, dataMethod.ExceptionsNames, dataMethod.ExceptionsSummaries, ref started);
			if (hasRemarks)
			{
				WriteRemarks(writer, dataMethod.Remarks);
			}
			if (hasExample)
			{
				WriteExample(writer, dataMethod.Example);
			}
			WriteSeeAlso(writer, info, dataMethod.SeeAlso, ref started);
			if (started)
			{
				WriteEndConstructor(writer);
			}
		}

		private static void WriteStartConstructor(XmlTextWriter writer, ConstructorInfo info)
		{
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", ManagerXmlName.Get(info));
		}

		private static void WriteEndConstructor(XmlTextWriter writer)
		{
			writer.WriteEndElement();
		}

		/// <summary>
		/// Order is summary, params and returns, exceptions, remarks, example, seealso; the first
		/// part with something to write opens the element, and it is closed here when started ends
		/// true.
		/// </summary>
		private static void WriteMethod(XmlTextWriter writer, MethodInfo info, DataXmlHelpManager data)
		{
			if (ShowMember(info) == false)
			{
				return;
			}
			DataXmlHelpMethod dataMethod = new DataXmlHelpMethod(info);
			if (data.GetMethodHelpDelegate != null)
			{
				data.GetMethodHelpDelegate(dataMethod);
			}
			bool hasSummary = IsWriteDescription(dataMethod.Summary);
			bool hasRemarks = IsWriteDescription(dataMethod.Remarks);
			bool hasExample = IsWriteDescription(dataMethod.Example);
			bool started = (hasSummary || hasRemarks) || hasExample;
			if (started)
			{
				WriteStartMethod(writer, info);
			}
			if (hasSummary)
			{
				WriteSummary(writer, dataMethod.Summary);
			}
			WriteParamsAndRet(writer, info, data, ref started, false);
			WriteExceptions(writer, info, dataMethod.ExceptionsNames, dataMethod.ExceptionsSummaries, ref started);
			if (hasRemarks)
			{
				WriteRemarks(writer, dataMethod.Remarks);
			}
			if (hasExample)
			{
				WriteExample(writer, dataMethod.Example);
			}
			WriteSeeAlso(writer, info, dataMethod.SeeAlso, ref started);
			if (started)
			{
				WriteEndMethod(writer);
			}
		}

		private static void WriteStartMethod(XmlTextWriter writer, MethodInfo info)
		{
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", ManagerXmlName.Get(info));
		}

		private static void WriteEndMethod(XmlTextWriter writer)
		{
			writer.WriteEndElement();
		}

		private static void WriteSummary(XmlTextWriter writer, string summary)
		{
			writer.WriteStartElement("summary");
			WriteText(writer, summary);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The value text comes from GetParamHelpDelegate with a null parameter and the property as
		/// owner; the value element, and the entry if it is not yet open, are written only when
		/// that text is non-empty.
		/// </summary>
		private static void WriteValue(XmlTextWriter writer, PropertyInfo prop, DataXmlHelpManager data, ref bool propStarted)
		{
			if (prop.PropertyType != typeof(void))
			{
				DataXmlHelpParam dataParam = new DataXmlHelpParam(null, prop);
				if (data.GetParamHelpDelegate != null)
				{
					data.GetParamHelpDelegate(dataParam);
				}
				if (dataParam.Summary != null && dataParam.Summary.Length > 0)
				{
					if (!propStarted)
					{
						WriteStartProp(writer, prop);
						propStarted = true;
					}
					writer.WriteStartElement("value");
					WriteText(writer, dataParam.Summary);
					writer.WriteEndElement();
				}
			}
		}

		private static void WriteRemarks(XmlTextWriter writer, string remarks)
		{
			writer.WriteStartElement("remarks");
			WriteText(writer, remarks);
			writer.WriteEndElement();
		}

		private static void WriteExample(XmlTextWriter writer, string example)
		{
			writer.WriteStartElement("example");
			WriteText(writer, example);
			writer.WriteEndElement();
		}

		/// <summary>
		/// names and summaries are parallel arrays: names[i] becomes a cref through
		/// ManagerXmlName.GetTypeName, and summaries[i], when not null, becomes the element text.
		/// Both null writes nothing. One null while the other has items, different lengths, or a
		/// member that is not a property, method or constructor raises ArgumentException. A null
		/// name raises ArgumentNullException. All checks run before anything is written.
		/// </summary>
		private static void WriteExceptions(XmlTextWriter writer, MemberInfo info, string[] names, string[] summaries, ref bool memberStarted)
		{
			if (names == null && summaries == null)
			{
				return;
			}
			if (((names == null && (summaries != null && summaries.Length > 0))
				|| (summaries == null && (names != null && names.Length > 0)))
				|| (names.Length != summaries.Length || (info.MemberType != MemberTypes.Property && info.MemberType != MemberTypes.Method && info.MemberType != MemberTypes.Constructor)))
			{
				throw new ArgumentException();
			}
			int i = 0;
			for (; i < names.Length; ++i)
			{
				if (names[i] == null)
				{
					throw new ArgumentNullException();
				}
			}
			// The entry is opened here even when both arrays are empty, so two empty arrays still
			// produce a member element.
			if (!memberStarted)
			{
				if (info.MemberType == MemberTypes.Property)
				{
					WriteStartProp(writer, info as PropertyInfo);
				}
				else if (info.MemberType == MemberTypes.Constructor)
				{
					WriteStartConstructor(writer, info as ConstructorInfo);
				}
				else
				{
					WriteStartMethod(writer, info as MethodInfo);
				}
				memberStarted = true;
			}
			i = 0;
			for (; i < names.Length; ++i)
			{
				writer.WriteStartElement("exception");
				writer.WriteAttributeString("cref", ManagerXmlName.GetTypeName(names[i]));
				if (summaries[i] != null)
				{
					WriteText(writer, summaries[i]);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Events get summary, remarks, example and seealso only; no parameters or exceptions are
		/// written for them.
		/// </summary>
		private static void WriteEvent(XmlTextWriter writer, EventInfo info, DataXmlHelpManager data)
		{
			if (ShowMember(info) == false)
			{
				return;
			}
			DataXmlHelpEvent dataFvent = new DataXmlHelpEvent(info);
			if (data.GetEventHelpDelegate != null)
			{
				data.GetEventHelpDelegate(dataFvent);
			}
			bool hasSummary = IsWriteDescription(dataFvent.Summary);
			bool hasRemarks = IsWriteDescription(dataFvent.Remarks);
			bool hasExample = IsWriteDescription(dataFvent.Example);
			bool started = (hasSummary || hasRemarks) || hasExample;
			if (started)
			{
				WriteStartEvent(writer, info);
			}
			if (hasSummary)
			{
				WriteSummary(writer, dataFvent.Summary);
			}
			if (hasRemarks)
			{
				WriteRemarks(writer, dataFvent.Remarks);
			}
			if (hasExample)
			{
				WriteExample(writer, dataFvent.Example);
			}
			WriteSeeAlso(writer, info, dataFvent.SeeAlso, ref started);
			if (started)
			{
				writer.WriteEndElement();
			}
		}

		private static void WriteStartEvent(XmlTextWriter writer, EventInfo info)
		{
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", ManagerXmlName.Get(info));
		}

		private static void WriteEntEvent(XmlTextWriter writer)
		{
			writer.WriteEndElement();
		}

		/// <summary>
		/// One set of binding flags from AssistantReflection is used for every member lookup in
		/// WriteType.
		/// </summary>
		private static BindingFlags GetBindingFlags()
		{
			return AssistantReflection.GetBindingFlags();
		}

		/// <summary>
		/// Text counts as present when it is non-null and non-empty, so text made only of spaces
		/// still counts.
		/// </summary>
		private static bool IsWriteDescription(string desc)
		{
			return (desc != null) && (desc.Length > 0);
		}

		/// <summary>
		/// Writes the type's own entry, closes it, and then writes fields, methods, constructors,
		/// properties and events in that order, each as a separate member element. A type that
		/// ShowType rejects is skipped along with all its members. A delegate's entry also holds
		/// its method's params and returns, and its members are not listed.
		/// </summary>
		private static void WriteType(XmlTextWriter writer, Type type, DataXmlHelpManager data)
		{
			if (ShowType(type) == false)
			{
				return;
			}
			bool isDelegate = AssistantReflection.IsDelegate(type);
			DataXmlHelpType dataType = new DataXmlHelpType(type, isDelegate);
			if (data.GetTypeHelpDelegate != null)
			{
				data.GetTypeHelpDelegate(dataType);
			}
			bool hasSummary = IsWriteDescription(dataType.Summary);
			bool hasRemarks = IsWriteDescription(dataType.Remarks);
			bool hasExample = IsWriteDescription(dataType.Example);
			bool started = (hasSummary || hasRemarks) || hasExample;
			if (started)
			{
				WriteStartType(writer, type);
			}
			if (hasSummary)
			{
				WriteSummary(writer, dataType.Summary);
			}
			if (isDelegate)
			{
				// A delegate whose method cannot be found gets no params or returns but keeps its
				// other parts.
				MethodInfo delegateMethod = AssistantReflection.GetDelegateMethod(type);
				if (delegateMethod != null)
				{
					WriteParamsAndRet(writer, delegateMethod, data, ref started, true);
				}
			}
			if (hasRemarks)
			{
				WriteRemarks(writer, dataType.Remarks);
			}
			if (hasExample)
			{
				WriteExample(writer, dataType.Example);
			}
			WriteSeeAlso(writer, type, dataType.SeeAlso, ref started);
			if (started)
			{
				WriteEndType(writer);
			}
			if (isDelegate)
			{
				return;
			}
			FieldInfo[] fields = type.GetFields(GetBindingFlags());
			foreach (FieldInfo field in fields)
			{
				WriteField(writer, field, data);
			}
			MethodInfo[] methods = type.GetMethods(GetBindingFlags());
			foreach (MethodInfo method in methods)
			{
				WriteMethod(writer, method, data);
			}
			ConstructorInfo[] constructors = type.GetConstructors(GetBindingFlags());
			foreach (ConstructorInfo constructor in constructors)
			{
				WriteConstructor(writer, constructor, data);
			}
			PropertyInfo[] properties = type.GetProperties(GetBindingFlags());
			foreach (PropertyInfo property in properties)
			{
				WriteProperty(writer, property, data);
			}
			EventInfo[] events = type.GetEvents(GetBindingFlags());
			foreach (EventInfo eventInfo in events)
			{
				WriteEvent(writer, eventInfo, data);
			}
		}

		private static void WriteStartType(XmlTextWriter writer, Type type)
		{
			writer.WriteStartElement("member");
			writer.WriteAttributeString("name", ManagerXmlName.Get(type));
		}

		private static void WriteEndType(XmlTextWriter writer)
		{
			writer.WriteEndElement();
		}

		/// <summary>
		/// Opens the entry for any member kind by dispatching on MemberType; a null member raises
		/// ArgumentException, and a kind not listed opens nothing.
		/// </summary>
		private static void WriteStartMember(XmlTextWriter writer, MemberInfo info)
		{
			if (info == null)
			{
				throw new ArgumentException();
			}
			switch (info.MemberType)
			{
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
				case MemberTypes.Property:
					WriteStartProp(writer, info as PropertyInfo);
					break;
				case MemberTypes.TypeInfo:
				case MemberTypes.NestedType:
					WriteStartType(writer, info as Type);
					break;
			}
		}

		/// <summary>
		/// Each seealso entry goes into a cref attribute as given, without the ManagerXmlName
		/// conversion used for exception names. A null array writes nothing. A Custom member or an
		/// enum field raises ArgumentException, and a null entry raises ArgumentNullException,
		/// before anything is written. An empty array still opens the entry.
		/// </summary>
		private static void WriteSeeAlso(XmlTextWriter writer, MemberInfo info, string[] seealso, ref bool memberStarted)
		{
			if (seealso == null)
			{
				return;
			}
			if (info.MemberType == MemberTypes.Custom ||
				(info.MemberType == MemberTypes.Field && info.ReflectedType != null && info.DeclaringType.IsEnum))
			{
				throw new ArgumentException();
			}
			int i = 0;
			for (; i < seealso.Length; ++i)
			{
				if (seealso[i] == null)
				{
					throw new ArgumentNullException();
				}
			}
			if (!memberStarted)
			{
				WriteStartMember(writer, info);
				memberStarted = true;
			}
			i = 0;
			for (; i < seealso.Length; ++i)
			{
				writer.WriteStartElement("seealso");
				writer.WriteAttributeString("cref", seealso[i]);
				writer.WriteEndElement();
			}
		}

		#endregion

	}
}
