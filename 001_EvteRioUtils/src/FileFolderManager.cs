/*
 * Converts between absolute paths and paths relative to a base folder, comparing path components
 * without regard to case, and copies a folder's files into another folder, optionally descending
 * into subfolders. The path helpers are independent and share no state.
 */
using System;
using System.Text;
using System.IO;

namespace EvteRio.Utils
{
  /// <summary>
  /// Helpers for file and folder paths.
  /// </summary>
  internal class FileFolderManager
  {
    #region FileFolderManager static methods (3 methods)

    /// <summary>
    /// Returns null when basePath is null or empty, and returns basePath unchanged, without
    /// normalizing, when relativePath is empty. Otherwise the combined path is resolved by
    /// Path.GetFullPath, so on Windows a base of C:\a with ..\b gives C:\b.
    /// </summary>
    public static string GetAbsolutePath(string basePath, string relativePath)
    {
      if (string.IsNullOrEmpty(basePath))
      {
        return null;
      }
      
      if (string.IsNullOrEmpty(relativePath))
      {
        return basePath;
      }

      // Project files keep Windows separators; they are read as this platform's separator.
      return Path.GetFullPath(Path.Combine(basePath, relativePath.Replace('\\', Path.DirectorySeparatorChar)));
    }

    public static string GetRelativePath(string basePath, string absolutePath)
    {
      if (string.IsNullOrEmpty(absolutePath))
      {
        return null;
      }

      // Identical strings, ignoring case, have no relative form and yield null rather than an
      // empty string.
      if (string.Equals(basePath, absolutePath, StringComparison.InvariantCultureIgnoreCase))
      {
        return null;
      }

      // Only the base path is normalized and stripped of leading and trailing separators before
      // splitting; absolutePath is split exactly as given.
      string basePath2 = Path.GetFullPath(basePath).Trim(Path.DirectorySeparatorChar);
      string[] basePathComponents = basePath2.Split(Path.DirectorySeparatorChar);
      string[] absolutePathComponents = absolutePath.Split(Path.DirectorySeparatorChar);

      // Counts the leading components both paths share. With base C:\proj\src and path
      // C:\proj\doc\a.txt on Windows it stops at 2, giving one ..\ step for src and then
      // doc\a.txt.
      int posDifference = 0;
      while (posDifference < basePathComponents.Length
        && posDifference < absolutePathComponents.Length
        && basePathComponents[posDifference].Equals(absolutePathComponents[posDifference], StringComparison.InvariantCultureIgnoreCase))
      {
        posDifference++;
      }

      // With no shared first component there is no common root, so the absolute path is returned
      // as is.
      if (posDifference == 0)
      {
        return absolutePath;
      }
      StringBuilder sb = new StringBuilder();
      for (int i = posDifference; i < basePathComponents.Length; i++)
      {
        sb.Append(".." + Path.DirectorySeparatorChar);
      }
      for (int i = posDifference; i < absolutePathComponents.Length; i++)
      {
        sb.Append(absolutePathComponents[i] + Path.DirectorySeparatorChar);
      }
      if (sb.Length == 0)
      {
        return null;
      }
      // Drops the separator appended after the last component.
      sb.Length--;
      return sb.ToString();
    }

    /// <summary>
    /// Copies every file in src into dst, overwriting existing files, and recurses into subfolders
    /// only when recursive is true; otherwise subfolders are skipped. dst must be non-empty,
    /// because its last character is read first.
    /// </summary>
    private void CopyDirectory(string src, string dst, bool recursive)
    {
      if (dst[dst.Length - 1] != Path.DirectorySeparatorChar)
      {
        dst += Path.DirectorySeparatorChar;
      }
      if (!Directory.Exists(dst))
      {
        Directory.CreateDirectory(dst);
      }
      string[] fileSystemEntries = Directory.GetFileSystemEntries(src);
      foreach (string path in fileSystemEntries)
      {
        if (Directory.Exists(path))
        {
          if (recursive)
          {
            CopyDirectory(path, dst + Path.GetFileName(path), recursive);
          }
        }
        else
        {
          File.Copy(path, dst + Path.GetFileName(path), true);
        }
      }
    }

    #endregion FileFolderManager static methods
  }
}
