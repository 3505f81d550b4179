/*
 * Holds one object for the whole process in a static field: Set replaces it and raises Changed,
 * and Get returns the last value set, or null before any Set.
 */
namespace EvteRio.Utils
{
    internal class InternalClipboardManager
    {
        static object fObject = null;
        static public void Set(object value)
        {
            fObject = value;
            OnChanged();
        }
        static public object Get()
        {
            return fObject;
        }
        static public event ClipboardChangedEventHandler Changed;
        static void OnChanged()
        {
            if (Changed != null)
                Changed();
        }
    }
}
