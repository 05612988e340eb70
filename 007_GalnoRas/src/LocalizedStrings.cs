/*
 * Loads name/value pairs from an XML stream into a dictionary. The name attribute of each data
 * element becomes the key, and the text of its first value descendant becomes the value. GetString
 * throws ServiceException for an unknown key.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class LocalizedStrings
{
	private readonly Dictionary<string, string> strings;

	public LocalizedStrings(Stream stream) : this()
	{
		using (XmlReader xmlReader = XmlReader.Create(stream))
		{
			while (xmlReader.Read())
			{
				if (xmlReader.NodeType != XmlNodeType.Element || !(xmlReader.LocalName == "data"))
				{
					continue;
				}
				xmlReader.MoveToAttribute("name");
				string value = xmlReader.Value;
				xmlReader.MoveToContent();
				xmlReader.ReadToDescendant("value");
				// Read steps from the value element onto its text node, whose Value is the string
				// stored.
				xmlReader.Read();
				string str = xmlReader.Value;
				// A repeated name makes Dictionary.Add throw ArgumentException and stops loading.
				this.strings.Add(value, str);
			}
			xmlReader.Close();
		}
	}

	private LocalizedStrings()
	{
		this.strings = new Dictionary<string, string>();
	}

	internal string GetString(string key)
	{
		if (!this.strings.ContainsKey(key))
		{
			throw new ServiceException(string.Format("Unable to get localized string. The '{0}' key does not exist.", key));
		}
		return this.strings[key];
	}
}
