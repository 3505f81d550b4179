/*
 * Links a ProjectNode to the editor control that shows its title, summary, remarks, example,
 * exceptions and see-also data. Setting Member loads the node's values into the control and shows
 * only the tab pages its EditorPages flags allow; Commit writes the edited texts back. The control
 * is built on first use. At that point its text editors are hooked so that focus and visibility
 * changes raise CanInsertChanged with whether text can be inserted now.
 */
namespace EvteRio.Utils
{
	using System;
	using System.Windows.Forms;
	
	/// <summary>
	/// This is the major class to edit a project
	/// node.
	/// </summary>
	internal class ProjectNodeEditFeatures: IProjectNodeEditFeatures
	{
		ProjectNodeEditorControl fControl;
		ProjectNode fProjectNode;
		
		public void Commit()
		{
			// Without a node set through Member there is nowhere to write the edits, so it throws.
			if (fProjectNode == null)
				throw new Exception("ProjectNodeEditFeatures.Commit: fProjectNode = null");
				
			fProjectNode.Summary = ControlInternal.fTextBoxSummary.Text;
			fProjectNode.Remarks = ControlInternal.fTextBoxRemarks.Text;
			fProjectNode.Example = ControlInternal.fTextBoxExample.Text;
			// The control commits the current exception entry itself, after the three text fields
			// are copied.
			ControlInternal.CommitCurException();
		}

		public void Insert(string text)
		{
			ControlInternal.InsertTextIntoActiveTextEditor(text);
		}

		public void RefreshTitle()
		{
			ControlInternal.fTextBoxTitle.Text = fProjectNode.DisplayName;
		}
		
		private void ShowTabPage(TabPage page)
		{
			// The Contains guards stop a page from being added twice or removed when already gone.
			// Add appends at the end, so a page shown again follows the pages still present.
			if (!ControlInternal.fTabControl.TabPages.Contains(page))
			{
				ControlInternal.fTabControl.TabPages.Add(page);
			}
		}
		
		private void HideTabPage(TabPage page)
		{
			if (ControlInternal.fTabControl.TabPages.Contains(page))
			{
				ControlInternal.fTabControl.TabPages.Remove(page);
			}
		}
		
		private void TextEditor_VisibleChanged(object sender, EventArgs e)
		{
			if (Event_CanInsertChanged != null)
			{
				Event_CanInsertChanged(ControlInternal.CanInsertTextIntoATextEditor());
			}
		}

		/// <summary>
		/// This handler serves both GotFocus and Leave, so listeners hear when an editor gains
		/// focus and when focus leaves it.
		/// </summary>
		private void TextEditor_ChangeFocus(object sender, EventArgs e)
		{
			if (Event_CanInsertChanged != null)
			{
				Event_CanInsertChanged(ControlInternal.CanInsertTextIntoATextEditor());
			}
		}
		
		private ProjectNodeEditorControl ControlInternal
		{
			get
			{
				// Handlers are attached only inside this branch, which runs only while fControl is
				// null, so each editor is hooked once.
				if (fControl == null)
				{
					fControl = new ProjectNodeEditorControl(this);
					foreach(MemberFieldTextBox temp in fControl.TextEditorList)
					{
						temp.GotFocus += new EventHandler(this.TextEditor_ChangeFocus);
						temp.Leave += new EventHandler(this.TextEditor_ChangeFocus);
						temp.VisibleChanged += new EventHandler(this.TextEditor_VisibleChanged);
					}
				}
				return fControl;
			}
		}
		
		public Control EditorControl
		{
			get{return ControlInternal;}
		}

		public ProjectNode Member
		{
			get{return fProjectNode;}
			set
			{
				fProjectNode = value;
				
				ControlInternal.Member = value;

				// A null node clears every field and list and leaves the tab pages as they were.
				if (value == null)
				{
					ControlInternal.fTextBoxTitle.Text = null;
					ControlInternal.fTextBoxSummary.LoadTextAndScrollToTop(null);
					ControlInternal.fTextBoxRemarks.LoadTextAndScrollToTop(null);
					ControlInternal.fTextBoxExample.LoadTextAndScrollToTop(null);

					ControlInternal.ClearExceptions();
					ControlInternal.ClearSeeAlso();
					return;
				}

				ControlInternal.fTextBoxTitle.Text = value.DisplayName;
				ControlInternal.fTextBoxSummary.LoadTextAndScrollToTop(value.Summary);
				ControlInternal.fTextBoxRemarks.LoadTextAndScrollToTop(value.Remarks);
				ControlInternal.fTextBoxExample.LoadTextAndScrollToTop(value.Example);

				ControlInternal.FillExceptions();
				ControlInternal.FillSeeAlso();

                // Layout is suspended while pages are added or removed, so the tab control lays
                // out once on resume instead of after each change.
                ControlInternal.SuspendLayout();
                ControlInternal.fTabControl.SuspendLayout();
				// Each page is tied to one EditorPages flag; for example, Summary|Remarks shows
				// those two pages and hides Example, SeeAlso and Exceptions.
				if ((this.fProjectNode.EditorPages & ProjectNodeEditorPages.Summary)
					== ProjectNodeEditorPages.Summary)
				{
					ShowTabPage(ControlInternal.fTabPageSummary);
				}
				else
				{
					HideTabPage(ControlInternal.fTabPageSummary);
				}

				if ((this.fProjectNode.EditorPages & ProjectNodeEditorPages.Remarks)
					== ProjectNodeEditorPages.Remarks)
				{
					ShowTabPage(ControlInternal.fTabPageRemarks);
				}
				else
				{
					HideTabPage(ControlInternal.fTabPageRemarks);
				}

				if ((this.fProjectNode.EditorPages & ProjectNodeEditorPages.Example)
					== ProjectNodeEditorPages.Example)
				{
					ShowTabPage(ControlInternal.fTabPageExample);
				}
				else
				{
					HideTabPage(ControlInternal.fTabPageExample);
				}

				if ((this.fProjectNode.EditorPages & ProjectNodeEditorPages.SeeAlso)
					== ProjectNodeEditorPages.SeeAlso)
				{
					ShowTabPage(ControlInternal.fTabPageSeeAlso);
				}
				else
				{
					HideTabPage(ControlInternal.fTabPageSeeAlso);
				}
				
				if ((this.fProjectNode.EditorPages & ProjectNodeEditorPages.Exceptions)
					== ProjectNodeEditorPages.Exceptions)
				{
					ShowTabPage(ControlInternal.fTabPageExceptions);
				}
				else
				{
					HideTabPage(ControlInternal.fTabPageExceptions);
				}

                ControlInternal.fTabControl.ResumeLayout();
                ControlInternal.ResumeLayout();
            }
		}
		
		public bool CanInsert
		{
			get
			{
				return ControlInternal.CanInsertTextIntoATextEditor();
			}
		}

		/// <summary>
		/// Backing field for CanInsertChanged; it stays null while no one subscribes, so the
		/// raising handlers check it first.
		/// </summary>
		private DelegateCanInsertChanged Event_CanInsertChanged;
		public event DelegateCanInsertChanged CanInsertChanged
		{
            add
            {
				Event_CanInsertChanged =
					(DelegateCanInsertChanged)Delegate.Combine(Event_CanInsertChanged, value);
            }
			remove
			{
			    Event_CanInsertChanged =
					(DelegateCanInsertChanged)Delegate.Remove(Event_CanInsertChanged, value);
		    }
      }
	}
}
