/*
 * Opens a topic of a compiled HTML help file through the native HtmlHelp call, using either the
 * given file path or the one stored statically via ChmFilePath.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class HelpManager
	{
		private const int HH_DISPLAY_TOPIC=0x0000;

		private static string fChmFilePath;

		[DllImport("hhctrl.ocx", CharSet=CharSet.Auto)]
		private static extern int HtmlHelp(HandleRef hwndCaller, [MarshalAs(UnmanagedType.LPTStr)] string pszFile, int uCommand, int dwData);

		public static void ShowHelp(Form owner, string chmFilePath, string topic)
		{			
			try
			{
				if (chmFilePath==null)
				{
					chmFilePath = fChmFilePath;
				}
				if (chmFilePath==null)
				{
					throw new Exception("CHM File is not Specified.");
				}
				string myHelpFile = chmFilePath;
				// File and topic join as "file::/topic"; without a topic the Introduction page
				// opens. Any exception, including the one for a missing path, is swallowed.
				if (topic!=null)
				{
					myHelpFile += "::/" + topic;
				}
				else
				{
					myHelpFile += "::/Introduction.html";
				}
				HandleRef myHndl = new HandleRef(owner, owner.Handle);	
				HtmlHelp(myHndl, myHelpFile, HH_DISPLAY_TOPIC, 0);
			}
			catch (Exception)
			{
			}
		}

		public static string ChmFilePath
		{
			get
			{
				return fChmFilePath;
			}
			set
			{
				fChmFilePath = value;
			}
		}
	}//class HelpManager
}//namespace
