/*
 * Defines a tree of conceptual help topics and the contract for building help output from
 * assemblies and viewing the result. BuildHelp reports progress through ProcessStepDelegate and
 * polls a Func<bool> the caller supplies, which lets the caller ask the build to stop.
 */
using System;
using System.Collections.Generic;

namespace EvteRio.Utils
{
    public class ConceptualTopic
    {
        public ConceptualTopic(string topicId, string title, string xmlDescriptionFileName)
        {
            TopicId = topicId;
            Title = title;
            XmlDescriptionFileName = xmlDescriptionFileName;
            // Every topic starts with an empty, non-null child list, so subtopics are added
            // through ChildTopics rather than by assigning a new list.
            ChildTopics = new List<ConceptualTopic>();
        }

        public string TopicId { get; private set; }
        public string Title { get; private set; }
        public string XmlDescriptionFileName { get; private set; }
        public List<ConceptualTopic> ChildTopics { get; private set; }
    }

    /// <summary>
    /// isSubstep marks whether the described step is reported as a substep instead of a main step.
    /// </summary>
    public delegate void ProcessStepDelegate(string stepDescription, bool isSubstep);

    public interface IHelpBuilder
    {
        /// <summary>
        /// conceptualTopics holds only the root topics, and nested topics are reached through each
        /// one's ChildTopics.
        /// </summary>
        void BuildHelp(
            string[,] assemblyFiles,
            string outputDirPath,
            string mediaDirPath,
            string helpNamespace,
            string name,
            string title,
            string companyName,
            string version,
            string feedbackEmail,
            string docSetList,
            ConceptualTopic[] conceptualTopics, //root topics, can include child topics
            string conceptualTopicXmlsDirPath,
            ProcessStepDelegate processStepCallback,
            Func<bool> shouldStopCallback
        );

        bool CheckToolsToBuildHelp(out string errorMessage);
        void ViewResult(string outputDirPath, string name, string helpNamespace);
        bool CanViewResult(string outputDirPath, string name);
        bool CheckToolsToViewResult(out string errorMessage);

        //A platform specific implementation of IHelpBuilder should provides the following properties settable from outside
        string GlobalHxToolsPath { get; set; }       
        string GlobalDExplorePath { get; set; }
        bool GlobalDeleteIntermediateFiles { get; set; }
    }
}
