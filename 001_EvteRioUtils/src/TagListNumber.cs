namespace EvteRio.Utils
{
	using System;
	using System.Windows.Forms;


	/// <summary>
	/// TagListNumber class definition. Used by TagListUserControl (UserControl
	/// class that provides an enhanced version of the ListBox with button to toggle
	/// an individual tag for the list given (numbered, bulleted, unordered).
	/// </summary>
	internal class TagListNumber : TagListBase
	{
		#region Constructor

		/// <summary>
		/// TagListNumber class constructor.
		/// </summary>
		public TagListNumber() {}

		#endregion

		#region Properties

		/// <summary>
		/// List type.
		/// </summary>
		protected override string Type
		{
			get
			{
				// TagListBase reads this value for the numbered list kind. Name below is the text
				// shown to the user.
				return "number";
			}
		}

		/// <summary>
		/// Display name.
		/// </summary>
		public override string Name
		{
			get
			{
				return "Numbered List";
			}
		}

		#endregion
	}
}
