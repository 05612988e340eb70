/*
 * Collects XmlUnsignedConfig objects from the direct children of an XML node whose local name
 * matches one encoded name case-insensitively, keeping document order and skipping every other
 * child.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ItemCollection
{
    private XmlUnsignedConfig[] items;

    internal XmlUnsignedConfig[] GetItems()
    {
        return items;
    }

    internal void SetItems(XmlUnsignedConfig[] value)
    {
        items = value;
    }

    internal static ItemCollection FromXml(XmlNode node)
    {
        ItemCollection obj = new ItemCollection();
        ReadChildren(node, obj);
        return obj;
    }

    private static void ReadChildren(XmlNode node, ItemCollection target)
    {
        List<XmlUnsignedConfig> list = new List<XmlUnsignedConfig>();
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (!childNode.LocalName.Equals(StringDecoder2.GetString(1581115781), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            list.Add(XmlUnsignedConfig.FromXml4(childNode));
        }
        // ToArray means the stored items are an empty array, never null, when no child matches.
        target.SetItems(list.ToArray());
    }
}
