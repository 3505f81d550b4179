/*
 * Converts paths between absolute and relative form against a base directory.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace EvteRio.Utils
{
	internal class ManagerPath
	{
		private ManagerPath()
		{
		}

		public static string GetAbsolutePath(string relativePath, string basePath)
		{
			// Resolved against basePath without touching the process-wide current directory.
			return Path.GetFullPath(Path.Combine(basePath, relativePath));
		}

		public static string GetRelativePath(string absolutePath, string basePath)
		{
			// A separator is appended to the base so that the base's last directory counts as a
			// complete shared part.
			string currentPath = basePath + Path.DirectorySeparatorChar;
			
			// Compute the length of the shared part of the paths.
			int lastPathSeparatorIndex = -1;
			int partCount = 0;
			// Characters are compared one by one, case-sensitively, and the loop remembers the
			// last separator inside the common prefix.
			for (; partCount < absolutePath.Length && partCount < currentPath.Length; partCount++)
			{
				if (currentPath[partCount] != absolutePath[partCount])
					break;

				if (currentPath[partCount] == Path.DirectorySeparatorChar)
					lastPathSeparatorIndex = partCount;
			}

			// Check to see if they share the same root directory.
			if (partCount == 0)
				return absolutePath;

		    if (lastPathSeparatorIndex == -1)
				throw (new Exception("ManagerPath.GetRelativePath: myLastPathSeparatorIndex == -1"));

			if ( partCount == currentPath.Length && partCount == absolutePath.Length )
				return Path.GetFileName(absolutePath);

			StringBuilder res = new StringBuilder();
			
			partCount = lastPathSeparatorIndex + 1;
		    // Each separator after the shared part adds one "..". For example, with base C:\a\b
		    // and path C:\a\c\f.txt, the shared part ends after C:\a\, so one ".." is added and
		    // c\f.txt is appended, giving ..\c\f.txt.
		    for (; partCount < currentPath.Length; partCount++)
		    {
				if (currentPath[partCount] == Path.DirectorySeparatorChar)
			        {
				        res.Append("..");
						res.Append(Path.DirectorySeparatorChar);
			        }
		    }
			
			res.Append(absolutePath.Substring(lastPathSeparatorIndex + 1));
			
			return res.ToString();
		}
	}
}
