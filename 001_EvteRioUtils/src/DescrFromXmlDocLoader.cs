/*
 * Reads descriptions of reflected members from an XML documentation file. The constructor loads
 * the whole file into fDoc once. Each Get*Description method builds a result object from the
 * reflection item and finds its member element through GetMemberNode. It then copies the child
 * texts into the result, passing each through GetXmlNodeTextWithoutXmlLevelIndents. When no member
 * element matches, the result comes back without any text. Methods and properties also collect
 * exception entries. Parameters and type parameters read one named child of their declaring
 * member's element.
 */
using System;
using System.Xml;
using System.Reflection;

namespace EvteRio.Utils
{
    /// <summary>
    /// Класс для подгрузки описаний из файла XmlDoc.
    /// </summary>
    internal class DescrFromXmlDocLoader
    {
        /// <summary>
        /// Holds the parsed documentation. It is loaded in the constructor and afterwards only read
        /// by every lookup.
        /// </summary>
        XmlDocument fDoc;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="filePath">Путь к файлу.</param>
        public DescrFromXmlDocLoader(string filePath)
        {
            // An empty path is rejected with ArgumentNullException, just like a null one. Any
            // error from XmlDocument.Load propagates out of the constructor, so no instance exists
            // without a loaded document.
            if (String.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }
            fDoc = new XmlDocument();
            fDoc.Load(filePath);
        }

        /// <summary>
        /// Removes the indentation that the XML layout puts before each line, using the first
        /// line's indent as the amount to strip. Example with a two-character NewLine: take the
        /// text NewLine, four spaces, A, NewLine, four spaces, B, NewLine, two spaces. The scan
        /// stops at i=6 on A, so firstLineIndent is Substring(2, 4), which is four spaces. The
        /// result is A, NewLine, B, NewLine, two spaces.
        /// </summary>
        private string GetXmlNodeTextWithoutXmlLevelIndents(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            // InnerXml keeps nested markup as text, so the result can still contain element tags.
            string result = node.InnerXml;
            // Text that does not start with Environment.NewLine, such as a one-line summary, is
            // returned unchanged. Environment.NewLine depends on the platform, so the file's line
            // breaks must match it before any stripping happens.
            if (result.StartsWith(Environment.NewLine))
            {
                string firstLineIndent = null;
                // The scan runs from just after the leading NewLine to the first character that is
                // not a space or tab. If that character sits right after the NewLine, the indent
                // is zero and nothing is stripped. If every remaining character is whitespace, the
                // loop ends without a break and nothing is stripped either.
                for (int i = Environment.NewLine.Length; i < result.Length; i++)
                {
                    if (result[i] != ' ' && result[i] != '\t')
                    {
                        // Do not process zero indent.
                        if (i != Environment.NewLine.Length)
                            firstLineIndent = result.Substring(Environment.NewLine.Length, i - Environment.NewLine.Length);
                        break;
                    }
                }
                if (firstLineIndent != null)
                {
                    // Replace changes every line break followed by exactly this indent. Lines
                    // indented deeper keep the extra indentation. Lines indented less, such as the
                    // closing line, keep all of theirs.
                    result = result.Replace(Environment.NewLine + firstLineIndent, Environment.NewLine);
                    // After Replace the text still starts with a bare NewLine. Removing it makes
                    // the first line the start of the result.
                    result = result.Substring(Environment.NewLine.Length);
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для указанного типа.
        /// </summary>
        /// <param name="type">Тип, для которого необходимо описание.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="type"/> имеет значение null.</exception>
        public DataXmlHelpType GetTypeDescription(Type type)
        {
            // Type descriptions read summary, remarks, example and seealso, but no exception
            // entries.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            DataXmlHelpType result = new DataXmlHelpType(type);
            // The type itself is passed as the MemberInfo, since Type derives from MemberInfo.
            XmlNode member = GetMemberNode(type);
            if (member != null)
            {
                // SelectSingleNode with a bare name looks only at direct children and takes the
                // first match, so a second summary element is ignored. A missing child leaves that
                // property as the constructor set it.
                XmlNode node = member.SelectSingleNode("summary");
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("remarks");
                if (node != null)
                {
                    result.Remarks = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("example");
                if (node != null)
                {
                    result.Example = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }

                XmlNodeList nodes = member.SelectNodes("seealso");
                if (nodes != null && nodes.Count > 0)
                {
                    // There is one slot per seealso element, in document order, and each holds the
                    // raw cref value exactly as written in the file.
                    result.SeeAlso = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        result.SeeAlso[i] = nodes[i].Attributes["cref"].Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для указанного метода.
        /// </summary>
        /// <param name="method">Метод, для которого у нас есть description.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="method"/> имеет значение null.</exception>
        public DataXmlHelpMethod GetMethodDescription(MethodInfo method)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }
            DataXmlHelpMethod result = new DataXmlHelpMethod(method);
            XmlNode member = GetMemberNode(method);
            if (member != null)
            {
                XmlNode node = member.SelectSingleNode("summary");
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("remarks");
                if (node != null)
                {
                    result.Remarks = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("example");
                if (node != null)
                {
                    result.Example = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }

                XmlNodeList nodes = member.SelectNodes("seealso");
                if (nodes != null && nodes.Count > 0)
                {
                    result.SeeAlso = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        result.SeeAlso[i] = nodes[i].Attributes["cref"].Value;
                    }
                }

                // ExceptionsNames and ExceptionsSummaries are parallel arrays of equal length.
                // Slot i holds the cref of the i-th exception element together with that element's
                // text.
                nodes = member.SelectNodes("exception");
                if (nodes != null && nodes.Count > 0)
                {
                    result.ExceptionsNames = new string[nodes.Count];
                    result.ExceptionsSummaries = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // Each exception element's own text becomes the summary, and its cref
                        // becomes the name.
                        result.ExceptionsNames[i] = nodes[i].Attributes["cref"].Value;
                        result.ExceptionsSummaries[i] = GetXmlNodeTextWithoutXmlLevelIndents(nodes[i]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для указанного свойства.
        /// </summary>
        /// <param name="property">Свойство, для которого у нас есть description.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="property"/> имеет значение null.</exception>
        public DataXmlHelpProperty GetPropertyDescription(PropertyInfo property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            // Properties read the same elements as methods, including exception entries. Their
            // parameters and return value are read only through GetParamDescription.
            DataXmlHelpProperty result = new DataXmlHelpProperty(property);
            XmlNode member = GetMemberNode(property);
            if (member != null)
            {
                XmlNode node = member.SelectSingleNode("summary");
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("remarks");
                if (node != null)
                {
                    result.Remarks = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("example");
                if (node != null)
                {
                    result.Example = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }

                XmlNodeList nodes = member.SelectNodes("seealso");
                if (nodes != null && nodes.Count > 0)
                {
                    result.SeeAlso = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        result.SeeAlso[i] = nodes[i].Attributes["cref"].Value;
                    }
                }

                nodes = member.SelectNodes("exception");
                if (nodes != null && nodes.Count > 0)
                {
                    result.ExceptionsNames = new string[nodes.Count];
                    result.ExceptionsSummaries = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        result.ExceptionsNames[i] = nodes[i].Attributes["cref"].Value;
                        result.ExceptionsSummaries[i] = GetXmlNodeTextWithoutXmlLevelIndents(nodes[i]);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для указанного поля.
        /// </summary>
        /// <param name="field">Поле, для которого у нас есть description.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="field"/> имеет значение null.</exception>
        public DataXmlHelpField GetFieldDescription(FieldInfo field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            // ReflectedType.IsEnum tells the result whether the field was obtained from an enum
            // type. Fields, like types and events, get no exception entries.
            DataXmlHelpField result = new DataXmlHelpField(field, field.ReflectedType.IsEnum);
            XmlNode member = GetMemberNode(field);
            if (member != null)
            {
                XmlNode node = member.SelectSingleNode("summary");
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("remarks");
                if (node != null)
                {
                    result.Remarks = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("example");
                if (node != null)
                {
                    result.Example = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }

                XmlNodeList nodes = member.SelectNodes("seealso");
                if (nodes != null && nodes.Count > 0)
                {
                    result.SeeAlso = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        result.SeeAlso[i] = nodes[i].Attributes["cref"].Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для указанного события.
        /// </summary>
        /// <param name="event">Событие, для которого у нас есть description.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="event"/> имеет значение null.</exception>
        public DataXmlHelpEvent GetEventDescription(EventInfo @event)
        {
            if (@event == null)
            {
                throw new ArgumentNullException("@event");
            }
            // Events read summary, remarks, example and seealso only.
            DataXmlHelpEvent result = new DataXmlHelpEvent(@event);
            XmlNode member = GetMemberNode(@event);
            if (member != null)
            {
                XmlNode node = member.SelectSingleNode("summary");
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("remarks");
                if (node != null)
                {
                    result.Remarks = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
                node = member.SelectSingleNode("example");
                if (node != null)
                {
                    result.Example = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }

                XmlNodeList nodes = member.SelectNodes("seealso");
                if (nodes != null && nodes.Count > 0)
                {
                    result.SeeAlso = new string[nodes.Count];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        result.SeeAlso[i] = nodes[i].Attributes["cref"].Value;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для параметра метода. Если параметр равен null, - описание загружается как
        /// описание возвращаемого значения.
        /// </summary>
        /// <param name="parameter">Параметр метода.</param>
        /// <param name="declareMember">Член состава, в котором определен параметр, для которого необходимо описание.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="declareMember"/> имеет значение null.</exception>
        public DataXmlHelpParam GetParamDescription(ParameterInfo parameter, MemberInfo declareMember)
        {
            // Only declareMember is required. A null parameter is allowed and switches the lookup
            // from a param element to the returns element.
            if (declareMember == null)
            {
                throw new ArgumentNullException("declareMember");
            }
            // The result is created before the lookup, so it is returned even when the member
            // element or the named child is missing.
            DataXmlHelpParam result = new DataXmlHelpParam(parameter, declareMember);
            XmlNode member = GetMemberNode(declareMember);
            if (member != null)
            {
                XmlNode node;
                if (parameter != null)
                {
                    // For a parameter named count, the query is param[@name='count'] inside the
                    // declaring member's element. The name is taken directly from
                    // ParameterInfo.Name.
                    node = member.SelectSingleNode(String.Format("{0}[@{1}='{2}']", "param", "name", parameter.Name));
                }
                else
                {
                    // Without a parameter the returns element is read, so the summary describes
                    // the return value.
                    node = member.SelectSingleNode(String.Format("{0}", "returns"));
                }
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
            }
            return result;
        }

        /// <summary>
        /// Получить описание для параметра обобщенного типа. Описание будет загружено только для указанного члена состава,
        /// даже если тип используется в нем более чем в одном ракурсе.
        /// </summary>
        /// <param name="typeParameter">Параметр обобщенного типа.</param>
        /// <param name="declareMember">Член состава, в котором определен параметр, для которого необходимо описание.</param>
        /// <exception cref="T:ArgumentNullException"><paramref name="typeParameter"/> или <paramref name="declareMember"/>
        /// имеют значение null.</exception>
        public DataXmlHelpTypeParam GetTypeParamDescription(Type typeParameter, MemberInfo declareMember)
        {
            if (typeParameter == null)
            {
                throw new ArgumentNullException("typeParameter");
            }
            if (declareMember == null)
            {
                throw new ArgumentNullException("declareMember");
            }
            // The typeparam element is searched only inside declareMember's own element, so a type
            // parameter declared on an enclosing type is not found through one of its methods. For
            // T the query is typeparam[@name='T'].
            DataXmlHelpTypeParam result = new DataXmlHelpTypeParam(typeParameter, declareMember);
            XmlNode member = GetMemberNode(declareMember);
            if (member != null)
            {
                XmlNode node = member.SelectSingleNode(String.Format("{0}[@{1}='{2}']", "typeparam", "name", typeParameter.Name));
                if (node != null)
                {
                    result.Summary = GetXmlNodeTextWithoutXmlLevelIndents(node);
                }
            }
            return result;
        }

        /// <summary>
        /// Получить "xml node" для указанного члена состава загруженного класса.
        /// </summary>
        /// <param name="member">Член состава.</param>
        /// <returns>Объект <see cref="T:XmlNode"/> или <b>null</b>, если нода не найдена.</returns>
        public XmlNode GetMemberNode(MemberInfo member)
        {
            // Builds the XPath members/member[@name='N'] relative to the root element, where N is
            // what XmlHelpNameManager.Get returns for the member. SelectSingleNode returns the
            // first match or null, and every caller treats null as a member with no documentation.
            return fDoc.DocumentElement.SelectSingleNode(String.Format("{0}/{1}[@{2}='{3}']",
                "members", "member", "name", XmlHelpNameManager.Get(member)));
        }
    }
}
