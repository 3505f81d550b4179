// Part of the Sandcastle stand-in tools (stubs/Sandcastle), which replace the Sandcastle
// production tools that exist only on Windows.
using System.IO;

static class ToolPath
{
	/// <summary>
	/// The tools are given Windows-style paths; they are read with this platform's separator.
	/// </summary>
	public static string Local(string path)
	{
		return path.Trim('"').Replace('\\', Path.DirectorySeparatorChar);
	}

	/// <summary>
	/// The value of an argument such as /out:file, or null when the argument has another name.
	/// </summary>
	public static string Option(string argument, string name)
	{
		string prefix = "/" + name + ":";
		return argument.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase) ? argument.Substring(prefix.Length) : null;
	}
}
