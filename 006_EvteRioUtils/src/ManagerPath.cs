using System;
using System.Text;
using System.IO;

namespace EvteRio.Utils
{
	/// <summary>
	/// A class that manage path issue.
	/// </summary>
	
	class ManagerPath
	{

		#region Construction

		private ManagerPath()
		{
			//Nobody may instantiate this class.
		}

		#endregion

		#region public Methods

		/// <summary>
		/// Given a base path (usually a directory) and a relative path - return the absolute path.
		/// </summary>
		/// <param name="relativePath"></param>
		/// <param name="basePath"></param>
		/// <returns></returns>
		public static string GetAbsolutePath(string relativePath, string basePath)
		{
			// Resolved against basePath without touching the process-wide current directory.
			return Path.GetFullPath(Path.Combine(basePath, relativePath));
		}

		/// <summary>
		/// Given a base path (usually a directory) and an absolute path - return the relative path to it.
		/// </summary>
		/// <param name="absolutePath"></param>
		/// <param name="basePath"></param>
		/// <returns></returns>
		public static string GetRelativePath(string absolutePath, string basePath)
		{
			// Hard-codes a backslash rather than Path.DirectorySeparatorChar, so matching assumes
			// Windows separators.
			string myBasePathPlusSeparator = basePath + "\\";
			//Find the index of the last common directory separator in both strings.
			int myLastPathSeparatorIndex = -1;
			int myInd;
			// Stops at the first differing character; the last separator matched before it marks
			// the common directory.
			for (myInd = 0; myInd < absolutePath.Length && myInd < myBasePathPlusSeparator.Length; myInd++)
			{
				//When the 2 strings are not the same - break
				if (myBasePathPlusSeparator[myInd] != absolutePath[myInd])
				{
					break;
					//When the 2 strings are the same and the character is a path separator character - bookmark it.
				}
				else if (myBasePathPlusSeparator[myInd] == Path.DirectorySeparatorChar)
				{
					myLastPathSeparatorIndex = myInd;
				}
			}
			// Nothing in common, for example a different drive, so the absolute path is returned
			// unchanged.
			if (myInd == 0)
			{
				//They don't share a common path
				return absolutePath;
			}

			//Check if they're lexically equal to the bookmarked path separator.
			if (myLastPathSeparatorIndex == -1)
			{
				throw new Exception("ManagerPath.GetRelativePath: myLastPathSeparatorIndex == -1");
			}
			// Both strings end with the same separator, so the result is just the name after the
			// last separator.
			if (myInd == myBasePathPlusSeparator.Length && myInd == absolutePath.Length)
			{
				//They are equal.
				return Path.GetFileName(absolutePath);
			}

			StringBuilder myBuilder = new StringBuilder();
			// Adds one ".." per directory of basePath below the common directory. For example,
			// base "C:\a\b" and path "C:\a\c\f.txt" give "..\c\f.txt".
			for (myInd = myLastPathSeparatorIndex + 1; myInd < myBasePathPlusSeparator.Length; myInd++)
			{
				if (myBasePathPlusSeparator[myInd] == Path.DirectorySeparatorChar)
				{
					myBuilder.Append("..");
					myBuilder.Append(Path.DirectorySeparatorChar);
				}
			}
			myBuilder.Append(absolutePath.Substring(myLastPathSeparatorIndex + 1));
			return myBuilder.ToString();
		}

		#endregion
	}
}
