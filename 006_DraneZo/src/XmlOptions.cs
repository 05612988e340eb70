/*
 * Reads options from an XML node: a payload built from a matching child element, an optional
 * unsigned index, and a label from attributes. FromXml fills a new instance from the children and
 * then from the attributes. Anything not found stays null.
 */
using System.Xml;

internal sealed class XmlOptions
{
    private XmlSettings payload;
    private uint? index;
    private string label;

    internal XmlSettings GetPayload()
    {
        return payload;
    }

    internal void SetPayload(XmlSettings value)
    {
        payload = value;
    }

    internal uint? GetIndex()
    {
        return index;
    }

    internal void SetIndex(uint? value)
    {
        index = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal static XmlOptions FromXml(XmlNode node)
    {
        XmlOptions options = new XmlOptions();
        ReadChildren(node, options);
        ReadAttributes(node, options);
        return options;
    }

    private static void ReadChildren(XmlNode node, XmlOptions options)
    {
        foreach (XmlNode child in node.ChildNodes)
        {
            // Names match case-insensitively. Both branches overwrite the same payload, so the
            // last matching child in document order wins.
            if (child.LocalName.Equals(StringTable5.Lookup(-844767623),
                    System.StringComparison.OrdinalIgnoreCase))
            {
                options.SetPayload(StyleBase.gnqj(child));
            }

            if (child.LocalName.Equals(StringTable5.Lookup(-845079899),
                    System.StringComparison.OrdinalIgnoreCase))
            {
                options.SetPayload(saz.euwh(child));
            }
        }
    }

    private static void ReadAttributes(XmlNode node, XmlOptions options)
    {
        // A node with null Attributes, as non-element nodes have, makes this loop throw
        // NullReferenceException.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808),
                    System.StringComparison.OrdinalIgnoreCase))
            {
                // A value that is not a valid uint, such as "-1" or "4294967296", is skipped and
                // any earlier index is kept.
                if (!uint.TryParse(attribute.Value, out uint parsed))
                {
                    continue;
                }

                options.SetIndex(parsed);
                continue;
            }

            if (attribute.LocalName.Equals(StringTable5.Lookup(-844454579),
                    System.StringComparison.OrdinalIgnoreCase))
            {
                options.SetLabel(attribute.Value);
            }
        }
    }
}
