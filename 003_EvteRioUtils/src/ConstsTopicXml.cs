/*
 * Holds, as shared constants, the element and attribute names used in topic XML, such as the topic
 * and text roots, doc-set containers, and title, image, version and feedback attributes; the
 * private constructor leaves no way to create an instance.
 */
namespace EvteRio.Utils
{
	public class ConstsTopicXml
	{
        public const string cRootTopicXmlNode = "topic";
        public const string cRootTextXmlNode = "text";
		public const string cDocSetsXmlNode = "doc-sets";
		public const string cDocSetXmlNode = "doc-set";
		public const string cContentXmlNode = "content";
		public const string cHelpTitleXmlAttr = "help-title";
		public const string cTopicTitleXmlAttr = "topic-title";
		public const string cImageXmlAttr = "image";
		public const string cVersionXmlAttr = "version";
		public const string cFeedbackEmailXmlAttr = "feedback-email";
		public const string cFrameworkVersionXmlAttr = "framework-version";
		
		private ConstsTopicXml()
		{
		}
	}
}
