/*
 * Builds an element object from an XML node. Child elements whose local names are recognised are
 * parsed by the matching parser, in document order, into one item array, and a version attribute
 * is read as an unsigned integer. Nested elements of this same kind are parsed recursively through
 * the same entry point.
 */
using System;
using System.Xml;
using System.Collections.Generic;

internal class VersionedXmlElement : XmlElementBase
{
    private uint version;

    internal uint GetVersion()
    {
        return version;
    }

    internal void SetVersion(uint value)
    {
        version = value;
    }

    internal static VersionedXmlElement FromXmlNode(XmlNode node)
    {
        VersionedXmlElement resultObj = new VersionedXmlElement();
        ReadChildren(node, resultObj);
        ReadAttributes(node, resultObj);
        return resultObj;
    }

    private static void ReadChildren(XmlNode node, VersionedXmlElement obj)
    {
        List<object> props = new List<object>();
        foreach (XmlNode childNode in node.ChildNodes)
        {
            // Names are compared case-insensitively. Children with other names, such as text and
            // comment nodes, are skipped, and the item array is set even when it is empty.
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457646), StringComparison.OrdinalIgnoreCase))
            {
                props.Add(ElementStyle.FromXml(childNode));
            }
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457631), StringComparison.OrdinalIgnoreCase))
            {
                props.Add(XmlConfigReader.FromXmlNode(childNode));
            }
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457616), StringComparison.OrdinalIgnoreCase))
            {
                props.Add(ItemParser.Parse(childNode));
            }
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457714), StringComparison.OrdinalIgnoreCase))
            {
                props.Add(EntryParser.Parse(childNode));
            }
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457704), StringComparison.OrdinalIgnoreCase))
            {
                props.Add(FromXmlNode(childNode));
            }
        }
        obj.SetItems(props.ToArray());
    }

    private static void ReadAttributes(XmlNode node, VersionedXmlElement obj)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
            {
                uint parsedVersion;
                // A value that is not a valid uint, such as a negative, too large or non-numeric
                // value, is ignored and the version stays 0. If several attributes match, the last
                // valid one wins.
                if (uint.TryParse(attribute.Value, out parsedVersion))
                {
                    obj.SetVersion(parsedVersion);
                }
            }
        }
    }
}
