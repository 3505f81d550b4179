using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using EvteRio.Utils;
using Xunit;

namespace DocMounter.Tests
{
	public class HelpSolutionTests
	{
		/// <summary>
		/// Five levels up from the test project's bin/Debug/net48 is the folder holding tests and
		/// stubs.
		/// </summary>
		private static readonly string cRoot = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));

		/// <summary>
		/// Runs Build HxS on the saved project through the helper program, with DXROOT at the
		/// Sandcastle stand-ins; returns the steps it reported.
		/// </summary>
		private static string BuildHxS(Project project, int stopAfter)
		{
			// The runner receives only the file path, so the project must be saved first, or the
			// build would see stale content.
			project.Save();
			Process process = new Process();
			process.StartInfo.FileName = Path.Combine(cRoot, "tests", "HelpBuildRunner", "bin", "Debug", "net48", "HelpBuildRunner.exe");
			// The second argument is stopAfter. int.MaxValue lets every step run.
			process.StartInfo.Arguments = "\"" + project.FullPathFileName + "\" " + stopAfter;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.RedirectStandardOutput = true;
			process.StartInfo.EnvironmentVariables["DXROOT"] = Path.Combine(cRoot, "stubs", "Sandcastle", "bin", "DXROOT");
			process.Start();
			// Reading all output before WaitForExit keeps the child from blocking on a full stdout
			// pipe. The exit code must be 0 even for a stopped build.
			string steps = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.Equal(0, process.ExitCode);
			return steps;
		}

		/// <summary>
		/// Gives Circle a summary with a bold tag, adds a root topic Introduction holding a MAML
		/// section, and nests Usage under it. This yields type, member and nested topic pages to
		/// check.
		/// </summary>
		private static Project NewProjectWithTopics(out string dir)
		{
			Project project = TestSupport.NewSavedProject(out dir);
			project.Title = "Sample Help";
			ProjectNode circle = (ProjectNode)TestSupport.CircleNode(project);
			circle.Summary = "A <b>round</b> thing.";
			IProjectNode root = project;
			ProjectNode intro = (ProjectNode)project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Introduction");
			root.AddSubProjectNode(intro);
			intro.Summary = "Welcome text.\r\n<section>\r\n<title>Setup</title>\r\n<content>\r\nInstall it.\r\n</content>\r\n</section>";
			ProjectNode usage = (ProjectNode)project.CreateProjectNode(ProjectNodeTypes.ConceptualTopic, "Usage");
			intro.AddSubProjectNode(usage);
			usage.Summary = "Use it.";
			return project;
		}

		[Fact]
		public void BuildHxSWritesAPagePerTypeMemberAndConceptualTopic()
		{
			string dir;
			Project project = NewProjectWithTopics(out dir);

			string steps = BuildHxS(project, int.MaxValue);

			string hxs = Path.Combine(dir, "HelpSolution", "sample.HxS");
			Dictionary<string, string> pages = new Dictionary<string, string>();
			using (ZipArchive archive = ZipFile.OpenRead(hxs))
				foreach (ZipArchiveEntry entry in archive.Entries)
					using (StreamReader reader = new StreamReader(entry.Open()))
						pages[entry.FullName] = reader.ReadToEnd();
			// Page names follow member ids, with dots and parentheses turned into underscores. For
			// example, Circle.Scale(System.Double) becomes
			// M_SampleLibrary_Circle_Scale_System_Double_.htm.
			string circlePage = pages["Html/T_SampleLibrary_Circle.htm"];
			Assert.Contains("<b>round</b>", circlePage);
			Assert.Contains("Sample Help", circlePage);
			Assert.Contains("Html/M_SampleLibrary_Circle_Scale_System_Double_.htm", pages.Keys);
			// Topic pages are found by their heading, since the test does not know their file
			// names. Usage's page must also appear in the table of contents file MSHelp2.HxT.
			string introPage = pages.Single(p => p.Key.StartsWith("Html/") && p.Value.Contains("<h1>Introduction</h1>")).Value;
			Assert.Contains("Welcome text.", introPage);
			Assert.Contains("<h2>Setup</h2>", introPage);
			string usagePage = pages.Single(p => p.Value.Contains("<h1>Usage</h1>")).Key;
			Assert.Contains("Use it.", pages[usagePage]);
			Assert.Contains(usagePage, pages["MSHelp2.HxT"]);
			Assert.Contains("MRefBuilder.exe", steps);
			Assert.Contains("Compiling HxS file...", steps);
		}

		[Fact]
		public void StopBeforeTheToolsRunEndsTheBuildWithoutHelpFile()
		{
			string dir;
			Project project = NewProjectWithTopics(out dir);

			// The XML and MAML steps ask once each; the first tool run then sees the stop.
			string steps = BuildHxS(project, 2);

			// Stopping after 2 must end the build before MRefBuilder runs and leave no HxS file.
			Assert.DoesNotContain("MRefBuilder.exe", steps);
			Assert.False(File.Exists(Path.Combine(dir, "HelpSolution", "sample.HxS")));
		}
	}
}
