/*
 * Builds the HTML manual from two nested conceptual topics and checks the single page it writes.
 * Nesting depth sets the heading level. Bold, list and code tags become HTML, and see references
 * become spans with the short name. The media folder is copied to Manual/Media, and image sources
 * are rewritten to point there.
 */
using System.IO;
using EvteRio.Utils;
using Xunit;

namespace DocMounter.Tests
{
	public class ManualTests
	{
		[Fact]
		public void BuildManualWritesNestedTopicsTagsAndImages()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			Directory.CreateDirectory(Path.Combine(dir, "media"));
			// Three bytes are enough, since the test only checks that the file is copied.
			File.WriteAllBytes(Path.Combine(dir, "media", "logo.gif"), new byte[] { 1, 2, 3 });
			project.DirMedia = "media";
			IProjectNode root = project;
			ProjectNode outer = (ProjectNode)project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Getting Started");
			root.AddSubProjectNode(outer);
			outer.Summary = "Intro with <b>bold</b>.\r\n<list type=\"bullet\">\r\n  <item>\r\n    <description>\r\n      one\r\n    </description>\r\n  </item>\r\n</list>\r\n<img src=\"logo.gif\" />";
			ProjectNode inner = (ProjectNode)project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Details");
			outer.AddSubProjectNode(inner);
			inner.Summary = "<code>int x = 1;</code>\r\nSee <see cref=\"T:SampleLibrary.Circle\" /> and <see cref=\"T:Loose\" />.";

			project.BuildManual(null, null);

			string manualDir = Path.Combine(dir, "Manual");
			string html = File.ReadAllText(Path.Combine(manualDir, "sample.html"));
			Assert.Contains("<h1>Getting Started</h1>", html);
			Assert.Contains("<h2>Details</h2>", html);
			Assert.Contains("<b>bold</b>", html);
			Assert.Contains("<li>", html);
			Assert.Contains("<pre class=\"code\">int x = 1;</pre>", html);
			Assert.Contains(">Circle</span>", html);
			Assert.Contains(">Loose</span>", html);
			// The expected source uses the platform separator, so on Windows it reads
			// Media\logo.gif.
			Assert.Contains("src=\"Media" + Path.DirectorySeparatorChar + "logo.gif\"", html);
			Assert.True(File.Exists(Path.Combine(manualDir, "Manual.css")));
			Assert.True(File.Exists(Path.Combine(manualDir, "Media", "logo.gif")));
		}
	}
}
