/*
 * Builds a ConfigItem from an XML element. Child elements are matched case-insensitively by local
 * name against five looked-up names, and each match is parsed by its own reader; attributes then
 * set the sequence, the kind and a sequence number. Children are read before attributes, and the
 * parsed children reach bgoi as one array in document order. Nodes and attributes that match no
 * name are skipped.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ConfigItem : XmlNodeSettings
{
    /// <summary>
    /// For an item read from XML, this is set only from a parsable unsigned attribute and otherwise
    /// stays 0.
    /// </summary>
    private uint sequence;

    internal uint GetSequence()
    {
        return sequence;
    }

    internal void SetSequence(uint value)
    {
        sequence = value;
    }

    internal static ConfigItem FromXml(XmlNode node)
    {
        var item = new ConfigItem();
        ReadChildren(node, item);
        ReadAttributes(node, item);
        return item;
    }

    private static void ReadChildren(XmlNode node, ConfigItem item)
    {
        var children = new List<object>();

        // The checks are separate ifs rather than else-ifs, so each child is tested against every
        // name; a child matching none adds nothing.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable5.Lookup(-844457646), StringComparison.OrdinalIgnoreCase))
            {
                children.Add(ElementStyle.FromXml(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457631), StringComparison.OrdinalIgnoreCase))
            {
                children.Add(XmlConfigReader.FromXmlNode(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457616), StringComparison.OrdinalIgnoreCase))
            {
                children.Add(ItemParser.FromXml(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457714), StringComparison.OrdinalIgnoreCase))
            {
                children.Add(EntryParser.FromXml4(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-844457704), StringComparison.OrdinalIgnoreCase))
            {
                children.Add(VersionedXmlElement.efnv(child));
            }
        }

        item.bgoi(children.ToArray());
    }

    /// <summary>
    /// A value matching none of the four names leaves the kind as it was.
    /// </summary>
    private static void ApplyKind(ConfigItem item, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-844737611), StringComparison.OrdinalIgnoreCase))
        {
            item.SetKind(NodeKind10.ofg);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844740068), StringComparison.OrdinalIgnoreCase))
        {
            item.SetKind(NodeKind10.osd);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844453993), StringComparison.OrdinalIgnoreCase))
        {
            item.SetKind(NodeKind10.oyo);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-845085083), StringComparison.OrdinalIgnoreCase))
        {
            item.SetKind(NodeKind10.pog);
        }
    }

    private static void ReadAttributes(XmlNode node, ConfigItem item)
    {
        // node must be an element, because XmlNode.Attributes is null for other node types and the
        // loop would then throw.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
            {
                uint value;

                // Negative, oversized or non-numeric values fail TryParse and are ignored, leaving
                // the earlier sequence in place.
                if (uint.TryParse(attribute.Value, out value))
                {
                    item.SetSequence(value);
                }

                continue;
            }

            if (attribute.LocalName.Equals(StringTable5.Lookup(-844737472), StringComparison.OrdinalIgnoreCase))
            {
                ApplyKind(item, attribute);
                continue;
            }

            if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
            {
                uint number;

                if (uint.TryParse(attribute.Value, out number))
                {
                    item.SetSequenceNumber(number);
                }
            }
        }
    }
}
