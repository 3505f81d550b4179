/*
 * Provides a heading tag editor: a single-line text box whose trimmed text is wrapped in heading
 * markup. SetMember must be called before Control, because Control reads the member's type. Only
 * Topic members get an enabled box, and other members get a not-supported control instead. Each
 * text change raises IsValidChanged so the host can check IsValid again, while ValueEntered takes
 * handlers and drops them, so it never fires.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace EvteRio.Utils
{
    internal class TagHeading : ITag
    {
        const string cName = "Heading";
        static string cFormat = "<heading>{0}</heading>\r\n";

        TextBox fTextBox;
        IMember fMember;

        public TagHeading()
        {
        }

        #region ITag Members

        /// <summary>
        /// For example, the text "  Intro " yields "&lt;heading&gt;Intro&lt;/heading&gt;" followed
        /// by CRLF. Null text becomes empty, which gives an empty heading element.
        /// </summary>
        string ITag.ToString()
        {
            string txt = this.TextBox.Text;
            if(txt == null)
                txt = string.Empty;
            txt = txt.Trim();
            return string.Format(cFormat, txt);
        }

        public void SetMember(IMember member)
        {
            if(member.Type == MemberTypes.Topic)
                this.TextBox.Enabled = true;
            else
                this.TextBox.Enabled = false;
            // Clearing text that was not already empty raises TextChanged, and so IsValidChanged.
            this.TextBox.Text = string.Empty;
            fMember = member;
        }

        void fTextBox_TextChanged(object sender, EventArgs e)
        {
            this.OnIsValidChanged();
        }

        void OnIsValidChanged()
        {
            if(this.IsValidChanged != null)
                this.IsValidChanged();
        }

        public bool IsValid
        {
            get
            {
                // Trimmed as ToString trims it, so whitespace alone is not a heading.
                return (this.TextBox.Text != null) && (this.TextBox.Text.Trim() != string.Empty);
            }
        }

        public string Name
        {
            get
            {
                return cName;
            }
        }

        TextBox TextBox
        {
            get
            {
                // The box is created once, on first access, and reused after that, so the handler
                // is attached only once.
                if (fTextBox == null)
                {
                    fTextBox = new TextBox();
                    fTextBox.Multiline = false;
                    fTextBox.AcceptsReturn = true;
                    fTextBox.ScrollBars = ScrollBars.Both;
                    fTextBox.TextChanged += new EventHandler(fTextBox_TextChanged);
                }
                return fTextBox;
            }
        }

        public Control Control
        {
            get 
            {
                if (fMember.Type != MemberTypes.Topic)
                    return ManagerTag.GetNotSupportControl("This tag is valid for additional topics only.");
                return this.TextBox;
            }
        }

        public event DelegateIsValidChanged IsValidChanged;

        /// <summary>
        /// Both accessors drop the handler they are given, so subscribers are never stored or
        /// called.
        /// </summary>
        event System.Windows.Forms.MethodInvoker ITag.ValueEntered
        {
            add
            {
            }

            remove
            {
            }
        }

        #endregion
    }
}
