// Stand-in for Sandcastle's BuildAssembler.exe (Sandcastle exists only on Windows): for each topic
// of the manifest it gathers what the config's indexes hold under the topic's id (reflection data,
// comments, MAML topics, companion files), the shared content and the help attributes, and writes
// one HTML page through the config's transform into the save folder.
// Usage: BuildAssembler manifest.xml /config:sandcastle.config
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;

static class BuildAssembler
{
	static int Main(string[] args)
	{
		string manifest = null, configPath = null;
		foreach (string argument in args)
		{
			string value = ToolPath.Option(argument, "config");
			if (value != null)
				configPath = ToolPath.Local(value);
			else
				manifest = ToolPath.Local(argument);
		}
		if (manifest == null || configPath == null)
		{
			Console.Error.WriteLine("Usage: BuildAssembler manifest /config:file");
			return 1;
		}

		XmlDocument config = new XmlDocument();
		config.Load(configPath);
		XmlNode components = config.SelectSingleNode("configuration/dduetools/builder/components");

		Dictionary<string, Dictionary<string, XmlNode>> indexes = new Dictionary<string, Dictionary<string, XmlNode>>();
		foreach (XmlElement index in components.SelectNodes("component/index"))
			indexes[index.GetAttribute("name")] = LoadIndex(index);

		XmlDocument document = new XmlDocument();
		XmlElement shared = document.CreateElement("content");
		foreach (XmlElement content in components.SelectNodes("component/content"))
			foreach (XmlNode item in Load(ToolPath.Local(content.GetAttribute("file"))).SelectNodes("content/item"))
				shared.AppendChild(document.ImportNode(item, true));
		XmlNode attributes = components.SelectSingleNode("component[@id='MS Help 2 Attributes']/attributes");

		XslCompiledTransform transform = new XslCompiledTransform();
		transform.Load(ToolPath.Local(Environment.ExpandEnvironmentVariables(((XmlElement)components.SelectSingleNode("component/transform")).GetAttribute("file"))));
		string saveBase = ToolPath.Local(((XmlElement)components.SelectSingleNode("component/save")).GetAttribute("base"));
		Directory.CreateDirectory(saveBase);

		foreach (XmlAttribute id in Load(manifest).SelectNodes("//topic/@id"))
		{
			Console.WriteLine("Building topic " + id.Value);
			XmlElement root = document.CreateElement("document");
			root.SetAttribute("id", id.Value);
			string fileName = id.Value;
			foreach (KeyValuePair<string, Dictionary<string, XmlNode>> index in indexes)
			{
				XmlNode found;
				if (!index.Value.TryGetValue(id.Value, out found))
					continue;
				XmlElement entry = document.CreateElement("entry");
				entry.SetAttribute("index", index.Key);
				entry.AppendChild(document.ImportNode(found, true));
				root.AppendChild(entry);
				XmlAttribute file = found.SelectSingleNode("file/@name") as XmlAttribute;
				if (file != null)
					fileName = file.Value;
			}
			root.AppendChild(shared.CloneNode(true));
			if (attributes != null)
				root.AppendChild(document.ImportNode(attributes, true));
			document.AppendChild(root);
			using (XmlWriter writer = XmlWriter.Create(Path.Combine(saveBase, fileName + ".htm"), transform.OutputSettings))
				transform.Transform(document, writer);
			document.RemoveChild(root);
		}
		return 0;
	}

	/// <summary>
	/// The nodes that the index's value selects in the files its data names, by their key.
	/// </summary>
	static Dictionary<string, XmlNode> LoadIndex(XmlElement index)
	{
		Dictionary<string, XmlNode> entries = new Dictionary<string, XmlNode>();
		foreach (XmlElement data in index.SelectNodes("data"))
		{
			string pattern = ToolPath.Local(data.GetAttribute("files"));
			string directory = Path.GetDirectoryName(Path.GetFullPath(pattern));
			if (!Directory.Exists(directory))
				continue;
			foreach (string file in Directory.GetFiles(directory, Path.GetFileName(pattern)))
				foreach (XmlNode node in Load(file).SelectNodes(index.GetAttribute("value")))
				{
					XmlNode key = node.SelectSingleNode(index.GetAttribute("key"));
					if (key != null)
						entries[key.Value] = node;
				}
		}
		return entries;
	}

	static XmlDocument Load(string path)
	{
		XmlDocument document = new XmlDocument();
		document.XmlResolver = null;
		document.Load(path);
		return document;
	}
}
