using System;
using EvteRio.Utils;

namespace DocMounter.Tests
{
	/// <summary>
	/// Test helper: builds the help solution of a saved project as Build HxS does. The help
	/// builder reads its templates from the start folder, so it runs in a process of its own whose
	/// folder holds them, as DocMounter.exe's does.
	/// Usage: HelpBuildRunner project.dmproj [number of stop checks before stopping]
	/// </summary>
	internal static class HelpBuildRunner
	{
		private static int Main(string[] args)
		{
			Project project = Project.Load(args[0], null);
			int stopAfter = args.Length > 1 ? int.Parse(args[1]) : int.MaxValue;
			int asked = 0;
			project.BuildHelpSolution((step, isSubstep) => Console.WriteLine(step), () => ++asked > stopAfter);
			return 0;
		}
	}
}
