/*
 * Builds a ChildElementList from an XML node. It keeps only the direct children whose local name
 * matches one looked-up string, ignoring case, and converts each one with ChildElement2.fsbp in
 * document order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ChildElementList
{
    private ChildElement2[] entries;

    internal ChildElement2[] GetEntries()
    {
        return entries;
    }

    internal void SetEntries(ChildElement2[] value)
    {
        entries = value;
    }

    internal static ChildElementList FromXml(XmlNode source)
    {
        ChildElementList result = new ChildElementList();
        ReadEntries(source, result);
        return result;
    }

    private static void ReadEntries(XmlNode source, ChildElementList target)
    {
        List<ChildElement2> list = new List<ChildElement2>();
        XmlNode node = default(XmlNode);
        // Only direct child nodes are scanned, so deeper descendants are skipped. If no child
        // matches, the entries become an empty array, not null.
        foreach (XmlNode childNode in source.ChildNodes)
        {
            node = childNode;
            if (node.LocalName.Equals(StringTable5.Lookup(-844455227), StringComparison.OrdinalIgnoreCase))
            {
                list.Add(ChildElement2.fsbp(node));
            }
        }
        target.SetEntries(list.ToArray());
    }
}
