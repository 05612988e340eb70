using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class XmlElementSet
{
    private XmlRecord[] items;

    internal XmlRecord[] GetItems()
    {
        return items;
    }

    internal void SetItems(XmlRecord[] value)
    {
        items = value;
    }

    /// <summary>
    /// Builds a set from the matching child elements of node, in document order.
    /// </summary>
    internal static XmlElementSet FromXml(XmlNode node)
    {
        var set = new XmlElementSet();
        LoadItems(node, set);
        return set;
    }

    private static void LoadItems(XmlNode node, XmlElementSet set)
    {
        var list = new List<XmlRecord>();
        foreach (XmlNode item in node.ChildNodes)
        {
            // Only children with this local name are kept; the match ignores case, and other
            // children are skipped.
            if (!item.LocalName.Equals(StringDecoder2.GetString(1580951782),
                    StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            list.Add(XmlRecord.FromXml5(item));
        }

        // The items are always replaced by a new array, which is empty when no child matches.
        set.SetItems(list.ToArray());
    }
}
