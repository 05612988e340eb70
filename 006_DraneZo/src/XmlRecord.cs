/*
 * Builds an XmlRecord from an XML element: FromXml5 reads the child elements first and then the
 * attributes, matching local names case-insensitively against decoded strings. Two child values
 * and one attribute are parsed as uint, two attributes are parsed as double, and one child's text
 * is kept as it is. A value that fails to parse is skipped, so the record keeps what it had, and
 * when a name repeats, the last value that parses wins.
 */
using System;
using System.Xml;

internal sealed class XmlRecord : XmlRecord3
{
    private uint revision;

    internal uint GetRevision()
    {
        XmlRecord self = this;
        uint revisionValue = self.revision;
        return revisionValue;
    }

    internal void SetRevision(uint value)
    {
        revision = value;
    }

    internal static XmlRecord FromXml5(XmlNode xml)
    {
        XmlRecord texInfo = new XmlRecord();
        // Children are read before attributes; xml must be an element, because Attributes is null
        // for other node types and the loop would throw.
        ReadChildNodes(xml, texInfo);
        ReadAttributes(xml, texInfo);
        return texInfo;
    }

    private static void ReadChildNodes(XmlNode xml, XmlRecord texInfo)
    {
        foreach (XmlNode node in xml.ChildNodes)
        {
            if (node.LocalName.Equals(StringDecoder2.GetString(1580952944), StringComparison.OrdinalIgnoreCase))
            {
                if (!uint.TryParse(node.InnerText, out uint res))
                {
                    continue;
                }

                texInfo.SetFirstIndex(res);
            }
            else if (node.LocalName.Equals(StringDecoder2.GetString(1580951878), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(node.InnerText, out uint res1))
                {
                    texInfo.SetLastIndex(res1);
                }
            }
            else if (node.LocalName.Equals(StringDecoder2.GetString(1581192006), StringComparison.OrdinalIgnoreCase))
            {
                texInfo.SetLabel(node.InnerText);
            }
        }
    }

    private static void ReadAttributes(XmlNode xml, XmlRecord texInfo)
    {
        foreach (XmlAttribute attr in xml.Attributes)
        {
            if (attr.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                if (!uint.TryParse(attr.Value, out uint res))
                {
                    continue;
                }

                texInfo.SetRevision(res);
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580725513), StringComparison.OrdinalIgnoreCase))
            {
                // AllowDecimalPoint alone admits no sign, exponent, whitespace or group separator,
                // so "2.5" parses while "-2.5" and " 2.5" are skipped; the invariant culture makes
                // the period the decimal separator.
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.CultureInfo.InvariantCulture, out double res))
                {
                    texInfo.SetScale(res);
                }
            }
            else if (attr.LocalName.Equals(StringDecoder2.GetString(1580722793), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.CultureInfo.InvariantCulture, out double res1))
                {
                    texInfo.SetOffset(res1);
                }
            }
        }
    }
}
