using System;
using System.IO;

using NDoc.Core;
using NDoc.Documenter.NativeHtmlHelp2;

namespace EvteRio.Utils
{
    /// <summary>
    ///		Builds the assembly HxS containing the prepared help files.
    /// </summary>
    public class HelpBuilder : IHelpBuilder, IAdditionalTopicHelper
    {
        /// <summary>
        ///		Builds the assembly HxS containing the prepared help files.
        /// </summary>
        /// <param name="outputDirPath">The path to the directory where the HxS will be build.</param>
        /// <param name="helpNamespace">The help collection namespace.</param>
        /// <param name="files">An array of 2 elements arrays of string containing the path to the DLL file as the first element and the path to the documentation file (XML file) as the second element.</param>
        /// <param name="name">The name of the help collection.</param>
        /// <param name="title">The title of the help collection.</param>
        /// <param name="version">The version of the help collection.</param>
        /// <param name="imagePath">The path to the image files that will be used in help files.</param>
        /// <param name="feedbackEmail">The email address that will appear in the help files to get feedback.</param>
        /// <param name="docSetList">The namespaces of the help collection.</param>
        /// <param name="systemHelpNamespace">The namespace of the full help collection. 
        /// This namespace will be used when help will be searched by F1 key.
        /// </param>
        /// <param name="processStep">The step process delegate to manage progress bar.
        /// It should return <c>true</c> to continue the process or <c>false</c>
        /// to cancel it.
        /// </param>
        public void Init(string outputDirPath,
            string helpNamespace,
            string[,] files,
            string name,
            string title,
            Version version,
            string imagePath,
            string feedbackEmail,
            string docSetList,
            string systemHelpNamespace,
            ProcessStepDelegate processStep)
        {
            // checks the params
            if (outputDirPath == null)
            {
                throw new ArgumentNullException("HelpBuilder.Prepare(outputDirPath)");
            }
            if (helpNamespace == null)
            {
                throw new ArgumentNullException("HelpBuilder.Prepare(helpNamespace)");
            }
            if (files == null)
            {
                throw new ArgumentNullException("HelpBuilder.Prepare(files)");
            }
            // Each row must hold exactly two entries: the DLL path at index 0 and its XML
            // documentation path at index 1. An empty array is rejected because there would be
            // nothing to document.
            if (files.GetLength(0) == 0
                || files.GetLength(1) != 2)
            {
                throw new ArgumentException("HelpBuilder.Prepare(files)");
            }
            // Every row is checked before any state is changed. A bad row therefore leaves the
            // builder uninitialised instead of half configured.
            for (int i = 0; i < files.GetLength(0); i++)
            {
                if (files[i, 0] == null
                    || files[i, 1] == null)
                {
                    throw new ArgumentException("HelpBuilder.Prepare(files)");
                }
            }
            if (name == null)
            {
                throw new ArgumentNullException("HelpBuilder.Prepare(name)");
            }
            if (systemHelpNamespace == null)
            {
                throw new ArgumentNullException("HelpBuilder.Prepare(systemHelpNamespace)");
            }          

            // The handler may be null. Every use of it below is guarded for that case.
            currentProcessStepHandler = processStep;
            fHelpNamespace = helpNamespace;
            fSystemHelpNamespace = systemHelpNamespace;

            // builds the NDoc project
            fNDocProject = new Project();
            for (int i = 0; i < files.GetLength(0); i++)
            {
                fNDocProject.AssemblySlashDocs.Add(new AssemblySlashDoc(files[i, 0], files[i, 1]));
            }

            // Creates the documenter
            fNDocDocumenter = new NativeHtmlHelp2Documenter();
            // The cast yields null if the documenter's config is not a NativeHtmlHelp2Config, and
            // the property writes below depend on it.
            fNDocConfig = fNDocDocumenter.Config as NativeHtmlHelp2Config;
            // This subscribes before Build so that documenter progress steps reach the caller as
            // non-warning messages.
            fNDocDocumenter.DocBuildingStep += new DocBuildingEventHandler(Documenter_DocBuildingStep);

            // sets the documentation config properties
            fNDocConfig.CollectionNamespace = fHelpNamespace;
            fNDocConfig.SystemHelpNamespace = fSystemHelpNamespace;
            fNDocConfig.AssemblyVersionInfo = NDoc.Core.Reflection.AssemblyVersionInformationType.AssemblyVersion;
            fNDocConfig.AutoDocumentConstructors = false;
            if (feedbackEmail == null)
            {
                fNDocConfig.FeedbackEmailAddress = string.Empty;
            }
            else
            {
                fNDocConfig.FeedbackEmailAddress = feedbackEmail;
            }
            fNDocConfig.HtmlHelpName = name;
            fNDocConfig.OutputDirectory = outputDirPath;
            if (title == null)
            {
                fNDocConfig.Title = string.Empty;
            }
            else
            {
                fNDocConfig.Title = title;
            }
            fNDocConfig.DocSetList = docSetList;
            // In cHtmlHeader, {0} becomes the image's file name, as the image is copied beside the
            // pages below, and {1} the title. A null title or image path formats as an empty
            // string here, even though the Title property gets its own null check.
            fNDocConfig.HeaderHtml = string.Format(cHtmlHeader, Path.GetFileName(imagePath), title);
            // With a null version, the config keeps its default Version.
            if (version != null)
            {
                fNDocConfig.Version = version.ToString();
            }
            fNDocConfig.SkipCompile = false;
            fNDocConfig.RegisterTitleWithNamespace = true;
            fNDocConfig.CleanIntermediates = true;
            fNDocConfig.IncludeDefaultThreadSafety = false;
            fNDocConfig.DocumentProtectedInternalAsProtected = true;

            // Creates the output directory
            fNDocWorkspace = new NativeHtmlHelp2Workspace(outputDirPath);
            // Clean runs before Prepare so that files from a previous build in the same directory
            // do not end up in the new collection.
            fNDocWorkspace.Clean();
            fNDocWorkspace.Prepare();

            // unpacks the NDoc resources in the output directory
            fNDocDocumenter.UnPackResources(fNDocWorkspace);

            // opens the TOC file
            fNDocTocFile = NDoc.Documenter.NativeHtmlHelp2.HxProject.TOCFile.CreateFrom(Path.Combine(fNDocWorkspace.ResourceDirectory, "project.HxT"), fNDocConfig.HtmlHelpName);
            // The TOC file is only opened lazily, by OnStartBuildTopics or BuildHelp, so that
            // additional topics can be added to it before the build.
            fIsTocFileOpened = false;

            // Copy the image to the working dir
            if (imagePath != null)
            {
                // The image is copied into the content folder and overwrites any existing file of
                // the same name. A missing source file makes Init throw before fIsInitialized is
                // set.
                File.Copy(imagePath, Path.Combine(Path.Combine(fNDocWorkspace.WorkingDirectory, NativeHtmlHelp2Workspace.ContentLocationName), Path.GetFileName(imagePath)), true);
            }

            fIsInitialized = true;
        }

        /// <summary>
        ///		Should be called before starting building topics.
        /// </summary>
        /// <returns>The path where the topics will be build.</returns>
        public string OnStartBuildTopics()
        {
            if (!IsInitialized())
            {
                throw new Exception("HelpBuilder.OnStartBuildTopics: The builder is not initialized.");
            }

            // This guard keeps a second call from reopening the TOC file and losing nodes already
            // added.
            if (!fIsTocFileOpened)
            {
                fNDocTocFile.Open();
                fIsTocFileOpened = true;
            }
            return Path.Combine(fNDocWorkspace.WorkingDirectory, NativeHtmlHelp2Workspace.ContentLocationName);
        }

        /// <summary>
        ///		Should be called before starting building a topic.
        /// </summary>
        /// <returns>The path were the topic should be build.</returns>
        public string OnStartBuildTopic(string name, string fileName)
        {
            if (!IsInitialized())
            {
                throw new Exception("HelpBuilder.OnStartBuildTopics: The builder is not initialized.");
            }

            // opens the node
            fNDocTocFile.OpenNode("/" + NativeHtmlHelp2Workspace.ContentLocationName + "/" + fileName);

            return Path.Combine(Path.Combine(fNDocWorkspace.WorkingDirectory, NativeHtmlHelp2Workspace.ContentLocationName), fileName);
        }

        /// <summary>
        ///		Should be called after having build the specified topic
        /// </summary>
        public void OnEndBuildTopic(string name, string fileName)
        {
            if (!IsInitialized())
            {
                throw new Exception("HelpBuilder.OnStartBuildTopics: The builder is not initialized.");
            }
            
            // closes the node
            fNDocTocFile.CloseNode();
        }

        /// <summary>
        ///		Should be called after having build topics.
        /// </summary>
        public void OnEndBuildTopics()
        {
        }

        /// <summary>
        ///		Builds the help file.
        /// </summary>
        public void BuildHelp()
        {
            if (!IsInitialized())
            {
                throw new Exception("HelpBuilder.OnStartBuildTopics: The builder is not initialized.");
            }

            // The TOC is opened here as well, so a build with no additional topics still has an
            // open TOC file to write to.
            if (!fIsTocFileOpened)
            {
                fNDocTocFile.Open();
                fIsTocFileOpened = true;
            }
            System.Diagnostics.TextWriterTraceListener listener = null;
            if (currentProcessStepHandler != null)
            {
                // Trace output from the build is routed to the caller as warning messages for the
                // duration of Build only.
                listener = new System.Diagnostics.TextWriterTraceListener(new ProcessStepEventsWriter(currentProcessStepHandler));
                System.Diagnostics.Trace.Listeners.Add(listener);
            }
            try
            {
                // makes the documenter build the help file
                fNDocDocumenter.Build(fNDocProject, fNDocWorkspace, fNDocTocFile);
            }
            finally
            {
                // The listener is removed in finally so that a failed build does not leave it
                // attached to the process-wide Trace listeners.
                if (listener != null)
                {
                    System.Diagnostics.Trace.Listeners.Remove(listener);
                }
            }
        }

        /// <summary>
        ///		Should be called after building the help file to release the resources.
        /// </summary>
        public void Flush()
        {
            if (!IsInitialized())
            {
                throw new Exception("HelpBuilder.OnStartBuildTopics: The builder is not initialized.");
            }
            // Only the flag is reset. The documenter is kept, so CanViewResult and ViewResult
            // still work after Flush.
            fIsInitialized = false;
        }

        /// <summary>
        ///		Returns the local reference (file name) of the help page
        /// for the member specified by the first parameter.
        /// </summary>
        /// <param name="memberName">The member name.</param>
        /// <param name="isEnumField">Is the member an <see cref="System.Enum"/> value.</param>
        /// <returns>The file name of the help page of the member.</returns>
        public string GetHRefForInternalMember(string memberName, bool isEnumField)
        {
            if (memberName == null)
            {
                throw new ArgumentNullException("HelpBuilder.GetHRefForIntenalMember(memberName)");
            }
            return GetLocalHRef(memberName, isEnumField);
        }

        /// <summary>
        ///		Returns the lexical key defined for the specified member.
        /// </summary>
        public string GetAIndexForInternalMember(string memberName)
        {
            throw new InvalidOperationException("HelpBuilder.GetAIndexForInternalMember: This method is not supported.");
        }

        /// <summary>
        ///		Views the result of the build.<br/>
        ///		This method must be called after a successfull build.<br/>
        ///		An <see cref="InvalidOperationException"/> is thrown if <see cref="CanViewResult"/> is false.
        /// </summary>
        public void ViewResult()
        {
            if (!CanViewResult)
            {
                throw new InvalidOperationException("HelpBuilder.ViewResult: Cannot view the result.");
            }
            if (fNDocDocumenter != null)
            {
                fNDocDocumenter.View();
            }
        }

        /// <summary>
        ///		Gets the reference type to use for internal members.
        /// </summary>
        /// <value>Always 0 for NDoc which wants unique namespace, type and member names without matter for the case sensitivity.</value>
        public ReferenceType InternalMemberReferenceType 
        { 
            // Unique means namespace, type and member names must differ regardless of case.
            get { return ReferenceType.Unique; } 
        }

        /// <summary>
        ///		Gets a value indicating if the help file can be viewed after a successfull build.
        /// </summary>
        public bool CanViewResult 
        { 
            get 
            { 
                return fNDocDocumenter != null && fNDocDocumenter.CanView; 
            } 
        }

        /// <summary>
        ///		Gets the namespace of the help collection.
        /// </summary>
        public string HelpNamespace
        {
            get { return fHelpNamespace; }
        }

        /// <summary>
        ///		Gets the namespace of the help collection which contains all help collection member.
        /// <para>This namespace is used when help is searched using the F1 key
        /// from within Microsoft Visual Studio .NET.</para>
        /// </summary>
        public string SystemHelpNamespace
        {
            get { return fSystemHelpNamespace; }
        }

        // checks if the documenter and the workspace is initialized.
        private bool IsInitialized()
        {
            return fIsInitialized;
        }

        /// <summary>
        /// Progress steps are reported with false, and trace lines and cref warnings with true.
        /// This lets the caller tell the two apart.
        /// </summary>
        private void Documenter_DocBuildingStep(object sender, NDoc.Core.ProgressArgs e)
        {
            if (currentProcessStepHandler != null)
            {
                currentProcessStepHandler(e.Status, false);
            }
        }

        // Code are copied from ManagerXSLT class in the NDoc2 source code. 
        private string GetLocalHRef(string cref, bool isEnumField)
        {
			// Let's raise an error for debugging purposes.
			if ((cref == null) || (cref.Length <= 2) || (cref[1] != ':'))
			{
				System.Diagnostics.Trace.WriteLine("[WARNING] ManagerXSLT.GetLocalHRef : Malformed cref found(" + cref  + ")");
				return string.Empty;
			}

			switch (cref.Substring(0,2))
			{
				case "N:":	// namespace
					return this.GetNamespaceHRef(cref.Substring(2));
				case "T:":	// type
					return this.GetTypeHRef(cref);
				case "F:":	// field
					// An enum value has no page of its own, so it links to the page of its enum
					// type.
					return this.GetFieldHRef(cref, isEnumField);
				case "E:":	// event
					return this.GetEventHRef(cref);
				case "P:":	// property
					return this.GetPropertyHRef(cref);
				case "M:":	// method
					return this.GetMethodHRef(cref);
			}

			// Let's raise an error for debugging purposes.
			System.Diagnostics.Trace.WriteLine("[WARNING] ManagerXSLT.GetLocalHRef : Malformed cref found(" + cref  + ")");    
			return string.Empty;
		}

		private string GetNamespaceHRef(string namespaceName)
		{
			return GetFilenameForNamespace(namespaceName);
		}

		private string GetTypeHRef(string typeID)
		{
			return GetFilenameForType(typeID);
		}

		private string GetMethodHRef(string methodID)
		{
			// Methods and properties share the overload naming. The hash covers the full id
			// including the parameter list, so each overload gets its own page.
			return GetFileNameForMemberOverload(methodID, string.Empty);
		}

		private static string GetFilenameForMethodOverloads(string typeID, string methodName)
		{
			// For example, typeID "T:A.B" and methodName "Run" give "ABClassRun" plus "Topic" plus
			// the hash of "T:A.B.Run" plus ".html".
			return BaseNameFromTypeId(typeID) + methodName + "Topic" + GetHashCodeForId(typeID + "." + methodName) + ".html";
		}

		private string GetPropertyHRef(string propertyID)
		{
			return GetFileNameForMemberOverload(propertyID, string.Empty);
		}

		private string GetFieldHRef(string fieldID, bool isEnumField)
		{
			if (isEnumField)
			{
				return this.GetTypeHRef("T:" + GetTypeNameFromCref(fieldID));
			}

			return GetFilenameForField(fieldID);
		}

		private string GetTypeNameFromCref(string cref)
		{
			if (cref == null)
			{
				throw new System.ArgumentNullException("ManagerXSLT.GetTypeNameFromCref(cref)");
			}

			// Let's raise an error for debugging purposes.
			if ((cref.Length <= 2) || (cref[1] != ':'))
			{
                if (currentProcessStepHandler != null)
                {
				    currentProcessStepHandler("[WARNING] ManagerXSLT.GetTypeNameFromCref : Malformed cref found(" + cref + ")", true);
                }
				return string.Empty;
			}

			switch (cref.Substring(0,2))
			{
				case "F:":
				case "P:":
				case "M:":
				case "E:":

					// could be a constructor
					int sharpIndex = cref.IndexOf(".#c");
					string temp;
					if (sharpIndex >= 0)
					{
						temp = cref.Substring(2, sharpIndex-2) + ".ctor";
					}
					else
					{
						// The parameter list is removed first so that dots inside parameter types
						// are not taken as the type/member separator.
						int parenIndex = cref.IndexOf("(");
						if (parenIndex >= 0)
						{
							temp = cref.Substring(2, parenIndex - 2);
						}
						else
						{
							temp = cref.Substring(2);
						}
					}
					int baseIndex = temp.LastIndexOf(".");
					// A member id with no dot has no containing type, so it falls through to the
					// warning below.
					if (baseIndex > -1)
					{
						return temp.Substring(0, baseIndex);
					}
					break;

                case "N:":
                    return string.Empty;
				case "T:":
					return cref.Substring(2);
			}

            if (currentProcessStepHandler != null)
            {
                currentProcessStepHandler("[WARNING] ManagerXSLT.GetTypeNameFromCref : Malformed cref found(" + cref + ")", true);
            }
			return string.Empty;
		}

		private string GetEventHRef(string eventID)
		{
			return GetFilenameForEvent(eventID);
		}

		private static string GetFilenameForNamespace(string namespaceName)
		{
			// For example, "A.B" becomes "AB" plus the hash of "N:A.B" plus ".html". The dots are
			// removed, but the hash is taken over the original name.
			return namespaceName.Replace(".", "" ) + GetHashCodeForId("N:" + namespaceName) + ".html";
		}

		private static string GetFilenameForType(string typeID)
		{
			return BaseNameFromTypeId(typeID) + "Topic" + GetHashCodeForId(typeID) + ".html";
		}

		private static string GetFilenameForConstructor(string constructorID, bool isStatic)
		{
			// This needs ".#" in the id. Without it, IndexOf returns -1 and Substring throws.
			int length = constructorID.IndexOf(".#");
			string baseName = BaseNameFromTypeId(constructorID.Substring(0, length));
			if (isStatic)
			{
				baseName += "Static";
			}
			return baseName + "ctorTopic" + GetHashCodeForId(constructorID) + ".html";
		}

		private static string GetFilenameForField(string fieldID)
		{
			return BaseNameFromMemberId(fieldID) + "Topic" + GetHashCodeForId(fieldID) + ".html";
		}

		private static string GetFilenameForEvent(string eventID)
		{
			return BaseNameFromMemberId(eventID) + "Topic" + GetHashCodeForId(eventID) + ".html";
		}

		private static string BaseNameFromTypeId(string typeID)
		{
			// The two-character prefix is dropped, and dots and '*' are removed. For example,
			// "T:A.B" gives "ABClass".
			return typeID.Substring(2).Replace(".", "").Replace("*", "") + "Class";
		}

		private static string BaseNameFromMemberId(string memberID)
		{
			// The id must contain a dot. Otherwise last is -1 and Substring(0, -1) throws.
			int last = memberID.LastIndexOf('.');

			return BaseNameFromTypeId(memberID.Substring(0, last)) + memberID.Substring( last + 1 );
		}


		/// <summary>
		/// Page names end in this hash, so the same id always gives the same file name. It is the
		/// "hash * 33 XOR char" scheme seeded with 5381. The uint arithmetic wraps silently on
		/// overflow, and x8 pads to eight hex digits, so the suffix is always "_" plus 8
		/// characters. Changing the seed, the operator or the format breaks every cross-link into
		/// pages the documenter generates.
		/// </summary>
		private static string GetHashCodeForId(string id)
		{
            uint hash = 5381;
			char[] c = id.ToCharArray();
			for (int i = 0, n = c.Length; i < n; i++)
			{
				// The shift plus add multiplies by 33, and the XOR folds in the character. Ids
				// that differ only in case get different hashes.
				hash = ((hash << 5) + hash) ^ c[i];
			}

			return "_" + hash.ToString("x8");
		}

		private static string GetFileNameForMemberOverload(string methodID, string overload)
		{
			string baseName;
			int overloadIndex = methodID.IndexOf('(');
			if (overloadIndex != -1)
			{
				baseName = BaseNameFromMemberId(methodID.Substring(0, overloadIndex));
			}
			else
			{
				baseName = BaseNameFromMemberId(methodID);
			}
			// '#' is removed so that constructor ids such as "#ctor" give legal file names. The
			// hash is still computed from the unmodified id.
			baseName = baseName.Replace("#", "");

			return baseName + "Topic" + GetHashCodeForId(methodID) + ".html";
		}

        public const string cHtmlHeader = "<body>\r\n  <div style=\"background-position: right center; background-image: url({0}); background-repeat: no-repeat\">\r\n    <div id=\"bannerrow1\">\r\n      <table class=\"bannerparthead\" cellSpacing=\"0\">\r\n        <tr id=\"hdr\">\r\n          <td class=\"runninghead\">{1}</td>\r\n        </tr>      </table>    </div>    <div id=\"TitleRow\">      <h1 class=\"dtH1\">%TOPIC_TITLE%</h1>    </div>  </div></body>";

        private Project fNDocProject;
        private NativeHtmlHelp2Documenter fNDocDocumenter;
        private NativeHtmlHelp2Config fNDocConfig;
        private NDoc.Documenter.NativeHtmlHelp2.HxProject.TOCFile fNDocTocFile;
        private NativeHtmlHelp2Workspace fNDocWorkspace;
        private ProcessStepDelegate currentProcessStepHandler;
        private bool fIsInitialized = false;
        private bool fIsTocFileOpened = false;

        private string fHelpNamespace;
        private string fSystemHelpNamespace;
    }

    internal class ProcessStepEventsWriter : TextWriter
    {
        public ProcessStepEventsWriter(ProcessStepDelegate processStepDelegate)
        {
            if (processStepDelegate == null)
            {
                throw new ArgumentNullException("ProcessStepEventsWriter.ProcessStepEventsWriter(processStepDelegate)");
            }
            pocessStepDelegate = processStepDelegate;
        }

        public override void Write(string message)
        {
            fMessage.Append(message);
        }

        public override void WriteLine(string message)
        {
            fMessage.Append(message);
            // Text is buffered until WriteLine, so each trace line reaches the delegate as one
            // complete message. The buffer is then cleared for the next line.
            pocessStepDelegate(fMessage.ToString(), true);
            fMessage.Length=0;
        }

        /// <summary>
        /// Writing goes to the delegate and never to bytes, so this encoding is only reported and
        /// not used.
        /// </summary>
        public override System.Text.Encoding Encoding { get { return System.Text.Encoding.UTF8; } }
        private ProcessStepDelegate pocessStepDelegate;
        private System.Text.StringBuilder fMessage = new System.Text.StringBuilder();
    }
}
