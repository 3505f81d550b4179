/*
 * Holds one shared object in a static field and raises Changed after every Set call.
 */
namespace EvteRio.Utils
{
	internal class Clipboard
	{
		static object fObject;
		public static void Set(object value)
		{
			fObject = value;
			if (Changed != null)
				Changed();
		}

		public static object Get()
		{
			return fObject;
		}

		public static event ClipboardChangedEventHandler Changed;
	}
}
