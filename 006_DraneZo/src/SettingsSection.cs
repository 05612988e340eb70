/*
 * Loads configuration entries from XML, found either in a package by key with fallback categories
 * or read directly from a stream. LoadFromStream picks the first top-level node whose local name
 * matches a fixed name ignoring case. ReadItems then converts each matching child of that node
 * into a ConfigEntry, keeping document order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class SettingsSection
{
	internal ConfigEntry[] GetItems()
	{
		return this.items;
	}

	internal void SetItems(ConfigEntry[] value)
	{
		this.items = value;
	}

	internal static SettingsSection LoadFromPackage(ArchiveWriter2 resources, string strKey, string[] categoryNames)
	{
		PackageEntry entry = PdfHelpers.FindEntryWithFallback(resources, strKey, categoryNames);
		if (entry == null)
		{
			// Returns null when no package entry is found under the key or its fallbacks.
			return null;
		}
		SettingsSection result;
		// The resource stream is disposed once parsing finishes.
		using (ResourceStream stream = entry.dfld())
		{
			result = SettingsSection.LoadFromStream(stream);
		}
		return result;
	}

	internal static SettingsSection LoadFromStream(Stream stream)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(stream);
		foreach (object obj in xmlDocument.ChildNodes)
		{
			XmlNode xmlNode = (XmlNode)obj;
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1581096459), StringComparison.OrdinalIgnoreCase))
			{
				return SettingsSection.LoadFromNode(xmlNode);
			}
		}
		// Returns null when no top-level node matches.
		return null;
	}

	internal static SettingsSection LoadFromNode(XmlNode node)
	{
		SettingsSection section = new SettingsSection();
		SettingsSection.ReadItems(node, section);
		return section;
	}

	private static void ReadItems(XmlNode node, SettingsSection res)
	{
		List<ConfigEntry> list = new List<ConfigEntry>();
		foreach (object obj in node.ChildNodes)
		{
			XmlNode xmlNode = (XmlNode)obj;
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580712407), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(ConfigEntry.FromXml(xmlNode));
			}
		}
		// Items becomes an empty array, never null, when no child matches.
		res.SetItems(list.ToArray());
	}

	private ConfigEntry[] items;
}
