/*
 * Defines the bulleted-list variant of TagListBase by supplying the list type "bullet" and the
 * name shown to users.
 */
using System.Windows.Forms;
using System;
using System.Xml.Serialization;

namespace EvteRio.Utils {
    internal class TagListBullet : TagListBase {
        public TagListBullet()
            : base() {
        }

        protected override string Type {
            get { return "bullet"; }
        }
        public override string Name {
            get {
                return "Bulleted List";
            }
        }
    }
}
