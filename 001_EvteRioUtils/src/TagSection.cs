/*
 * Offers a tag that wraps a title and content, both typed into a ControlTagSection, in a section
 * element with title and content children. SetMember clears both fields and marks the tag valid
 * only for conceptual topics. For other members, the Control property returns a not-supported
 * control instead of the editor.
 */
using System.Windows.Forms;
using System;
using System.Xml.Serialization;

namespace EvteRio.Utils {
    internal class TagSection : ITag {
        private const string cName = "Normal Section";
        /// <summary>
        /// {0} takes the title and {1} the content, both inserted as typed with no escaping. Each
        /// element goes on its own line ending in CRLF.
        /// </summary>
        private static string cFormat =
            "<section>\r\n" +
            "<title>{0}</title>\r\n" +
            "<content>\r\n" +
            "{1}\r\n" +
            "</content>\r\n" +
            "</section>\r\n";
        private ControlTagSection fControl;
        private IProjectNode fMember;
        private bool fTagIsValid;

        public TagSection() {
            fControl = new ControlTagSection();
        }

        string ITag.ToString() {
            return string.Format(cFormat, fControl.SectionTitle,
                fControl.SectionContents);
        }
        
        public void SetMember(IProjectNode member) {
            fControl.SectionTitle = string.Empty;
            fControl.SectionContents = string.Empty;
            fMember = member;            
            // Validity is fixed here, once per member. IsValidChanged stores no handlers, so no
            // one is told when it changes. A null member throws at this line after both fields
            // have already been cleared.
            fTagIsValid = fMember.Type == ProjectNodeTypes.ConceptualTopic;
        }
        
        public event DelegateIsValidChanged IsValidChanged {
            add { }
            remove { }
        }

        public bool IsValid {
            get { return fTagIsValid; }
        }

        public string Name {
            get { return cName; }
        }

        public Control Control {
            get {
                if(fTagIsValid)
                    return fControl;
                
                return TagManager.GetNotSupportControl(
                    "This tag is valid for conceptual topics only.");
            }
        }
        
        public event MethodInvoker ValueEntered {
            add { }
            remove { }
        }
    }
}
