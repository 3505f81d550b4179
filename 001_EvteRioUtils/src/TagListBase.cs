using System;
using System.Windows.Forms;
using System.Text;

namespace EvteRio.Utils
{
    internal abstract class TagListBase : ITag
    {
        private ControlTagList fControl;
        private static string cStringTagStartFormat = "<list type=\"{0}\">";
        private static string cStringTagEnd = "</list>";
        private static string cStringItemFormat = "  <item>\r\n    <description>\r\n      {0}\r\n    </description>\r\n  </item>";
        private static string cStringIndent = "      ";
        public TagListBase()
        {
        }
        /// <summary>
        /// Produces the list markup with one item per control entry. An empty list still yields the
        /// opening and closing list tags. Output ends with a line break.
        /// </summary>
        string ITag.ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format(cStringTagStartFormat, Type));
            string[] items = this.ControlInternal.Items;
            foreach (string item in items)
            {
                // Gelegentlich geht ein Item-Eintrag in einer Liste über mehrere Zeilen.
                // Er besteht aus einem Text, einem Zeilenvorschub, weiterem Text, einem Zeilenvorschub usw.
                // Alle Zeilen bis auf die erste hat das modifizierte XML nicht kapiert und fummelt die letzte Zeile hinter das schließende
                // </description> und lässt alle anderen Zeilen weg. Also eine Neuzeile für die Listentags erzwingen.
                string newItem = item.Trim();
                // Continuation lines are indented to the description text's depth. For example,
                // "a\r\nb" becomes "a\r\n      b".
                newItem = newItem.Replace(Environment.NewLine, Environment.NewLine + cStringIndent);
                sb.Append(Environment.NewLine);
                sb.Append(string.Format(cStringItemFormat, newItem));
            }
            sb.Append(Environment.NewLine);
            sb.Append(cStringTagEnd);
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }
        /// <summary>
        /// member is ignored. Switching entries always starts with an empty list.
        /// </summary>
        public void SetMember(IProjectNode member)
        {
            ControlInternal.Clear();
        }
        protected abstract string Type
        {
            get;
        }
        public abstract string Name
        {
            get;
        }
        private void fControl_ItemCountChanged(object sender, EventArgs e)
        {
            this.OnIsValidChanged();
        }
        private void OnIsValidChanged()
        {
            if (IsValidChanged != null) // Ereignis für Verbindung registriert
                IsValidChanged();  // Verbindung wird ausgelöst
        }
        public bool IsValid
        {
            get
            {
                // Reads fControl directly. Before Control or SetMember creates it, this throws
                // NullReferenceException.
                return this.fControl.ItemCount > 0;
            }
        }
        /// <summary>
        /// Creates the control on first use and hooks ItemCountChanged exactly once.
        /// </summary>
        private ControlTagList ControlInternal
        {
            get
            {
                if (this.fControl == null)
                {
                    this.fControl = new ControlTagList();
                    this.fControl.ItemCountChanged += new EventHandler(fControl_ItemCountChanged);
                }
                return this.fControl;
            }
        }
        public Control Control
        {
            get { return this.ControlInternal; }
        }
        public event DelegateIsValidChanged IsValidChanged;
        /// <summary>
        /// This tag has no single entered value, so handlers are accepted and dropped.
        /// </summary>
        event MethodInvoker ITag.ValueEntered
        {
            add
            { 
            }
            remove
            {
            }
        }
    }
}
