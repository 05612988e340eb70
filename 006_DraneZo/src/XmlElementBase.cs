/*
 * Builds an item list from an XML node by comparing each direct child's local name, ignoring case,
 * with five lookup strings. Each match goes to its own parser, results keep document order, and
 * children that match none are dropped.
 */
using System.Xml;

internal class XmlElementBase
{
    private object[] items;

    internal object[] GetItems()
    {
        return items;
    }

    internal void SetItems(object[] value)
    {
        items = value;
    }

    internal static XmlElementBase FromXml(XmlNode node)
    {
        XmlElementBase element = new XmlElementBase();
        ReadChildren(node, element);
        return element;
    }

    private static void ReadChildren(XmlNode node, XmlElementBase element)
    {
        System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            // The checks are separate ifs rather than else-if, so a name matching two of the
            // strings would add two items.
            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457646), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(ElementStyle.FromXml(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457631), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(XmlConfigReader.FromXmlNode(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457616), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(ItemParser.apjh(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457714), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(EntryParser.euzk(xmlNode));
            }

            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844457704), System.StringComparison.OrdinalIgnoreCase))
            {
                list.Add(VersionedXmlElement.efnv(xmlNode));
            }
        }

        // A node with no matching children gives an empty array, while GetItems returns null until
        // SetItems is called.
        element.SetItems(list.ToArray());
    }
}
