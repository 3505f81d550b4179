using System.Windows.Forms;

namespace EvteRio.Utils
{
	/// <summary>
	/// Inserts the see-also section of a conceptual topic, to hold its links. It is valid only when
	/// the edited member is a conceptual topic.
	/// </summary>
	internal class TagSectionSeeAlso : ITag
	{
		private const string cName = "See Also Section";
		private const string cFormat =
			"<relatedTopics>\r\n" +
			"\r\n" +
			"</relatedTopics>\r\n";
		private bool fTagIsValid;
		private Label fControl;

		public TagSectionSeeAlso()
		{
			fControl = new Label();
			fControl.Text = "Inserts the See Also section; put the links to related topics inside it.";
		}

		string ITag.ToString()
		{
			return cFormat;
		}

		public void SetMember(IProjectNode member)
		{
			fTagIsValid = member.Type == ProjectNodeTypes.ConceptualTopic;
		}

		public event DelegateIsValidChanged IsValidChanged
		{
			add { }
			remove { }
		}

		public bool IsValid
		{
			get { return fTagIsValid; }
		}

		public string Name
		{
			get { return cName; }
		}

		public Control Control
		{
			get
			{
				if (fTagIsValid)
					return fControl;
				return TagManager.GetNotSupportControl(
					"This tag is valid for conceptual topics only.");
			}
		}

		public event MethodInvoker ValueEntered
		{
			add { }
			remove { }
		}
	}
}
