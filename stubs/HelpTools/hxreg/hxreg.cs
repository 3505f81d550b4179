// Stand-in for hxreg.exe of the Visual Studio SDK (Windows only): records the registration of a
// help namespace and its .HxS file, or removes it.
// Usage: hxreg -n NS -i ID -s file.HxS   (register)
//        hxreg -r -n NS                  (remove)
using System;
using System.Collections.Generic;

static class HxReg
{
	static int Main(string[] args)
	{
		string ns = null, file = null;
		bool remove = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i].ToLowerInvariant())
			{
				case "-r": remove = true; break;
				case "-n": ns = args[++i]; break;
				case "-i": ++i; break;
				case "-s": file = args[++i]; break;
			}
		}
		if (ns == null || !remove && file == null)
		{
			Console.Error.WriteLine("Usage: hxreg -n namespace -i id -s file.HxS | hxreg -r -n namespace");
			return 1;
		}
		Dictionary<string, string> registrations = Registrations.Read();
		if (remove)
			registrations.Remove(ns);
		else
			registrations[ns] = file;
		Registrations.Write(registrations);
		Console.WriteLine((remove ? "Removed " : "Registered ") + ns);
		return 0;
	}
}
