// Stand-in for the MS Help 2 compiler's COM interop (MSHelpCompiler, HxComp.dll), which exists
// only on Windows with the VS SDK. Compile reads the .HxC project, the .HxF file list it
// includes, and packs the listed files into the .HxS, which here is a zip archive.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace MSHelpCompiler
{
	public enum HxCompErrorSeverity
	{
		HxCompErrorSeverity_Information = 0,
		HxCompErrorSeverity_Warning = 1,
		HxCompErrorSeverity_Error = 2,
		HxCompErrorSeverity_Fatal = 3
	}

	public enum HxCompStatus
	{
		HxCompStatus_Continue = 0,
		HxCompStatus_Cancel = 1
	}

	public interface IHxCompError
	{
		void ReportError(string taskItemString, string fileName, int lineNum, int charNum, HxCompErrorSeverity severity, string descriptionString);
		void ReportMessage(HxCompErrorSeverity severity, string descriptionString);
		HxCompStatus QueryStatus();
	}

	public class HxCompClass
	{
		private readonly Dictionary<int, IHxCompError> fCallbacks = new Dictionary<int, IHxCompError>();
		private int fNextCookie;

		public void Initialize()
		{
		}

		public int AdviseCompilerMessageCallback(IHxCompError callback)
		{
			fCallbacks.Add(++fNextCookie, callback);
			return fNextCookie;
		}

		public void UnadviseCompilerMessageCallback(int cookie)
		{
			fCallbacks.Remove(cookie);
		}

		/// <summary>
		/// The flags argument is ignored in this stub, whereas the real compiler takes its compile
		/// options from it.
		/// </summary>
		public void Compile(string projectFile, string root, string outputFile, int flags)
		{
			projectFile = ToLocalPath(projectFile);
			root = ToLocalPath(root);
			outputFile = ToLocalPath(outputFile);
			Message("Compiling " + projectFile);

			XmlDocument project = LoadXml(projectFile);
			if (project == null)
				return;
			List<string> files = new List<string>();
			files.Add(Path.GetFileName(projectFile));
			foreach (XmlAttribute attribute in project.SelectNodes("//@File"))
			{
				string name = ToLocalPath(attribute.Value);
				files.Add(name);
				if (!name.EndsWith(".HxF", StringComparison.OrdinalIgnoreCase))
					continue;
				XmlDocument fileList = LoadXml(Path.Combine(root, name));
				if (fileList == null)
					return;
				foreach (XmlAttribute url in fileList.SelectNodes("//File/@Url"))
					files.Add(ToLocalPath(url.Value));
			}

			if (File.Exists(outputFile))
				File.Delete(outputFile);
			using (ZipArchive archive = ZipFile.Open(outputFile, ZipArchiveMode.Create))
			{
				foreach (string name in files)
				{
					if (IsCancelled())
						return;
					string path = Path.Combine(root, name);
					if (!File.Exists(path))
					{
						Error(path, HxCompErrorSeverity.HxCompErrorSeverity_Error, "File not found: " + name);
						continue;
					}
					archive.CreateEntryFromFile(path, name.Replace(Path.DirectorySeparatorChar, '/'));
				}
			}
			Message("Compiled " + files.Count + " files into " + outputFile);
		}

		private XmlDocument LoadXml(string path)
		{
			if (!File.Exists(path))
			{
				Error(path, HxCompErrorSeverity.HxCompErrorSeverity_Fatal, "File not found: " + path);
				return null;
			}
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(path);
			return doc;
		}

		private bool IsCancelled()
		{
			foreach (IHxCompError callback in fCallbacks.Values)
				if (callback.QueryStatus() == HxCompStatus.HxCompStatus_Cancel)
					return true;
			return false;
		}

		private void Message(string text)
		{
			foreach (IHxCompError callback in fCallbacks.Values)
				callback.ReportMessage(HxCompErrorSeverity.HxCompErrorSeverity_Information, text);
		}

		private void Error(string fileName, HxCompErrorSeverity severity, string text)
		{
			foreach (IHxCompError callback in fCallbacks.Values)
				callback.ReportError("", fileName, 0, 0, severity, text);
		}

		private static string ToLocalPath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
	}
}
