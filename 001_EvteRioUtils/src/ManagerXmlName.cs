using System;
using System.Text;
using System.Reflection;

namespace EvteRio.Utils
{
	/// <summary>
	/// Provides functionality for generating names of assembly's members as xml documentation would name them.
	/// </summary>
	internal class ManagerXmlName
	{

		/// <summary>
		/// Type xml name prefix.
		/// </summary>
		private const string cTypePrefix = "T:";
		/// <summary>
		/// Field xml name prefix.
		/// </summary>
		private const string cFieldPrefix = "F:";
		/// <summary>
		/// Method xml name prefix.
		/// </summary>
		private const string cMethodPrefix = "M:";
		/// <summary>
		/// Event xml name prefix.
		/// </summary>
		private const string cEventPrefix = "E:";
		/// <summary>
		/// Property xml name prefix.
		/// </summary>
		private const string cPropertyPrefix = "P:";
		/// <summary>
		/// Namespace xml name prefix.
		/// </summary>
		private const string cNamespacePrefix = "N:";

		/// <summary>
		/// Delimiter character.
		/// </summary>
		private const char cDelimiter = '.';
		/// <summary>
		/// Nested Type delimiter character.
		/// </summary>
		private const char cNestedDelimiter = '+';
		/// <summary>
		/// Used for member's names that contains '.' in their name.
		/// Is used to replace '.' in the meber's name.
		/// </summary>
		private const char cPeriodSubstitute = '#';

		/// <summary>
		/// Returns the xml name of the specified namespace.
		/// Identical to full namespace name but with prefix.
		/// </summary>
		/// <param name="namespace">namespace</param>
		/// <returns>xml name of the specified namespace</returns>
		public static string Get(string @namespace)
		{

			return cNamespacePrefix + @namespace;

		}

		/// <summary>
		/// Returns the xml name of the specified member.
		/// </summary>
		/// <param name="member">member</param>
		/// <returns>xml name of the specified member or its type, field, event, method or property</returns>
		public static string Get(MemberInfo member)
		{

			StringBuilder result = new StringBuilder();

			// Member kinds not listed here get no prefix at all, and the name is still built.
			switch (member.MemberType)
			{
				case System.Reflection.MemberTypes.TypeInfo:
					result.Append(cTypePrefix);
					break;
				case System.Reflection.MemberTypes.NestedType:
					result.Append(cTypePrefix);
					break;
				case System.Reflection.MemberTypes.Event:
					result.Append(cEventPrefix);
					break;
				case System.Reflection.MemberTypes.Field:
					result.Append(cFieldPrefix);
					break;
				case System.Reflection.MemberTypes.Constructor:
				case System.Reflection.MemberTypes.Method:
					result.Append(cMethodPrefix);
					break;
				case System.Reflection.MemberTypes.Property:
					result.Append(cPropertyPrefix);
					break;
			}

			// Nested and member names take the declaring type's full name, so a nested type yields
			// "Outer+Inner." before the plus is replaced below.
			if (member.DeclaringType != null)
			{
				result.Append(member.DeclaringType.FullName);
				result.Append(cDelimiter);
			}
			else
			{
				// Only a top-level type reaches here; a type in the global namespace gets no
				// namespace part.
				Type type = member as Type;
				if ((type != null) && (type.Namespace != null))
				{
					result.Append(type.Namespace);
					result.Append(cDelimiter);
				}
			}

			// A dot inside the member's own name, as in ".ctor", becomes '#' so it is not read as
			// a namespace separator: ".ctor" gives "#ctor".
			result.Append(member.Name.Replace(cDelimiter, cPeriodSubstitute));
			// Runs over the whole builder, prefix included, so every nested '+' becomes '.'.
			result.Replace(cNestedDelimiter, cDelimiter);

			if (member.MemberType == System.Reflection.MemberTypes.Method || member.MemberType == System.Reflection.MemberTypes.Constructor)
			{

				result.Append(GetMethodParametersString(((MethodBase)member).GetParameters()));

			}
			else if (member.MemberType == System.Reflection.MemberTypes.Property)
			{

				// Indexer parameters are appended the same way as method parameters; a property
				// without them adds nothing.
				result.Append(GetMethodParametersString(AssistantReflection.GetParameters(member as PropertyInfo)));

			}

			return result.ToString();

		}

		/// <summary>
		/// Builds a type name from a full name string, turning nested '+' into '.': "A.B+C" gives
		/// "T:A.B.C". Null and empty input both throw ArgumentNullException.
		/// </summary>
		public static string GetTypeName(string fullName)
		{
			if (fullName == null)
			{
				throw new ArgumentNullException("ManagerXmlName.GetTypeName(fullName)");
			}
			if (fullName.Length == 0)
			{
				throw new ArgumentNullException("ManagerXmlName.GetTypeName(fullName)");
			}
			fullName = fullName.Replace(cNestedDelimiter, cDelimiter);
			return cTypePrefix + fullName;
		}

		/// <summary>
		/// Returns the parameters of the specified method as xml string.
		/// </summary>
		/// <param name="parameters">method's parameters</param>
		/// <returns>parameters of the specified method as xml string or string.empty if no paramters were passed</returns>
		private static string GetMethodParametersString(ParameterInfo[] parameters)
		{
			// No parentheses are written for an empty list, so a parameterless method ends right
			// after its name.
			if (parameters.Length > 0)
			{

				StringBuilder result = new StringBuilder("(");

				for (int i = 0; i < parameters.Length; i++)
				{
					ParameterInfo param = parameters[i];
					result.Append(GetFullName(param.ParameterType));
					if (i + 1 < parameters.Length)
					{
						result.Append(",");
					}
				}

				result.Append(")");

				return result.ToString();
			}

			return string.Empty;
		}
		private static string GetFullName(Type type)
		{
			// A generic parameter is written by position only: the second type parameter gives
			// "`1".
			if (type.IsGenericParameter == true)
				return "`" + type.GenericParameterPosition.ToString();
			// Nested Types. FullName is null for an open constructed type such as a list of T,
			// which then goes by its namespace and name.
			string name = type.FullName ?? (type.Namespace + "." + type.Name);
			// Keeps everything up to and including the last dot and then appends the short name,
			// so nested types read "Outer.Inner".
			name = name.Replace("+", ".");
			int c = name.LastIndexOf(".");
			name = name.Remove(c + 1, name.Length - c - 1);
			// new FullName with [ ]
			if (type.IsByRef == true)
			{
				// A by-ref parameter is written as its element type's name followed by "@", as in
				// "Int32@".
				name = name + type.GetElementType().Name + "@";
			}
			else
			{
				name += type.Name;
			}
			// Array or Multidimensional Arrays
			Type tt = type;
			while (tt.HasElementType && !tt.IsArray)
				tt = tt.GetElementType();
			// A by-ref or pointer is unwrapped down to the array; then each bracket and comma gets
			// a "0:" lower bound, so "[,]" becomes "[0:,0:]".
			if (tt.IsArray && tt.GetArrayRank() > 1)
			{
				name = name.Replace("[", "[0:"); name = name.Replace(",", ",0:");
			}

			return name;
		}//GetFullName()

	}

}
