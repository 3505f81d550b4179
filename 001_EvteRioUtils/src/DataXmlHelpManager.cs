/*
 * Bundles seven callbacks, one per kind of help item, that are fixed at construction and read
 * through properties. The data classes pair one reflection object with the help texts for it.
 * Those texts are public fields that the constructors leave null, to be filled in later. Parameter
 * and type-parameter records also keep the member that declares them.
 */
using System;
using System.Reflection;

namespace EvteRio.Utils
{
	/// <summary>
	/// Carries the callbacks that fill the help texts of each kind of member while the XML help is
	/// written.
	/// </summary>
	internal class DataXmlHelpManager
	{
		/// <summary>
		/// No argument is checked, so a null callback is stored as given.
		/// </summary>
		public DataXmlHelpManager(
			DelegateXmlHelpGetType getTypeHelp,
			DelegateXmlHelpGetProperty getPropertyHelp,
			DelegateXmlHelpGetMethod getMethodHelp,
			DelegateXmlHelpGetField getFieldHelp,
			DelegateXmlHelpGetEvent getEventHelp,
			DelegateXmlHelpGetParam getParamHelp,
			DelegateXmlHelpGetTypeParam getTypeParamHelp)
		{
			GetTypeHelpDelegate = getTypeHelp;
			GetPropertyHelpDelegate = getPropertyHelp;
			GetMethodHelpDelegate = getMethodHelp;
			GetFieldHelpDelegate = getFieldHelp;
			GetEventHelpDelegate = getEventHelp;
			GetParamHelpDelegate = getParamHelp;
			GetTypeParamHelpDelegate = getTypeParamHelp;
		}

		public DelegateXmlHelpGetType GetTypeHelpDelegate { get; private set; }
		public DelegateXmlHelpGetProperty GetPropertyHelpDelegate { get; private set; }
		public DelegateXmlHelpGetMethod GetMethodHelpDelegate { get; private set; }
		public DelegateXmlHelpGetField GetFieldHelpDelegate { get; private set; }
		public DelegateXmlHelpGetEvent GetEventHelpDelegate { get; private set; }
		public DelegateXmlHelpGetParam GetParamHelpDelegate { get; private set; }
		public DelegateXmlHelpGetTypeParam GetTypeParamHelpDelegate { get; private set; }
	}

	/// <summary>
	/// The help texts of one reflected member; null where there is no text.
	/// </summary>
	internal abstract class DataXmlHelp
	{
		/// <summary>
		/// These fields are public and set by no constructor, so they stay null until something
		/// fills them.
		/// </summary>
		public string Summary;
		public string Remarks;
		public string Example;
		public string[] SeeAlso;
	}

	internal class DataXmlHelpType : DataXmlHelp
	{
		public DataXmlHelpType(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }
	}

	internal class DataXmlHelpField : DataXmlHelp
	{
		/// <summary>
		/// IsEnumField is taken as given by the caller; it is not worked out from the field.
		/// </summary>
		public DataXmlHelpField(FieldInfo field, bool isEnumField)
		{
			Field = field;
			IsEnumField = isEnumField;
		}

		public FieldInfo Field { get; private set; }
		public bool IsEnumField { get; private set; }
	}

	internal class DataXmlHelpMethod : DataXmlHelp
	{
		/// <summary>
		/// MethodBase covers constructors as well as ordinary methods.
		/// </summary>
		public DataXmlHelpMethod(MethodBase method)
		{
			Method = method;
		}

		public MethodBase Method { get; private set; }
		/// <summary>
		/// Parallel arrays: index i in both refers to the same exception.
		/// </summary>
		public string[] ExceptionsNames;
		public string[] ExceptionsSummaries;
	}

	internal class DataXmlHelpProperty : DataXmlHelp
	{
		public DataXmlHelpProperty(PropertyInfo property)
		{
			Property = property;
		}

		public PropertyInfo Property { get; private set; }
		/// <summary>
		/// As with methods, the two arrays are parallel, so they must be kept the same length with
		/// matching indexes.
		/// </summary>
		public string[] ExceptionsNames;
		public string[] ExceptionsSummaries;
	}

	internal class DataXmlHelpEvent : DataXmlHelp
	{
		public DataXmlHelpEvent(EventInfo @event)
		{
			Event = @event;
		}

		public EventInfo Event { get; private set; }
	}

	/// <summary>
	/// A null Param stands for the return value of DeclareMember.
	/// </summary>
	internal class DataXmlHelpParam : DataXmlHelp
	{
		public DataXmlHelpParam(ParameterInfo param, MemberInfo declareMember)
		{
			Param = param;
			DeclareMember = declareMember;
		}

		public ParameterInfo Param { get; private set; }
		public MemberInfo DeclareMember { get; private set; }
	}

	internal class DataXmlHelpTypeParam : DataXmlHelp
	{
		/// <summary>
		/// TypeParam is a generic parameter. DeclareMember is a MemberInfo, so it can be either a
		/// generic type or a generic method.
		/// </summary>
		public DataXmlHelpTypeParam(Type typeParam, MemberInfo declareMember)
		{
			TypeParam = typeParam;
			DeclareMember = declareMember;
		}

		public Type TypeParam { get; private set; }
		public MemberInfo DeclareMember { get; private set; }
	}
}
