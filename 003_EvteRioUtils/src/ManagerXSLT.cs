/*
 * Serves as the extension object that ManagerHtmlTopic registers for the topic stylesheet. It
 * turns code references of the form kind letter, colon, name (such as "T:System.String") into
 * captions, help index keys and links, and checks whether a type is an enum. One instance serves
 * one transform and builds up state across calls. Crefs passed to the link and index methods are
 * recorded so that HasCrefBeenAdded can report them, and image paths are queued for
 * FilesToCopyToOutputPath, which the caller reads after the transform. Malformed crefs are
 * reported as warnings through the optional step delegate and yield false or an empty string
 * instead of throwing.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.IO;

namespace EvteRio.Utils
{
	public class ManagerXSLT
	{
		private Assembly[] fAssemblies;
		private IAdditionalTopicHelper fHelper;
		private ProcessStepDelegate fCurrentProcessStepHandler;
		private string fCssPath;
        /// <summary>
        /// Keyed by image file name with the original path as value, so when two paths share a file
        /// name the first one wins.
        /// </summary>
        private Hashtable fFilesToCopyToOutputPath = new Hashtable();

		public ManagerXSLT(Assembly[] assemblies, IAdditionalTopicHelper helper, ProcessStepDelegate processStep, string cssPath)
		{
			if( assemblies == null )
				throw new ArgumentNullException("ManagerXSLT.#ctor(assemblies)");
			if( assemblies != null )
				for( int i=0; i<assemblies.Length; i++ )
					if( assemblies[i] == null )
						throw new ArgumentException("ManagerXSLT.#ctor(assemblies)");
			if( helper == null )
				throw new ArgumentNullException("ManagerXSLT.#ctor(helper)");
			if( cssPath == null )
				throw new ArgumentNullException("ManagerXSLT.#ctor(cssPath)");

			fAssemblies = assemblies;
			fHelper = helper;
			fCurrentProcessStepHandler = processStep;
			fCssPath = cssPath;
		}
		
		private void PreloadAllAssemblies()
		{
		}
		
		//This method is called from Topic.xslt
		public string GetInternalMemberReferenceType()
		{
			return fHelper.InternalMemberReferenceType.ToString();
		}
		
		//This method is called from Topic.xslt
		public string GetHRefForInternalMember(string cref)
		{
			// Recording the cref here is what later makes HasCrefBeenAdded true for it.
			if( !fListOfAddedCrefs.Contains( cref ) )
				fListOfAddedCrefs.Add( cref, cref );
			bool isEnum;
			// Namespace crefs skip the enum lookup; for other crefs the owning type's name is
			// derived and looked up among the loaded types.
			if( IsNamespaceCref(cref) )
				isEnum = false;
			else
				isEnum = IsEnum( GetTypeNameFromCref(cref) );
			return fHelper.GetHRefForInternalMember( cref, isEnum );
		}
		
		public string GetAIndexForIntenalMember( string cref )
		{
			if( !fListOfAddedCrefs.Contains( cref ) )
				fListOfAddedCrefs.Add( cref, cref );
			return fHelper.GetAIndexForInternalMember( cref );
		}

		//This method is called from Topic.xslt
		public string GetCssPath()
		{
			return fCssPath;
		}

		//This method is called from Topic.xslt
		public bool IsSystemCref(string cref)
		{
			// A cref counts as well formed only if it is longer than two characters and its second
			// character is ':'. Any name that starts with "System" or "Microsoft" after the prefix
			// is treated as a system reference.
			if( cref.Length <= 2 || cref[1] != ':' )
			{
				if( fCurrentProcessStepHandler != null )
					fCurrentProcessStepHandler("[WARNING] ManagerXSLT.IsSystemCref : Malformed cref found(" + cref + ")", true);
				return false;
			}
            
			string typeName = cref.Substring(2);
			if( typeName.StartsWith("System") || typeName.StartsWith("Microsoft") )
				return true;
			return false;
		}
		
		//This method is called from Topic.xslt
		public string GetAIndexForSystemMember(string cref)
		{
			if( cref.Length <= 2 || cref[1] != ':' )
			{
				if( fCurrentProcessStepHandler != null )
					fCurrentProcessStepHandler("[WARNING] ManagerXSLT.SystemCrefToKeyword : Malformed cref found(" + cref + ")", true);
				return String.Empty;
			}
            
			// Only well-formed crefs are recorded.
			if( !fListOfAddedCrefs.Contains( cref ) )
				fListOfAddedCrefs.Add( cref, cref );
            
			return GetAIndexForSystemMemberIternal(cref);
		}

		//This method is called from Topic.xslt
		public string GetCrefCaption(string cref)
		{
			if( cref.Length <= 2 || cref[1] != ':' )
			{
				if( fCurrentProcessStepHandler != null )
					fCurrentProcessStepHandler("[WARNING] ManagerXSLT.SystemCrefToKeyword : Malformed cref found(" + cref + ")", true);
				return String.Empty;
			}
            
			// Skips the kind and the colon, so "T:System.String" yields "System.String" before the
			// last dot is taken, giving "String".
			string kw = cref.Substring(2);
            
			// Cuts off a parameter list, or failing that a bracket, so that
			// "M:System.String.Format(System.String)" becomes "System.String.Format" and the
			// caption is "Format".
			int index = kw.IndexOf('(');
			if( index < 0 )
				index = kw.IndexOf('[');
			if( index > 0 )
				kw = kw.Substring( 0, index );

			index = kw.LastIndexOf('.');
			// A dot at position 0 or at the very end leaves the name whole.
			if( index > 0 && index < kw.Length-1 )
				return kw.Substring(index+1);
			return kw;
		}

		//This method is called from Topic.xslt
		public string GetImageLocalPath(string globalPath)
		{
			// The page refers to the image by bare file name because CreateHtmlTopic copies it
			// next to the HTML file.
			string imageFileName = Path.GetFileName( globalPath );

			if( !fFilesToCopyToOutputPath.ContainsKey( imageFileName ) )
				fFilesToCopyToOutputPath.Add( imageFileName,  globalPath);
			
			return imageFileName;
		}

        private Hashtable fListOfAddedCrefs = new Hashtable();
        private bool fCrefMonitoringEnabled = true;
        private int fCrefMonitoringCounter = 0;
        
		//This method is called from Topic.xslt
		public bool HasCrefBeenAdded(string cref)
		{
			// While monitoring is off, every cref reports as not added.
			if (!fCrefMonitoringEnabled)
				return false;
			
			return fListOfAddedCrefs.Contains( cref );
		}
		
		//This method is called from Topic.xslt
		public void EnableCrefMonitoring()
		{
			// Together with DisableCrefMonitoring this forms a nesting count: two disables need
			// two enables before monitoring resumes, and an enable with nothing to undo keeps the
			// count at zero and simply enables.
			if (fCrefMonitoringCounter > 0)
				fCrefMonitoringCounter--;

			if (fCrefMonitoringCounter == 0)
				fCrefMonitoringEnabled = true;
		}
		//This method is called from Topic.xslt
		public void DisableCrefMonitoring()
		{
			fCrefMonitoringCounter++;
			fCrefMonitoringEnabled = false;
		}

        public string[] FilesToCopyToOutputPath
		{
			get
			{
				// Returns a fresh array of the original paths (the table's values), not the
				// file-name keys.
				string[] list = new string[ fFilesToCopyToOutputPath.Count ];
				fFilesToCopyToOutputPath.Values.CopyTo( list, 0 );
				return list;
			}
		}

        //This method is called from Topic.xslt
		public string GetTopicAIndex(string topicTitle)
		{
			if( topicTitle == null )
				throw new ArgumentNullException( "ManagerXSLT.GetTopicAIndex(topicTitle)" );
			// Removes spaces only; other characters are kept.
			return topicTitle.Replace(" ", "");
		}

		//This method is called from Topic.xslt
		public string GetTopicFileName(string topicName)
		{
			return ManagerHTMLTopicFileName.GetTopicFileName(topicName);
		}
		
		private bool IsNamespaceCref(string cref)
		{
			if( cref == null )
				throw new ArgumentNullException("ManagerXSLT.IsNamespaceCref(cref)");

			if( cref.Length <= 2 || cref[1] != ':' )
			{
				if( fCurrentProcessStepHandler != null )
					fCurrentProcessStepHandler("[WARNING] ManagerXSLT.IsNamespaceCref : Malformed cref found(" + cref + ")", true);
				return false;
			}
            
			return cref[0]=='N';
		}
		
		private string GetTypeNameFromCref(string cref)
		{
			if( cref == null )
				throw new ArgumentNullException("ManagerXSLT.GetTypeNameFromCref(cref)");
			if( cref.Length <= 2 || cref[1] != ':' )
			{
				if( fCurrentProcessStepHandler != null )
					fCurrentProcessStepHandler("[WARNING] ManagerXSLT.GetTypeNameFromCref : Malformed cref found(" + cref + ")", true);
				return String.Empty;
			}
			
			// For member kinds, a constructor such as "M:NS.Type.#ctor" becomes "NS.Type.ctor" and
			// a method such as "M:NS.Type.Run(System.Int32)" becomes "NS.Type.Run". Cutting at the
			// last dot then gives "NS.Type". A member name with no dot breaks out of the switch to
			// the warning.
			switch( cref.Substring(0, 2) )
			{
				case "F:":
				case "P:":
				case "M:":
				case "E:":
					string s;
					int index;
					if( (index=cref.IndexOf(".#c")) >= 0 )
						s = cref.Substring(2, index-2) + ".ctor";
					else if( (index=cref.IndexOf("(")) >= 0 )
						s = cref.Substring(2, index-2);
					else
						s = cref.Substring(2);
					
					index = s.LastIndexOf(".");
					
					if( index > -1 )
						return s.Substring(0, index);
					break;
				case "N:":
					return String.Empty;
				case "T:":
					return cref.Substring(2);
			}
			
			if( fCurrentProcessStepHandler != null )
				fCurrentProcessStepHandler("[WARNING] ManagerXSLT.GetTypeNameFromCref : Malformed cref found(" + cref + ")", true);
			
			return String.Empty;
		}
		
		private bool IsEnum(string typeName)
		{
			if( fAssemblies == null )
				return false;
            
			// Looks the name up with Type.GetType and then in each of fAssemblies; a type found in
			// neither counts as not an enum.
			Type ownerType = Type.GetType( typeName );
			for( int i=0; ownerType == null && i<fAssemblies.Length; i++ )
				ownerType = fAssemblies[i].GetType( typeName );
			if( ownerType != null && ownerType.IsEnum )
				return true;
            return false;
		}

		//This method is called from Topic.xslt
		public string GetHelpNamespace()
		{
			return "ms-help://" + fHelper.HelpNamespace;
		}

		//This method is called from Topic.xslt
		public string GetSystemHelpNamespace()
		{
			return "ms-help://" + fHelper.SystemHelpNamespace;
		}
				
		private string GetAIndexForSystemMemberIternal(string cref)
		{
			switch( cref.Substring(0, 2) )
			{
				case "N:":
					// For example "N:System.IO" gives "frlrfSystemIO", and "T:System.String" gives
					// "frlrfSystemStringClassTopic", with dots and asterisks removed.
					return "frlrf" + cref.Substring(2).Replace(".", "");
				case "T:":
					return "frlrf" + cref.Substring(2).Replace(".", "").Replace("*", "") + "ClassTopic";
				case "F:":
				case "P:":
				case "M:":
				case "E:":
					return GetAIndexForSystemTypeMember(cref);
			}
			if( fCurrentProcessStepHandler != null )
				fCurrentProcessStepHandler("[WARNING] ManagerXSLT.GetSystemAIndex : Malformed cref found(" + cref + ")", true);
			return String.Empty;
		}
		
		private string GetAIndexForSystemTypeMember(string cref)
		{
			string s;
			int index;
			// For example "M:System.String.Format(System.String)" splits into "System.String" and
			// "Format", giving "frlrfSystemStringClassFormatTopic". A constructor gives member
			// "ctor", and any member of an enum maps to the enum's own class topic.
			if( (index=cref.IndexOf(".#c")) >= 0 )
				s = cref.Substring(2, index-2) + ".ctor";
			else if( (index=cref.IndexOf("(")) >= 0 )
				s = cref.Substring(2, index-2);
			else
				s = cref.Substring(2);

			index = s.LastIndexOf(".");
			
			if( index > -1 && index < s.Length )
			{
				string className = s.Substring(0, index);
				string memberName = s.Substring(index+1);
				
				if( IsEnum(className) )
					return "frlrf" + className.Replace(".", "") + "ClassTopic";
				return "frlrf" + className.Replace(".", "") + "Class" + memberName + "Topic";
			}
			// This warning goes to the trace listeners instead of the step delegate.
			Trace.WriteLine("[WARNING] ManagerXSLT.GetAIndexForSystemMember : Malformed cref found(" + cref + ")");
        
			return String.Empty;
		}
	}
}
