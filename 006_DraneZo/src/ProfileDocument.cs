/*
 * Reads a named profile from XML in three stages: Parse with an item sequence opens the named
 * entry, Parse with a stream locates the root element, and Parse with a node builds the document
 * through ReadChildren. A missing entry or root element gives null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ProfileDocument
{
	private string name;

	private ProfileEntry[] entries;

	internal string GetName()
	{
		return this.name;
	}

	internal void SetName(string name)
	{
		this.name = name;
	}

	internal ProfileEntry[] GetEntries()
	{
		return this.entries;
	}

	internal void SetEntries(ProfileEntry[] entries)
	{
		this.entries = entries;
	}

	internal static ProfileDocument Parse(ItemSequence items, string name, string[] paths)
	{
		CipherHeader header = ChildParser.OpenEntry(items, name, paths);
		ProfileDocument result;
		bool flag = header == null;
		if (flag)
		{
			result = null;
		}
		else
		{
			// Disposed even if parsing throws.
			using (ResourceStream stream = header.OpenStream())
			{
				ProfileDocument document = ProfileDocument.Parse(stream);
				result = document;
			}
		}
		return result;
	}

	internal static ProfileDocument Parse(Stream stream)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// Nulling XmlResolver stops Load from resolving external entities or DTDs.
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(stream);
		foreach (object obj in xmlDocument.ChildNodes)
		{
			XmlNode xmlNode = (XmlNode)obj;
			// Only the first top-level node whose local name matches, ignoring case, is parsed.
			bool flag = !xmlNode.LocalName.Equals(StringTable5.Lookup(-844467300), StringComparison.OrdinalIgnoreCase);
			if (!flag)
			{
				ProfileDocument document = ProfileDocument.Parse(xmlNode);
				return document;
			}
		}
		return null;
	}

	internal static ProfileDocument Parse(XmlNode node)
	{
		ProfileDocument document = new ProfileDocument();
		ProfileDocument.ReadChildren(node, document);
		return document;
	}

	private static void ReadChildren(XmlNode node, ProfileDocument target)
	{
		List<ProfileEntry> list = new List<ProfileEntry>();
		foreach (object obj in ((IEnumerable)node.ChildNodes))
		{
			XmlNode xmlNode = (XmlNode)obj;
			bool flag = xmlNode.LocalName.Equals(StringTable5.Lookup(-844455003), StringComparison.OrdinalIgnoreCase);
			if (flag)
			{
				// A repeated name element overwrites the earlier one; with none, the name stays
				// null.
				target.SetName(xmlNode.InnerText);
			}
			else
			{
				bool flag2 = xmlNode.LocalName.Equals(StringTable5.Lookup(-844723274), StringComparison.OrdinalIgnoreCase);
				if (flag2)
				{
					list.Add(ProfileEntry.FromXml(xmlNode));
				}
			}
		}
		// Entries is always set, to an empty array when no entry element appears; other child
		// elements are ignored.
		target.SetEntries(list.ToArray());
	}
}
