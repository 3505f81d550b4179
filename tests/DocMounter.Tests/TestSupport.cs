using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using EvteRio.Utils;

namespace DocMounter.Tests
{
	/// <summary>
	/// Paths and project helpers shared by the tests.
	/// </summary>
	internal static class TestSupport
	{
		/// <summary>
		/// The sample library and its XML comments, copied into dir as a user's library would lie.
		/// </summary>
		public static string CopySampleLibrary(string dir)
		{
			string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleLibrary");
			File.Copy(source + ".dll", Path.Combine(dir, "SampleLibrary.dll"));
			File.Copy(source + ".xml", Path.Combine(dir, "SampleLibrary.xml"));
			return Path.Combine(dir, "SampleLibrary.dll");
		}

		public static string NewTempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "docmounter-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// A new project over the sample library, saved into a fresh folder.
		/// </summary>
		public static Project NewSavedProject(out string dir)
		{
			dir = NewTempDir();
			Project project = new Project(new[] { CopySampleLibrary(dir) });
			project.FullPathFileName = Path.Combine(dir, "sample.dmproj");
			project.Save();
			return project;
		}

		public static string CompileLibrary(string dir, string source, string name = "Shop")
		{
			Directory.CreateDirectory(dir);
			CompilerParameters parameters = new CompilerParameters();
			parameters.OutputAssembly = Path.Combine(dir, name + ".dll");
			CompilerResults results = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(parameters, source);
			Xunit.Assert.Empty(results.Errors);
			return parameters.OutputAssembly;
		}

		public static IProjectNode Child(IProjectNode parent, string displayName)
		{
			return parent.ProjectNodes.First(n => n.DisplayName == displayName);
		}

		public static IProjectNode CircleNode(Project project)
		{
			return Child(Child(project, "SampleLibrary"), "Circle");
		}
	}
}
