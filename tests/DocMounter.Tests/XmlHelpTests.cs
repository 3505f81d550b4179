using System.IO;
using System.Linq;
using System.Xml;
using EvteRio.Utils;
using Xunit;

namespace DocMounter.Tests
{
	public class XmlHelpTests
	{
		private static XmlDocument BuildComplete(Project project, string dir)
		{
			project.BuildXmlComplete(null, null);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(dir, project.OutDirXmlComplete, "SampleLibrary.xml"));
			return doc;
		}

		[Fact]
		public void CompleteXmlTurnsTextsAndTagsIntoDocCommentMarkup()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			circle.Summary = "A <b>round</b> shape, see <see cref=\"T:SampleLibrary.Colour\" />.";
			circle.Remarks = "First line.\r\nSecond line.";
			circle.AppendSeeAlso(project.Assemblies[0].GetType("SampleLibrary.Colour"));

			XmlDocument doc = BuildComplete(project, dir);
			XmlNode member = doc.SelectSingleNode("doc/members/member[@name='T:SampleLibrary.Circle']");
			Assert.Equal("round", member.SelectSingleNode("summary/b").InnerText);
			Assert.Equal("T:SampleLibrary.Colour", member.SelectSingleNode("summary/see/@cref").Value);
			Assert.Contains("Second line.", member.SelectSingleNode("remarks").InnerText);
			Assert.Equal("T:SampleLibrary.Colour", member.SelectSingleNode("seealso/@cref").Value);
			Assert.Equal("SampleLibrary", doc.SelectSingleNode("doc/assembly/name").InnerText);
		}

		[Fact]
		public void SummariesXmlHoldsOnlySummariesAndStopEndsTheBuild()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			circle.Summary = "Only this.";
			circle.Remarks = "Not this.";
			project.OutDirXmlSummaries = "summaries";
			Directory.CreateDirectory(Path.Combine(dir, "summaries"));
			string output = Path.Combine(dir, "summaries", "SampleLibrary.xml");

			project.BuildXmlSummaries(null, () => true);
			Assert.False(File.Exists(output));

			project.BuildXmlSummaries(null, null);
			XmlDocument doc = new XmlDocument();
			doc.Load(output);
			XmlNode member = doc.SelectSingleNode("doc/members/member[@name='T:SampleLibrary.Circle']");
			Assert.Equal("Only this.", member.SelectSingleNode("summary").InnerText.Trim());
			Assert.Null(member.SelectSingleNode("remarks"));
		}

		[Fact]
		public void LoadDescriptionsFromXmlFileAndAttributesFillTheTexts()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			project.LoadDescXml(false);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			Assert.Equal("A circle.", circle.Summary);
			Assert.Equal("Drawn from its centre.", circle.Remarks);
			ProjectNode scale = (ProjectNode)circle.ProjectNodes.First(n => n.DisplayName.StartsWith("Scale"));
			Assert.Equal("Scales the circle.", scale.Summary);
			Assert.Equal("The factor is negative.", scale.Exceptions.Single().Summary);

			ProjectNode radius = (ProjectNode)TestSupport.Child(circle, "Radius");
			project.LoadDescAttrs(false);
			Assert.Equal("The radius.", radius.Summary);
			project.LoadDescAttrs(true);
			Assert.Equal("Distance from the centre.", radius.Summary);
		}
	}
}
