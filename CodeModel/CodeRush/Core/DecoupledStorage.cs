using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace DevExpress.CodeRush.Core
{
	/// <summary>
	/// String lists by section and key, kept in one XML file per storage name under the settings
	/// path. The file is read when the storage is made and written by Dispose if a list was
	/// written.
	/// </summary>
	public class DecoupledStorage : IDisposable
	{
		private const string STR_Storage = "Storage";
		private const string STR_Section = "Section";
		private const string STR_Key = "Key";
		private const string STR_String = "String";
		private const string STR_Name = "Name";
		private string _FileName;
		private XElement _Root;
		private bool _Changed;

		public DecoupledStorage(string name)
		{
			// A full name "Category\PageName" gives the file PageName in the folder Category.
			_FileName = Path.Combine(ZenmeRixPaths.GetInstance().SettingsInstallPath, name.Replace('\\', Path.DirectorySeparatorChar) + FileExtension);
			if (File.Exists(_FileName))
				_Root = XElement.Load(_FileName);
			else
				_Root = new XElement(STR_Storage);
		}
		public DecoupledStorage(string category, string pageName) : this(category + "\\" + pageName)
		{
		}
		public DecoupledStorage(OptionsPage page) : this(page.GetType())
		{
		}
		public DecoupledStorage(Type page) : this(new OptionsPageType(page).FullName)
		{
		}

		public string FileExtension { get { return ".xml"; } }

		private static XElement FindNamed(XElement parent, string elementName, string name)
		{
			foreach (XElement element in parent.Elements(elementName))
				if ((string)element.Attribute(STR_Name) == name)
					return element;
			return null;
		}
		private static XElement GetNamed(XElement parent, string elementName, string name)
		{
			XElement element = FindNamed(parent, elementName, name);
			if (element == null)
			{
				element = new XElement(elementName, new XAttribute(STR_Name, name));
				parent.Add(element);
			}
			return element;
		}

		/// <summary>
		/// Returns null when the section or key was never written.
		/// </summary>
		public string[] ReadStrings(string section, string key)
		{
			XElement sectionElement = FindNamed(_Root, STR_Section, section);
			XElement keyElement = sectionElement == null ? null : FindNamed(sectionElement, STR_Key, key);
			if (keyElement == null)
				return null;
			List<string> strings = new List<string>();
			foreach (XElement item in keyElement.Elements(STR_String))
				strings.Add(item.Value);
			return strings.ToArray();
		}
		public void WriteStrings(string section, string key, string[] values)
		{
			XElement keyElement = GetNamed(GetNamed(_Root, STR_Section, section), STR_Key, key);
			keyElement.Elements(STR_String).Remove();
			foreach (string value in values)
				keyElement.Add(new XElement(STR_String, value));
			_Changed = true;
		}

		public void Dispose()
		{
			if (!_Changed)
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(_FileName));
			_Root.Save(_FileName);
			_Changed = false;
		}
	}
}
