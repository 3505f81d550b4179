/*
 * Exercises a node's editor and the tag builders on the sample project: inserting a tag at the
 * caret, the rules that make a tag valid for a node, and the image tag's preview. Forms are really
 * shown, so focus and caret position are real. The editor control is removed before the form is
 * disposed, so disposing the form does not dispose the node's editor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvteRio.Utils;
using Xunit;

namespace DocMounter.Tests
{
	public class EditorTests
	{
		private static IProjectNode ScaleNode(Project project)
		{
			// First throws if Circle has no child whose display name starts with "Scale".
			return TestSupport.CircleNode(project).ProjectNodes.First(n => n.DisplayName.StartsWith("Scale"));
		}

		[Fact]
		public void InsertedTagLandsAtTheCaretOfTheFocusedEditorAndIsCommitted()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			// Two spaces: the caret at 2 sits between them. The expected "A <b>round</b>\r\n
			// circle." shows the tag text, ending in \r\n, inserted before the second space.
			circle.Summary = "A  circle.";
			IProjectNodeEditFeatures features = circle.EditFeatures;
			using (Form form = new Form())
			{
				form.Controls.Add(features.EditorControl);
				form.Show();
				TextBox summary = (TextBox)features.EditorControl.Controls.Find("fTextBoxSummary", true).Single();
				summary.Focus();
				summary.SelectionStart = 2;
				// Lets the focus change be processed, so CanInsert sees the summary box as
				// focused.
				Application.DoEvents();
				Assert.True(features.CanInsert);

				ITag bold = new TagBold();
				bold.SetMember(circle);
				bold.Control.Text = "round";
				features.Insert(bold.ToString());
				// Commit is what must copy the edited text into circle.Summary, which is read
				// after the form is gone.
				features.Commit();
				form.Controls.Clear();
			}
			Assert.Equal("A <b>round</b>\r\n circle.", circle.Summary);
		}

		[Fact]
		public void TagsThatNeedAConceptualTopicOrParametersRefuseOtherNodes()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			IProjectNode scale = ScaleNode(project);
			IProjectNode topic = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Topic");
			((IProjectNode)project).AddSubProjectNode(topic);

			// Section tags need a conceptual topic. On the Scale member they are invalid and drawn
			// red, and on the new topic they are valid.
			foreach (ITag sectionTag in new ITag[] { new TagSection(), new TagSectionSeeAlso() })
			{
				sectionTag.SetMember(scale);
				Assert.False(sectionTag.IsValid);
				Assert.Equal(Color.Red, sectionTag.Control.ForeColor);
				sectionTag.SetMember(topic);
				Assert.True(sectionTag.IsValid);
			}
			ITag seeAlsoSection = new TagSectionSeeAlso();
			seeAlsoSection.SetMember(topic);
			Assert.StartsWith("<relatedTopics>", seeAlsoSection.ToString());

			// paramref needs a node with parameters. A topic turns it red, and on Scale it stays
			// invalid until a parameter is selected, then names Params[0].
			ITag paramRef = new TagParamRef();
			paramRef.SetMember(topic);
			Assert.Equal(Color.Red, paramRef.Control.ForeColor);
			paramRef.SetMember(scale);
			ListBox parameters = (ListBox)paramRef.Control;
			Assert.False(paramRef.IsValid);
			parameters.SelectedIndex = 0;
			Assert.True(paramRef.IsValid);
			Assert.Equal("<paramref name=\"" + scale.Params[0] + "\" />", paramRef.ToString());

			// A code tag is invalid while its text is empty. The output wraps the text in code
			// elements and ends with \r\n.
			ITag code = new TagCode();
			code.SetMember(scale);
			Assert.False(code.IsValid);
			code.Control.Text = "int x = 1;";
			Assert.True(code.IsValid);
			Assert.Equal("<code>int x = 1;</code>\r\n", code.ToString());

			Assert.False(((ITag)new TagMultiColTable()).IsValid);
		}

		[Fact]
		public void ImageTagListsTheMediaFolderAndReleasesEachImageItReplaces()
		{
			string dir = TestSupport.NewTempDir();
			// A media folder that does not exist yet gives an invalid image tag.
			Assert.False(((ITag)new TagImage(Path.Combine(dir, "not made yet"))).IsValid);
			foreach (string name in new[] { "a.png", "b.png" })
				using (Bitmap bitmap = new Bitmap(4, 4))
					bitmap.Save(Path.Combine(dir, name), ImageFormat.Png);

			using (Form form = new Form())
			{
				ControlTagImage control = new ControlTagImage(dir);
				form.Controls.Add(control);
				form.Show();
				ListView files = (ListView)control.Controls.Find("fListViewFiles", true).Single();
				PictureBox preview = (PictureBox)control.Controls.Find("fPictureBoxImage", true).Single();
				// Selecting the second file must replace the preview and dispose the first image.
				// Reading Width of a disposed GDI+ Image throws ArgumentException.
				files.Items[0].Selected = true;
				Image first = preview.Image;
				files.Items[1].Selected = true;
				Assert.NotSame(first, preview.Image);
				Assert.Throws<ArgumentException>(() => first.Width);
			}
		}
	}
}
