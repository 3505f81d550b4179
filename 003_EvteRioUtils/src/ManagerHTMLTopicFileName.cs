/*
 * Turns a topic name into an HTML file name by replacing spaces with underscores, dropping
 * apostrophes, colons, semicolons, periods and commas, and then appending ".html".
 */
using System;
using System.Text;

namespace EvteRio.Utils
{
	public class ManagerHTMLTopicFileName
	{
		private ManagerHTMLTopicFileName()
		{
		}
		
		public static string GetTopicFileName(string topicName)
		{
			if( topicName == null )
				throw new ArgumentNullException("ManagerHTMLTopicFileName.GetTopicFileName(topicName)");

			StringBuilder topicFileName = new StringBuilder(topicName);
			// Walking backwards lets Remove shorten the builder without shifting characters not
			// yet visited; for example "A.B C" becomes "AB_C", then "AB_C.html".
			for(int i=topicFileName.Length-1; i>=0; i--)
			{
				char c = topicFileName[i];
				switch( c )
				{
					case ' ':
						topicFileName[i] = '_';
						break;
					case '\'':
					case ':':
					case ';':
					case '.':
					case ',':
						topicFileName.Remove(i, 1);
						break;
				}                
			}
			topicFileName.Append( ".html" );
			return topicFileName.ToString();
		}
		
	}
}
