/*
 * Builds the text labels that identify namespaces, parameters and reflected members. A namespace
 * label is the namespace itself, with "-" standing for null. A parameter label is its position
 * plus its name. A member label is its name, optionally prefixed with its declaring-type path and
 * followed by a parenthesised list of parameter names or full type names. The MemberInfo overload
 * dispatches to the overload for types, events, fields, methods and constructors, or properties.
 */
using System;
using System.Reflection;
using System.Text;

namespace EvteRio.Utils
{
	internal class ManagerLabel
	{
		private const char		cNestedDelimiter	= '+';
		private const char		cDelimiter			= '.';
		
		private const string	cReturn				= "Return";

		private ManagerLabel()
		{
		}

		/// <summary>
		/// Reverses GetLabel(string): "-" maps back to null, and any other label is returned
		/// unchanged as the namespace.
		/// </summary>
		public static string GetNamespace(string label)
		{
			if(label == "-") { return null; }
			return label;
		}

		public static string GetLabel(string nspace)
		{
			if(nspace == null) { return "-"; }
			return nspace;
		}

		public static string GetLabel(ParameterInfo param, bool strong)
		{
			// A null parameter stands for the return value. Example: parameter 2 named "count"
			// gives "2count" when strong is true and "2: count" otherwise.
			if(param == null) { return ManagerLabel.cReturn; }

			if(strong)
			{
				return param.Position + param.Name;
			}
			else
			{
				return param.Position + ": " + param.Name;
			}
		}

		public static string GetParamName(string label)
		{
			#region Check params
			if(label == null) { throw new ArgumentNullException("ManagerLabel.GetParamName(label)"); }
			#endregion

			// Skips leading digits, colons and spaces, so "2: count" and "2count" both give
			// "count"; a label made only of those characters gives an empty string.
			for(int i = 0; i < label.Length; i++)
			{
				if(label[i] == ':' || label[i] == ' ' || Char.IsNumber(label[i])) { continue; }
				else
				{
					return label.Substring(i);
				}
			}
			return string.Empty;
		}

		public static string GetLabel(MemberInfo member, bool writeParamsTypes, bool addReflectedType)
		{
			Type type = member as Type;
			if(type != null) { return ManagerLabel.GetLabel(type, addReflectedType); }

			EventInfo ei = member as EventInfo;
			if(ei != null) { return ManagerLabel.GetLabel(ei, addReflectedType); }

			FieldInfo fi = member as FieldInfo;
			if(fi != null) { return ManagerLabel.GetLabel(fi, addReflectedType); }

			System.Reflection.MethodBase mbase = member as System.Reflection.MethodBase;
			if(mbase != null) { return ManagerLabel.GetLabel(mbase, writeParamsTypes, addReflectedType); }

			PropertyInfo pi = member as PropertyInfo;
			if(pi != null) { return ManagerLabel.GetLabel(pi, writeParamsTypes, addReflectedType); }

			throw new ArgumentException("ManagerLabel.GetLabel(member)");
		}

		public static string GetLabel(Type type, bool addReflectedType)
		{
			#region Check params
			if(type == null) { throw new ArgumentNullException("ManagerLabel.GetLabel(type)"); }
			#endregion

			StringBuilder label = new StringBuilder();
			// Open generic types drop the backtick suffix and list their type parameter names, so
			// List`1 becomes "List<T>"; closed generics keep their raw Name, such as "List`1".
			if(type.ContainsGenericParameters)
			{
				int pos = type.Name.IndexOf("`");
				if(pos > 0)
				{
					label.Append(type.Name.Substring(0, pos));
				}
				else
				{
					label.Append(type.Name);
				}
				label.Append("<");

				Type[] gentypes = type.GetGenericArguments();
				for(int i = 0; i < gentypes.Length; i++)
				{
					label.Append(gentypes[i].Name);
					if(i < gentypes.Length - 1)
					{
						label.Append(", ");
					}
				}
				label.Append(">");
			}
			else
			{
				label.Append(type.Name);
			}

			if(addReflectedType)
			{
				// Prepends each declaring type followed by "+", walking outward: Inner nested in
				// Outer nested in Top gives "Top+Outer+Inner".
				for(Type itype = type; itype.DeclaringType != null; itype = itype.DeclaringType)
				{
					label.Insert(0, ManagerLabel.cNestedDelimiter);
					label.Insert(0, itype.DeclaringType.Name);
				}
			}
			return label.ToString();
		}

		public static string GetLabel(EventInfo events, bool addReflectedType)
		{
			#region Check params
			if(events == null) { throw new ArgumentNullException("ManagerLabel.GetLabel(event)"); }
			#endregion

			if(addReflectedType)
			{
				return ManagerLabel.GetLabelReflectedType(events) + events.Name;
			}
			else
			{
				return events.Name;
			}
		}

		public static string GetLabel(FieldInfo field, bool addReflectedType)
		{
			#region Check params
			if(field == null) { throw new ArgumentNullException("ManagerLabel.GetLabel(field)"); }
			#endregion

			if(addReflectedType)
			{
				return ManagerLabel.GetLabelReflectedType(field) + field.Name;
			}
			else
			{
				return field.Name;
			}
		}
		
		public static string GetLabel(System.Reflection.MethodBase method, bool writeParamsTypes, bool addReflectedType)
		{
			#region Check params
			if(method == null) { throw new ArgumentNullException("ManagerLabel.GetLabel(metod)"); }
			#endregion

			StringBuilder label = new StringBuilder();
			if(addReflectedType)
			{
				label.Append(ManagerLabel.GetLabelReflectedType(method));
			}
			label.Append(method.Name);
			ManagerLabel.AppendParamsToName(method.GetParameters(), label, writeParamsTypes);
			return label.ToString();
		}

		public static string GetLabel(PropertyInfo prop, bool writeParamsTypes, bool addReflectedType)
		{
			#region Check params
			if(prop == null) { throw new ArgumentNullException("ManagerLabel.GetLabel(prop)"); }
			#endregion

			StringBuilder label = new StringBuilder();
			if(addReflectedType)
			{
				label.Append(ManagerLabel.GetLabelReflectedType(prop));
			}

			label.Append(prop.Name);
			// Takes the parameters from the accessor returned by
			// AssistantReflection.GetPropertyMethod, so indexer parameters appear in the label;
			// without an accessor only the name is used.
			MethodInfo method = AssistantReflection.GetPropertyMethod(prop);
			if(method != null)
			{
				ManagerLabel.AppendParamsToName(method.GetParameters(), label, writeParamsTypes);
			}
			return label.ToString();
		}

		public static void AppendParamsToName(ParameterInfo[] parameters, StringBuilder stringBulder, bool writeTypes)
		{
			#region Check params
			if(parameters == null) { throw new ArgumentNullException("ManagerLabel.AppendParamsToName(params)"); }
			if(stringBulder == null) { throw new ArgumentNullException("ManagerLabel.AppendParamsToName(stringBulder)"); }
			for(int i = 0; i < parameters.Length; i++)
			{
				if(parameters[i] == null) { throw new ArgumentNullException("ManagerLabel.AppendParamsToName(params)"); }
			}
			#endregion

			// No parentheses are written for an empty list, so a parameterless method M is
			// labelled "M", not "M()".
			if(parameters.Length > 0)
			{
				stringBulder.Append("(");
				for(int i = 0; i < parameters.Length; i++)
				{
					if(i != 0)
					{
						stringBulder.Append(", ");
					}
					if(writeTypes)
					{
						// FullName can be null for generic parameter types, which are then written
						// by their name.
						stringBulder.Append(parameters[i].ParameterType.FullName ?? parameters[i].ParameterType.ToString());
					}
					else
					{
						stringBulder.Append(parameters[i].Name);
					}
				}
				stringBulder.Append(")");
			}
		}

		private static string GetLabelReflectedType(MemberInfo member)
		{
			if(member.ReflectedType != null)
			{
				// The namespace and its dot are cut from FullName, e.g. "A.B.Outer+Inner" gives
				// "Outer+Inner."; a type in the global namespace keeps its FullName.
				if(member.ReflectedType.Namespace == null)
				{
					return member.ReflectedType.FullName + ManagerLabel.cDelimiter;
				}
				return member.ReflectedType.FullName.Substring(member.ReflectedType.Namespace.Length + 1) + ManagerLabel.cDelimiter;
			}
			return string.Empty;
		}
	}
}
