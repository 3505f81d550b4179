using System.Diagnostics;

namespace EvteRio.Utils
{
	/// <summary>
	/// Provides methods to work with hyper links.
	/// </summary>
	internal class iGManagerLink
	{
		/// <summary>Goes to the link.</summary>
		public static void GoToLink(string link)
		{
			Process proc = new System.Diagnostics.Process();
			proc.StartInfo.Verb = "open";
			proc.StartInfo.FileName = link;
			proc.StartInfo.CreateNoWindow = true;
			// Start errors, such as a missing file or no associated program, are swallowed, and
			// the caller is not told.
			try
			{
				proc.Start();
			}
			catch (System.Exception)
			{
				// CAUTION: user should validate the hyperlink before
			}
			proc.Dispose();
		}
	}
}
