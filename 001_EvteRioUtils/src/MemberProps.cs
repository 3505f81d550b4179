/*
 * Binds a Member to a ControlEdit editor that is created on first use. Setting Member fills the
 * editor's text boxes and lists, and shows only the tab pages whose flags appear in the member's
 * SupportedProperties. Commit copies the summary, remarks and example back into the member. Insert
 * puts text at the caret of whichever of four text boxes has focus, and CanInsertChanged is raised
 * when the focus or visibility of those boxes changes, so a host can enable or disable inserting.
 */
using System;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class MemberProps: IMemberProps
	{
		private ControlEdit fControl = null;
		private Member fMember = null;

		public void Commit()
		{
			// A member must be set before committing. The name box is not written back, and the
			// current exception entry is committed by the editor itself.
			if(fMember == null)
				throw new Exception("MemberProps.Commit: fMember = null");

			fMember.Summary = ControlInternal.fTextBoxSummary.Text;
			fMember.Remarks = ControlInternal.fTextBoxRemarks.Text;
			fMember.Example = ControlInternal.fTextBoxExample.Text;
			ControlInternal.CommitCurException();
		}

		public void Insert(string text)
		{
			// Replaces the selection in the focused box, or does nothing if none of the four has
			// focus; unlike CanInsert, it does not check visibility.
			if(ControlInternal.fTextBoxSummary.Focused)
				ControlInternal.fTextBoxSummary.SelectedText = text;

			else if(ControlInternal.fTextBoxExceptionSummary.Focused)
				ControlInternal.fTextBoxExceptionSummary.SelectedText = text;

			else if(ControlInternal.fTextBoxRemarks.Focused)
				ControlInternal.fTextBoxRemarks.SelectedText = text;

			else if(ControlInternal.fTextBoxExample.Focused)
				ControlInternal.fTextBoxExample.SelectedText = text;
		}

		private void TextBox_ChangeFocus(object sender, EventArgs e)
		{
			// Wired to both GotFocus and Leave, so the handler is told the current CanInsert value
			// on each change of focus.
			if(CanInsertChanged != null)
				CanInsertChanged(this.CanInsert);
		}

		private void fTextBox_VisibleChanged(object sender, EventArgs e)
		{
			if(CanInsertChanged != null)
				CanInsertChanged(this.CanInsert);
		}

		private void ShowTabPage(TabPage page)
		{
			// Pages are removed from the tab control rather than hidden, so the Contains checks
			// keep a page from being added twice or removed when absent. A page that is shown
			// again is appended at the end of the tab order.
			if(!ControlInternal.fTabControl.TabPages.Contains(page))
			{
				ControlInternal.fTabControl.TabPages.Add(page);
			}
		}

		private void HideTabPage(TabPage page)
		{
			if(ControlInternal.fTabControl.TabPages.Contains(page))
			{
				ControlInternal.fTabControl.TabPages.Remove(page);
			}
		}

		private ControlEdit ControlInternal
		{
			get
			{
				// Handlers are attached only here, once per editor instance, so every use of the
				// editor goes through this property.
				if(fControl == null)
				{
					fControl = new ControlEdit(this);
					fControl.fTextBoxSummary.GotFocus += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxSummary.Leave += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxSummary.VisibleChanged += new EventHandler(fTextBox_VisibleChanged);
					fControl.fTextBoxExceptionSummary.GotFocus += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxExceptionSummary.Leave += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxExceptionSummary.VisibleChanged += new EventHandler(fTextBox_VisibleChanged);
					fControl.fTextBoxRemarks.GotFocus += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxRemarks.Leave += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxRemarks.VisibleChanged += new EventHandler(fTextBox_VisibleChanged);
					fControl.fTextBoxExample.GotFocus += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxExample.Leave += new EventHandler(TextBox_ChangeFocus);
					fControl.fTextBoxExample.VisibleChanged += new EventHandler(fTextBox_VisibleChanged);
				}
				return fControl;
			}
		}

		public Control Control
		{
			get {return ControlInternal;}
		}

		public Member Member
		{
			get
			{
				return fMember;
			}
			set
			{
				fMember = value;
				// The editor gets the same member, including null.
				ControlInternal.Member = value;
				if(value == null)
				{
					// With no member, the text boxes and lists are cleared, and the tab pages are
					// left as they were.
					ControlInternal.fTextBoxSummary.Text = null;
					ControlInternal.fTextBoxName.Text = null;
					ControlInternal.fTextBoxRemarks.Text = null;
					ControlInternal.fTextBoxExample.Text = null;
					ControlInternal.ClearExceptions();
					ControlInternal.ClearSeeAlso();
				}
				else
				{
					ControlInternal.fTextBoxSummary.Text = value.Summary;
					ControlInternal.fTextBoxName.Text = value.DisplayName;
					ControlInternal.fTextBoxRemarks.Text = value.Remarks;
					ControlInternal.fTextBoxExample.Text = value.Example;
					ControlInternal.FillExceptions();
					ControlInternal.FillSeeAlso();
					// Layout is suspended while up to five pages are added or removed, and then
					// resumed once.
					ControlInternal.SuspendLayout();
					ControlInternal.fTabControl.SuspendLayout();
					// Each page is shown only when its flag is set; for example, Summary | Remarks
					// keeps the Summary and Remarks pages and removes Example, See also and
					// Exceptions.
					if((fMember.SupportedProperties & MemberProperties.Summary) == MemberProperties.Summary)
						ShowTabPage(ControlInternal.fTabPageSummary);
					else
						HideTabPage(ControlInternal.fTabPageSummary);

					if((fMember.SupportedProperties & MemberProperties.Remarks) == MemberProperties.Remarks)
						ShowTabPage(ControlInternal.fTabPageRemarks);
					else
						HideTabPage(ControlInternal.fTabPageRemarks);

					if((fMember.SupportedProperties & MemberProperties.Example) == MemberProperties.Example)
						ShowTabPage(ControlInternal.fTabPageExample);
					else
						HideTabPage(ControlInternal.fTabPageExample);

					if((fMember.SupportedProperties & MemberProperties.SeeAlso) == MemberProperties.SeeAlso)
						ShowTabPage(ControlInternal.fTabPageSeeAlso);
					else
						HideTabPage(ControlInternal.fTabPageSeeAlso);

					if((fMember.SupportedProperties & MemberProperties.Exceptions) == MemberProperties.Exceptions)
						ShowTabPage(ControlInternal.fTabPageExceptions);
					else
						HideTabPage(ControlInternal.fTabPageExceptions);

					ControlInternal.fTabControl.ResumeLayout();
					ControlInternal.ResumeLayout();
				}

			}
		}

		public bool CanInsert
		{
			get
			{
				// True only when one of the four boxes is both focused and visible.
				return (	(ControlInternal.fTextBoxSummary.Focused && ControlInternal.fTextBoxSummary.Visible) ||
							(ControlInternal.fTextBoxExceptionSummary.Focused && ControlInternal.fTextBoxExceptionSummary.Visible) ||
							(ControlInternal.fTextBoxRemarks.Focused && ControlInternal.fTextBoxRemarks.Visible) ||
							(ControlInternal.fTextBoxExample.Focused && ControlInternal.fTextBoxExample.Visible));
			}
		}

		public event DelegateCanInsertChanged CanInsertChanged;
	}
}
