using System.IO;
using System.Linq;
using EvteRio.Utils;
using Xunit;

namespace DocMounter.Tests
{
	public class ProjectTests
	{
		[Fact]
		public void NewProjectSaveAndOpenKeepTreeTextsAndTopics()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			circle.Summary = "A circle of <b>some</b> size.";
			circle.Remarks = "Round.";
			IProjectNode root = project;
			IProjectNode outer = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Outer");
			root.AddSubProjectNode(outer);
			IProjectNode inner = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Inner");
			outer.AddSubProjectNode(inner);
			project.Save();

			Project loaded = Project.Load(project.FullPathFileName, null);
			ProjectNode loadedCircle = (ProjectNode)TestSupport.CircleNode(loaded);
			Assert.Equal("A circle of <b>some</b> size.", loadedCircle.Summary);
			Assert.Equal("Round.", loadedCircle.Remarks);
			IProjectNode loadedOuter = TestSupport.Child(loaded, "Outer");
			Assert.Equal("Inner", loadedOuter.ProjectNodes.Single().DisplayName);
			Assert.Contains(loadedCircle.ProjectNodes, n => n.DisplayName.StartsWith("Scale"));
		}
	}
}
