using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

namespace EvteRio.Utils
{
	/// <summary>
	/// Provides methods to work with HTML pages.
	/// </summary>
	internal class HtmlWriter
	{
		#region Members
		/// <summary>
		/// Caching the transformation, for better performance.
		/// </summary>
		private static XslCompiledTransform fXslTransform;
		#endregion

		#region Public Methods

		/// <summary>
		/// Writes the start of a document.
		/// </summary>
		/// <param name="writer"></param>
		public static void WriteStartDocument(TextWriter writer)
		{
			writer.Write(ConstsManual.cHtmlHeader);
		}

		/// <summary>
		/// Writes the end of a document.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="outputPath">The directory the style sheet is written to.</param>
		public static void WriteEndDocument(TextWriter writer, string outputPath)
		{
			writer.Write(ConstsManual.cHtmlFooter);
			// The manifest name is resolved against HtmlWriter's namespace, so the resource must
			// be embedded under that prefix.
			using (Stream cssResStream = typeof(HtmlWriter).Assembly.GetManifestResourceStream(typeof(HtmlWriter), "HTML.Manual.css"))
			{
				string cssPath = Path.Combine(outputPath, "Manual.css");

				// FileMode.Create overwrites the style sheet on every page that is finished.
				using (Stream cssOutStream = new FileStream(cssPath, FileMode.Create, FileAccess.Write))
				{
					int myByteRead;
					while ((myByteRead = cssResStream.ReadByte()) != -1)
					{
						cssOutStream.WriteByte((byte)myByteRead);
					}
				}
			}
		}

		/// <summary>
		/// Translate XMl input with XSLT to HTML output. Then, write it to a designated output stream.
		/// </summary>
		/// <param name="writer">The stream which the output will be written to.</param>
		/// <param name="textNode"></param>
		/// <param name="mediaPath"></param>
		/// <param name="outputPath"></param>
		/// <param name="curContentLevel"></param>
		public static void WriteText(TextWriter writer, XmlNode textNode, string mediaPath, string outputPath, int curContentLevel)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("HtmlWriter.WriteText(stream)");
			}
			if (textNode == null)
			{
				throw new ArgumentNullException("HtmlWriter.WriteText(textNode)");
			}
			if (outputPath == null)
			{
				throw new ArgumentNullException("HtmlWriter.WriteText(imagePath)");
			}
			// The compiled stylesheet is cached in a static field with no locking; concurrent
			// first calls may each build one.
			AdjustXsltTransform();

			XsltArgumentList myXsltArgs = new XsltArgumentList();
			// A new manager per call, so the list of images to copy covers only this node.
			ManagerXSLT myManager = new ManagerXSLT();
			myManager.CurContentLevel = curContentLevel;
			// The URI must match the namespace the stylesheet binds to the extension object.
			myXsltArgs.AddExtensionObject(@"urn:help-maker:manager-xslt", myManager);

			// Images are collected only while transforming, so copying has to come after this
			// call.
			fXslTransform.Transform(textNode.CreateNavigator(), myXsltArgs, writer);

			//Copying the image if needed.
			string myLocalMediaPath = Path.Combine(outputPath, ConstsManual.cMediaDirectoryName);
			// The media folder is created even when no images are copied.
			if (!Directory.Exists(myLocalMediaPath))
			{
				Directory.CreateDirectory(myLocalMediaPath);
			}

			if (!String.IsNullOrEmpty(mediaPath))
			{
				foreach (string fileName in myManager.ImagesToCopyToImagesPath)
				{
					// The stored values are relative paths, resolved here against mediaPath; a
					// missing source file aborts the remaining copies.
					string mySourceImagePath = Path.Combine(mediaPath, fileName);
					if (!File.Exists(mySourceImagePath))
					{
						throw new Exception("HtmlWriter.WriteText : Image Does Not Exist(" + mySourceImagePath + ")");
					}
					string myFileName = Path.GetFileName(mySourceImagePath);
					string myTargetImagePath = Path.Combine(myLocalMediaPath, myFileName);
					// Overwrites any earlier copy with the same name.
					File.Copy(mySourceImagePath, myTargetImagePath, true);
				}
			}
		}

		/// <summary>
		/// Writes a headline (with the heading html tag, e.g. "h1")
		/// </summary>
		/// <param name="heading">The headline.</param>
		/// <param name="writer"></param>
		/// <param name="level">The level of the headline</param>
		public static void WriteHeading(TextWriter writer, string heading, int level)
		{
			if (writer == null)
			{
				throw new ArgumentNullException("HtmlWriter.WriteHeading(writer)");
			}
			if (heading == null)
			{
				throw new ArgumentNullException("HtmlWriter.WriteHeading(heading)");
			}
			// Only levels 1 to 5 are accepted, giving h1 to h5.
			if (level < 1 || level > 5)
			{
				throw new ArgumentOutOfRangeException("HtmlWriter.WriteHeading(level)");
			}

			writer.Write(String.Format(ConstsManual.cHtmlHeading, level, heading));
		}

		#endregion

		#region Constructors

		private HtmlWriter()
		{
		}

		#endregion

		private static void AdjustXsltTransform()
		{
			if (HtmlWriter.fXslTransform == null)
			{
				fXslTransform = new XslCompiledTransform();
				using (Stream myStream = typeof(HtmlWriter).Assembly.GetManifestResourceStream(typeof(HtmlWriter), "HTML.Manual.xslt"))
				{
					XmlTextReader myXmlTextReader = new XmlTextReader(myStream);
					fXslTransform.Load(myXmlTextReader, null, null);
				}
			}
		}
	}
}
