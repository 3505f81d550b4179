/*
 * Holds the HTML page wrapper, the heading template and the media folder name shared by the manual
 * page writer and the XSLT helper.
 */
namespace EvteRio.Utils
{
	/// <summary>
	/// Static constants class.
	/// </summary>
	public class ConstsManual
	{
		#region Constants

		public const string cHtmlHeader = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\"" +
			" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">" +
				"<html>" +
				"<head>" +
					"<link rel=\"stylesheet\" type=\"text/css\" href=\"Manual.css\">" +
				"</head>" +
				"<body>";
		public const string cHtmlFooter = "</body></html>";
		/// <summary>
		/// {0} is the level and {1} the text, so level 2 with "Intro" gives
		/// "&lt;h2&gt;Intro&lt;/h2&gt;".
		/// </summary>
		public const string cHtmlHeading = "<h{0}>{1}</h{0}>";
		public const string cMediaDirectoryName = "Media";

		#endregion


		#region Constructor

		private ConstsManual()
		{
		}

		#endregion
	}
}
