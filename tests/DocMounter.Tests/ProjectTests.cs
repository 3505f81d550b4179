/*
 * Checks that a project built over compiled libraries keeps its node tree, edited texts and
 * conceptual topics through Save and Load, and that topic moves obey the placement rules. Each
 * test starts in a fresh temp folder, either through NewSavedProject over the sample library or
 * through CompileLibrary with inline source. Each test sets FullPathFileName before Save, and Load
 * is given that same path. One test rewrites the saved file's LibPath to a second build of the
 * library, so the reloaded tree must hold members the new assembly lacks.
 */
using System.IO;
using System.Linq;
using System.Xml;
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
			// NewSavedProject has already saved once, so the later Save rewrites the same file
			// with the edits made here.
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			// The summary carries inline markup, and after reload the test expects the exact same
			// string back.
			circle.Summary = "A circle of <b>some</b> size.";
			circle.Remarks = "Round.";
			// The project is used as an IProjectNode, as the root of the tree, so these topics sit
			// beside its namespace nodes.
			IProjectNode root = project;
			IProjectNode outer = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Outer");
			root.AddSubProjectNode(outer);
			IProjectNode inner = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Inner");
			outer.AddSubProjectNode(inner);
			project.Save();

			// Reading into a separate instance makes every assertion check what reached the file,
			// not the in-memory edits.
			Project loaded = Project.Load(project.FullPathFileName, null);
			ProjectNode loadedCircle = (ProjectNode)TestSupport.CircleNode(loaded);
			Assert.Equal("A circle of <b>some</b> size.", loadedCircle.Summary);
			Assert.Equal("Round.", loadedCircle.Remarks);
			IProjectNode loadedOuter = TestSupport.Child(loaded, "Outer");
			Assert.Equal("Inner", loadedOuter.ProjectNodes.Single().DisplayName);
			// Method nodes are matched with StartsWith because their display names carry the
			// parameter list, as "Take(lid)" shows elsewhere.
			Assert.Contains(loadedCircle.ProjectNodes, n => n.DisplayName.StartsWith("Scale"));
		}

		/// <summary>
		/// Namespace nodes are filtered out, so order checks see only the conceptual topics in
		/// sibling order.
		/// </summary>
		private static string[] TopicNames(IProjectNode parent)
		{
			return parent.ProjectNodes.Where(n => n.Type == ProjectNodeTypes.ConceptualTopic).Select(n => n.DisplayName).ToArray();
		}

		[Fact]
		public void ConceptualTopicsMoveBeforeAfterAndInsideButNeverIntoThemselves()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			IProjectNode root = project;
			IProjectNode a = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "A");
			IProjectNode b = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "B");
			IProjectNode c = project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "C");
			root.AddSubProjectNode(a);
			root.AddSubProjectNode(b);
			root.AddSubProjectNode(c);

			// The order starts as A, B, C. Placing C before A gives C, A, B, and placing it after
			// B restores A, B, C.
			c.PlaceBefore(a, null);
			Assert.Equal(new[] { "C", "A", "B" }, TopicNames(project));
			c.PlaceAfter(b, null);
			Assert.Equal(new[] { "A", "B", "C" }, TopicNames(project));

			// C is detached from the root before it is added under A, so the root keeps only A and
			// B, and A's single child is the former C.
			c.Remove();
			a.AddSubProjectNode(c);
			Assert.Equal(new[] { "A", "B" }, TopicNames(project));
			IProjectNode inner = a.ProjectNodes.Single();
			// A may not be placed next to its own child, which would put it inside itself, nor
			// next to itself.
			Assert.False(a.CanPlaceBefore(inner, null));
			Assert.False(a.CanPlaceAfter(a, null));
			Assert.True(inner.CanPlaceBefore(b, a));
			// Placing a topic before a namespace node is refused.
			Assert.False(a.CanPlaceBefore(project.ProjectNodes.First(n => n.Type == ProjectNodeTypes.Namespace), null));

			// The rename and id are set after the move, so the reload also checks that both stay
			// with the node under its new parent.
			inner.SetName("Renamed");
			inner.SetTopicId("my-id");
			project.Save();
			Project loaded = Project.Load(project.FullPathFileName, null);
			ProjectNodeConceptualTopic loadedInner = (ProjectNodeConceptualTopic)TestSupport.Child(loaded, "A").ProjectNodes.Single();
			Assert.Equal("Renamed", loadedInner.DisplayName);
			Assert.Equal("my-id", loadedInner.Id);
			// Unlike the member nodes in the next test, a topic can be removed and moved without
			// being obsolete.
			Assert.True(loadedInner.CanRemove && loadedInner.CanMove && !loadedInner.IsObsolete);
		}

		[Fact]
		public void MembersTheRebuiltAssemblyNoLongerHasAreObsoleteAndRemovable()
		{
			string dir = TestSupport.NewTempDir();
			// The first build's Cart has a field Count and a method Clear.
			string v1 = TestSupport.CompileLibrary(Path.Combine(dir, "v1"), "namespace Shop { public class Cart { public int Count; public void Clear() {} } }");
			Project project = new Project(new[] { v1 });
			project.FullPathFileName = Path.Combine(dir, "shop.dmproj");
			project.Save();
			// The second build drops Clear and adds two types outside any namespace. It goes to
			// its own folder because both builds are named Shop.dll.
			string v2 = TestSupport.CompileLibrary(Path.Combine(dir, "v2"), "namespace Shop { public class Cart { public int Count; } } public class Loose {} public class Other {}");
			XmlDocument file = new XmlDocument();
			file.Load(project.FullPathFileName);
			// With LibPath pointed at the second build, Load reads the new assembly while the
			// saved tree still lists Clear.
			file.SelectSingleNode("//LibPath").InnerText = v2;
			file.Save(project.FullPathFileName);

			Project rebuilt = Project.Load(project.FullPathFileName, null);
			IProjectNode cart = TestSupport.Child(TestSupport.Child(rebuilt, "Shop"), "Cart");
			IProjectNode clear = cart.ProjectNodes.First(n => n.DisplayName.StartsWith("Clear"));
			IProjectNode count = TestSupport.Child(cart, "Count");
			// Clear is kept but flagged obsolete, and only then can it be removed. Count still
			// exists in the assembly, so it cannot be removed.
			Assert.True(clear.IsObsolete);
			Assert.True(clear.CanRemove);
			Assert.False(count.IsObsolete);
			Assert.False(count.CanRemove);
			clear.Remove();
			// Cart is looked up again after Remove, so the assertion reads the current tree.
			IProjectNode cartAfter = TestSupport.Child(TestSupport.Child(rebuilt, "Shop"), "Cart");
			Assert.DoesNotContain(cartAfter.ProjectNodes, n => n.DisplayName.StartsWith("Clear"));
			// Types new to the global namespace share one namespace node.
			IProjectNode global = rebuilt.ProjectNodes.Single(n => n.DisplayName == "-");
			Assert.Equal(new[] { "Loose", "Other" }, global.ProjectNodes.Select(n => n.DisplayName).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void TwoAssembliesShareOneNamespacesElementAndEachNamespaceOnce()
		{
			string dir = TestSupport.NewTempDir();
			// Both assemblies declare namespace Shop. The second is named Geo and written to the
			// same folder.
			string shop = TestSupport.CompileLibrary(dir, "namespace Shop { public class Cart {} }");
			string geo = TestSupport.CompileLibrary(dir, "namespace Shop { public class Till {} } namespace Geo { public class Point {} }", "Geo");
			Project project = new Project(new[] { shop, geo });
			project.FullPathFileName = Path.Combine(dir, "two.dmproj");
			((ProjectNode)TestSupport.Child(TestSupport.Child(project, "Geo"), "Point")).Summary = "A point.";
			project.Save();
			// The output is one file per assembly, named after it, under OutDirXmlComplete in the
			// project folder.
			project.BuildXmlComplete(null, null);
			XmlDocument xml = new XmlDocument();
			xml.Load(Path.Combine(dir, project.OutDirXmlComplete, "Geo.xml"));
			Assert.Equal("A point.", xml.SelectSingleNode("doc/members/member[@name='T:Geo.Point']/summary").InnerText.Trim());

			XmlDocument file = new XmlDocument();
			file.Load(project.FullPathFileName);
			// Both assemblies are written into a single Namespaces element.
			Assert.Equal(1, file.SelectNodes("DocMounterProject/Namespaces").Count);
			Project loaded = Project.Load(project.FullPathFileName, null);
			Assert.Equal(new[] { "Geo", "Shop" }, loaded.ProjectNodes.Select(n => n.DisplayName).OrderBy(n => n).ToArray());
			// After reload, Shop appears once and holds Cart and Till from both assemblies.
			Assert.Equal(new[] { "Cart", "Till" }, TestSupport.Child(loaded, "Shop").ProjectNodes.Select(n => n.DisplayName).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void BlankPagesOfAMethodAreThoseItsEditorShows()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode scale = (ProjectNode)TestSupport.CircleNode(project).ProjectNodes.First(n => n.DisplayName.StartsWith("Scale"));
			scale.Summary = "Scales.";
			// Once Summary is filled, the mask names exactly the method editor pages that are
			// still empty.
			Assert.Equal(ProjectNodeEditorPages.Remarks | ProjectNodeEditorPages.Example | ProjectNodeEditorPages.SeeAlso | ProjectNodeEditorPages.Exceptions, scale.BlankProps);
			ProjectNode ns = (ProjectNode)TestSupport.Child(project, "SampleLibrary");
			// A namespace node reports no blank pages.
			Assert.Equal(ProjectNodeEditorPages.None, ns.BlankProps);
		}
	}
}
