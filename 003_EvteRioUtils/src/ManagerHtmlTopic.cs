/*
 * Renders one topic XML node to an HTML file through an embedded stylesheet and places the files
 * that page needs beside it. CreateHtmlTopic loads the shared compiled transform on first use and
 * hands the stylesheet a ManagerXSLT extension object that carries the Topic.css path relative to
 * the output folder. It writes the page and then copies into the page's folder each image path
 * that the extension object recorded. CopyTopicAuxFilesToOutFolder separately writes the embedded
 * stylesheets, scripts and XML file, plus an optional header image, into the topic root folder,
 * where that relative Topic.css path expects them.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Xml.Xsl;

namespace EvteRio.Utils
{
	public class ManagerHtmlTopic
	{
		/// <summary>
		/// Compiled once by AdjustXsltTransform and then reused by every CreateHtmlTopic call;
		/// being static, it is shared by all callers.
		/// </summary>
		private static XslCompiledTransform fXslTransform;
		public static void CreateHtmlTopic(Assembly[] assemblies, XmlNode topic, string topicRootPath, string htmlFileName, string basePath, IAdditionalTopicHelper helper, ProcessStepDelegate processStep)
		{
			AdjustXsltTransform();

			XsltArgumentList xsltArgs = new XsltArgumentList();
			ManagerXSLT managerXSLT = new ManagerXSLT(assemblies, helper, processStep, ManagerPath.GetRelativePath(Path.Combine( topicRootPath, "Topic.css" ), Path.GetDirectoryName( htmlFileName )) );
			xsltArgs.AddExtensionObject( "urn:help-maker:manager-xslt", managerXSLT );

			// FileMode.Create overwrites an existing page. The transform must finish before the
			// copy loop below, because that loop reads the image list gathered in managerXSLT.
			using( FileStream xmlTextReader = new FileStream( htmlFileName, FileMode.Create, FileAccess.Write ) )
				fXslTransform.Transform( (IXPathNavigable) topic.CreateNavigator(), xsltArgs, (Stream) xmlTextReader );

			//copy images
			foreach( string globalPath in managerXSLT.FilesToCopyToOutputPath )
			{
				string imagePath = ManagerPath.GetAbsolutePath(globalPath, basePath);
				if( !File.Exists( imagePath ) )
					throw new Exception( "ManagerXSLT.GetImageLocalPath : Image Does Not Exist(" + imagePath	 + ")" );
				string imageFileName = Path.GetFileName( imagePath );
				// Images are flattened into the page's folder by file name alone, and the copy
				// overwrites any file of the same name; a missing image throws only after the HTML
				// has already been written.
				File.Copy( imagePath, Path.Combine( Path.GetDirectoryName( htmlFileName ) , imageFileName), true );
			}
		}

		public static void CopyTopicAuxFilesToOutFolder(string topicRootPath, string headerImagePath)
		{
			if( topicRootPath == null )
				throw new ArgumentNullException( "ManagerHtmlTopic.CopyTopicAuxFilesToOutFolder(topicRootPath)" );
			
			if( headerImagePath != null )
			{
				File.Copy( headerImagePath, Path.Combine(topicRootPath, Path.GetFileName(headerImagePath)), true);
			}
			
			CopyFileFromResource(@"Html.Topic.css", @"Topic.css", topicRootPath );
			CopyFileFromResource(@"Html.dtue.css", @"dtue.css", topicRootPath );
			CopyFileFromResource(@"Html.dtue.xml", @"dtue.xml", topicRootPath );
			CopyFileFromResource(@"Html.dtue_ie3.js", @"dtue_ie3.js", topicRootPath );
			CopyFileFromResource(@"Html.dtue_ie4.js", @"dtue_ie4.js", topicRootPath );
			CopyFileFromResource(@"Html.dtue_ie5.js", @"dtue_ie5.js", topicRootPath );
			CopyFileFromResource(@"Html.dtue_notopic.js", @"dtue_notopic.js", topicRootPath );
			CopyFileFromResource(@"Html.dtuelink.js", @"dtuelink.js", topicRootPath );
			CopyFileFromResource(@"Html.msdn_ie3.css", @"msdn_ie3.css", topicRootPath );
			CopyFileFromResource(@"Html.msdn_ie4.css", @"msdn_ie4.css", topicRootPath );
		}

		private ManagerHtmlTopic()
		{
		}
		
		private static void AdjustXsltTransform()
		{
			if( fXslTransform == null )
			{
				fXslTransform = new XslCompiledTransform();
				using( Stream stream = typeof(ManagerHtmlTopic).Assembly.GetManifestResourceStream(typeof(ManagerHtmlTopic), "Topic.xslt") )
				{
					XmlTextReader xmlTextReader = new XmlTextReader(stream);
					fXslTransform.Load( xmlTextReader, null, null );
				}
			}
		}
		
		private static void CopyFileFromResource(string resourceName, string fileName, string dstFolder)
		{
			using( Stream s = typeof(ManagerHtmlTopic).Assembly.GetManifestResourceStream(typeof(ManagerHtmlTopic), resourceName) )
			{
				using( Stream fs = new FileStream( Path.Combine( dstFolder, fileName ), FileMode.Create, FileAccess.Write) )
				{
					int b;
					while( (b=s.ReadByte()) != -1)
						fs.WriteByte( (byte)b );
				}
			}
		}
	}
}
