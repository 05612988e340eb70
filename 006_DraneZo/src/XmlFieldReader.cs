/*
 * Builds an instance from an XML element by reading its child elements first and then its
 * attributes. Children whose local name matches one of five looked-up names, compared
 * case-insensitively, are each parsed by the matching reader and collected in document order;
 * other children are skipped. The version and number come from attributes and are set only when
 * their value parses as an unsigned integer, so an unparsable version stays null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class XmlFieldReader : VersionedXmlElement
{
    private uint? version;

    internal uint? GetVersion()
    {
        return version;
    }

    internal void SetVersion(uint? value)
    {
        version = value;
    }

    internal static XmlFieldReader Parse(XmlNode node)
    {
        XmlFieldReader result = new XmlFieldReader();
        ReadChildren(node, result);
        ReadAttributes(node, result);
        return result;
    }

    private static void ReadChildren(XmlNode node, XmlFieldReader result)
    {
        List<object> items = new List<object>();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable5.Lookup(-844457646), StringComparison.OrdinalIgnoreCase))
            {
                items.Add(ElementStyle.FromXml(child));
            }
            if (child.LocalName.Equals(StringTable5.Lookup(-844457631), StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlConfigReader.FromXmlNode(child));
            }
            if (child.LocalName.Equals(StringTable5.Lookup(-844457616), StringComparison.OrdinalIgnoreCase))
            {
                items.Add(ItemParser.FromXml(child));
            }
            if (child.LocalName.Equals(StringTable5.Lookup(-844457714), StringComparison.OrdinalIgnoreCase))
            {
                items.Add(EntryParser.FromXml4(child));
            }
            if (child.LocalName.Equals(StringTable5.Lookup(-844457704), StringComparison.OrdinalIgnoreCase))
            {
                items.Add(VersionedXmlElement.ReadElement(child));
            }
        }
        // All items are stored at once as an array, which is empty when no child matched.
        result.SetItems(items.ToArray());
    }

    private static void ReadAttributes(XmlNode node, XmlFieldReader result)
    {
        // XmlNode.Attributes is null for nodes that are not elements, so this loop requires an
        // element node.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844454573), StringComparison.OrdinalIgnoreCase))
            {
                uint parsedVersion;
                if (uint.TryParse(attribute.Value, out parsedVersion))
                {
                    result.SetVersion(parsedVersion);
                }
                // The continue skips the number check, so the version attribute never also sets
                // the number.
                continue;
            }

            uint parsedNumber;
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase)
                && uint.TryParse(attribute.Value, out parsedNumber))
            {
                result.SetNumber(parsedNumber);
            }
        }
    }
}
