/*
 * Lets the user pick one of a member's generic type parameter names from a list box and produces a
 * typeparamref element naming it. SetMember refills the lazily created list from GetParams.
 * Selecting an entry raises IsValidChanged, and double-clicking the selected entry raises
 * ValueEntered. GetParams, Format and Name are virtual, so a subclass can offer another list and
 * element format while reusing this list handling.
 */
using System.Windows.Forms;
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace EvteRio.Utils {
    internal class TagTypeParamRef : ITag {
        private const string cName = "Generic Type Parameter";
        private const string cFormat = "<typeparamref name=\"{0}\" />";
        private ListBox fTypeParamsList;

        public TagTypeParamRef() {

        }

        #region ITag Members

        string ITag.ToString() {
            // With nothing selected, SelectedItem is null and the tag yields an empty string. A
            // selected name goes into Format unescaped.
            string name = TypeParamsList.SelectedItem as string;
            if(name != null)
                return string.Format(Format, name);
            
            return string.Empty;
        }
        
        public void SetMember(IProjectNode member) {
            if(member == null)
                throw new ArgumentNullException();

            string[] textParams = GetParams(member);

            // BeginUpdate and EndUpdate bracket the refill so the list redraws once, and the
            // finally keeps the list from staying suspended if AddRange throws. A null array from
            // GetParams leaves the list empty.
            TypeParamsList.BeginUpdate();
            try {
                TypeParamsList.Items.Clear();

                if(textParams != null)
                    TypeParamsList.Items.AddRange(textParams);
            }
            finally { 
                TypeParamsList.EndUpdate(); 
            }
        }

        #endregion

        DelegateIsValidChanged fIsValidChanged;
        private void fParamsList_SelectedIndexChanged(object sender, EventArgs e) {
            // Raised on every selection change, even when validity stays the same; this differs
            // from TagSeeConceptualTopic, which notifies only when validity flips.
            if (fIsValidChanged != null)
                fIsValidChanged();
        }
        
        MethodInvoker fItemDoubleClick;
        private void fParamsList_DoubleClick(object sender, EventArgs e) {
            // The screen mouse position is converted to list coordinates. A double-click counts
            // only over an item that is also the selected one, so double-clicking the empty area
            // below the items gives index -1 and is ignored.
            Point clientMouse = TypeParamsList.PointToClient(Control.MousePosition);
            int index = TypeParamsList.IndexFromPoint(clientMouse);
            if(index < 0)
                return;

            if(TypeParamsList.SelectedIndex != index)
                return;

            if(IsValid && fItemDoubleClick != null)
                fItemDoubleClick();
        }

        public bool IsValid {
            get { return TypeParamsList.SelectedIndex >= 0; }
        }

        public virtual string Name {
            get { return cName; }
        }

        protected virtual string[] GetParams(IProjectNode member) {
            return member.TypeParams;
        }

        protected virtual string Format {
            get { return cFormat; }
        }

        private ListBox TypeParamsList {
            get {
                if(fTypeParamsList == null) {
                    // Create
                    fTypeParamsList = new ListBox();
                    // With IntegralHeight off, the list keeps the height its host gives it instead
                    // of shrinking to whole rows.
                    fTypeParamsList.IntegralHeight = false;
                    fTypeParamsList.SelectedIndexChanged += 
                        new EventHandler(fParamsList_SelectedIndexChanged);
                    fTypeParamsList.DoubleClick +=
                        new EventHandler(fParamsList_DoubleClick);
                }

                return fTypeParamsList;
            }
        }
        
        public Control Control {
            get {
                // An empty list, as after SetMember on a member with no type parameters, is
                // replaced by a not-supported message control.
                if(TypeParamsList.Items.Count == 0)
                    return TagManager.GetNotSupportControl(
                        "This tag is valid for members with parameters only" +
                        " (methods, etc).");

                return TypeParamsList;
            }
        }

        #region ITag Members

        public event DelegateIsValidChanged IsValidChanged {
            add { fIsValidChanged += value; }
            remove { fIsValidChanged -= value;  }
        }

        public event MethodInvoker ValueEntered {
            add { fItemDoubleClick += value; }
            remove { fItemDoubleClick -= value; }
        }

        #endregion
    }
}
