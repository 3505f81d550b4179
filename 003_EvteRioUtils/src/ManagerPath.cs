/*
 * Converts paths between absolute form and a form relative to a base folder, always treating the
 * base as a directory.
 */
using System;
using System.IO;
using System.Text;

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
			// The appended separator makes the base match as a folder. For example, on Windows
			// C:\out\Topic.css against base C:\out\sub shares a prefix up to the separator at
			// index 6. The leftover "sub\" adds one "..\", so the result is "..\Topic.css".
			string rest = basePath + @"\";
			int lastPathSeparatorIndex = -1;
			int i=0;
			for(; i<absolutePath.Length; i++)
			{
				if( i>rest.Length-1 ||
					rest[i] != absolutePath[i] )
					break;
				else if( rest[i] == Path.DirectorySeparatorChar )
					lastPathSeparatorIndex = i;
			}

			// With no common first character, such as a path on another drive, the path is
			// returned unchanged.
			if( i == 0 )
				return absolutePath;
			if( lastPathSeparatorIndex == -1 )
				throw new Exception("ManagerPath.GetRelativePath: myLastPathSeparatorIndex == -1");

			if( i == rest.Length && i == absolutePath.Length )
				return Path.GetFileName(absolutePath);

			StringBuilder relativePath = new StringBuilder();
			i = lastPathSeparatorIndex + 1;
			for(; i<rest.Length; i++)
				if( rest[i] == Path.DirectorySeparatorChar )
				{
					relativePath.Append("..");
					relativePath.Append(Path.DirectorySeparatorChar);
				}
			relativePath.Append(absolutePath.Substring(lastPathSeparatorIndex+1));

			return relativePath.ToString();
		}
	}
}
