/*
 * Checks the XML files a project writes from its node texts, and the texts it reads back from
 * existing documentation. BuildComplete runs BuildXmlComplete and loads the sample library's
 * output from OutDirXmlComplete in the project folder. The tests then pick doc/members/member
 * elements by documentation id. Other tests cover BuildXmlSummaries with a stop callback, and how
 * LoadDescXml and LoadDescAttrs fill texts from the library's XML file and its Description
 * attributes.
 */
using System.IO;
using System.Linq;
using System.Xml;
using EvteRio.Utils;
using Xunit;

namespace DocMounter.Tests
{
	public class XmlHelpTests
	{
		/// <summary>
		/// The output path joins the project folder, OutDirXmlComplete and the assembly name, so
		/// the caller must pass the folder the project was saved in.
		/// </summary>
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
			// The summary mixes a b tag and a see tag with a cref. The assertions expect both as
			// child elements of summary, not as escaped text.
			circle.Summary = "A <b>round</b> shape, see <see cref=\"T:SampleLibrary.Colour\" />.";
			// The remarks contain a CRLF, and only the presence of the second line is checked.
			circle.Remarks = "First line.\r\nSecond line.";
			// AppendSeeAlso takes the System.Type from the loaded assembly and is expected to
			// produce a seealso element with cref "T:SampleLibrary.Colour".
			circle.AppendSeeAlso(project.Assemblies[0].GetType("SampleLibrary.Colour"));

			XmlDocument doc = BuildComplete(project, dir);
			XmlNode member = doc.SelectSingleNode("doc/members/member[@name='T:SampleLibrary.Circle']");
			Assert.Equal("round", member.SelectSingleNode("summary/b").InnerText);
			Assert.Equal("T:SampleLibrary.Colour", member.SelectSingleNode("summary/see/@cref").Value);
			Assert.Contains("Second line.", member.SelectSingleNode("remarks").InnerText);
			Assert.Equal("T:SampleLibrary.Colour", member.SelectSingleNode("seealso/@cref").Value);
			// The assembly name is the simple name, without the extension.
			Assert.Equal("SampleLibrary", doc.SelectSingleNode("doc/assembly/name").InnerText);
		}

		[Fact]
		public void CompleteXmlNamesProtectedGenericNestedAndConstructorMembers()
		{
			string dir = TestSupport.NewTempDir();
			// The source holds a constructor, a protected property and event, two generic
			// overloads of Put, and a parameter of the nested generic type Box<int>.Lid.
			string lib = TestSupport.CompileLibrary(dir, "namespace Shop { public class Cart { public Cart() {} protected int Secret { get { return 1; } }"
				+ " protected event System.EventHandler Poked { add {} remove {} } public void Put<T>(T item) {} public void Put<T>(System.Collections.Generic.List<T> items) {}"
				+ " public void Take(Box<int>.Lid lid) {} } public class Box<T> { public class Lid {} } }");
			Project project = new Project(new[] { lib });
			project.FullPathFileName = Path.Combine(dir, "shop.dmproj");
			// Overloads are told apart by display names that include parameter names, such as
			// "Put(item)" and "Put(items)". The constructor shows as ".ctor".
			IProjectNode cart = TestSupport.Child(TestSupport.Child(project, "Shop"), "Cart");
			((ProjectNode)TestSupport.Child(cart, "Secret")).Summary = "Hidden.";
			((ProjectNode)TestSupport.Child(cart, "Poked")).Summary = "Poked.";
			((ProjectNode)TestSupport.Child(cart, "Put(item)")).Summary = "One.";
			((ProjectNode)TestSupport.Child(cart, "Put(items)")).Summary = "Many.";
			((ProjectNode)TestSupport.Child(cart, "Take(lid)")).Summary = "Takes.";
			((ProjectNode)TestSupport.Child(cart, ".ctor")).AppendException(typeof(System.ArgumentException));
			project.Save();

			project.BuildXmlComplete(null, null);
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(dir, project.OutDirXmlComplete, "Shop.xml"));
			string members = "doc/members/member[@name='";
			// Protected members are still written out.
			Assert.Equal("Hidden.", doc.SelectSingleNode(members + "P:Shop.Cart.Secret']/summary").InnerText.Trim());
			Assert.Equal("Poked.", doc.SelectSingleNode(members + "E:Shop.Cart.Poked']/summary").InnerText.Trim());
			// A method type parameter appears as ``1 on the name and ``0 in the parameter list,
			// and List<T> is written as List{``0}.
			Assert.Equal("One.", doc.SelectSingleNode(members + "M:Shop.Cart.Put``1(``0)']/summary").InnerText.Trim());
			Assert.Equal("Many.", doc.SelectSingleNode(members + "M:Shop.Cart.Put``1(System.Collections.Generic.List{``0})']/summary").InnerText.Trim());
			// Only the prefix is matched, so the exact id form of the nested generic parameter is
			// not asserted.
			Assert.Equal("Takes.", doc.SelectSingleNode("doc/members/member[starts-with(@name, 'M:Shop.Cart.Take(')]/summary").InnerText.Trim());
			// The constructor's id uses #ctor, and the exception cref is the type's T: id.
			Assert.NotNull(doc.SelectSingleNode(members + "M:Shop.Cart.#ctor']/exception[@cref='T:System.ArgumentException']"));
		}

		[Fact]
		public void SummariesXmlHoldsOnlySummariesAndStopEndsTheBuild()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			circle.Summary = "Only this.";
			circle.Remarks = "Not this.";
			// OutDirXmlSummaries is a name relative to the project folder, and the folder is
			// created here beforehand.
			project.OutDirXmlSummaries = "summaries";
			Directory.CreateDirectory(Path.Combine(dir, "summaries"));
			string output = Path.Combine(dir, "summaries", "SampleLibrary.xml");

			// A stop callback that returns true ends the build before the file exists. The second
			// call, with null, runs to the end.
			project.BuildXmlSummaries(null, () => true);
			Assert.False(File.Exists(output));

			project.BuildXmlSummaries(null, null);
			XmlDocument doc = new XmlDocument();
			doc.Load(output);
			XmlNode member = doc.SelectSingleNode("doc/members/member[@name='T:SampleLibrary.Circle']");
			Assert.Equal("Only this.", member.SelectSingleNode("summary").InnerText.Trim());
			// Remarks are left out of the summaries file even though Circle has them.
			Assert.Null(member.SelectSingleNode("remarks"));
		}

		[Fact]
		public void LoadDescriptionsFromXmlFileAndAttributesFillTheTexts()
		{
			string dir;
			Project project = TestSupport.NewSavedProject(out dir);
			// Summary, Remarks and the exception text come from the doc comments in the copied
			// SampleLibrary.xml.
			project.LoadDescXml(false);
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			Assert.Equal("A circle.", circle.Summary);
			Assert.Equal("Drawn from its centre.", circle.Remarks);
			ProjectNode scale = (ProjectNode)circle.ProjectNodes.First(n => n.DisplayName.StartsWith("Scale"));
			Assert.Equal("Scales the circle.", scale.Summary);
			Assert.Equal("The factor is negative.", scale.Exceptions.Single().Summary);

			ProjectNode radius = (ProjectNode)TestSupport.Child(circle, "Radius");
			// With false, the summary already loaded from XML stays. With true, it is replaced by
			// the Description attribute text.
			project.LoadDescAttrs(false);
			Assert.Equal("The radius.", radius.Summary);
			project.LoadDescAttrs(true);
			Assert.Equal("Distance from the centre.", radius.Summary);
		}
	}
}
