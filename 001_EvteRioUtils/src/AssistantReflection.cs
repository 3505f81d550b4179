using System;
using System.Reflection;

namespace EvteRio.Utils
{
	/// <summary>
	/// Cлужебный класс, обёртка над System.Reflection.
	/// </summary>
	internal class AssistantReflection
	{
		private const string cOperatorPrefix = "op_";
		private AssistantReflection()
		{}

		/// <summary>
		/// A field whose reflected type is an enum is classed as an enum field; a null reflected
		/// type gives a plain field.
		/// </summary>
		public static MemberTypes GetMemberType(FieldInfo field)
		{
			if((field.ReflectedType != null) && field.ReflectedType.IsEnum)
				return MemberTypes.EnumField;
			return MemberTypes.Field;
		}

		/// <summary>
		/// Constructors and methods share one kind; anything not listed here, such as a custom
		/// member, yields Unknown.
		/// </summary>
		public static MemberTypes GetMemberType(MemberInfo info)
		{
			switch(info.MemberType)
			{
				case System.Reflection.MemberTypes.TypeInfo:
				case System.Reflection.MemberTypes.NestedType:
					return GetMemberType(info as Type);

				case System.Reflection.MemberTypes.Constructor:
				case System.Reflection.MemberTypes.Method:
					return MemberTypes.Method;

				case System.Reflection.MemberTypes.Event:
					return MemberTypes.Event;

				case System.Reflection.MemberTypes.Field:
					return GetMemberType(info as FieldInfo);

				case System.Reflection.MemberTypes.Property:
					return MemberTypes.Prop;
			}

			return MemberTypes.Unknown;
		}

		/// <summary>
		/// Order matters: delegates are classes and enums are value types, so interface and
		/// delegate checks run before the value-type branch, and the enum check before the general
		/// value type.
		/// </summary>
		public static MemberTypes GetMemberType(Type type)
		{
			if(type.IsInterface)
				return MemberTypes.Interface;

			if(IsDelegate(type))
				return MemberTypes.Delegate;

			if(type.IsValueType)
			{
				if(type.IsEnum)
					return MemberTypes.Enum;
				return MemberTypes.ValueType;
			}
			return MemberTypes.ObjectType;
		}

		/// <summary>
		/// Получить позволяющие производить разносторонний поиск членов - свойств, полей, методов - параметры.
		/// </summary>
		public static BindingFlags GetBindingFlags()
		{
			return BindingFlags.DeclaredOnly
				| BindingFlags.Instance
				| BindingFlags.Static
				| BindingFlags.Public
				| BindingFlags.NonPublic;
		}

		/// <summary>
		/// Получить атрибуты видимости.
		/// </summary>
		/// <param name="private">Член закрыт.</param>
		/// <param name="family">Член закрыт для семейства производных классов.</param>
		/// <param name="assembly">Член закрыт на уровне сборки.</param>
		/// <param name="familyOrAssembly">Член закрыт на уровне производных классов или доступен в данной сборке.</param>
		public static AccessAttributes GetAccessAttributes(bool @private, bool family, bool assembly, bool familyOrAssembly)
		{
			// Precedence is private, then protected (family or protected internal), then internal,
			// else public. Example: family false, assembly true, familyOrAssembly true gives
			// Protected.
			if(@private)
				return AccessAttributes.Private;

			if(family || familyOrAssembly)
				return AccessAttributes.Protected;

			if(assembly)
				return AccessAttributes.Internal;

			return AccessAttributes.Public;
		}

		/// <summary>
		/// Является ли тип делегатом.
		/// </summary>
		/// <param name="type">Проверяемый тип.</param>
		/// <returns>True, если тип является делегатом.</returns>
		public static bool IsDelegate(Type type)
		{
			return typeof(System.Delegate).IsAssignableFrom(type);
		}

		/// <summary>
		/// Получить метод делегата.
		/// </summary>
		/// <param name="delegate">Тип делегата.</param>
		/// <returns>Метод делегата.</returns>
		public static MethodInfo GetDelegateMethod(Type @delegate)
		{
			return @delegate.GetMethod("Invoke");
		}

		public static MethodInfo GetPropertyMethod(PropertyInfo prop)
		{
			// Public accessors first; the getter is preferred, so a write-only property falls back
			// to its setter. Then the non-public ones, so a protected property is found as a
			// protected method is. Null only for a property with no accessor.
			MethodInfo method = prop.GetGetMethod(false);
			if(method == null)
				method = prop.GetSetMethod(false);
			if(method == null)
				method = prop.GetGetMethod(true);
			if(method == null)
				method = prop.GetSetMethod(true);

			return method;
		}

		/// <summary>
		/// With no accessor this returns an empty array rather than null.
		/// </summary>
		public static ParameterInfo[] GetParameters(PropertyInfo prop)
		{
			MethodInfo method = GetPropertyMethod(prop);
			if(method == null)
				return new ParameterInfo[0]{};

			return method.GetParameters();
		}

		/// <summary>
		/// Public add accessor first, then remove, then the non-public ones, so a protected event
		/// is found as a protected method is.
		/// </summary>
		public static MethodInfo GetEventMethod(EventInfo @event)
		{
			MethodInfo method = @event.GetAddMethod(false);
			if(method == null)
				method = @event.GetRemoveMethod(false);
			if(method == null)
				method = @event.GetAddMethod(true);
			if(method == null)
				method = @event.GetRemoveMethod(true);

			return method;
		}

		/// <summary>
		/// Operators are special-name methods with the "op_" prefix, e.g. op_Addition.
		/// </summary>
		public static bool IsOperator(MethodBase method)
		{
			return method.IsSpecialName && method.Name.StartsWith(cOperatorPrefix);
		}

		/// <summary>
		/// A type counts as external only if it and every enclosing type are public or nested
		/// protected (or protected internal); the recursion ends at a top-level type.
		/// </summary>
		public static bool IsExternal(Type type)
		{
			bool isExternal = type.IsPublic || type.IsNestedPublic || type.IsNestedFamily || type.IsNestedFamORAssem;
			if(isExternal)
			{
				if(type.ReflectedType != null)
					return IsExternal(type.ReflectedType);
				// else: this is namespace
			}
			return isExternal;
		}

		public static bool IsExternal(PropertyInfo prop)
		{
			if(prop.IsSpecialName)
				return false;

			MethodInfo method = GetPropertyMethod(prop);
			if(method == null)
				return false;

			return IsExternal(method, false);
		}

		public static bool IsExternal(MethodBase method)
		{
			return IsExternal(method, true);
		}

		public static bool IsExternal(FieldInfo field)
		{
			if(field.IsSpecialName)
				return false;

			// Private protected is visible only inside the assembly, so it counts as internal.
			AccessAttributes access = GetAccessAttributes(field.IsPrivate, field.IsFamily, field.IsAssembly || field.IsFamilyAndAssembly, field.IsFamilyOrAssembly);
			return (access == AccessAttributes.Public) || (access == AccessAttributes.Protected);
		}

		public static bool IsExternal(EventInfo @event)
		{
			if(@event.IsSpecialName)
				return false;

			MethodInfo method = GetEventMethod(@event);
			if(method == null)
				return false;

			return IsExternal(method, false);
		}

		/// <summary>
		/// Accessors and other special-name methods are skipped when checking a method itself,
		/// while constructors and operators stay visible; property and event checks pass false
		/// because their accessors are special-name.
		/// </summary>
		private static bool IsExternal(MethodBase method, bool checkIsSpecialName)
		{
			if(checkIsSpecialName && method.IsSpecialName && !method.IsConstructor && !IsOperator(method))
				return false;

			// Private protected is visible only inside the assembly, so it counts as internal.
			AccessAttributes access = GetAccessAttributes(method.IsPrivate, method.IsFamily, method.IsAssembly || method.IsFamilyAndAssembly, method.IsFamilyOrAssembly);
			return (access == AccessAttributes.Public) || (access == AccessAttributes.Protected);
		}
	}
}
