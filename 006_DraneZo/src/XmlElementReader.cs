/*
 * Builds an XmlElementReader from an XML node: a matching child element supplies the value text,
 * and attributes supply the index, fill kind and name, each recognized by a case-insensitive name
 * from StringDecoder2. Parse3 reads children before attributes; anything unrecognized is ignored
 * and leaves defaults in place.
 */
using System;
using System.Xml;

internal sealed class XmlElementReader : rar
{
    private uint index;

    internal uint GetIndex()
    {
        return this.index;
    }

    internal void SetIndex(uint value)
    {
        this.index = value;
    }

    /// <summary>
    /// Expects an element node, since XmlNode.Attributes is null for other node kinds and the
    /// attribute loop would then throw.
    /// </summary>
    internal static XmlElementReader Parse3(XmlNode xmlNode)
    {
        XmlElementReader result = new XmlElementReader();

        XmlElementReader.ReadChildNodes(xmlNode, result);

        XmlElementReader.ReadAttributes(xmlNode, result);

        return result;
    }

    private static void ReadChildNodes(XmlNode node, XmlElementReader page)
    {
        // Every matching child is applied in turn, so with several matches the last one's
        // InnerText wins.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (!childNode.LocalName.Equals(StringDecoder2.GetString(1580950452), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            page.SetValueText(childNode.InnerText);
        }
    }

    /// <summary>
    /// Maps three recognized values to fill kinds; any other value leaves the current fill kind
    /// unchanged.
    /// </summary>
    private static void ApplyFillKind(XmlElementReader page, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580461630), StringComparison.OrdinalIgnoreCase))
        {
            page.SetFillKind(FillKind4.Portrait);

            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1581210177), StringComparison.OrdinalIgnoreCase))
        {
            page.SetFillKind(FillKind4.Landscape);

            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1581210189), StringComparison.OrdinalIgnoreCase))
        {
            page.SetFillKind(FillKind4.UpsideDownPortrait);
        }
    }

    private static void ReadAttributes(XmlNode node, XmlElementReader page)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                // Values that are not a valid unsigned 32-bit number, such as -1 or 4294967296,
                // are skipped and the index stays as it was, 0 by default.
                if (!uint.TryParse(attribute.Value, out uint res))
                {
                    continue;
                }

                page.SetIndex(res);
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), StringComparison.OrdinalIgnoreCase))
            {
                XmlElementReader.ApplyFillKind(page, attribute);
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949597), StringComparison.OrdinalIgnoreCase))
            {
                page.SetName(attribute.Value);
            }
        }
    }
}
