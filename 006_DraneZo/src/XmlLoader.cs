/*
 * Builds an XmlLoader from an XML node. Child elements matching either of two names are parsed
 * into start and end points, and then the node's attributes fill numeric and text properties.
 * Every name is compared ordinally, ignoring case. A numeric attribute that fails to parse is
 * skipped and leaves its property unchanged, while text attributes are copied as they are.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class XmlLoader : XmlRecord2
{
    private uint identifier;

    internal uint GetIdentifier()
    {
        return identifier;
    }

    internal void SetIdentifier(uint a)
    {
        identifier = a;
    }

    /// <summary>
    /// Child elements are read before attributes, on a fresh instance each call.
    /// </summary>
    internal static XmlLoader FromXml6(XmlNode a)
    {
        XmlLoader loader = new XmlLoader();
        ReadChildNodes(a, loader);
        ReadAttributes(a, loader);
        return loader;
    }

    private static void ReadChildNodes(XmlNode a, XmlLoader b)
    {
        // Each matching child calls its setter again, so the last matching element wins.
        foreach (XmlNode xmlNode in a.ChildNodes)
        {
            if (xmlNode.LocalName.Equals(StringDecoder2.DecodeString(1581031032), StringComparison.OrdinalIgnoreCase))
            {
                b.SetStartPoint(ParsedAttributes.Parse(xmlNode));
            }
            else if (xmlNode.LocalName.Equals(StringDecoder2.DecodeString(1580950319), StringComparison.OrdinalIgnoreCase))
            {
                b.SetEndPoint(ParsedAttributes.Parse(xmlNode));
            }
        }
    }

    private static void ReadAttributes(XmlNode a, XmlLoader b)
    {
        foreach (XmlAttribute xmlAttribute in a.Attributes)
        {
            if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                // A value that is negative, too large for uint or not an integer fails TryParse
                // and is ignored.
                if (uint.TryParse(xmlAttribute.Value, out uint num))
                {
                    b.SetIdentifier(num);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1580950329), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(xmlAttribute.Value, out uint num2))
                {
                    b.SetPriority(num2);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1581119378), StringComparison.OrdinalIgnoreCase))
            {
                // Only AllowDecimalPoint is permitted, so "1.5" parses, but "-1.5", "1e3", "1,000"
                // or values with surrounding spaces fail and are ignored.
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double num3))
                {
                    b.SetWeight(num3);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1580251167), StringComparison.OrdinalIgnoreCase))
            {
                // The raw attribute value is stored, including an empty string.
                b.SetLabel(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1581205709), StringComparison.OrdinalIgnoreCase))
            {
                b.SetCategory(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1581200229), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture,
                        out double num4))
                {
                    b.SetThreshold(num4);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                b.SetDescription(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.DecodeString(1580950488), StringComparison.OrdinalIgnoreCase)
                     && double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint,
                         CultureInfo.InvariantCulture, out double num5))
            {
                b.SetScale(num5);
            }
        }
    }
}
