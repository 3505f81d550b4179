/*
 * Builds XML documentation member ids from reflection data: a kind prefix, then the declaring type
 * or namespace, then the member name, and for methods and properties a parenthesised parameter
 * list. Get(MemberInfo) drives the work. GetMethodParametersString spells each parameter type
 * through GetFullName, which recurses over element types, declaring types and generic arguments.
 * GetArrayTypeSuffix and GetGenericClosedConstructedTypeArgumentsString add the bracket and brace
 * parts. Dots inside a member's own name become '#', so ".ctor" becomes "#ctor", while '+' between
 * nested types becomes '.'.
 */
using System.Reflection;
using System;
using System.Xml.Serialization;

namespace EvteRio.Utils {
    internal class XmlHelpNameManager {
        private const string cTypePrefix = "T:";
        private const string cFieldPrefix = "F:";
        private const string cMethodPrefix = "M:";
        private const string cEventPrefix = "E:";
        private const string cPropertyPrefix = "P:";
        private const string cNamespacePrefix= "N:";
        private const char cDelimiter = '.';
        /// <summary>
        /// These private copies match values in ConstsXmlHelp, but the helpers below still take
        /// their other punctuation from ConstsXmlHelp.
        /// </summary>
        private const char cNestedDelimiter = '+';

		// Used for correct topic id generation
		// (as _ can't be used in topic ids, but # can)
		private const char cPeriodSubstitute = '#'; 

        #region Public methods
        
        /// <summary>
        /// The name is appended as given, so a null or empty namespace yields just "N:".
        /// </summary>
        public static string Get(string @namespace) {
            return cNamespacePrefix + @namespace;
        }

        public static string Get(MemberInfo member) {
            System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder();

            // A member kind not listed here, such as a custom one, gets no prefix but still goes
            // through the rest of the steps.
            switch(member.MemberType) {
                case MemberTypes.TypeInfo:
                    nameBuilder.Append(cTypePrefix); 
                    break;
                case MemberTypes.NestedType:
                    nameBuilder.Append(cTypePrefix); break;
                case MemberTypes.Event:
                    nameBuilder.Append(cEventPrefix); break;
                case MemberTypes.Field:
                    nameBuilder.Append(cFieldPrefix); break;
                case MemberTypes.Constructor:
                case MemberTypes.Method:
                    nameBuilder.Append(cMethodPrefix); break;
                case MemberTypes.Property:
                    nameBuilder.Append(cPropertyPrefix); break;
            }

            System.Type declaringType = member.DeclaringType;
            System.Type type = member as System.Type;

            // A member inside a type is qualified by the declaring type's full name. A top-level
            // type has no declaring type, so it is qualified by its namespace, and a type in the
            // global namespace gets no qualifier at all.
            if (declaringType != null)
            {
                nameBuilder.Append(declaringType.FullName);
                nameBuilder.Append(cDelimiter);
            } else if (type != null && type.Namespace != null)
            {
                nameBuilder.Append(type.Namespace);
                nameBuilder.Append(cDelimiter);
            }

			// Replacing dots in name is required to generate correct topic ids,
			// as _ can't be used in topic id, but # can

			nameBuilder.Append(member.Name.Replace(cDelimiter, cPeriodSubstitute));

			// The replacement runs over the whole builder, turning Outer+Inner from FullName into
			// Outer.Inner. Method Dispose of N.Outer+Inner gives "M:N.Outer.Inner.Dispose". Any
			// '#' already placed in the name is left as it is.
			nameBuilder.Replace(cNestedDelimiter, cDelimiter);
            
			// Constructors and methods share this path. A generic method definition gets "``" and
			// its arity before the parameter list: Swap<T>(ref T, ref T) gives
			// "Swap``1(``0@,``0@)".
			if(member.MemberType == MemberTypes.Method || member.MemberType == MemberTypes.Constructor) {
				MethodBase m = member as MethodBase;
                if (m.IsGenericMethod)
                {
                    nameBuilder.Append(GetMethodGenericParamsDefinition(m));
                }
				nameBuilder.Append(GetMethodParametersString(m.GetParameters()));
			}
            else if (member.MemberType == MemberTypes.Property)
            {
                // Properties get a parameter list from ReflectionManager.GetParameters. An empty
                // array adds nothing, so a plain property id ends at its name.
                nameBuilder.Append(GetMethodParametersString(ReflectionManager.GetParameters(member as PropertyInfo)));
            }
            return nameBuilder.ToString();
        }

        private static string GetMethodGenericParamsDefinition(MethodBase method)
        {
            if (method == null)
            {
                throw new ArgumentNullException("XmlHelpNameManager.GetMethodGenericParamsDefinition(method)");
            }
            // A closed generic method, whose type arguments are all supplied, returns no suffix
            // even though it is generic.
            if (!method.ContainsGenericParameters)
            {
                return string.Empty;
            }
            int count = method.GetGenericArguments().Length;
            return ConstsXmlHelp.cGenericMethodParameterPrefix + count.ToString();
        }

        /// <summary>
        /// Null and empty input both throw ArgumentNullException. Only '+' is changed, so
        /// "N.Outer+Inner" gives "T:N.Outer.Inner" and any backtick arity is kept.
        /// </summary>
        public static string GetTypeName(string fullName) {
            if(fullName == null)
                throw new ArgumentNullException("XmlHelpNameManager.GetTypeName(fullName)");
            if(fullName.Length == 0)
                throw new ArgumentNullException("XmlHelpNameManager.GetTypeName(fullName)");

            fullName = fullName.Replace(cNestedDelimiter, cDelimiter);
            return cTypePrefix + fullName;
        }
        #endregion Public methods

        #region Private methods
        private static string GetMethodParametersString(ParameterInfo[] parameters) {
            // An empty array gives an empty string, so a parameterless method id has no
            // parentheses. Two parameters give, for example, "(System.Int32,System.String)".
            if(parameters.Length > 0) {
                System.Text.StringBuilder builder = new System.Text.StringBuilder(ConstsXmlHelp.cOpenBracket);
                for(int i=0; i<parameters.Length; i++) {
                    ParameterInfo param = parameters[i];
                    builder.Append(GetFullName(param.ParameterType));
                    if(i+1 < parameters.Length)
                        builder.Append(ConstsXmlHelp.cParameterDelimeter);
                }
                builder.Append(ConstsXmlHelp.cCloseBracket);
                return builder.ToString();
            }
            return string.Empty;
        }

        private static string GetFullName(System.Type type)
        {
            string fullName;

            // The element type is spelled first and the suffix added after it: ref int gives
            // "System.Int32@", and int[,] gives "System.Int32[0:,0:]". A pointer type has an
            // element type but is neither by-ref nor array, so it falls through and is written by
            // its own name, such as "System.Int32*".
            if (type.HasElementType)
            {
                fullName = GetFullName(type.GetElementType());
                if (type.IsByRef)
                {
                    return fullName + ConstsXmlHelp.cPointerSuffix;
                }
                else if (type.IsArray)
                {
                    return fullName + GetArrayTypeSuffix(type);
                }
            }

            // Open generic parameters are written by position only, with one backtick for a type's
            // parameter and two for a method's. So T in List<T> is "`0".
            if (type.IsGenericParameter)
            {
                if (type.DeclaringMethod == null)
                {
                    return ConstsXmlHelp.cGenericTypeParameterPrexif + type.GenericParameterPosition;
                }
                else
                {
                    return ConstsXmlHelp.cGenericMethodParameterPrefix + type.GenericParameterPosition;
                }
            }

            // A nested type is qualified through its declaring type, so '+' never appears here. The
            // qualifier keeps its dot; a type in the global namespace has neither.
            if (type.IsNested)
            {
                fullName = GetFullName(type.DeclaringType) + ".";
            }
            else
            {
                fullName = type.Namespace == null ? string.Empty : type.Namespace + ".";
            }

            int nameEnd;

            if (type.IsGenericType)
            {
                // The arity suffix is removed from the name and replaced by the argument list, so
                // "List`1" of int becomes "System.Collections.Generic.List{System.Int32}". A type
                // nested in a generic type counts as generic but has no suffix of its own.
                nameEnd = type.Name.LastIndexOf(ConstsXmlHelp.cGenericTypeParameterPrexif);
                if (nameEnd >= 0)
                    return fullName + type.Name.Substring(0, nameEnd) + GetGenericClosedConstructedTypeArgumentsString(type);
            }
            return fullName + type.Name;
        }

        private static string GetArrayTypeSuffix(System.Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("XmlHelpNameManager.GetArrayTypeSuffix(type)");
            }
            if (!type.IsArray)
            {
                throw new ArgumentException("XmlHelpNameManager.GetArrayTypeSuffix(type)");
            }
            System.Text.StringBuilder builder;
            builder = new System.Text.StringBuilder();
            builder.Append(ConstsXmlHelp.cOpenSquareBrackets);
            
            // Rank 1 leaves the brackets empty, as "[]". Rank 3 writes "0:" three times separated
            // by commas, as "[0:,0:,0:]".
            int rank = type.GetArrayRank();

            if (rank > 1)
            {
                builder.Append(ConstsXmlHelp.cArrayLowerBoundAndSize);

                for (int i = 1; i < rank; i++)
                {
                    builder.Append(ConstsXmlHelp.cArrayDimensionDelimeter);
                    builder.Append(ConstsXmlHelp.cArrayLowerBoundAndSize);
                }
            }

            builder.Append(ConstsXmlHelp.cCloseSquareBrackets);
            return builder.ToString();
        }

        private static string GetGenericClosedConstructedTypeArgumentsString(System.Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("XmlHelpNameManager.GetGenericClosedConstructedTypeArgumentsString(type)");
            }
            System.Type[] argumentTypes = type.GetGenericArguments();
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(ConstsXmlHelp.cGenericMethodParameterArgumentListStart);

            foreach (System.Type argumentType in argumentTypes)
            {
                // An argument is left out when it is an open generic parameter declared by one of
                // the types enclosing this one, found by walking DeclaringType outward. Parameters
                // declared by this type itself, and all other arguments, are kept.
                if (argumentType.IsGenericParameter && argumentType.DeclaringType != null &&
                    argumentType.DeclaringType != type)
                {
                    bool skipArgument = false;
                    for (System.Type covariantType = type.DeclaringType;
                    covariantType != null;
                    covariantType = covariantType.DeclaringType)
                    {
                        if (covariantType == argumentType.DeclaringType)
                        {
                            skipArgument = true;
                            break;
                        }
                    }

                    if (skipArgument)
                    {
                        continue;
                    }
                }
                // A comma goes before every written argument except the first. Comparing the
                // builder length with the opening brace's length still works when leading
                // arguments were skipped. Dictionary<string,int> gives
                // "{System.String,System.Int32}".
                if (builder.Length > ConstsXmlHelp.cGenericMethodParameterArgumentListStart.Length)
                {
                    builder.Append(ConstsXmlHelp.cParameterDelimeter);
                }
                builder.Append(GetFullName(argumentType));
            }
            builder.Append(ConstsXmlHelp.cGenericMethodParameterArgumentListEnd);
            return builder.ToString();
        }
        #endregion Private methods
    }
}
