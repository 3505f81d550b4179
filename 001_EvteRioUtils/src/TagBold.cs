using System.Windows.Forms;
namespace EvteRio.Utils
{
	/// <summary>
	/// <b>&lt;b> Bold Text &lt;/b></b> - used to mark text as being part of an item displayed to the user. (#014)
	/// </summary>
	class TagBold : ITag
	{
        /// <summary>
        /// Inserts the control's text wrapped in &lt;b&gt; tags, followed by a line break.
        /// </summary>
        const string cName = "Bold Text";
		
		static string cFormat = "<b>{0}</b>\r\n";

        ControlTagBold fControl;
		
		public TagBold()
		{
			fControl = new ControlTagBold();
		}

		string ITag.ToString()
		{
			return string.Format(cFormat, fControl.Text);
		}
		
		public void SetMember(IProjectNode member)
		{
			// Each new member starts with an empty bold-text field.
			fControl.Text = string.Empty;
		}

		public bool IsValid
		{get{return true;}}
		
		public string Name
		{get{return cName;}}
		
		public Control Control
		{get{return fControl;}}

        /// <summary>
        /// Declared but never raised here, since IsValid is always true.
        /// </summary>
        public event DelegateIsValidChanged IsValidChanged;
        
        /// <summary>
        /// Nothing raises ValueEntered, so handlers are discarded.
        /// </summary>
        event MethodInvoker ITag.ValueEntered
		{
			add{}
			remove{}
		}
	}
}
