/*
 * Supplies the output locations and help namespaces for a topic build. Every topic file goes
 * straight into one output folder, which the constructor creates if it is missing, and the start
 * and end callbacks around the build do nothing more. Internal members are referenced by file,
 * each member's index entry is its own name, and asking for an href throws.
 */
using System;
using System.IO;

namespace EvteRio.Utils
{
	internal class DefaultAdditionalTopicHelper: IAdditionalTopicHelper
	{
		string		fOutputFolder;
		string		fHelpNamespace;
		string		fSystemHelpNamespace;
		
		public DefaultAdditionalTopicHelper(string outputFolder, string helpNamespace, string systemHelpNamespace)
		{
			#region Check parameters
			if(outputFolder == null) { throw new ArgumentNullException("DefaultAdditionalTopicHelper.ctor(outputFolder)"); }
			if(helpNamespace == null) { throw new ArgumentNullException("DefaultAdditionalTopicHelper.ctor(helpNamespace)"); }
			if(systemHelpNamespace == null) { throw new ArgumentNullException("DefaultAdditionalTopicHelper.ctor(systemHelpNamespace)"); }
			#endregion

			fOutputFolder = outputFolder;
			// Creating the folder here lets OnStartBuildTopic return paths inside it without
			// checks; CreateDirectory also creates any missing parent folders.
			if(!Directory.Exists(fOutputFolder)) { Directory.CreateDirectory(fOutputFolder); }
			fHelpNamespace = helpNamespace;
			fSystemHelpNamespace = systemHelpNamespace;
		}

		public string OnStartBuildTopics()
		{
			return fOutputFolder;
		}

		public string OnStartBuildTopic(string name, string fileName)
		{
			// Example: folder "out" and file "a.htm" give "out\a.htm" on Windows; a rooted
			// fileName makes Path.Combine return fileName alone.
			return Path.Combine(fOutputFolder, fileName);
		}

		public void OnEndBuildTopic(string name, string fileName)
		{
		}

		public void OnEndBuildTopics()
		{
		}
	
		public string GetAIndexForInternalMember(string memberName)
		{
			return memberName;
		}

		public string GetHRefForInternalMember(string memberName, bool isEnumField)
		{
			throw new InvalidOperationException("DefaultAdditionalTopicHelper.GetHRefForIntenalMember: The mothod is not supported");
		}


		// Properties
		public ReferenceType InternalMemberReferenceType { get { return ReferenceType.File; } }
		public string HelpNamespace { get { return fHelpNamespace; } }
		public string SystemHelpNamespace { get { return fSystemHelpNamespace; } }
	}
}
