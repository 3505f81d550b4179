/*
 * Reports DescriptionAttribute texts found on an assembly's members through the callbacks in a
 * DescrFromAsmAttrData. Load walks every type returned by GetTypes. For each type it scans the
 * public properties, then the events, then the fields. Each member that carries the attribute is
 * passed, with the first attribute's Description, to the matching callback. Members without the
 * attribute are not reported.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace EvteRio.Utils
{
    internal class DescrFromAsmAttrLoader
    {
        /// <summary>
        /// The constructor is private, so the class is used only through its static Load.
        /// </summary>
        private DescrFromAsmAttrLoader()
        {}

        /// <summary>
        /// Загружает описания из указанной сборки.
        /// </summary>
        /// <param name="assembly">Сборка.</param>
        /// <param name="data">Данные <see cref="T:DescrFromAsmAttrData"/></param>
        /// <exception cref="T:ArgumentNullException"><paramref name="assembly"/> имеет значение null.<br/>
        /// <paramref name="data"/> имеет значение null.</exception>
        public static void Load(Assembly assembly, DescrFromAsmAttrData data)
        {
            // Both arguments are checked before any type is enumerated, so no callback runs when
            // either one is null.
            if (assembly == null)
            {
                throw new ArgumentNullException("ManagerDescAttr.Load(assembly)");
            }
            if (data == null)
            {
                throw new ArgumentNullException("ManagerDescAttr.Load(data)");
            }
            foreach (Type type in assembly.GetTypes())
            {
                LoadProps(type, data);
                LoadEvents(type, data);
                LoadFields(type, data);
            }
        }

        private static void LoadProps(Type type, DescrFromAsmAttrData data)
        {
            // Checking the callback for null avoids even enumerating the properties. LoadEvents
            // and LoadFields do the same for their callbacks.
            if (data.PropDescDelegate != null)
            {
                foreach (PropertyInfo info in type.GetProperties())
                {
                    // Inherited attributes count too. When several are returned, only
                    // attributes[0] is read.
                    object[] attributes = info.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (attributes.Length > 0)
                    {
                        data.PropDescDelegate(info, (attributes[0] as DescriptionAttribute).Description);
                    }
                }
            }
        }

        private static void LoadEvents(Type type, DescrFromAsmAttrData data)
        {
            if (data.DelegateEventDesc != null)
            {
                foreach (EventInfo info in type.GetEvents())
                {
                    object[] attributes = info.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (attributes.Length > 0)
                    {
                        data.DelegateEventDesc(info, (attributes[0] as DescriptionAttribute).Description);
                    }
                }
            }
        }

        private static void LoadFields(Type type, DescrFromAsmAttrData data)
        {
            if (data.DelegateFieldDesc != null)
            {
                // GetFields without flags returns public fields only, so non-public fields are
                // never described.
                foreach (FieldInfo info in type.GetFields())
                {
                    object[] attributes = info.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (attributes.Length > 0)
                    {
                        data.DelegateFieldDesc(info, (attributes[0] as DescriptionAttribute).Description);
                    }
                }
            }
        }
    }
}
