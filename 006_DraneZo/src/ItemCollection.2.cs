/*
 * Builds an ItemCollection from an XML node: Parse creates it, and ReadChildren keeps only the
 * children whose local name matches one looked-up name, ignoring case, converting each with
 * ConfigItem.exsm.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ItemCollection
{
	internal ConfigItem[] GetItems()
	{
		return this.items;
	}

	internal void SetItems(ConfigItem[] value)
	{
		this.items = value;
	}

	internal static ItemCollection Parse(XmlNode xmlNode)
	{
		ItemCollection result = new ItemCollection();
		ItemCollection.ReadChildren(xmlNode, result);
		return result;
	}

	private static void ReadChildren(XmlNode xmlNode, ItemCollection outObject)
	{
		List<ConfigItem> tempTrailers = new List<ConfigItem>();
		foreach (object obj in xmlNode.ChildNodes)
		{
			XmlNode childNode = (XmlNode)obj;
			{
				if (!childNode.LocalName.Equals(StringTable5.Lookup(-844357204), StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				tempTrailers.Add(ConfigItem.exsm(childNode));
			}
		}
		// Items keep document order; with no matching child the array is empty, not null.
		outObject.SetItems(tempTrailers.ToArray());
	}

	private ConfigItem[] items;
}
