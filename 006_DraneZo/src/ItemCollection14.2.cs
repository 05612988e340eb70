/*
 * Parses an XML node into an array of XmlDeviceSettings, one for each direct child whose local
 * name matches a looked-up name, compared case-insensitively. Matching children are kept in
 * document order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ItemCollection14
{
	private XmlDeviceSettings[] entries;

	internal XmlDeviceSettings[] GetEntries()
	{
		return entries;
	}

	internal void SetEntries(XmlDeviceSettings[] value)
	{
		entries = value;
	}

	internal static ItemCollection14 FromXmlNode(XmlNode node)
	{
		ItemCollection14 collection = new ItemCollection14();
		Parse(node, collection);
		return collection;
	}

	private static void Parse(XmlNode node, ItemCollection14 collection)
	{
		List<XmlDeviceSettings> list = new List<XmlDeviceSettings>();
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844735422), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlDeviceSettings.ParseXml(childNode));
			}
		}
		// The entries are always replaced, with an empty array when no child matches, so the
		// getter returns null only before any parse.
		collection.SetEntries(list.ToArray());
	}
}
