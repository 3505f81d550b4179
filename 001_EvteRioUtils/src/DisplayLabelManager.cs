/*
 * Builds and parses the text labels shown for namespaces, parameters, type parameters and
 * reflected members in help nodes. The namespace, parameter and type parameter helpers come in
 * pairs: one turns a value into a label and the other turns the label back, such as a null
 * namespace to "-" and back, or "1: count" to "count". The member labels dispatch on the runtime
 * kind of a MemberInfo. They can prefix the declaring or reflected type and append a parenthesised
 * parameter list. All members are static, and the private constructor keeps the class from being
 * instantiated.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace EvteRio.Utils
{
  /// <summary>
  /// Works witn labels, to be shown in help nodes.
  /// </summary>
  internal class DisplayLabelManager
  {
    ////*//// CONSTRUCTORS ////*////

    #region Constructors

    private DisplayLabelManager() { }

    #endregion

    ////*//// CONSTANTS ////*////

    /// <summary>
    /// Type delimiter to use when builting namespace label.
    /// </summary>
    private const char cNestedDelimiter = '+';

    /// <summary>
    /// Dot delimiter to use when builting namespace label.
    /// </summary>
    private const char cDelimiter = '.';

    /// <summary>
    /// Label of the return value.
    /// </summary>
    private const string cReturn = "Return";

    /// <summary>
    /// Generic parameter position delimiter.
    /// </summary>
    private const string cGenericParamPositionDelimiter = " (generic): ";

    ////*//// NAMESPACE LABELS ////*////
    #region Namespace labels

    /// <summary>
    /// Gets namespace from label.
    /// </summary>
    public static string GetNamespace(string label)
    {
      // The "-" label stands for the global namespace; it reverses GetLabel(string), which turns
      // null into "-".
      if (label == "-")
        return null;
      else
        return label;
    }

    #endregion

    ////*//// TYPES LABELS ////*////

    #region Method and parameter labels

    public static string GetLabelByXmlMemberName(string name)
    {
      // Drops the first two characters, so a documentation ID such as "T:Ns.Type" becomes
      // "Ns.Type"; a name shorter than two characters makes Substring throw.
      return name.Substring(2);
    }

    /// <summary>
    /// Gets label from namespace.
    /// </summary>
    public static string GetLabel(string @namespace)
    {
      if (@namespace == null)
        return "-";
      else
        return @namespace;
    }

    /// <summary>
    /// Gets label for type parameter.
    /// </summary>
    public static string GetLabel(ParameterInfo param, bool strong)
    {
      // A null parameter gets the fixed "Return" label instead of a position and name.
      if (param == null)
        return cReturn;
      // The strong form joins position and name with nothing between them, e.g. position 1 and
      // name "count" give "1count"; the other form gives "1: count".
      if (strong)
        return param.Position + param.Name;
      else
        return param.Position + ": " + param.Name;
    }

    /// <summary>
    /// Same scheme for generic type parameters, using the generic position: "T" at position 0 gives
    /// "0T" or "0 (generic): T".
    /// </summary>
    public static string GetTypeParamLabel(Type typeParam, bool strong)
    {
      if (strong)
        return typeParam.GenericParameterPosition + typeParam.Name;
      else
        return typeParam.GenericParameterPosition + cGenericParamPositionDelimiter + typeParam.Name;
    }

    /// <summary>
    /// Gets param name.
    /// </summary>
    public static string GetParamName(string label)
    {
      if (label == null)
        throw new ArgumentNullException("DisplayLabelManager.GetParamName(label)");

      // Skips leading digits, colons and spaces and returns the rest, so both "1count" and "1:
      // count" give "count"; a label made only of those characters gives an empty string.
      for (int i = 0; i < label.Length; i++)
        if (label[i] != ':' && label[i] != ' ' && (!Char.IsNumber(label[i])))
          return label.Substring(i);
      return string.Empty;
    }

    public static string GetTypeParamName(string label)
    {
      if (label == null)
        throw new ArgumentNullException("DisplayLabelManager.GetTypeParamName(label)");

      // Skips only leading digits, so the strong form "0T" gives back "T".
      for (int i = 0; i < label.Length; i++)
        if (!Char.IsNumber(label[i]))
          return label.Substring(i);
      return string.Empty;
    }

    #endregion

    #region Additional labels (not in help tree)

    /// <summary>
    /// Gets label for member.
    /// </summary>
    public static string GetLabel(MemberInfo member, bool writeParamsTypes, bool addReflectedType)
    {
      // Type is tested first; constructors and methods both go to the MethodBase overload, and any
      // other MemberInfo kind throws.
      if (member is Type)
        return GetLabel((Type)member, addReflectedType);
      else if (member is EventInfo)
        return GetLabel((EventInfo)member, addReflectedType);
      else if (member is FieldInfo)
        return GetLabel((FieldInfo)member, addReflectedType);
      else if (member is MethodBase)
        return GetLabel((MethodBase)member, writeParamsTypes, addReflectedType);
      else if (member is PropertyInfo)
        return GetLabel((PropertyInfo)member, writeParamsTypes, addReflectedType);
      else
        throw new ArgumentException("DisplayLabelManager.GetLabel(member)");
    }

    /// <summary>
    /// Gets label for type.
    /// </summary>
    public static string GetLabel(Type type, bool addReflectedType)
    {
      if (type == null)
        throw new ArgumentNullException("DisplayLabelManager.GetLabel(type)");

      StringBuilder result = new StringBuilder();

      // Only types with unbound parameters get the angle bracket form, and their Name carries a
      // backtick arity suffix, e.g. "Dictionary`2" becomes "Dictionary<TKey, TValue>". A closed
      // generic falls to the plain Name branch below, suffix included.
      if (type.ContainsGenericParameters)
      {
        int nameEnd = type.Name.IndexOf("`");
        if (nameEnd > 0)
          result.Append(type.Name.Substring(0, nameEnd));
        else
          result.Append(type.Name);
        result.Append("<");
        Type[] genericTypes = type.GetGenericArguments();
        for (int i = 0; i < genericTypes.Length; i++)
        {
          result.Append(genericTypes[i].Name);
          if(i < genericTypes.Length - 1)
            result.Append(", ");
        }
        result.Append(">");
      }
      else
        result.Append(type.Name);

      if (addReflectedType)
      {
        Type current = type;
        while (current.DeclaringType != null)
        {
          // Each declaring type goes in front of the text, delimiter first so the name ends up
          // ahead of it; Inner nested in Outer gives "Outer+Inner", and deeper nesting repeats
          // outward.
          result.Insert(0, cNestedDelimiter);
          result.Insert(0, current.DeclaringType.Name);
          current = current.DeclaringType;
        }
      }

      return result.ToString();
    }

    /// <summary>
    /// Gets label for event.
    /// </summary>
    public static string GetLabel(EventInfo @event, bool addReflectedType)
    {
      if (@event == null)
        throw new ArgumentNullException("DisplayLabelManager.GetLabel(event)");

      // With addReflectedType the name is prefixed by the reflected type's name within its
      // namespace, e.g. "Outer+Inner.Changed".
      if (addReflectedType)
        return GetLabelReflectedType(@event) + @event.Name;
      return @event.Name;
    }

    /// <summary>
    /// Gets label for field.
    /// </summary>
    public static string GetLabel(FieldInfo field, bool addReflectedType)
    {
      if (field == null)
        throw new ArgumentNullException("DisplayLabelManager.GetLabel(field)");

      if (addReflectedType)
        return GetLabelReflectedType(field) + field.Name;
      return field.Name;
    }

    /// <summary>
    /// Gets label for method.
    /// </summary>
    public static string GetLabel(MethodBase method, bool writeParamsTypes, bool addReflectedType)
    {
      if (method == null)
        throw new ArgumentNullException("DisplayLabelManager.GetLabel(metod)");

      StringBuilder result = new StringBuilder();
      if (addReflectedType)
        result.Append(GetLabelReflectedType(method));
      result.Append(method.Name);
      AppendParamsToName(method.GetParameters(), result, writeParamsTypes);

      return result.ToString();
    }

    /// <summary>
    /// Gets label for property.
    /// </summary>
    public static string GetLabel(PropertyInfo prop, bool writeParamsTypes, bool addReflectedType)
    {
      if (prop == null)
        throw new ArgumentNullException("DisplayLabelManager.GetLabel(prop)");

      StringBuilder result = new StringBuilder();
      if (addReflectedType)
        result.Append(GetLabelReflectedType(prop));
      result.Append(prop.Name);
      // Parameters come from the method ReflectionManager returns for the property; when that is
      // null no parameter list is written.
      MethodInfo method = ReflectionManager.GetPropertyMethod(prop);
      if (method != null)
        AppendParamsToName(method.GetParameters(), result, writeParamsTypes);

      return result.ToString();
    }

    /// <summary>
    /// Appends params (with brackets) to string builder.
    /// </summary>
    public static void AppendParamsToName(ParameterInfo[] @params, StringBuilder stringBulder, bool writeTypes)
    {
      if (@params == null)
        throw new ArgumentNullException("DisplayLabelManager.AppendParamsToName(params)");
      if (stringBulder == null)
        throw new ArgumentNullException("DisplayLabelManager.AppendParamsToName(stringBulder)");
      // Every element is checked before anything is appended, so a null entry throws while the
      // builder is still unchanged.
      for (int i = 0; i < @params.Length; i++)
        if (@params[i] == null)
          throw new ArgumentNullException("DisplayLabelManager.AppendParamsToName(params)");

      // An empty parameter array writes nothing, so a parameterless method gets "Run" rather than
      // "Run()".
      if (@params.Length > 0)
      {
        stringBulder.Append("(");
        for (int i = 0; i < @params.Length; i++)
        {
          if (i != 0)
            stringBulder.Append(", ");
          // FullName is null for a generic parameter type such as T or List<T>, which is then
          // written by its name.
          if (writeTypes)
            stringBulder.Append(@params[i].ParameterType.FullName ?? @params[i].ParameterType.ToString());
          else
            stringBulder.Append(@params[i].Name);
        }
        stringBulder.Append(")");
      }
    }

    /// <summary>
    /// Gets label for reflected type
    /// </summary>
    private static string GetLabelReflectedType(MemberInfo member)
    {
      // The namespace and its dot are cut from the reflected type's full name, e.g. namespace
      // "A.B" and full name "A.B.Outer+Inner" give "Outer+Inner."; a type without a namespace
      // keeps its whole full name, and a member without a reflected type gets no prefix.
      if (member.ReflectedType != null)
      {
        string typeNamespace = member.ReflectedType.Namespace;
        if (typeNamespace == null)
          return member.ReflectedType.FullName + cDelimiter;
        return member.ReflectedType.FullName.Substring(typeNamespace.Length + 1) + cDelimiter;
      }
      return string.Empty;
    }

    #endregion

  }
}
