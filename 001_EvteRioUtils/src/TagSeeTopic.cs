/*
 * Tag editor that lets the user pick an additional topic and renders the choice as a see-topic
 * element. A ControlTagSeeTopic is built lazily and is rebuilt after each SetMember call. Its
 * selection updates the chosen topic and remembers the node path, which SetMember restores on the
 * next control. SetMember must run before the ITag.Control getter, because that getter reads the
 * stored member.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace EvteRio.Utils
{
	internal class TagSeeTopic : ITag
	{

		private const string cName = "See Topic";
		private const string cFormat = "<see-topic topic-name=\"{0}\" />";

		private IMember fRootMember;
		private ControlTagSeeTopic fControl;
		private MemberTopic fSelectedTopic;
		private string fLastSelectedNodePath;
		private IMember fMember;

		public TagSeeTopic(IMember rootMember)
		{

			if (rootMember == null)
			{
				throw new ArgumentNullException();
			}

			fRootMember = rootMember;

		}

		public override string ToString()
		{
			if (fSelectedTopic == null)
			{
				return string.Empty;
			}
			// A topic named Intro yields <see-topic topic-name="Intro" />.
			return string.Format(cFormat, fSelectedTopic.Name);
		}

		public void SetMember(IMember member)
		{
			if (fControl != null)
			{
				fControl.Dispose();
				fControl = null;
			}
			// Members other than topics get a disabled control; the chosen topic itself is kept
			// across calls.
			if (member.Type != MemberTypes.Topic)
			{
				Control.Enabled = false;
			}
			if (fLastSelectedNodePath != null && fLastSelectedNodePath.Length > 0)
			{
				Control.SelectTopicByPath(fLastSelectedNodePath);
			}
			fMember = member;
		}

		private void fControl_TopicSelected(MemberTopic topic)
		{
			bool lastIsValid = IsValid;
			fSelectedTopic = topic;
			fLastSelectedNodePath = Control.SelectedTopicPath;
			// IsValidChanged fires only when validity flips, such as on the first selection.
			if (lastIsValid != IsValid)
			{
				OnIsValidChanged();
			}
		}

		private void fControl_ItemDobleClicked()
		{
			if (IsValid)
			{
				ValueEntered();
			}
		}

		private void OnIsValidChanged()
		{
			if (IsValidChanged != null)
			{
				IsValidChanged();
			}
		}

		public bool IsValid
		{
			get
			{
				return (fSelectedTopic != null);
			}

		}

		public string Name
		{
			get
			{
				return cName;
			}

		}

		private ControlTagSeeTopic Control
		{
			get
			{
				if (fControl == null)
				{
					fControl = new ControlTagSeeTopic(fRootMember);
					fControl.TopicSelected += new ControlTagSeeTopic.DelegateTopicSelected(fControl_TopicSelected);
					fControl.ItemDobleClicked += new MethodInvoker(fControl_ItemDobleClicked);
				}
				return fControl;
			}

		}

		Control ITag.Control
		{
			get
			{
				// Non-topic members see a placeholder control with a message instead of the
				// picker.
				if (fMember.Type != MemberTypes.Topic)
				{
					return ManagerTag.GetNotSupportControl("This tag is valid for additional topics only.");
				}
				else
				{
					return Control;
				}
			}
		}

		public event DelegateIsValidChanged IsValidChanged;

		public event MethodInvoker ValueEntered;

	}

}
