// Stand-in for the MS Document Explorer, dexplore.exe (Windows only): for /helpcol
// ms-help://NS it opens the .HxS registered for NS through hxreg and shows its table of contents;
// a selected topic shows the text of its page.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

static class DExplore
{
	[STAThread]
	static int Main(string[] args)
	{
		int index = Array.FindIndex(args, a => a.Equals("/helpcol", StringComparison.OrdinalIgnoreCase));
		string ns = index >= 0 && index + 1 < args.Length ? args[index + 1].Trim('"').Replace("ms-help://", "") : null;
		string file;
		if (ns == null || !Registrations.Read().TryGetValue(ns, out file))
		{
			Console.Error.WriteLine("No help collection is registered for " + ns);
			return 1;
		}

		Dictionary<string, string> pages = new Dictionary<string, string>();
		XmlDocument toc = new XmlDocument();
		using (ZipArchive archive = ZipFile.OpenRead(file))
			foreach (ZipArchiveEntry entry in archive.Entries)
				using (StreamReader reader = new StreamReader(entry.Open()))
				{
					if (entry.FullName.EndsWith(".HxT", StringComparison.OrdinalIgnoreCase))
						toc.LoadXml(reader.ReadToEnd());
					else
						pages[entry.FullName] = reader.ReadToEnd();
				}

		TreeView tree = new TreeView();
		tree.Dock = DockStyle.Left;
		tree.Width = 300;
		AddNodes(tree.Nodes, toc.DocumentElement, pages);
		tree.ExpandAll();
		TextBox text = new TextBox();
		text.Dock = DockStyle.Fill;
		text.Multiline = true;
		text.ReadOnly = true;
		text.ScrollBars = ScrollBars.Vertical;
		tree.AfterSelect += delegate
		{
			string page;
			string url = tree.SelectedNode.Tag as string;
			text.Text = url != null && pages.TryGetValue(url.Replace('\\', '/'), out page) ? PageText(page) : "";
		};
		Form form = new Form();
		form.Text = "Document Explorer - " + ns;
		form.Size = new System.Drawing.Size(900, 600);
		form.Controls.Add(text);
		form.Controls.Add(tree);
		Application.Run(form);
		return 0;
	}

	/// <summary>
	/// A node without a title shows the title of its page.
	/// </summary>
	static void AddNodes(TreeNodeCollection nodes, XmlNode parent, Dictionary<string, string> pages)
	{
		foreach (XmlElement item in parent.SelectNodes("HelpTOCNode"))
		{
			string url = item.GetAttribute("Url");
			string title = item.GetAttribute("Title");
			string page;
			if (title.Length == 0 && pages.TryGetValue(url.Replace('\\', '/'), out page))
				title = Regex.Match(page, "<title>(.*?)</title>", RegexOptions.Singleline).Groups[1].Value;
			TreeNode node = nodes.Add(title);
			node.Tag = url;
			AddNodes(node.Nodes, item, pages);
		}
	}

	/// <summary>
	/// The text of an HTML page, one block a line.
	/// </summary>
	static string PageText(string html)
	{
		html = Regex.Replace(html, @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		html = Regex.Replace(html, @"<(/p|br|/h\d|/li|/tr|/div|/dt|/dd|/pre)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
		html = Regex.Replace(html, @"<[^>]+>", "");
		html = Regex.Replace(html, @"\s*\r?\n\s*(\r?\n\s*)+", "\r\n");
		return System.Net.WebUtility.HtmlDecode(html).Trim();
	}
}
