/*
 * Reflection helpers that sort members into ProjectNodeTypes and decide which members count as
 * external, meaning public, protected or protected internal. Properties and events are judged by
 * one accessor, picked public first. Methods share one private check that also filters out
 * special-name methods except constructors and operators. A type is external only if it and every
 * enclosing type are.
 */
using System;
using System.Reflection;

namespace EvteRio.Utils
{
	internal class ReflectionManager
	{
		private ReflectionManager(){}
		
		public static ProjectNodeTypes GetMemberType(FieldInfo field)
		{
			// A field reflected from an enum type is one of its named values.
			if (field.ReflectedType != null && field.ReflectedType.IsEnum)
				return ProjectNodeTypes.EnumField;

			return ProjectNodeTypes.Field;
		}
		
		public static ProjectNodeTypes GetMemberType(MemberInfo info)
		{
			MemberTypes memberType = info.MemberType;

			// Types route to the Type overload and fields to the FieldInfo overload; constructors
			// are grouped with methods.
			switch (memberType)
			{
				case MemberTypes.TypeInfo:
				case MemberTypes.NestedType:
					return GetMemberType(info as Type);
				case MemberTypes.Constructor:
				case MemberTypes.Method:
					return ProjectNodeTypes.Method;
				case MemberTypes.Event:
					return ProjectNodeTypes.Event;
				case MemberTypes.Field:
					return GetMemberType(info as FieldInfo);
				case MemberTypes.Property:
					return ProjectNodeTypes.Property;
				default:
					// Other kinds, such as MemberTypes.Custom, have no mapping and yield -1 cast
					// to the enum.
					return (ProjectNodeTypes)(-1);
			}
		}

		public static ProjectNodeTypes GetMemberType(Type type)
		{
			// Order matters: delegate types are classes, so IsDelegate must run before the
			// fallback. Every enum is a value type, so IsEnum sits inside that branch.
			// System.Delegate itself also passes IsDelegate.
			if (type.IsInterface)
				return ProjectNodeTypes.Interface;
			if (IsDelegate(type))
				return ProjectNodeTypes.Delegate;
			if (type.IsValueType)
			{
				if (type.IsEnum)
					return ProjectNodeTypes.Enum;
				return ProjectNodeTypes.ValueType;
			}

			return ProjectNodeTypes.ObjectType;
		}

		public static BindingFlags GetBindingFlags()
		{
			// DeclaredOnly leaves out inherited members, so each member appears under its
			// declaring type; static and instance members of any access are included.
			return 
				BindingFlags.DeclaredOnly |
				BindingFlags.Instance |
				BindingFlags.Static |
				BindingFlags.Public |
				BindingFlags.NonPublic;
		}
		
		public static AccessAttributes GetAccessAttributes(
			bool @private, bool family, bool assembly, bool familyOrAssembly)
		{
			// Checked from most restrictive: private wins, then protected (family or protected
			// internal), then internal. With all flags false the result is Public, and (false,
			// false, false, true) gives Protected.
			if (@private)
				return AccessAttributes.Private;
			if (family || familyOrAssembly)
				return AccessAttributes.Protected;
			if (assembly)
				return AccessAttributes.Internal;
			return AccessAttributes.Public;
		}

		public static bool IsDelegate(Type type)
		{
			return typeof(Delegate).IsAssignableFrom(type);
		}

		public static MethodInfo GetDelegateMethod(Type @delegate)
		{
			return @delegate.GetMethod("Invoke");
		}

		public static MethodInfo GetPropertyMethod(PropertyInfo prop)
		{
			// Public accessors are preferred, then the non-public ones, so a protected property is
			// found as a protected method is; the access check then decides whether it is external.
			MethodInfo mi = prop.GetGetMethod(false);

			if (mi == null)
				mi = prop.GetSetMethod(false);
			if (mi == null)
				mi = prop.GetGetMethod(true);
			if (mi == null)
				mi = prop.GetSetMethod(true);

			return mi;
		}

		public static ParameterInfo[] GetParameters(PropertyInfo prop)
		{
			// The parameters come from the accessor GetPropertyMethod picks. For a getter they are
			// the index parameters, so an ordinary property yields an empty array.
			MethodInfo method = ReflectionManager.GetPropertyMethod(prop);

			if (method == null)
				return new ParameterInfo[0];

			return method.GetParameters();
		}

		public static bool ContainsGenericParameters(PropertyInfo prop)
		{
			MethodInfo method = ReflectionManager.GetPropertyMethod(prop);

			if (method == null)
				return false;

			return method.ContainsGenericParameters;
		}

		public static Type[] GetGenericArguments(PropertyInfo prop)
		{
			MethodInfo method = ReflectionManager.GetPropertyMethod(prop);

			if (method == null)
				return new Type[0];

            return method.GetGenericArguments();
		}

		public static MethodInfo GetEventMethod(EventInfo @event)
		{
			// As for properties, public accessors first, then the non-public ones.
			MethodInfo mi = @event.GetAddMethod(false);

			if (mi == null)
				mi = @event.GetRemoveMethod(false);
			if (mi == null)
				mi = @event.GetAddMethod(true);
			if (mi == null)
				mi = @event.GetRemoveMethod(true);

			return mi;
		}

		const string cOperatorPrefix = "op_";
		
		public static bool IsOperator(MethodBase method)
		{
			// Operators such as op_Addition or op_Implicit are special-name methods whose names
			// start with op_.
			return method.IsSpecialName && method.Name.StartsWith(cOperatorPrefix);
		}
		
		public static bool IsExternal(Type type)
		{
			bool show = type.IsPublic || type.IsNestedPublic || type.IsNestedFamily || type.IsNestedFamORAssem;
			if (!show)
				return false;
				
			// For a nested type ReflectedType is the enclosing type, so the check walks outward; a
			// public class nested in an internal class is not external.
			return type.ReflectedType == null ? true : IsExternal(type.ReflectedType);
		}

		public static bool IsExternal(PropertyInfo prop)
		{
			if (prop.IsSpecialName)
				return false;

			MethodInfo method = ReflectionManager.GetPropertyMethod(prop);
			if (method == null)
				return false;

			// Accessors like get_X are special-name methods, so the special-name filter is skipped
			// here and only their access is checked.
			return ReflectionManager.IsExternal(method, false);
		}

		public static bool IsExternal(MethodBase method)
		{
			return ReflectionManager.IsExternal(method, true);
		}

		public static bool IsExternal(FieldInfo field)
		{
			if (field.IsSpecialName)
				return false;

			// Private protected is visible only inside the assembly, so it counts as internal.
			AccessAttributes attrs = ReflectionManager.GetAccessAttributes(
				field.IsPrivate, field.IsFamily, field.IsAssembly || field.IsFamilyAndAssembly, field.IsFamilyOrAssembly);

			return attrs == AccessAttributes.Public || attrs == AccessAttributes.Protected;
		}

		public static bool IsExternal(EventInfo @event)
		{
			if (@event.IsSpecialName)
				return false;

			MethodInfo method = ReflectionManager.GetEventMethod(@event);
			if (method == null)
				return false;

			return ReflectionManager.IsExternal(method, false);
		}

		private static bool IsExternal(MethodBase method, bool checkIsSpecialName)
		{
			// When checkIsSpecialName is set, special-name methods such as property and event
			// accessors are excluded, but constructors and operators are kept.
			if (checkIsSpecialName
				&& method.IsSpecialName
				&& !method.IsConstructor
				&& !ReflectionManager.IsOperator(method))
				return false;

			// Private protected is visible only inside the assembly, so it counts as internal.
			AccessAttributes attrs = ReflectionManager.GetAccessAttributes(
				method.IsPrivate, method.IsFamily, method.IsAssembly || method.IsFamilyAndAssembly, method.IsFamilyOrAssembly);

			return attrs == AccessAttributes.Public || attrs == AccessAttributes.Protected;
		}
	}
}
