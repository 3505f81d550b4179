/*
 * Builds the editor's fixed set of insertable tags and a red label for tags that cannot be used.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace EvteRio.Utils
{
	internal class ManagerTag
	{
		/// <summary>
		/// Gets list of all tags.
		/// </summary>
		public static ITag[] GetTagList(Assembly[] assemblies, IMember rootMember, string basePath)
		{
			// Every call creates ten new tag instances in a fixed order. A null or empty
			// assemblies array, or one containing null, throws in the TagSee constructor.
			ITag[] res =	new ITag[10] {new TagComplexTable(), new TagHeading(), new TagImage(basePath),
			new TagSeeTopic(rootMember), new TagSee(assemblies), new TagParamRef(), 
			new TagCode(), new TagTable(), new TagListBullet(), new TagListNumber()};

			return res;
		}

		internal static Control GetNotSupportControl(string text)
		{
				// The label is red and truncated with an ellipsis instead of growing to fit its
				// text.
				Label label = new Label();
				label.AutoEllipsis = true;
				label.AutoSize = false;
				label.ForeColor = Color.Red;
				label.Text = text;
				return label;
		}
	}
}
