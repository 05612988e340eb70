/*
 * Reads a package description from XML into a PackageDocument holding entries, a title, an
 * identifier, a category, a revision and an optional modified date. LoadFromArchive locates a
 * stream through ChildParser.cemc and hands it to LoadFromStream, which picks the first top-level
 * node with the expected name and passes it to ParseNode. ParseNode fills fields from child
 * elements first and then from attributes; the two sets of fields do not overlap, so that order
 * does not change the result.
 */
using System;
using System.IO;
using System.Xml;

internal sealed class PackageDocument
{
	internal PackageEntry[] GetEntries()
	{
		return this.entries;
	}

	internal void SetEntries(PackageEntry[] value)
	{
		this.entries = value;
	}

	internal string GetTitle()
	{
		return this.title;
	}

	internal void SetTitle(string value)
	{
		this.title = value;
	}

	internal string GetIdentifier()
	{
		return this.identifier;
	}

	internal void SetIdentifier(string value)
	{
		this.identifier = value;
	}

	internal string GetCategory()
	{
		return this.category;
	}

	internal void SetCategory(string value)
	{
		this.category = value;
	}

	internal string GetRevision()
	{
		return this.revision;
	}

	internal void SetRevision(string value)
	{
		this.revision = value;
	}

	internal DateTime? GetModified()
	{
		return this.modified;
	}

	internal void SetModified(DateTime? value)
	{
		this.modified = value;
	}

	/// <summary>
	/// Returns null when cemc finds no entry; otherwise the stream from bkwg is disposed once
	/// parsing ends, even if parsing throws.
	/// </summary>
	internal static PackageDocument LoadFromArchive(ItemSequence fileHeader, string responseUri, string[] headers)
	{
		CipherHeader fileEntry = ChildParser.cemc(fileHeader, responseUri, headers);
		PackageDocument result;
		if (fileEntry == null)
		{
			result = null;
		}
		else
		{
			using (woh fileStream = fileEntry.bkwg())
			{
				result = PackageDocument.LoadFromStream(fileStream);
			}
		}
		return result;
	}

	internal static PackageDocument LoadFromStream(Stream manifestStream)
	{
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external resources the document refers to, such as DTDs, are not
		// fetched while loading.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(manifestStream);
		foreach (object obj in xmlDoc.ChildNodes)
		{
			XmlNode childNode = (XmlNode)obj;
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844454987), StringComparison.OrdinalIgnoreCase))
			{
				PackageDocument document = PackageDocument.ParseNode(childNode);
				if (document != null)
				{
					return document;
				}
			}
		}
		// Null means no top-level node carried the expected name.
		return null;
	}

	internal static PackageDocument ParseNode(XmlNode xmlNode)
	{
		PackageDocument result = new PackageDocument();
		PackageDocument.ReadChildren(xmlNode, result);
		PackageDocument.ReadAttributes(xmlNode, result);
		return result;
	}

	private static void ReadChildren(XmlNode xmlNode, PackageDocument manifestInfo)
	{
		foreach (object obj in xmlNode.ChildNodes)
		{
			XmlNode childNode = (XmlNode)obj;
			if (!childNode.LocalName.Equals(StringTable5.Lookup(-845005967), StringComparison.OrdinalIgnoreCase))
			{
				if (childNode.LocalName.Equals(StringTable5.Lookup(-844455842), StringComparison.OrdinalIgnoreCase))
				{
					// The title takes the whole inner text of the node; the last matching child
					// wins.
					manifestInfo.SetTitle(childNode.InnerText);
				}
			}
			else
			{
				// The array is sized to every child node, so each child, whatever its kind, goes
				// through PackageEntry.ccyh; a later matching node replaces earlier entries.
				PackageEntry[] array = new PackageEntry[childNode.ChildNodes.Count];
				for (int i = 0; i < childNode.ChildNodes.Count; i++)
				{
					XmlNode node = childNode.ChildNodes[i];
					array[i] = PackageEntry.ccyh(node);
				}
				manifestInfo.SetEntries(array);
			}
		}
	}

	private static void ReadAttributes(XmlNode xmlNode, PackageDocument manifestInfo)
	{
		foreach (object obj in xmlNode.Attributes)
		{
			XmlAttribute xmlAttribute = (XmlAttribute)obj;
			if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
			{
				manifestInfo.SetIdentifier(xmlAttribute.Value);
			}
			else
			{
				if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844230471), StringComparison.OrdinalIgnoreCase))
				{
					manifestInfo.SetCategory(xmlAttribute.Value);
				}
				else
				{
					if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
					{
						manifestInfo.SetRevision(xmlAttribute.Value);
					}
					else
					{
						DateTime creationDate;
						// DateTime.TryParse uses the current culture; a value it rejects leaves
						// the modified date as it was, null unless an earlier attribute set it.
						if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845039177), StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(xmlAttribute.Value, out creationDate))
						{
							manifestInfo.SetModified(new DateTime?(creationDate));
						}
					}
				}
			}
		}
	}

	private PackageEntry[] entries;

	private string title;

	private string identifier;

	private string category;

	private string revision;

	private DateTime? modified;
}
