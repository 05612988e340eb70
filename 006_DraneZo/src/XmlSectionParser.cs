/*
 * Builds a section description from an XML node: Parse reads the child elements first, then the
 * node's attributes, storing the results in three fields exposed by getter and setter pairs. A
 * child whose local name matches one decoded string becomes the array of argument readers, and any
 * of five other names produces a value object from its matching reader. Because all five write the
 * same field, the last such child in document order wins. One attribute selects the section kind
 * among three values, and an unmatched value leaves the kind at its default.
 */
using System;
using System.Xml;

internal sealed class XmlSectionParser
{
    private XmlArgumentReader[] children;

    private object value;

    private SectionKind kind;

    internal XmlArgumentReader[] GetChildren()
    {
        return children;
    }

    internal void SetChildren(XmlArgumentReader[] a)
    {
        children = a;
    }

    internal object GetValue()
    {
        return value;
    }

    internal void SetValue(object a)
    {
        value = a;
    }

    internal SectionKind GetKind()
    {
        return kind;
    }

    internal void SetKind(SectionKind a)
    {
        kind = a;
    }

    internal static XmlSectionParser Parse(XmlNode a)
    {
        XmlSectionParser parser = new XmlSectionParser();
        ParseChildNodes(a, parser);
        ParseAttributes(a, parser);
        return parser;
    }

    private static void ParseChildNodes(XmlNode a, XmlSectionParser b)
    {
        // Names compare ordinally and case-insensitively, so differently cased tags match too;
        // children matching none of the six names are ignored.
        foreach (XmlNode childNode in a.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949637), StringComparison.OrdinalIgnoreCase))
            {
                XmlNode childNode2 = childNode;
                // Every child of the argument element, text and comment nodes included, gets a
                // slot passed to XmlArgumentReader.FromXml, and a later argument element replaces
                // the whole array.
                XmlArgumentReader[] array = new XmlArgumentReader[childNode2.ChildNodes.Count];
                for (int i = 0; i < childNode2.ChildNodes.Count; i++)
                {
                    XmlNode node = childNode2.ChildNodes[i];
                    array[i] = XmlArgumentReader.FromXml(node);
                }

                b.SetChildren(array);
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949656), StringComparison.OrdinalIgnoreCase))
            {
                b.SetValue(XmlValueReader.FromXml(childNode));
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580949677), StringComparison.OrdinalIgnoreCase))
            {
                b.SetValue(XmlSettings2.FromNode(childNode));
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1581219225), StringComparison.OrdinalIgnoreCase))
            {
                b.SetValue(TransferFunction.Parse(childNode));
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1581219205), StringComparison.OrdinalIgnoreCase))
            {
                b.SetValue(AttributeOptions.Parse(childNode));
            }
            else if (childNode.LocalName.Equals(StringDecoder2.GetString(1580230637), StringComparison.OrdinalIgnoreCase))
            {
                b.SetValue(XmlAttributeSettings.FromXml(childNode));
            }
        }
    }

    private static void ParseKindAttribute(XmlSectionParser a, XmlAttribute b)
    {
        XmlAttribute xmlAttribute = b;
        // Any value other than the three decoded ones leaves the kind unchanged.
        if (xmlAttribute.Value.Equals(StringDecoder2.GetString(1581031651), StringComparison.OrdinalIgnoreCase))
        {
            a.SetKind(SectionKind.Replace);
        }
        else if (xmlAttribute.Value.Equals(StringDecoder2.GetString(1581219693), StringComparison.OrdinalIgnoreCase))
        {
            a.SetKind(SectionKind.Merge);
        }
        else if (xmlAttribute.Value.Equals(StringDecoder2.GetString(1580949665), StringComparison.OrdinalIgnoreCase))
        {
            a.SetKind(SectionKind.Append);
        }
    }

    private static void ParseAttributes(XmlNode a, XmlSectionParser b)
    {
        // The node must be an element, since Attributes is null for other node kinds; when several
        // attributes match, the last one processed sets the kind.
        foreach (XmlAttribute attribute in a.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580459552), StringComparison.OrdinalIgnoreCase))
            {
                ParseKindAttribute(b, attribute);
            }
        }
    }
}
