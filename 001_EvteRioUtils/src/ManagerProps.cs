/*
 * Stores string settings as child elements of a Properties root, in an XML file named after the
 * application in the user's application data folder. The constructor loads that file if it exists.
 * ReadProperty and WriteProperty create missing elements on demand, and nothing reaches disk until
 * Save is called. Failed loads or saves are swallowed, so the document starts empty or the changes
 * are not written.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace EvteRio.Utils
{
	internal class ManagerProps
	{
		private const string cNodeRoot = "Properties";
		private readonly string fApplicationName;
		private XmlDocument fDoc;

		public ManagerProps(string applicationName)
		{
			if(applicationName == null)
				throw new ArgumentNullException("ManagerProps.#ctor(applicationName)");

			if(applicationName.Length == 0)
				throw new ArgumentNullException("ManagerProps.#ctor(applicationName)");
			
			fApplicationName = applicationName;
			fDoc = new XmlDocument();
			// With a null resolver, the document does not fetch external resources that the file
			// refers to.
			fDoc.XmlResolver = null;
			if(File.Exists(GetFileName()))
			{
				try
				{
					Stream stream = GetStream(FileMode.Open, FileAccess.Read);
					if(stream != null)
						using(stream)
							fDoc.Load(stream);
				}
				catch(Exception)
				{
				}
			}
		}

		#region Stream

		/// <summary>
		/// Returns null instead of throwing when the file cannot be opened, so callers check for
		/// null.
		/// </summary>
		private Stream GetStream(FileMode fileMode, FileAccess fileAccess)
		{
			try
			{
				return new FileStream(GetFileName(), fileMode, fileAccess);
			}
			catch(Exception)
			{
				return null;
			}
		}

		#endregion

		private string GetFileName()
		{
			return Application.UserAppDataPath + "\\" + fApplicationName + ".config";
		}

		public void Save()
		{
			try
			{
				Stream stream = GetStream(FileMode.Create, FileAccess.Write);
				if(stream != null)
					using(stream)
						fDoc.Save(stream);
			}
			catch(Exception)
			{
			}
		}

		public string ReadProperty(string propertyName)
		{
			// Reading a property that does not exist creates an empty element and returns an empty
			// string.
			return GetNodeProperty(propertyName).InnerText;
		}

		public void WriteProperty(string propertyName, string value)
		{
			GetNodeProperty(propertyName).InnerText = value;
		}

		private XmlNode GetNodeRoot()
		{
			XmlNode node = fDoc.SelectSingleNode(cNodeRoot);
			if(node == null)
			{
				node = fDoc.CreateElement(cNodeRoot);
				fDoc.AppendChild(node);
			}
			return node;
		}

		private XmlNode GetNodeProperty(string propertyName)
		{
			XmlNode nodeRoot = GetNodeRoot();
			// The property name is used both as an XPath query and as an element name, so it must
			// be a valid XML name.
			XmlNode node = nodeRoot.SelectSingleNode(propertyName);
			if(node == null)
			{
				node = fDoc.CreateElement(propertyName);
				nodeRoot.AppendChild(node);
			}
			return node;
		}
	}
}
