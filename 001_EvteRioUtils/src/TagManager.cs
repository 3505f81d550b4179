/*
 * Makes a fixed-size red label; text too long for it ends in an ellipsis.
 */
using System.Windows.Forms;
using System.Drawing;

namespace EvteRio.Utils
{
	internal class TagManager
	{
		internal static Control GetNotSupportControl(string text)
		{
			Label label = new Label();
			label.AutoEllipsis = true;
			label.AutoSize = false;
			label.ForeColor = Color.Red;
			label.Text = text;
			return label;
		}
	}
}
