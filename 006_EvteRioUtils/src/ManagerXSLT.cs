using System;
using System.Collections;
using System.IO;

namespace EvteRio.Utils
{
	/// <summary>
	/// A object accessed from the XSLT, so it can do advance actions, like calculate anchors.
	/// 
	/// Example Xslt:
	///	<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:helpMaker2="urn:help-maker:manager-xslt" exclude-result-prefixes="helpMaker2">
	///	<xsl:output method="xml" indent="yes"/>
	///	<xsl:template match="keyword[@type=&apos;named-type:class&apos;]">
	///	  <link>
	///		<xsl:attribute name="href">
	///		  <xsl:value-of select="helpMaker2:GetFileName(@target-uri)"/>
	///		</xsl:attribute>
	///		There's a class called <xsl:value-of select="text()"/>. For more information visit: <xsl:value-of select="@target-uri"/>
	///	  </link>
	///	</xsl:template>
	///	</xsl:stylesheet>
	/// 
	/// </summary>
	public class ManagerXSLT
	{

		#region Members

		private int fCurContentLevel;
		private Hashtable fImagesToCopyToImagesPath = new Hashtable();

		#endregion

		#region Public Methods

		public ManagerXSLT()
		{
		}

		/// <summary>
		/// Returns the last dotted segment of a cref such as "M:A.B.C(System.Int32)", giving "C".
		/// Anything shorter than three characters or without ':' at index 1 logs a warning and
		/// yields an empty string.
		/// </summary>
		public string GetCrefCaption(string cref)
		{
			if (cref.Length <= 2 || cref[1] != ':')
			{
				System.Diagnostics.Trace.WriteLine("[WARNING] ManagerXSLT.SystemCrefToKeyword : Malformed cref found(" + cref + ")");
				return String.Empty;
			}
			// Skips the two-character kind prefix, so "T:A.B" becomes "A.B"; the cref must be at
			// least three characters long here.
			cref = cref.Substring(2);
			int index = cref.IndexOf('(');
			if (index < 0)
			{
				index = cref.IndexOf('[');
			}
			// An opening '(' or '[' at index 0 is kept, since only a positive index truncates.
			if (index > 0)
			{
				cref = cref.Substring(0, index);
			}

			int myDotIndex = cref.LastIndexOf('.');
			// A trailing dot is not split on, so "A.B." is returned whole.
			if (myDotIndex > 0 && myDotIndex < cref.Length - 1)
			{
				return cref.Substring(myDotIndex + 1);
			}
			return cref;
		}

		/// <summary>
		/// Returning the new image path (Media/Image.extension)
		/// and marking to be copied when the transformation is done.
		/// </summary>
		/// <param name="relativePath">The relative image path.</param>
		/// <returns>The new path to the image.</returns>
		public string GetImageLocalPath(string relativePath)
		{
			string fileName = Path.GetFileName(relativePath);
			// Keyed by file name only, so a second image with the same name from another folder
			// keeps the first path.
			if (!fImagesToCopyToImagesPath.ContainsKey(fileName))
			{
				fImagesToCopyToImagesPath.Add(fileName, relativePath);
			}
			return System.IO.Path.Combine(ConstsManual.cMediaDirectoryName, fileName);
		}

		public string GetHeadingHtmlTagName()
		{
			// Level 0 maps to "h1", so headings here are one deeper than the content level.
			return "h" + (fCurContentLevel + 1).ToString();
		}
		#endregion


		#region Properties

		public int CurContentLevel
		{
			get { return fCurContentLevel; }
			set { fCurContentLevel = value; }
		}

		/// <summary>
		/// Returns the original relative paths, not the file names, in Hashtable order, which is
		/// unspecified.
		/// </summary>
		public string[] ImagesToCopyToImagesPath
		{
			get
			{
				string[] myFilesNames = new string[fImagesToCopyToImagesPath.Count];
				fImagesToCopyToImagesPath.Values.CopyTo(myFilesNames, 0);
				return myFilesNames;
			}
		}


		#endregion
	}
}
