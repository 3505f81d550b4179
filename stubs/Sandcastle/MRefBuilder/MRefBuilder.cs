// Stand-in for Sandcastle's MRefBuilder.exe (Sandcastle exists only on Windows): writes the
// namespaces, types and members of the given assemblies into a reflection XML file.
// Usage: MRefBuilder "a.dll" ["b.dll" ...] /out:reflection.xml
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

static class MRefBuilder
{
	const BindingFlags cMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	static int Main(string[] args)
	{
		string output = null;
		List<Assembly> assemblies = new List<Assembly>();
		foreach (string argument in args)
		{
			string value = ToolPath.Option(argument, "out");
			if (value != null)
				output = ToolPath.Local(value);
			else
				assemblies.Add(Assembly.LoadFrom(ToolPath.Local(argument)));
		}
		if (output == null || assemblies.Count == 0)
		{
			Console.Error.WriteLine("Usage: MRefBuilder assembly... /out:file");
			return 1;
		}

		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		using (XmlWriter writer = XmlWriter.Create(output, settings))
		{
			writer.WriteStartElement("reflection");
			writer.WriteStartElement("assemblies");
			foreach (Assembly assembly in assemblies)
			{
				writer.WriteStartElement("assembly");
				writer.WriteAttributeString("name", assembly.GetName().Name);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteStartElement("apis");
			Type[] types = assemblies.SelectMany(a => a.GetExportedTypes()).OrderBy(t => t.FullName).ToArray();
			foreach (IGrouping<string, Type> ns in types.GroupBy(t => t.Namespace ?? ""))
			{
				WriteApi(writer, "N:" + ns.Key, ns.Key, "namespace", null, null, ns.Select(t => TypeId(t)));
				foreach (Type type in ns)
				{
					Console.WriteLine("Reflecting " + type.FullName);
					MemberInfo[] members = Documented(type);
					WriteApi(writer, TypeId(type), type.Name, "type", TypeKind(type), "N:" + ns.Key, members.Select(m => MemberId(m)));
					foreach (MemberInfo member in members)
						WriteApi(writer, MemberId(member), member is ConstructorInfo ? type.Name : member.Name, "member", member.MemberType.ToString().ToLowerInvariant(), TypeId(type), null);
				}
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		return 0;
	}

	/// <summary>
	/// Each api gets only an id, a name, a group and subgroup, its container and its element list.
	/// Sandcastle's MRefBuilder also writes data such as signatures, parameters, return types and
	/// attributes.
	/// </summary>
	static void WriteApi(XmlWriter writer, string id, string name, string group, string subgroup, string container, IEnumerable<string> elements)
	{
		writer.WriteStartElement("api");
		writer.WriteAttributeString("id", id);
		writer.WriteStartElement("apidata");
		writer.WriteAttributeString("name", name);
		writer.WriteAttributeString("group", group);
		if (subgroup != null)
			writer.WriteAttributeString("subgroup", subgroup);
		writer.WriteEndElement();
		if (container != null)
		{
			writer.WriteStartElement("containers");
			writer.WriteStartElement(group == "type" ? "namespace" : "type");
			writer.WriteAttributeString("api", container);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		if (elements != null)
		{
			writer.WriteStartElement("elements");
			foreach (string element in elements)
			{
				writer.WriteStartElement("element");
				writer.WriteAttributeString("api", element);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// The public and protected members a type declares, less accessors.
	/// </summary>
	static MemberInfo[] Documented(Type type)
	{
		return type.GetMembers(cMembers).Where(m =>
			!(m is Type) &&
			!(m is MethodBase && (((MethodBase)m).IsSpecialName && !(m is ConstructorInfo) || !(((MethodBase)m).IsPublic || ((MethodBase)m).IsFamily))) &&
			!(m is FieldInfo && (((FieldInfo)m).IsSpecialName || !(((FieldInfo)m).IsPublic || ((FieldInfo)m).IsFamily))) &&
			!(m is PropertyInfo && !((PropertyInfo)m).GetAccessors(true).Any(a => a.IsPublic || a.IsFamily)) &&
			!(m is EventInfo && !(((EventInfo)m).GetAddMethod(true).IsPublic || ((EventInfo)m).GetAddMethod(true).IsFamily)))
			.OrderBy(m => m.Name).ToArray();
	}

	static string TypeKind(Type type)
	{
		if (type.IsEnum) return "enumeration";
		if (type.IsInterface) return "interface";
		if (type.IsValueType) return "structure";
		if (typeof(Delegate).IsAssignableFrom(type)) return "delegate";
		return "class";
	}

	static string TypeId(Type type)
	{
		return "T:" + TypeName(type);
	}

	static string TypeName(Type type)
	{
		return (type.DeclaringType != null ? TypeName(type.DeclaringType) + "." : string.IsNullOrEmpty(type.Namespace) ? "" : type.Namespace + ".") + type.Name;
	}

	/// <summary>
	/// The documentation comment id of a member, e.g. M:Ns.Type.Method(System.Int32).
	/// </summary>
	static string MemberId(MemberInfo member)
	{
		string prefix = member is MethodBase ? "M:" : member is PropertyInfo ? "P:" : member is FieldInfo ? "F:" : "E:";
		string name = member is ConstructorInfo ? "#ctor" : member.Name;
		MethodBase method = member as MethodBase;
		if (method != null && method.IsGenericMethodDefinition)
			name += "``" + method.GetGenericArguments().Length;
		ParameterInfo[] parameters = method != null ? method.GetParameters() : member is PropertyInfo ? ((PropertyInfo)member).GetIndexParameters() : new ParameterInfo[0];
		string list = parameters.Length == 0 ? "" : "(" + string.Join(",", parameters.Select(p => ParameterTypeName(p.ParameterType))) + ")";
		return prefix + TypeName(member.DeclaringType) + "." + name + list;
	}

	static string ParameterTypeName(Type type)
	{
		if (type.IsByRef) return ParameterTypeName(type.GetElementType()) + "@";
		if (type.IsPointer) return ParameterTypeName(type.GetElementType()) + "*";
		if (type.IsArray) return ParameterTypeName(type.GetElementType()) + "[" + new string(',', type.GetArrayRank() - 1) + "]";
		if (type.IsGenericParameter) return (type.DeclaringMethod != null ? "``" : "`") + type.GenericParameterPosition;
		string name = TypeName(type);
		if (type.IsGenericType)
		{
			int tick = name.IndexOf('`');
			name = (tick < 0 ? name : name.Substring(0, tick)) + "{" + string.Join(",", type.GetGenericArguments().Select(ParameterTypeName)) + "}";
		}
		return name;
	}
}
