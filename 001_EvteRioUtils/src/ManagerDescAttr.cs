/*
 * Scans every type of an assembly for public properties, events and fields that carry a
 * DescriptionAttribute. Each such member is passed, with its description text, to the matching
 * callback held in a DataDescAttrManager. A callback left null means that member kind is skipped.
 * Load is the only entry point, and the private constructor keeps the class from being
 * instantiated.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EvteRio.Utils
{

	internal class ManagerDescAttr
	{

		private ManagerDescAttr()
		{


		}
		/// <summary>
		/// Loads the [Desciption] attribute
		/// </summary>
		/// <param name="assembly">Assembly -Instance</param>
		/// <param name="data">DataDescAttrManager-Instance</param>
		public static void Load(Assembly assembly, DataDescAttrManager data)
		{

			if (assembly == null)
				throw new ArgumentNullException("ManagerDescAttr.Load(assembly)");
			if (data == null)
				throw new ArgumentNullException("ManagerDescAttr.Load(data)");
			// Each type is scanned for properties, then events, then fields, so callbacks arrive
			// in that order per type.
			foreach (Type typeA in assembly.GetTypes())
			{
				LoadProps(typeA, data);
				LoadEvents(typeA, data);
				LoadFields(typeA, data);
			}
		}
		/// <summary>
		/// Call for Dataholder for Property-Attribut
		/// </summary>
		/// <param name="type">Type-Instance</param>
		/// <param name="data">DataDescAttrManager-Instance</param>
		private static void LoadProps(Type type, DataDescAttrManager data)
		{
			// With no property callback, the type's properties are not even enumerated.
			if (data.PropDescDelegate != null)
			{
				foreach (PropertyInfo pInfo in type.GetProperties())
				{
					// Inherited attributes count too; when several are found, only the first one's
					// text is passed on.
					object[] result =
						pInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);

					if (result.Length > 0)
					{
						// gefunden
						data.PropDescDelegate(pInfo, ((DescriptionAttribute)result[0]).Description);
					}
				}
			}
		}

		/// <summary>
		/// Call for Dataholder for Event-Attribut
		/// </summary>
		/// <param name="type">Type-Instance</param>
		/// <param name="data">DataDescAttrManager-Instance</param>
		private static void LoadEvents(Type type, DataDescAttrManager data)
		{
			if (data.DelegateEventDesc != null)
			{
				foreach (EventInfo eInfo in type.GetEvents())
				{
					object[] result =
						eInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);

					if (result.Length > 0)
					{
						// gefunden
						data.DelegateEventDesc(eInfo, ((DescriptionAttribute)result[0]).Description);
					}
				}
			}
		}
		/// <summary>
		/// Call for Dataholder for Field-Attribut
		/// </summary>
		/// <param name="type">Type-Instance</param>
		/// <param name="data">DataDescAttrManager-Instance</param>
		private static void LoadFields(Type type, DataDescAttrManager data)
		{
			if (data.DelegateFieldDesc != null)
			{
				// Only public fields are scanned, static and instance, as GetFields() without
				// binding flags returns them.
				foreach (FieldInfo fInfo in type.GetFields())
				{
					object[] result =
						fInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);

					if (result.Length > 0)
					{
						// gefunden
						data.DelegateFieldDesc(fInfo, ((DescriptionAttribute)result[0]).Description);
					}
				}
			}
		}

	}

}
