/*
 * Lets the user pick a conceptual topic below a root node and produces a see-topic reference to
 * it. The private Control property builds the picker on first use and wires its TopicSelected and
 * ItemDobleClicked events. A selection stores the topic and its path, and the tag is valid while a
 * topic is held. SetMember discards the current picker and, if a path was remembered, builds a new
 * one and selects that path again, so the choice carries over from member to member.
 */
using System.Windows.Forms;
using System;
using System.Xml.Serialization;

namespace EvteRio.Utils {
    internal class TagSeeConceptualTopic : ITag {
        private const string cName = "Conceptual Topic";
        /// <summary>
        /// {0} is the topic id and {1} its name, even though the title attribute comes first in the
        /// text. Both are inserted without escaping.
        /// </summary>
        private const string cFormat = "<see-topic title=\"{1}\" id=\"{0}\" />";

        private IProjectNode fRootMember;
        private ControlTagSeeConceptualTopic fControl;
        private ProjectNodeConceptualTopic fSelectedTopic;
        private string fLastSelectedNodePath;
        private IProjectNode fMember;

        /// <summary>
        /// The root is required because every picker built later by the Control property starts
        /// from it.
        /// </summary>
        public TagSeeConceptualTopic(IProjectNode rootMember) {
            if(rootMember == null)
                throw new ArgumentNullException();

            fRootMember = rootMember;
        }

        public override string ToString() {
            if(fSelectedTopic == null)
                return string.Empty;

            return string.Format(cFormat, fSelectedTopic.Id, fSelectedTopic.Name);
        }
        
        public void SetMember(IProjectNode member) {
            // Dropping the control makes the next read of Control build a fresh picker from the
            // root.
            if(fControl != null) {
                fControl.Dispose();
                fControl = null;
            }

            // Reading Control here builds the new picker at once. fSelectedTopic is not cleared,
            // so IsValid and ToString keep reflecting the previous choice until the picker reports
            // a new selection.
            if(fLastSelectedNodePath != null && fLastSelectedNodePath.Length > 0)
                Control.SelectTopicByPath(fLastSelectedNodePath);

            fMember = member;
        }

        private void fControl_TopicSelected(ProjectNodeConceptualTopic topic) {
            // Validity is sampled before and after storing the topic. IsValidChanged is therefore
            // raised only when the tag switches between holding no topic and holding one, not on
            // every change of selection.
            bool prevIsValid = this.IsValid;
            fSelectedTopic = topic;
            fLastSelectedNodePath = Control.SelectedTopicPath;

            if(prevIsValid != IsValid)
                OnIsValidChanged();
        }

        private void fControl_ItemDobleClicked() {
            // A double-click enters the value only while a topic is selected.
            if(IsValid)
                fValueEntered();
        }

        private void OnIsValidChanged() {
            if(fIsValidChanged != null)
                fIsValidChanged();
        }

        public bool IsValid {
            get { return fSelectedTopic != null; }
        }

        public string Name {
            get { return cName; }
        }
        
        private ControlTagSeeConceptualTopic Control {
            get {
                if(fControl == null) {
                    // Create
                    fControl = new ControlTagSeeConceptualTopic(fRootMember);
                    fControl.TopicSelected +=
                        new ControlTagSeeConceptualTopic.DelegateTopicSelected(
                        fControl_TopicSelected);

                    fControl.ItemDobleClicked +=
                        new MethodInvoker(fControl_ItemDobleClicked);
                }
                return fControl;
            }
        }

        /// <summary>
        /// ITag gets the same lazily built picker, typed as a plain Control.
        /// </summary>
        Control ITag.Control {
            get { return Control; }
        }
        
        #region ITag Members
        DelegateIsValidChanged fIsValidChanged;
        public event DelegateIsValidChanged IsValidChanged {
            add { fIsValidChanged += value; }
            remove { fIsValidChanged -= value;  }
        }

        MethodInvoker fValueEntered;
        public event MethodInvoker ValueEntered {
            add { fValueEntered += value; }
            remove { fValueEntered -= value; }
        }

        #endregion
    }
}
