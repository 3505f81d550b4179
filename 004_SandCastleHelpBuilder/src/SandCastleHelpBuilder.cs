/*
 * Builds an MS Help 2 (.HxS) file from assemblies, their XML comment files and optional conceptual
 * topics, by driving the Sandcastle command-line tools and the HxComp COM compiler, and can then
 * register and open the result in Document Explorer. BuildHelp is the entry point.
 * PrepareOutputStuff lays out a fresh temporary build tree under the output directory and patches
 * the config and content files copied into it. A fixed chain of RunProcess calls then turns the
 * assemblies into reflection XML, a manifest and HTML topics, each step reading the file the step
 * before wrote. Conceptual topics, when given, add their own metadata, companion, media and
 * manifest files and a second BuildAssembler run, and they are spliced into the generated table of
 * contents before the HxF file list is filled and the compiler runs. A stop callback that
 * RunProcess polls aborts the chain through BuildStoppedException, which BuildHelp catches.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using MSHelpCompiler;
using EvteRio.Utils;

namespace SandCastleHelpBuilder
{
    /// <summary>
    /// The instance keeps only three settings: the hxreg folder, the Document Explorer folder and
    /// the delete-intermediates flag. Every build path is recomputed by each BuildHelp call, so one
    /// instance can run builds one after another into different output directories.
    /// </summary>
    public class SandCastleHelpBuilder : EvteRio.Utils.IHelpBuilder
    {
        #region Private constants
        /// <summary>
        /// Names used by the MS Help 2 step: the extension that GetHelpFilePath appends, the
        /// template folder read from beside the executable, the HxC project handed to the compiler,
        /// and the toc.xml that the CreateVSToc transform writes into the temp directory.
        /// </summary>
        private static class MSHelp2BuildProcessConstants
        {
            public const string cHelpSolutionExtension = ".HxS";
            public const string cTemplatesRelativeDirectoryPath = "MSHelp2Templates";
            public const string cHxCFileName = "MSHelp2.HxC";
            public const string cTocFileName = "toc.xml";
        }

        /// <summary>
        /// The environment variable that locates the Sandcastle install, and the two executable
        /// names that are combined with the configurable tool folders in HxRegFilePath and
        /// DExploreFilePath.
        /// </summary>
        public static class ExternalToolsConstants
        {
            public const string cSandCastleToolSystemVar = "DXROOT";
            public const string cHxRegExeFileName = "hxreg.exe";
            public const string cDExploreExeFileName = "dexplore.exe";
        }

        /// <summary>
        /// Each entry is relative either to the Sandcastle install (the ProductionTools and
        /// ProductionTransforms entries, combined with SandcastleToolPath) or to the temporary
        /// build directory (the comment, companion and media folders, and the config, seed and
        /// content files copied there from SandCastleTemplates). The feedback content path is the
        /// one whose backslashes are turned into the platform separator before use.
        /// </summary>
        private static class SandCastleSourceFilesConstants
        {
            public const string cSandCastleCommentsDirectoryRelativePath = "Comments";
            public const string cSandCastleExtractedFilesDirectoryRelativePath = "ExtractedFiles";
            public const string cSandCastleXmlCompDirectoryRelativePath = "XmlComp";
            public const string cSandCastleTemplateRelativeDirectoryPath = "SandCastleTemplates";
            public const string cSandCastleMediaDirectoryRelativePath = "Media";
            public const string cIconsDirectoryRelativePath = "Icons";
            public const string cScriptsDirectoryRelativePath = "Scripts";
            public const string cStylesDirectoryRelativePath = "Styles";
            public const string cHtmlDirectoryRelativePath = "Html";
            /// <summary>
            /// FillMsHelp2HxFFile reads each line of this file as "subfolder/pattern" relative to
            /// the Output folder.
            /// </summary>
            public const string cSeedHxFRelativePath = "seed.HxF";
            public const string cFeedbackContentsRelativePath = @"Content\feedBack_content.xml";
            public const string cUtilitiesMetadataTransformationRelativePath = @"Transforms\utilities_metadata.xsl";
            public const string cMainConceptualTransformationRelativePath = @"Transforms\main_conceptual.xsl";
            public const string cSandCastleConfigFilesDirectoryRelativePath = "Configuration";
            public const string cMRefBuilderRelativePath = @"ProductionTools\MRefBuilder.exe";
            public const string cXSLTransformRelativePath = @"ProductionTools\XSLTransform.exe";
            public const string cBuildAssemblerRelativePath = @"ProductionTools\BuildAssembler.exe";
            public const string cMemberTopicsSandCastleConfigFileName = "sandcastle.config";
            public const string cConceptualTopicsSandCastleConfigFileName = "conceptual.config";
            public const string cMergeDuplicatesRelativePath = @"ProductionTransforms\MergeDuplicates.xsl";
            public const string cCreateVSTocRelativePath = @"ProductionTransforms\CreateVSToc.xsl";
            public const string cTocToHxSContentsRelativePath = @"ProductionTransforms\TocToHxSContents.xsl";
            public const string cApplyVSDocModelRelativePath = @"ProductionTransforms\ApplyVSDocModel.xsl";
            public const string cAddGuidFilenamesRelativePath = @"ProductionTransforms\AddGuidFilenames.xsl";
            public const string cReflectionToManifestRelativePath = @"ProductionTransforms\ReflectionToManifest.xsl";
        }

        /// <summary>
        /// The temp directory name is fixed, so every build into the same output directory reuses
        /// it, and PrepareOutputStuff deletes any earlier copy first. Output is the folder where
        /// Html, Media and the MS Help 2 project files come together, and it is the root that HxT
        /// and HxF urls are relative to.
        /// </summary>
        private static class SandCastleOutputFilesConstants
        {
            public const string cMainBuildTempDirectoryName = "TempBuild_HxS";
            public const string cSandCastleOutputDirectoryRelativePath = "Output";
            
            public const string cHtmlFileExtension = ".htm";
            public const string cHtmlDirectoryRelativePath = "Html";
        }

        /// <summary>
        /// The reflection chain writes org1, then org2 from org1, then org3 from org2, then
        /// reflection.xml from org3. Each name is the output of one step and the input of the next,
        /// and all of them sit in the temp directory.
        /// </summary>
        private static class ReflectionFilesConstants
        {
            public const string cReflection1FileName = "reflection.org1.xml";
            public const string cReflection2FileName = "reflection.org2.xml";
            public const string cReflection3FileName = "reflection.org3.xml";
            public const string cReflectionFileName = "reflection.xml";
        }

        /// <summary>
        /// manifest.xml is produced from reflection.xml by a transform. conceptual_manifest.xml is
        /// written directly by CreateConceptualTopicManifestFile with a topics root and nested
        /// topic elements.
        /// </summary>
        private static class ManifestXmlFileConstants
        {
            public const string cConceptualTopicsManifestName = "conceptual_manifest.xml";
            public const string cMemberTopicsManifestFileName = "manifest.xml";
            public const string cRootNodeName = "topics";
            public const string cTopicNodeName = "topic";
            public const string cTopicIdAttributeName = "id";
        }

        /// <summary>
        /// XPath of the shared-content item whose text AdjustSharedContentFile replaces with the
        /// help title. The copied file must contain this item.
        /// </summary>
        public static class SharedContentXmlFileConstants
        {
            public const string cSharedContentXmlFileName = "SharedContentOverwrite.xml";
            public const string cRunningHeaderTextNodeXPath = "content/item[@id='runningHeaderText']";
        }

        /// <summary>
        /// Each XPath must match an item in the copied feedback content file, because
        /// AdjustSandCastleFeedbackContentFile sets InnerText on the result without a null check.
        /// </summary>
        public static class SandCastleFeedbackContentsXmlFileConstants
        {
            public const string cEmailNodeXPath = "content/item[@id='fb_alias']";
            public const string cProductNameNodeXPath = "content/item[@id='fb_product']";
            public const string cCompanyNodeXPath = "content/item[@id='fb_company']";
            public const string cDocVersionNodeXPath= "content/item[@id='fb_docversion']";
        }

        /// <summary>
        /// cCommentsNodeXPath selects the data element whose files attribute is set to
        /// "&lt;comments folder&gt;\*.xml". The MS Help 2 Attributes component is either removed or
        /// given an attributes child holding one attribute named DocSet per entry of the doc-set
        /// list.
        /// </summary>
        public static class SandCastleConfigXmlFileConstants
        {
            public const string cCommentsNodeXPath = "configuration/dduetools/builder/components/component/index[@name='comments']/data";
            public const string cMSHelp2AttributesNodeXPath = "/configuration/dduetools/builder/components/component[@id='MS Help 2 Attributes']";
            public const string cAttributesNodeName = "attributes";
            public const string cAttributeNodeName = "attribute";
            public const string cNameAttributeName = "name";
            public const string cNameAttributeValue = "DocSet";
            public const string cValueAttributeName = "value";
            public const string cFilesAttributeName = "files";
            public const string cCommentsFilter = "*.xml";
        }

        /// <summary>
        /// The names describe an insertMetadata template inside an XSL stylesheet. The XPath uses
        /// the xsl prefix, so a query with it resolves only through an XmlNamespaceManager that
        /// binds xsl to the XSLT namespace URI given here.
        /// </summary>
        public static class SandCastleMetadataXslFileConstants
        {
            public const string cMetadataXmlNodeXPath = "xsl:stylesheet/xsl:template[@name='insertMetadata']/xsl:if/xml";
            public const string cXslNamespacenamePrefix = "xsl";
            public const string cXslNamespacenameUri = "http://www.w3.org/1999/XSL/Transform";
            public const string cMsHelpNamespacePrefix = "MSHelp";
            public const string cMsHelpNamespaceUri = "http://msdn.microsoft.com/mshelp";
            public const string cAttributeNodeName = "Attr";
            public const string cNameAttributeName = "Name";
            public const string cValueAttributeName = "Value";
            public const string cDocSetName = "DocSet";
        }

        /// <summary>
        /// Each HelpTOCNode in the HxT table of contents gets either a Url, which points to a topic
        /// page, or only a Title, which makes a grouping node.
        /// AddConceptualTopicToMsHelp2HxTFileDoc makes that choice.
        /// </summary>
        private static class MsHelp2HxTFileConstants
        {
            public const string cName = "MSHelp2.HxT";
            public const string cRootNodeName = "HelpTOC";
            public const string cItemNodeName = "HelpTOCNode";
            public const string cUrlAttributeName = "Url";
            public const string cTitleAttributeName = "Title";
        }

        /// <summary>
        /// The HxF file list has one File element per included file under the HelpFileList root,
        /// and each Url is relative to the Output folder.
        /// </summary>
        private static class MSHelp2HxFFileConstants
        {
            public const string cName = "MSHelp2.HxF";
            public const string cFileListNodeXPath = "HelpFileList";
            public const string cFileNodeName = "File";
            public const string cUrlAttributeName = "Url";
        }

        /// <summary>
        /// In the contents format, {0} is the topic id and fills the asset guid and the topic id,
        /// while {1} is the escaped title and fills both title elements. The file name uses the id
        /// too, so a topic with id intro gives intro.cmp.xml.
        /// </summary>
        private static class XmlCompanionFileConstants
        {
            public const string cFileNameFormatString = "{0}.cmp.xml";
            public const string cContentsFormatString = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<metadata fileAssetGuid=\"{0}\" assetTypeId=\"CompanionFile\">\r\n  <topic id=\"{0}\">\r\n    <title>{1}</title>\r\n    <tableOfContentsTitle>{1}</tableOfContentsTitle>\r\n  </topic>\r\n</metadata>";
        }

        /// <summary>
        /// The runningHeaderText element is written raw under each topic, so the writer emits it
        /// exactly as given, without escaping or checking it.
        /// </summary>
        private static class ConceptualTopicsMetadataFileConstants
        {
            public const string cConceptualTopicsManifestName = "ConceptualTopicsMetadata.xml";
            public const string cRootNodeName = "metadata";
            public const string cTopicNodeName = "topic";
            public const string cTopicIdAttributeName = "id";
            public const string cRunningHeaderTextElementRawString = "<runningHeaderText uscid=\"runningHeaderText\" />";
        }

        /// <summary>
        /// There is one item per media file, and its id and its image file are both the bare file
        /// name, so topics refer to media by file name alone.
        /// </summary>
        private static class MediaContentsConstants
        {
            public const string cName = "MediaContent.xml";
            public const string cRootNodeName = "stockSharedContentDefinitions";
            public const string cItemNodeName = "item";
            public const string cIdAttributeName = "id";
            public const string cImageNodeName = "image";
            public const string cFileAttributeName = "file";
        }

        /// <summary>
        /// The doc-set list is split on this character with no trimming, so "A, B" gives "A" and "
        /// B", and "A,,B" gives an empty middle entry.
        /// </summary>
        private static class ParseInputDataConstants
        {
            public const char cDocSetListDelimiter = ',';
        }
        #endregion

        #region Interface IHelpBuilder implementation
        /// <summary>
        /// Declares the user32 SetForegroundWindow entry point, which brings a top-level window to
        /// the front by its handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Each row of assemblyFiles is a pair: column 0 is the assembly path and column 1 is its
        /// XML comments file. The step order is fixed because each step reads what an earlier one
        /// wrote: reflection.xml and manifest.xml before BuildAssembler, the conceptual files
        /// before the second BuildAssembler, toc.xml before the HxT, and the HxT and HxF before
        /// compiling. Only BuildStoppedException is caught. Tool failures, compiler errors and IO
        /// errors propagate, and when they do, the temp-directory delete at the end is not reached.
        /// </summary>
        public void BuildHelp(string[,] assemblyFiles, string outputDirPath, string mediaDirPath, string helpNamespace, string name,
            string title, string companyName, string version, string feedbackEmail, string docSetList,
            ConceptualTopic[] conceptualTopics, string conceptualTopicXmlsDirPath, ProcessStepDelegate processStepCallback, Func<bool> shouldStopCallback)
        {
            //prepare a few paths whch are used a lot
            string myMainBuildTempDirectory;
            // PrepareOutputStuff fills all of these. Most of them point inside TempBuild_HxS, and
            // msHelpTemplatesDirectoryPath ends up equal to sandCastleOutputDirectory.
            string sandCastleOutputDirectory;
            string sandCastleConfigFilePath;
            string sandCastleConceptualTopicsConfigFilePath;
            string sandCastleCommentsDirectory;
            string sandCastleConceptualTopicsCompanionFilesDirectory;
            string sandCastleSeedFilePath;
            string sandCastleHtmlDirectory;
            string msHelpTemplatesDirectoryPath;
            string sandCastleMediaDirectoryPath;

            // This call is outside the try, so its IO and XML errors reach the caller directly. It
            // starts no tool, so no stop request is checked while it runs.
            PrepareOutputStuff(processStepCallback, outputDirPath, assemblyFiles,
                conceptualTopics, mediaDirPath, feedbackEmail, name, title, companyName, version, docSetList,
                conceptualTopicXmlsDirPath,
                out myMainBuildTempDirectory,
                out sandCastleOutputDirectory,
                out sandCastleConfigFilePath,
                out sandCastleConceptualTopicsConfigFilePath,
                out sandCastleCommentsDirectory,
                out sandCastleConceptualTopicsCompanionFilesDirectory,
                out sandCastleSeedFilePath,
                out sandCastleHtmlDirectory,
                out msHelpTemplatesDirectoryPath,
                out sandCastleMediaDirectoryPath);

            // A stop request surfaces as BuildStoppedException from any RunProcess call in this
            // block. It is swallowed below, so a stopped build returns normally and still removes
            // the temp directory when that is configured.
            try
            {
                // The .HxS goes straight into the output directory, beside the temp build folder.
                // For example, output C:\out and name MyLib give C:\out\MyLib.HxS.
                string helpFilePath = GetHelpFilePath(outputDirPath, name);
                if (File.Exists(helpFilePath))
                {
                    //delete existing file otherwise compile will fail
                    File.Delete(helpFilePath);
                }

                // concat assembly paths
                StringBuilder assemblyPaths = new StringBuilder();
                // Builds the MRefBuilder input list that starts the reflection chain. GetLength(0)
                // is the number of rows, so two assemblies give "a.dll" "b.dll" followed by a
                // trailing space.
                for (int i = 0; i < assemblyFiles.GetLength(0); i++)
                {
                    // Only column 0 is used here. PrepareOutputStuff has already copied the column
                    // 1 comment files into the Comments folder.
                    string assemblyFile = assemblyFiles[i, 0];
                    // The quotes keep a path that contains spaces as one argument on the tool's
                    // command line.
                    assemblyPaths.Append("\"");
                    assemblyPaths.Append(assemblyFile);
                    assemblyPaths.Append("\" ");
                }

                //run SandCastle
                //refl1
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cMRefBuilderRelativePath), string.Format("{0} \"/out:{1}\\{2}\"", assemblyPaths.ToString(), myMainBuildTempDirectory, ReflectionFilesConstants.cReflection1FileName), null, true, true, true);
                //refl2
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cXSLTransformRelativePath), string.Format("\"{0}\\{1}\" \"/xsl:{2}\" \"/out:{0}\\{3}\"", myMainBuildTempDirectory, ReflectionFilesConstants.cReflection1FileName, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cMergeDuplicatesRelativePath), ReflectionFilesConstants.cReflection2FileName), null, true, true, true);
                //refl3
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cXSLTransformRelativePath), string.Format("\"{0}\\{1}\" \"/xsl:{2}\" \"/out:{0}\\{3}\" /arg:IncludeAllMembersTopic=true", myMainBuildTempDirectory, ReflectionFilesConstants.cReflection2FileName, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cApplyVSDocModelRelativePath), ReflectionFilesConstants.cReflection3FileName), null, true, true, true);
                //refl
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cXSLTransformRelativePath), string.Format("\"{0}\\{1}\" \"/xsl:{2}\" \"/out:{0}\\{3}\"", myMainBuildTempDirectory, ReflectionFilesConstants.cReflection3FileName, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cAddGuidFilenamesRelativePath), ReflectionFilesConstants.cReflectionFileName), null, true, true, true);
                //manifest
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cXSLTransformRelativePath), string.Format("\"{0}\\{1}\" \"/xsl:{2}\" \"/out:{0}\\{3}\"", myMainBuildTempDirectory, ReflectionFilesConstants.cReflectionFileName, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cReflectionToManifestRelativePath), ManifestXmlFileConstants.cMemberTopicsManifestFileName), null, true, true, true);

                //build assembler
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cBuildAssemblerRelativePath), string.Format("\"{0}\\{1}\" \"/config:{2}\"", myMainBuildTempDirectory,
                 ManifestXmlFileConstants.cMemberTopicsManifestFileName, sandCastleConfigFilePath), myMainBuildTempDirectory, true, true, true);

                // Null and empty arrays both skip the conceptual metadata, companion, media and
                // manifest files and the second BuildAssembler run. This guard matters because
                // CreateConceptualTopicManifestFile throws ArgumentException on an empty array. By
                // this point the member-topic chain has produced reflection.xml, manifest.xml and
                // its HTML. The conceptual BuildAssembler run receives the manifest by full path,
                // and conceptual.config was already adjusted by PrepareOutputStuff.
                if ((conceptualTopics != null) && (conceptualTopics.Length > 0))
                {
                    //create guid metadata file
                    CreateConceptualTopicsMetadataFile(myMainBuildTempDirectory, conceptualTopics);

                    //copy comp files into destination dir
                    CreateCompanionFiles(sandCastleConceptualTopicsCompanionFilesDirectory, conceptualTopics);

                    //create media xml file
                    CreateMediaContentsFile(myMainBuildTempDirectory, sandCastleMediaDirectoryPath);

                    //make manifest file
                    string conceptualTopicsSandCastleManifestFilePath = CreateConceptualTopicManifestFile(conceptualTopics, myMainBuildTempDirectory);

                    //build assembler
                    RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cBuildAssemblerRelativePath), string.Format("\"{0}\" \"/config:{1}\"", conceptualTopicsSandCastleManifestFilePath, sandCastleConceptualTopicsConfigFilePath), myMainBuildTempDirectory, true, true, true);
                }

                //copy media to output dir
                string msHelpMediaDirectory = Path.Combine(sandCastleOutputDirectory, "Media");
                // Copies the temp Media folder, which holds the user's media or is empty, into
                // Output\Media. The HxF step later lists media files as Media\<name>, and those
                // urls resolve to this copy because they are relative to Output.
                CopyDirectory(sandCastleMediaDirectoryPath, msHelpMediaDirectory, true);

                //create TOC file
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cXSLTransformRelativePath), string.Format("\"{0}\\{1}\" \"/xsl:{2}\" \"/out:{0}\\{3}\"",
                  myMainBuildTempDirectory, ReflectionFilesConstants.cReflectionFileName, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cCreateVSTocRelativePath), MSHelp2BuildProcessConstants.cTocFileName), null, true, true, true);

                //create MSHelp2.HxT
                string hxTocFilePath = Path.Combine(msHelpTemplatesDirectoryPath, MsHelp2HxTFileConstants.cName);
                // The TocToHxSContents transform turns the temp toc.xml into MSHelp2.HxT. It
                // writes straight into the Output folder, which is where the template copy put the
                // HxC project, so the compiler finds the HxT beside it.
                RunProcess(processStepCallback, shouldStopCallback, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cXSLTransformRelativePath), string.Format("\"{0}\\{1}\" \"/xsl:{2}\" \"/out:{3}\"",
                  myMainBuildTempDirectory, MSHelp2BuildProcessConstants.cTocFileName, Path.Combine(SandcastleToolPath, SandCastleSourceFilesConstants.cTocToHxSContentsRelativePath), hxTocFilePath), null, true, true, true);

                //add conceptual topics TOC to MSHelp2.HxT
                if ((conceptualTopics != null) && (conceptualTopics.Length > 0))
                {
                    // Conceptual topics are inserted ahead of the generated API entries at the top
                    // level of the HxT.
                    AddConceptualTopicsToMsHelp2HxTFile(hxTocFilePath, conceptualTopics);
                }

                //create MSHelp2.HxF
                string hxFFilePath = Path.Combine(msHelpTemplatesDirectoryPath, MSHelp2HxFFileConstants.cName);
                // This must run after all HTML has been generated and the media copied, because it
                // lists the files present on disk at the time of the call.
                FillMsHelp2HxFFile(sandCastleSeedFilePath, sandCastleHtmlDirectory, sandCastleOutputDirectory, sandCastleMediaDirectoryPath, hxFFilePath);

                //compile help
                if (processStepCallback != null)
                {
                    // The flag false marks a step heading. RunProcess passes true for each line of
                    // tool output.
                    processStepCallback("Compiling HxS file...", false);
                }

                // HxCompClass wraps the MS Help 2 compiler as a COM object. Initialize is called
                // before the callback is registered and before Compile.
                HxCompClass hxcompiler = new HxCompClass();
                hxcompiler.Initialize();

                // The message sink receives the same progress callback. After compiling, its
                // IsFailed and ErrorMessage are read to decide the outcome.
                HxCompError callback = new HxCompError(processStepCallback);
                // The returned cookie identifies the registration. A value of -1 is treated as no
                // registration, so the unadvise call is skipped for it.
                int nCookie = hxcompiler.AdviseCompilerMessageCallback(callback);

                // The finally block unregisters the sink and releases the COM object even when
                // Compile throws.
                try
                {
                    //compile
                    hxcompiler.Compile(Path.Combine(msHelpTemplatesDirectoryPath, MSHelp2BuildProcessConstants.cHxCFileName), msHelpTemplatesDirectoryPath, helpFilePath, 0);
                }
                finally
                {
                    if (nCookie != -1)
                    {
                        hxcompiler.UnadviseCompilerMessageCallback(nCookie);
                    }
                    // Released whether or not compiling succeeded. Only a COM object is released.
                    if (Marshal.IsComObject(hxcompiler))
                        Marshal.ReleaseComObject(hxcompiler);
                }

                // A failure reported through the message sink is checked only after Compile
                // returns, and it is raised as a plain Exception carrying the sink's message. That
                // exception is not caught below, so the temp directory stays in place.
                if (callback.IsFailed)
                {
                    throw new Exception(callback.ErrorMessage);
                }
            }
            catch (BuildStoppedException)
            {
            }

            // This is reached after a successful build or a stopped one. It removes the whole temp
            // tree recursively, including the reflection files, the patched configs and the Output
            // folder.
            if (GlobalDeleteIntermediateFiles)
            {
                Directory.Delete(myMainBuildTempDirectory, true);
            }
        }

        /// <summary>
        /// The only check is whether the compiler COM class can be created. Any exception during
        /// creation is mapped to false with a fixed message.
        /// </summary>
        public bool CheckToolsToBuildHelp(out string errorMessage)
        {
            //make sure compiler is installed
            try
            {
                // Creating the object is the whole test, so the instance is released at once when
                // it is a COM object.
                HxCompClass hxcompiler = new HxCompClass();
                if (Marshal.IsComObject(hxcompiler))
                    Marshal.ReleaseComObject(hxcompiler);
            }
            catch
            {
                errorMessage = "Cannot find the HxComp.exe MSHelp 2 help compiler from the VS SDK.";
                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Returns true only when the .HxS exists at the path BuildHelp writes to. A blank output
        /// path gives a null path, and File.Exists returns false for null.
        /// </summary>
        public bool CanViewResult(string outputDirPath, string name)
        {
            string helpFilePath = GetHelpFilePath(outputDirPath, name);
            return (File.Exists(helpFilePath));
        }
        
        /// <summary>
        /// Checks if all tools needed to view the build result are present.
        /// If not, sets <paramref name="errorMessage"/> to a message that should be shown to the user.
        /// </summary>
        /// <param name="errorMessage">Error message that should be shown to the user.</param>
        /// <returns><b>true</b> if checking the tools needed to view the result succeeded, <b>false</b> otherwise.</returns>
        public bool CheckToolsToViewResult(out string errorMessage)
        {
            // HxRegFilePath combines GlobalHxToolsPath with the file name, and Path.Combine throws
            // when the folder is null. That property must therefore be set before this check runs.
            // The same holds for GlobalDExplorePath below.
            if (!File.Exists(HxRegFilePath))
            {
                errorMessage = "Cannot find the HxReg.exe utility from the VS SDK.\n\rSpecify the proper path in the DocMounter options.";
                return false;
            }

            if (!File.Exists(DExploreFilePath))
            {
                errorMessage = "Cannot find MS Document Explorer (DExplore.exe).\n\rSpecify the proper path in the DocMounter options.";
                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Does nothing when the .HxS is missing. Otherwise it removes any earlier registration,
        /// registers the file under the namespace, and opens it in Document Explorer. Both hxreg
        /// runs wait for exit without output redirection or stop checks, so a nonzero exit code
        /// from either one throws. Document Explorer is started without waiting and keeps running
        /// after this returns.
        /// </summary>
        public void ViewResult(string outputDirPath, string name, string helpNamespace)
        {
            string helpFilePath = GetHelpFilePath(outputDirPath, name);
            if (File.Exists(helpFilePath))
            {
                string nameSpace;
                // Without a namespace the file name minus its extension is used, so
                // C:\out\MyLib.HxS is registered as MyLib.
                if (string.IsNullOrEmpty(helpNamespace))
                {
                    nameSpace = Path.GetFileNameWithoutExtension(helpFilePath);
                }
                else
                {
                    nameSpace = helpNamespace;
                }

                //quotes would break out of the quoted command line arguments
                nameSpace = nameSpace.Replace("\"", string.Empty);

                //remove old registration
                RunProcess(null, null, HxRegFilePath, string.Format("-r -n \"{0}\"", nameSpace), null, true, false, false);

                //register
                RunProcess(null, null, 
                    HxRegFilePath,
                    string.Format("-n \"{0}\" -i \"{0}\" -s \"{1}\"", nameSpace, helpFilePath), null, true, false, false);

                //show
                RunProcess(null, null, DExploreFilePath,
                     string.Format("/helpcol \"ms-help://{0}\"", nameSpace), null, false, false, false);
            }
        }
        #endregion

        #region Metadata asset files management
        /// <summary>
        /// Writes MediaContent.xml into the temp directory, with one item per file directly inside
        /// the media folder. Files in subfolders are not listed. A missing or empty folder still
        /// gives an empty root element, so the file always exists for the conceptual build. It uses
        /// Encoding.Default and writes no XML declaration, because WriteStartDocument is not
        /// called.
        /// </summary>
        private void CreateMediaContentsFile(string outputDirectoryPath, string sandCastleMediaDirectory)
        {
            string mediaContentsFilePath = Path.Combine(outputDirectoryPath, MediaContentsConstants.cName);
            using (XmlTextWriter writer = new XmlTextWriter(mediaContentsFilePath, Encoding.Default))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement(MediaContentsConstants.cRootNodeName);

                // Directory.GetFiles returns only the files at the top level of this folder, with
                // full paths.
                if (Directory.Exists(sandCastleMediaDirectory))
                {
                    //get all media files
                    string[] mediaFiles = Directory.GetFiles(sandCastleMediaDirectory);
                    if ((mediaFiles != null)
                        && (mediaFiles.Length > 0))
                    {
                        foreach (string mediaFile in mediaFiles)
                        {
                            // For example, logo.png becomes an item with id logo.png whose image
                            // element has file logo.png.
                            string mediaFileName = Path.GetFileName(mediaFile);

                            writer.WriteStartElement(MediaContentsConstants.cItemNodeName);
                            writer.WriteAttributeString(MediaContentsConstants.cIdAttributeName, mediaFileName);

                            writer.WriteStartElement(MediaContentsConstants.cImageNodeName);
                            writer.WriteAttributeString(MediaContentsConstants.cFileAttributeName, mediaFileName);
                            writer.WriteEndElement();

                            writer.WriteEndElement();
                        }
                    }
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Walks the topic tree depth-first and writes one &lt;TopicId&gt;.cmp.xml per topic into
        /// the XmlComp folder, overwriting any existing file. Topics that share an id write the
        /// same file, so the last one written wins.
        /// </summary>
        private void CreateCompanionFiles(string sandCastleConceptualTopicsCompanionFilesDirectory, ConceptualTopic[] conceptualTopics)
        {
            foreach (ConceptualTopic conceptualTopic in conceptualTopics)
            {
                // For example, a topic with id intro is written to XmlComp\intro.cmp.xml.
                string compFilePath = Path.Combine(sandCastleConceptualTopicsCompanionFilesDirectory, string.Format(XmlCompanionFileConstants.cFileNameFormatString, conceptualTopic.TopicId));
                using (StreamWriter writer = new StreamWriter(compFilePath, false, Encoding.UTF8))
                {
                    // SecurityElement.Escape turns &, <, >, quotes and apostrophes in the title
                    // into entities, so the title cannot break the XML of the companion file.
                    writer.Write(string.Format(XmlCompanionFileConstants.cContentsFormatString, conceptualTopic.TopicId, System.Security.SecurityElement.Escape(conceptualTopic.Title)));
                }

                if ((conceptualTopic.ChildTopics != null)
                    && (conceptualTopic.ChildTopics.Count > 0))
                {
                    // ToArray turns the child list into an array so the recursive call gets the
                    // same parameter type.
                    CreateCompanionFiles(sandCastleConceptualTopicsCompanionFilesDirectory, conceptualTopic.ChildTopics.ToArray());
                }
            }
        }

        /// <summary>
        /// Loads the HxT produced by TocToHxSContents, splices the conceptual tree into it and
        /// saves it in place. The document must have a HelpTOC root element, because the topics are
        /// inserted into the node this selects.
        /// </summary>
        private void AddConceptualTopicsToMsHelp2HxTFile(string tocFilePath, ConceptualTopic[] conceptualTopics)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver the loader does not fetch external resources such as a DTD that the
            // HxT may reference.
            doc.XmlResolver = null;
            doc.Load(tocFilePath);
            XmlNode rootNode = doc.SelectSingleNode(MsHelp2HxTFileConstants.cRootNodeName);

            AddConceptualTopicToMsHelp2HxTFileDoc(doc, rootNode, conceptualTopics, true);
            doc.Save(tocFilePath);
        }

        /// <summary>
        /// insertBeforeNode is fixed before the loop, so at the top level every topic is inserted
        /// before the original first child and the topics keep their input order ahead of the
        /// existing entries: topics A and B before an existing X give A, B, X. At nested levels
        /// null means append, and when the parent has no children FirstChild is null, which also
        /// appends.
        /// </summary>
        private void AddConceptualTopicToMsHelp2HxTFileDoc(XmlDocument doc, XmlNode parentNode, ConceptualTopic[] conceptualTopics, bool isInsertToBeginning)
        {
            XmlNode insertBeforeNode;
            if (isInsertToBeginning)
            {
                insertBeforeNode = parentNode.FirstChild;
            }
            else
            {
                insertBeforeNode = null;
            }

            foreach (ConceptualTopic conceptualTopic in conceptualTopics)
            {
                XmlElement itemNode = doc.CreateElement(MsHelp2HxTFileConstants.cItemNodeName);

                // A topic with no XML description file becomes a grouping node with only a title
                // and no page. Any other topic gets only a Url and no Title attribute.
                if (string.IsNullOrEmpty(conceptualTopic.XmlDescriptionFileName))
                {
                    //empty node - create Title attribute 
                    XmlAttribute titleAttribute = doc.CreateAttribute(MsHelp2HxTFileConstants.cTitleAttributeName);
                    titleAttribute.Value = conceptualTopic.Title;
                    itemNode.Attributes.Append(titleAttribute);
                }
                else
                {
                    //link to conceptual topic - create Url attribute
                    XmlAttribute urlAttribute = doc.CreateAttribute(MsHelp2HxTFileConstants.cUrlAttributeName);
                    // Path.Combine uses the platform separator, so on Windows the topic id intro
                    // gives Html\intro.htm, relative to the HxT in Output.
                    urlAttribute.Value = Path.Combine(SandCastleOutputFilesConstants.cHtmlDirectoryRelativePath, conceptualTopic.TopicId + SandCastleOutputFilesConstants.cHtmlFileExtension);
                    itemNode.Attributes.Append(urlAttribute);
                }

                parentNode.InsertBefore(itemNode, insertBeforeNode);

                //check if there are child topics for current topic
                if ((conceptualTopic.ChildTopics != null)
                    && (conceptualTopic.ChildTopics.Count > 0))
                {
                    // Children are appended under the new node in their input order, because false
                    // makes the call append rather than insert.
                    AddConceptualTopicToMsHelp2HxTFileDoc(doc, itemNode, conceptualTopic.ChildTopics.ToArray(), false);
                }
            }
        }
        #endregion

        #region private members
        /// <summary>
        /// Writes ConceptualTopicsMetadata.xml into the temp directory. It has a metadata root and
        /// one topic element per topic in depth-first order. WriteStartDocument adds an XML
        /// declaration matching Encoding.Default.
        /// </summary>
        private void CreateConceptualTopicsMetadataFile(string myMainBuildTempDirectory, ConceptualTopic[] conceptualTopics)
        {
            string conceptualTopicsSandCastleManifestFilePath = Path.Combine(myMainBuildTempDirectory, ConceptualTopicsMetadataFileConstants.cConceptualTopicsManifestName);
            using (XmlTextWriter writer = new XmlTextWriter(conceptualTopicsSandCastleManifestFilePath, Encoding.Default))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement(ConceptualTopicsMetadataFileConstants.cRootNodeName);

                AddConceptualTopicsToConceptualTopicsMetadataFile(writer, conceptualTopics);

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// The argument checks run on every level. The list is checked before the writer, so a null
        /// or empty list throws ArgumentException even when the writer is null. Recursion only
        /// happens for non-empty child lists. Each topic element is closed before its children are
        /// written, so the output is flat: A with child B gives topic A followed by topic B as its
        /// sibling, unlike the nested manifest.
        /// </summary>
        public void AddConceptualTopicsToConceptualTopicsMetadataFile(XmlWriter writer, IList<ConceptualTopic> conceptualTopics)
        {
            if ((conceptualTopics == null)
                || (conceptualTopics.Count == 0))
            {
                throw new ArgumentException("SandCastleHelpBuilder.AddConceptualTopicsToConceptualTopicsMetadataFile(conceptualTopics)");
            }

            if (writer == null)
            {
                throw new ArgumentNullException("SandCastleHelpBuilder.AddConceptualTopicsToConceptualTopicsMetadataFile(writer)");
            }

            for (int i = 0; i < conceptualTopics.Count; i++)
            {
                ConceptualTopic topic = conceptualTopics[i];

                writer.WriteStartElement(ConceptualTopicsMetadataFileConstants.cTopicNodeName);
                writer.WriteAttributeString(ConceptualTopicsMetadataFileConstants.cTopicIdAttributeName, topic.TopicId);
                // Inserted verbatim after the id attribute. The writer neither escapes nor checks
                // this text.
                writer.WriteRaw(ConceptualTopicsMetadataFileConstants.cRunningHeaderTextElementRawString);
                writer.WriteEndElement();

                if ((topic.ChildTopics != null)
                    && (topic.ChildTopics.Count > 0))
                {
                    AddConceptualTopicsToConceptualTopicsMetadataFile(writer, topic.ChildTopics);
                }
            }
        }

        /// <summary>
        /// Returns the full path of conceptual_manifest.xml in the given directory, which BuildHelp
        /// passes to BuildAssembler. An empty topic array or a blank directory throws
        /// ArgumentException before any file is created. The finally block flushes and closes the
        /// writer even if writing fails, which releases the file, but a partly written file can
        /// remain.
        /// </summary>
        private string CreateConceptualTopicManifestFile(ConceptualTopic[] conceptualTopics, string outputDirectory)
        {
            if ((conceptualTopics == null)
                || (conceptualTopics.Length == 0))
            {
                throw new ArgumentException("SandCastleHelpBuilder.CreateConceptualTopicManifestFile(conceptualTopics)");
            }

            if (string.IsNullOrEmpty(outputDirectory))
            {
                throw new ArgumentException("SandCastleHelpBuilder.CreateConceptualTopicManifestFile(outputDirectory)");
            }

            string conceptualTopicsSandCastleManifestFileName = ManifestXmlFileConstants.cConceptualTopicsManifestName;
            string conceptualTopicsSandCastleManifestFilePath =
                Path.Combine(outputDirectory, conceptualTopicsSandCastleManifestFileName);
            XmlTextWriter writer = new XmlTextWriter(conceptualTopicsSandCastleManifestFilePath,
                Encoding.UTF8);
            try
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement(ManifestXmlFileConstants.cRootNodeName);

                AddConceptualTopicsToManifestFile(writer, conceptualTopics);

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            finally
            {
                writer.Flush();
                writer.Close();
            }
            return conceptualTopicsSandCastleManifestFilePath;
        }

        /// <summary>
        /// Each topic's children are written before its WriteEndElement, so topics nest: A with
        /// child B gives topic A containing topic B. The argument checks match the metadata
        /// writer's and apply on every level.
        /// </summary>
        public void AddConceptualTopicsToManifestFile(XmlWriter writer, IList<ConceptualTopic> conceptualTopics)
        {
            if ((conceptualTopics == null)
                || (conceptualTopics.Count == 0))
            {
                throw new ArgumentException("SandCastleHelpBuilder.AddConceptualTopicsToManifestFile(conceptualTopics)");
            }

            if (writer == null)
            {
                throw new ArgumentNullException("SandCastleHelpBuilder.AddConceptualTopicsToManifestFile(writer)");
            }

            for (int i = 0; i < conceptualTopics.Count; i++)
            {
                ConceptualTopic topic = conceptualTopics[i];

                writer.WriteStartElement(ManifestXmlFileConstants.cTopicNodeName);
                writer.WriteAttributeString(ManifestXmlFileConstants.cTopicIdAttributeName, topic.TopicId);

                if ((topic.ChildTopics != null)
                    && (topic.ChildTopics.Count > 0))
                {
                    AddConceptualTopicsToManifestFile(writer, topic.ChildTopics);
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Creates the output directory if needed, then wipes and recreates TempBuild_HxS with its
        /// Output, ExtractedFiles, XmlComp, Output\Html and Comments subfolders. It copies in the
        /// templates, the comment files and the media, and then patches the copied config, feedback
        /// and shared-content files. The patches must follow the SandCastleTemplates copy, because
        /// they edit files that copy brings in. All ten out paths are assigned before the method
        /// returns normally.
        /// </summary>
        private void PrepareOutputStuff(ProcessStepDelegate processStepCallback, string outputDirPath, string[,] assemblyFiles,
            ConceptualTopic[] conceptualTopics, string mediaDirectoryPath,
                    string feedbackEmail, string productName, string title, string company, string docVersion, string docSetList,
                    string sandCastleConceptualTopicsCommentsDirectory,
                      out string mainBuildTempDirectory,
                      out string sandCastleOutputDirectory,
                      out string sandCastleConfigFilePath,
                      out string sandCastleConceptualTopicsConfigFilePath,
                      out string sandCastleCommentsDirectory,
                      out string sandCastleConceptualTopicsCompanionFilesDirectory,
                      out string sandCastleSeedFilePath,
                      out string sandCastleHtmlDirectory,
                      out string msHelpTemplatesDirectoryPath,
                      out string sandCastleMediaDirectoryPath)
        {
            if (!Directory.Exists(outputDirPath))
            {
                Directory.CreateDirectory(outputDirPath);
            }
            //create temp dir
            mainBuildTempDirectory = Path.Combine(outputDirPath, SandCastleOutputFilesConstants.cMainBuildTempDirectoryName);
            //delete it if it exists
            if (Directory.Exists(mainBuildTempDirectory))
            {
                // Deleting first keeps reflection files, HTML and comment files from an earlier
                // build out of this one. Directory.Delete throws if a file inside cannot be
                // removed.
                Directory.Delete(mainBuildTempDirectory, true);
            }
            //create dir structure
            Directory.CreateDirectory(mainBuildTempDirectory);
            sandCastleOutputDirectory = Path.Combine(mainBuildTempDirectory, SandCastleOutputFilesConstants.cSandCastleOutputDirectoryRelativePath);
            Directory.CreateDirectory(sandCastleOutputDirectory);
            string sandCastleExtractedFilesDirectory = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cSandCastleExtractedFilesDirectoryRelativePath);
            Directory.CreateDirectory(sandCastleExtractedFilesDirectory);
            sandCastleConceptualTopicsCompanionFilesDirectory = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cSandCastleXmlCompDirectoryRelativePath);
            Directory.CreateDirectory(sandCastleConceptualTopicsCompanionFilesDirectory);
            sandCastleHtmlDirectory = Path.Combine(sandCastleOutputDirectory, SandCastleSourceFilesConstants.cHtmlDirectoryRelativePath);
            Directory.CreateDirectory(sandCastleHtmlDirectory);

            //copy MSHelp2 stuff
            string msHelpTemplatesDirectory = Path.Combine(Application.StartupPath, MSHelp2BuildProcessConstants.cTemplatesRelativeDirectoryPath);
            // The MS Help 2 templates are copied straight into Output, so the HxC project, HxT and
            // HxF sit beside Html and Media. The templates path is therefore the same folder as
            // sandCastleOutputDirectory.
            msHelpTemplatesDirectoryPath = sandCastleOutputDirectory;
            CopyDirectory(msHelpTemplatesDirectory, msHelpTemplatesDirectoryPath, true);

            //write comments file
            sandCastleCommentsDirectory = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cSandCastleCommentsDirectoryRelativePath);
            Directory.CreateDirectory(sandCastleCommentsDirectory);
            // File.Copy does not overwrite here, so two comment files with the same file name in
            // different source folders make the second copy throw IOException.
            for (int i = 0; i < assemblyFiles.GetLength(0); i++)
            {
                string assemblyCommentsFile = assemblyFiles[i, 1];
                string assemblyCommentsFileName = Path.GetFileName(assemblyCommentsFile);
                File.Copy(assemblyCommentsFile, Path.Combine(sandCastleCommentsDirectory, assemblyCommentsFileName));
            }
            
            //copy media stuff
            sandCastleMediaDirectoryPath = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cSandCastleMediaDirectoryRelativePath);

            // Even with no media folder, an empty Media folder is created.
            // CreateMediaContentsFile, the copy to Output\Media and the HxF listing all read this
            // folder, and the last two throw when it is missing.
            if (string.IsNullOrEmpty(mediaDirectoryPath))
            {
                Directory.CreateDirectory(sandCastleMediaDirectoryPath);
            }
            else
            {
                CopyDirectory(mediaDirectoryPath, sandCastleMediaDirectoryPath, true);
            }
            
            //copy SandCastle stuff
            string sandCastleTemplatesDirectoryPath = Path.Combine(Application.StartupPath, SandCastleSourceFilesConstants.cSandCastleTemplateRelativeDirectoryPath);
            // SandCastleTemplates is copied last, over the whole temp tree with overwrite on, so
            // its files replace any earlier file at the same relative path.
            CopyDirectory(sandCastleTemplatesDirectoryPath, mainBuildTempDirectory, true);

            // These paths point at files copied from SandCastleTemplates, so that folder must hold
            // sandcastle.config, conceptual.config and seed.HxF.
            sandCastleConceptualTopicsConfigFilePath = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cConceptualTopicsSandCastleConfigFileName);
            sandCastleConfigFilePath = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cMemberTopicsSandCastleConfigFileName);
            sandCastleSeedFilePath = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cSeedHxFRelativePath);

            
            //adjust config file
            AdjustSandCastleConfigFile(sandCastleConfigFilePath, sandCastleCommentsDirectory, docSetList);
            // The conceptual config gets the conceptual topic XML folder as its comment source,
            // with the same doc-set list. This runs even when there are no conceptual topics, so
            // conceptual.config must exist and contain the comments node in every build.
            AdjustSandCastleConfigFile(sandCastleConceptualTopicsConfigFilePath, sandCastleConceptualTopicsCommentsDirectory, docSetList);
            
            //adjust feedback stuff
            string feedbackContentFilePath = Path.Combine(mainBuildTempDirectory, SandCastleSourceFilesConstants.cFeedbackContentsRelativePath.Replace('\\', Path.DirectorySeparatorChar));
            // The relative path is stored with a backslash and converted to the platform separator
            // before it is combined.
            AdjustSandCastleFeedbackContentFile(feedbackContentFilePath, feedbackEmail, productName, company, docVersion);

            //adjust running header text
            string sharedContentFilePath = Path.Combine(mainBuildTempDirectory, SharedContentXmlFileConstants.cSharedContentXmlFileName);
            // The help title becomes the running header text shared by the generated pages.
            AdjustSharedContentFile(sharedContentFilePath, title);
        }

        /// <summary>
        /// Loads the config, edits it and saves it in place. The comments data node and its files
        /// attribute must exist, because both are used without null checks. The MS Help 2
        /// Attributes component is optional. When it is missing, nothing more is changed. When the
        /// doc-set list is empty, the component is removed. Otherwise a new attributes element is
        /// appended holding one DocSet attribute per token, and empty tokens become attributes with
        /// an empty value.
        /// </summary>
        private void AdjustSandCastleConfigFile(string sandCastleConfigFilePath, string commentsDirectoryPath, string docSetList)
        {
            XmlDocument sandCastleConfigFile = new XmlDocument();
            sandCastleConfigFile.Load(sandCastleConfigFilePath);

            //adjust comments
            XmlNode commentsNode = sandCastleConfigFile.SelectSingleNode(SandCastleConfigXmlFileConstants.cCommentsNodeXPath);
            // For example, the comments folder C:\out\TempBuild_HxS\Comments gives
            // C:\out\TempBuild_HxS\Comments\*.xml.
            commentsNode.Attributes[SandCastleConfigXmlFileConstants.cFilesAttributeName].Value = Path.Combine(commentsDirectoryPath, SandCastleConfigXmlFileConstants.cCommentsFilter);

            //adjust MS-Help-2 part
            XmlNode msHelp2AttributesRootNode = sandCastleConfigFile.SelectSingleNode(SandCastleConfigXmlFileConstants.cMSHelp2AttributesNodeXPath);
            if (msHelp2AttributesRootNode != null)
            {
                if (string.IsNullOrEmpty(docSetList))
                {
                    //delete node
                    msHelp2AttributesRootNode.ParentNode.RemoveChild(msHelp2AttributesRootNode);
                }
                else
                {
                    //generate attributes
                    XmlNode attributesNode = sandCastleConfigFile.CreateNode(XmlNodeType.Element, SandCastleConfigXmlFileConstants.cAttributesNodeName, "");
                    // A new attributes element is appended on every call, after any children the
                    // component already has in the template.
                    msHelp2AttributesRootNode.AppendChild(attributesNode);

                    // For example, "Net,Tools" gives two attribute elements, both named DocSet,
                    // with the values Net and Tools.
                    string[] docSets = docSetList.Split(ParseInputDataConstants.cDocSetListDelimiter);
                    foreach (string docSetToken in docSets)
                    {
                        XmlElement attributeNode = sandCastleConfigFile.CreateElement("", SandCastleConfigXmlFileConstants.cAttributeNodeName, "");
                        XmlAttribute nameAttribute = sandCastleConfigFile.CreateAttribute(SandCastleConfigXmlFileConstants.cNameAttributeName);
                        nameAttribute.Value = SandCastleConfigXmlFileConstants.cNameAttributeValue;
                        attributeNode.Attributes.Append(nameAttribute);
                        XmlAttribute valueAttribute = sandCastleConfigFile.CreateAttribute(SandCastleConfigXmlFileConstants.cValueAttributeName);
                        valueAttribute.Value = docSetToken;
                        attributeNode.Attributes.Append(valueAttribute);
                        attributesNode.AppendChild(attributeNode);
                    }
                }
            }

            //save to file
            sandCastleConfigFile.Save(sandCastleConfigFilePath);
        }

        /// <summary>
        /// Replaces the text of the runningHeaderText item with the title. Because InnerText is
        /// used, characters such as &lt; in the title are saved as escaped text rather than markup.
        /// The item must exist in the copied file.
        /// </summary>
        private void AdjustSharedContentFile(string sharedContentFilePath, string runningHeaderText)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(sharedContentFilePath);
            XmlNode contentNode = doc.SelectSingleNode(SharedContentXmlFileConstants.cRunningHeaderTextNodeXPath);
            contentNode.InnerText = runningHeaderText;
            doc.Save(sharedContentFilePath);
        }

        /// <summary>
        /// Sets four feedback items in a fixed order and saves the file once. Each item must exist,
        /// because the result of every SelectSingleNode is used directly.
        /// </summary>
        private void AdjustSandCastleFeedbackContentFile(string feedbackContentFilePath, string feedbackEmail, string productName, string company, string docVersion)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(feedbackContentFilePath);
            XmlNode contentNode;

            //feedback-alias
            contentNode = doc.SelectSingleNode(SandCastleFeedbackContentsXmlFileConstants.cEmailNodeXPath);
            contentNode.InnerText = feedbackEmail;

            //feedback-product
            contentNode = doc.SelectSingleNode(SandCastleFeedbackContentsXmlFileConstants.cProductNameNodeXPath);
            contentNode.InnerText = productName;

            //feedback-company
            contentNode = doc.SelectSingleNode(SandCastleFeedbackContentsXmlFileConstants.cCompanyNodeXPath);
            contentNode.InnerText = company;

            //feedback-docversion
            contentNode = doc.SelectSingleNode(SandCastleFeedbackContentsXmlFileConstants.cDocVersionNodeXPath);
            contentNode.InnerText = docVersion;

            //save to file
            doc.Save(feedbackContentFilePath);
        }

        /// <summary>
        /// Adds File entries under HelpFileList in the HxF copied from the templates, in three
        /// passes: files matching the seed patterns, then every file in Output\Html, then every
        /// file in the temp Media folder. All urls are relative to Output. Seed entries use the
        /// subfolder named in the seed line, and the other two passes use the folder's own name,
        /// Html or Media. The file is loaded with no resolver, like the HxT.
        /// </summary>
        private void FillMsHelp2HxFFile(string sandCastleSeedFilePath, string sandCastleHtmlDirecotry, string sandCastleOutputDirectory, string sandCastleMediaDirectory, string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(filePath);
            XmlNode rootNode = doc.SelectSingleNode(MSHelp2HxFFileConstants.cFileListNodeXPath);

            using (StreamReader sr = File.OpenText(sandCastleSeedFilePath))
            {
                string input = sr.ReadLine();
                while (input != null)
                {
                    string[] tokens = input.Split('/');
                    string subDirectory = tokens[0];
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(sandCastleOutputDirectory, subDirectory));
                    // GetFiles with a pattern looks only at the top level of the folder, and it
                    // throws DirectoryNotFoundException when the folder is missing.
                    FileInfo[] filesInfos = dirInfo.GetFiles(tokens[1]);
                    foreach (FileInfo fileInfo in filesInfos)
                    {
                        AddFileReferenceToMsHelp2HxFFileDoc(Path.Combine(subDirectory, fileInfo.Name), doc, rootNode);
                    }

                    input = sr.ReadLine();
                }
            }


            //write all html files
            DirectoryInfo htmlDirInfo = new DirectoryInfo(sandCastleHtmlDirecotry);
            // Lists only the files at the top level of Html, which is where the BuildAssembler
            // runs put the topic pages.
            FileInfo[] htmlFilesInfos = htmlDirInfo.GetFiles();
            foreach (FileInfo htmlFilesInfo in htmlFilesInfos)
            {
                AddFileReferenceToMsHelp2HxFFileDoc(
                    Path.Combine(htmlDirInfo.Name, htmlFilesInfo.Name), doc, rootNode);
            }
            
            //write all media files
            DirectoryInfo mediaDirInfo = new DirectoryInfo(sandCastleMediaDirectory);
            FileInfo[] mediaFilesInfos = mediaDirInfo.GetFiles();
            foreach (FileInfo mediaFileInfo in mediaFilesInfos)
            {
                AddFileReferenceToMsHelp2HxFFileDoc(
                    Path.Combine(mediaDirInfo.Name, mediaFileInfo.Name), doc, rootNode);
            }

            doc.Save(filePath);
        }

        /// <summary>
        /// Appends, so entries keep the order of the passes. The Url is stored exactly as given,
        /// with the platform separator.
        /// </summary>
        private void AddFileReferenceToMsHelp2HxFFileDoc(string filePath, XmlDocument doc, XmlNode fileListNode)
        {
            XmlElement fileNode = doc.CreateElement(MSHelp2HxFFileConstants.cFileNodeName);
            XmlAttribute urlAttribute = doc.CreateAttribute(MSHelp2HxFFileConstants.cUrlAttributeName);
            urlAttribute.Value = filePath;
            fileNode.Attributes.Append(urlAttribute);
            fileListNode.AppendChild(fileNode);
        }

        /// <summary>
        /// Runs one external tool. When canStop is set, shouldStopCallback is polled before the
        /// start, after each output line and while waiting for exit. A stop request kills the
        /// process and throws BuildStoppedException. The exit code is checked only when waiting: a
        /// nonzero code throws an Exception named after the tool, such as "MRefBuilder.exe error".
        /// Standard error is not redirected.
        /// </summary>
        private void RunProcess(ProcessStepDelegate processStepCallback, Func<bool> shouldStopCallback, string fileName, string arguments,
            string workingDirectory, bool isWaitForExit, bool isRedirectOutput,
            bool canStop)
        {
            // This first check runs before the current directory is changed and before anything is
            // started, so a stop request here leaves nothing to undo.
            if ((canStop)
                && (shouldStopCallback != null)
                && (shouldStopCallback()))
            {
                throw new BuildStoppedException();
            }

            // The process-wide current directory is changed for the tool and put back in the
            // finally block, even when the tool fails or is stopped; the process object is
            // disposed there too, which leaves a tool that still runs, such as the viewer, running.
            string prevDirectory = Environment.CurrentDirectory;
            Process prv = null;
            if (!string.IsNullOrEmpty(workingDirectory))
            {
                // Sets the process-wide current directory in addition to
                // StartInfo.WorkingDirectory. BuildHelp passes the temp directory only for the
                // BuildAssembler runs, so relative paths they use resolve against it.
                Environment.CurrentDirectory = workingDirectory;
            }
            try
            {
                if (processStepCallback != null)
                {
                    // Logs the tool's file name and full argument string as a step heading.
                    processStepCallback(string.Format("{0} {1}", Path.GetFileName(fileName), arguments ?? string.Empty), false);
                }
                prv = new Process();
                prv.StartInfo.FileName = fileName;
                prv.StartInfo.Arguments = arguments;
                // UseShellExecute must be false for standard output to be redirected.
                prv.StartInfo.UseShellExecute = false;
                prv.StartInfo.RedirectStandardOutput = isRedirectOutput;
                prv.StartInfo.CreateNoWindow = true;
                if (!string.IsNullOrEmpty(workingDirectory))
                {
                    prv.StartInfo.WorkingDirectory = workingDirectory;
                }
                prv.Start();
                
                if (isRedirectOutput)
                {
                    StreamReader prvm = prv.StandardOutput;
                    // Output lines are forwarded one by one as they arrive, flagged true.
                    // EndOfStream becomes true only once the tool closes its output, usually when
                    // it exits, so this loop covers most of the tool's run.
                    while (!prvm.EndOfStream)
                    {
                        string line = prvm.ReadLine();

                        if (processStepCallback != null)
                        {
                            processStepCallback(line, true);
                        }
                        if ((canStop)
                            && (shouldStopCallback != null)
                            && (shouldStopCallback()))
                        {
                            // The process is killed before the exception, so a stopped build
                            // leaves no tool running.
                            prv.Kill();
                            throw new BuildStoppedException();
                        }
                    }
                }
                if (isWaitForExit)
                {
                    // This loop checks HasExited and the stop callback back to back, without
                    // sleeping between checks.
                    while (!prv.HasExited)
                    {
                        if ((canStop) && (shouldStopCallback != null) && (shouldStopCallback()))
                        {
                            prv.Kill();
                            throw new BuildStoppedException();
                        }
                    }

                    // ExitCode is read only after HasExited is true. Reading it before the process
                    // exits throws InvalidOperationException.
                    if (prv.ExitCode != 0)
                    {
                        throw new Exception(string.Format("{0} error", Path.GetFileName(fileName)));
                    }
                }
            }
            finally
            {
                Environment.CurrentDirectory = prevDirectory;
                if (prv != null)
                    prv.Dispose();
            }
        }

        /// <summary>
        /// Copies everything in src into dst, creating dst if it is missing and overwriting files
        /// that already exist there. Files already in dst that are not in src are kept. When
        /// recursive is false, subfolders are skipped entirely. For example, src holding a\b.txt
        /// and c.txt, copied into D, gives D\a\b.txt and D\c.txt. A missing src makes
        /// GetFileSystemEntries throw.
        /// </summary>
        private void CopyDirectory(string src, string dst, bool recursive)
        {
            // The trailing separator lets child names be appended to dst by plain string
            // concatenation.
            if (dst[dst.Length - 1] != Path.DirectorySeparatorChar)
                dst += Path.DirectorySeparatorChar;
            if (!Directory.Exists(dst))
                Directory.CreateDirectory(dst);
            string[] fileSystemEntries = Directory.GetFileSystemEntries(src);

            foreach (string element in fileSystemEntries)
            {
                // Sub directories
                if (Directory.Exists(element))
                {
                    if (recursive)
                        CopyDirectory(element, dst + Path.GetFileName(element), recursive);
                }
                // Files in directory
                else
                    File.Copy(element, dst + Path.GetFileName(element), true);
            }
        }

        /// <summary>
        /// Returns null for a null, empty or whitespace output path. Otherwise it returns
        /// &lt;outputDir&gt;\&lt;name&gt;.HxS. The name is not checked, so a null name gives a file
        /// called ".HxS".
        /// </summary>
        private string GetHelpFilePath(string outputDirPath, string helpName)
        {
            if (string.IsNullOrWhiteSpace(outputDirPath))
            {
                return null;
            }

            return Path.Combine(outputDirPath, helpName + MSHelp2BuildProcessConstants.cHelpSolutionExtension);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Every ProductionTools and ProductionTransforms path is combined with this value. For
        /// example, DXROOT set to C:\Sandcastle gives
        /// C:\Sandcastle\ProductionTools\MRefBuilder.exe.
        /// </summary>
        public string SandcastleToolPath
        {
            get { 
                // The value is read from the machine environment on every access, and from the
                // process environment where the machine has none (as on Mono on Linux). An unset
                // variable gives null, and Path.Combine then throws.
                return System.Environment.GetEnvironmentVariable(ExternalToolsConstants.cSandCastleToolSystemVar, EnvironmentVariableTarget.Machine)
                    ?? System.Environment.GetEnvironmentVariable(ExternalToolsConstants.cSandCastleToolSystemVar);
            }
        }

        /// <summary>
        /// The folder holding hxreg.exe, used by CheckToolsToViewResult and ViewResult through
        /// HxRegFilePath.
        /// </summary>
        public string GlobalHxToolsPath { get; set; }
        #endregion

        #region Private properties
        /// <summary>
        /// Combines the folder with hxreg.exe on each access, so a later change to
        /// GlobalHxToolsPath takes effect at once.
        /// </summary>
        private string HxRegFilePath
        {
            get { return Path.Combine(GlobalHxToolsPath, ExternalToolsConstants.cHxRegExeFileName); }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// The folder holding dexplore.exe, combined into DExploreFilePath. It must be set before
        /// the view checks, or Path.Combine throws.
        /// </summary>
        public string GlobalDExplorePath { get; set; }
        #endregion

        #region Private properties
        /// <summary>
        /// Recomputed on each access from GlobalDExplorePath and the fixed executable name.
        /// </summary>
        private string DExploreFilePath
        {
            get { return Path.Combine(GlobalDExplorePath, ExternalToolsConstants.cDExploreExeFileName); }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// When true, BuildHelp deletes the whole TempBuild_HxS tree after a successful or stopped
        /// build. When false, the reflection files, HTML, manifests and patched configs stay under
        /// the output directory until the next build wipes them.
        /// </summary>
        public bool GlobalDeleteIntermediateFiles { get; set; }
        #endregion
    }
}
