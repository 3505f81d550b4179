// Part of the MS Help 2 tool stand-ins (stubs/HelpTools), which replace hxreg.exe and
// dexplore.exe from the Visual Studio SDK: the help namespace registrations they share, one
// "namespace<TAB>file.HxS" line each, in a file of the user's application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class Registrations
{
	static string FilePath
	{
		get
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HelpTools");
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, "namespaces.txt");
		}
	}

	public static Dictionary<string, string> Read()
	{
		if (!File.Exists(FilePath))
			return new Dictionary<string, string>();
		return File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
	}

	public static void Write(Dictionary<string, string> registrations)
	{
		File.WriteAllLines(FilePath, registrations.Select(r => r.Key + "\t" + r.Value).ToArray());
	}
}
