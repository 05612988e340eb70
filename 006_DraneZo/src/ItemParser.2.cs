/*
 * Builds an ItemParser, a ReportStyle subtype, from an XML element by reading child elements first
 * and then attributes. Element and attribute names come from the string table and are compared
 * ignoring case, so each recognized name routes its value to one setter and unknown names are
 * ignored. Numeric and boolean values go through TryParse, so a malformed or out-of-range value
 * leaves that property as it was instead of throwing. The sequence number is the one field held
 * here; every other setter belongs to the base type.
 */
using System;
using System.Globalization;
using System.Xml;

internal sealed class ItemParser : ReportStyle
{
    /// <summary>
    /// This field stays 0 unless the matching attribute parses as a uint.
    /// </summary>
    private uint sequenceNumber;

    internal uint GetSequenceNumber() => this.sequenceNumber;

    internal void SetSequenceNumber(uint value) => this.sequenceNumber = value;

    internal static ItemParser FromXml(XmlNode node)
    {
        ItemParser parser = new ItemParser();
        // Children are applied before attributes, and the parser is returned even if nothing
        // matched.
        ItemParser.ReadChildNodes(node, parser);
        ItemParser.ReadAttributes(node, parser);
        return parser;
    }

    private static void ReadChildNodes(XmlNode node, ItemParser target)
    {
        // For each child, only the first branch whose name matches runs; children with other names
        // are skipped.
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844740035), StringComparison.OrdinalIgnoreCase))
                target.SetStyleDefinition(ShapeNode.Parse(xmlNode));
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
                target.fugg(ChildParser.cemp(xmlNode.ChildNodes));
            else if (xmlNode.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
                target.fugi(ChildParser.cemq(xmlNode.ChildNodes));
        }
    }

    private static void ApplyLineCap(ItemParser target, XmlAttribute attribute)
    {
        // Values other than the three recognized ones leave the line cap untouched; the same
        // string-table entry selects Center here and in ApplyTextAlign.
        if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
            target.fugw(LineCap2.Top);
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
            target.fugw(LineCap2.Center);
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
            target.fugw(LineCap2.Bottom);
    }

    private static void ApplyTextAlign(ItemParser target, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
            target.fugy(TextAlign.Left);
        else if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
            target.fugy(TextAlign.Center);
        else if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
            target.fugy(TextAlign.Right);
    }

    private static void ReadAttributes(XmlNode node, ItemParser target)
    {
        // Each attribute is matched against at most one name, checked in this order.
        foreach (XmlAttribute xmlAttribute in node.Attributes)
        {
            if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845035548), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                // uint.TryParse rejects negative numbers and values above 4294967295, so for
                // example "-1" leaves the sequence number at 0.
                if (uint.TryParse(xmlAttribute.Value, out result))
                    target.SetSequenceNumber(result);
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457454), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                if (uint.TryParse(xmlAttribute.Value, out result))
                    target.SetNumber(result);
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844455771), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                // Start and end indexes are stored as nullable uints; an absent or unparseable
                // attribute leaves whatever was set before.
                if (uint.TryParse(xmlAttribute.Value, out result))
                    target.SetStartIndex(new uint?(result));
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-845034356), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                if (uint.TryParse(xmlAttribute.Value, out result))
                    target.SetEndIndex(new uint?(result));
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
                target.fugk(xmlAttribute.Value);
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
                target.fugm(xmlAttribute.Value);
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
            {
                bool result;
                // bool.TryParse accepts only "true" or "false" in any case, with surrounding
                // whitespace allowed; "1" or "yes" is ignored.
                if (bool.TryParse(xmlAttribute.Value, out result))
                    target.fugo(result);
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
                target.fugq(xmlAttribute.Value);
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
            {
                uint result;
                if (uint.TryParse(xmlAttribute.Value, out result))
                    target.fugs(new uint?(result));
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                // With only AllowDecimalPoint and the invariant culture, "1.5" parses to 1.5,
                // while "-1.5", "1,5", "1e3" and padded values are rejected.
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider)CultureInfo.InvariantCulture, out result))
                    target.fugu(result);
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
                ItemParser.ApplyLineCap(target, xmlAttribute);
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
                ItemParser.ApplyTextAlign(target, xmlAttribute);
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider)CultureInfo.InvariantCulture, out result))
                    target.fuha(result);
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
            {
                double result;
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, (IFormatProvider)CultureInfo.InvariantCulture, out result))
                    target.fuhc(result);
            }
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
                target.fuhe(xmlAttribute.Value);
            else if (xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase))
            {
                int result;
                // Unlike the other integers, this value is a signed int, so negative values are
                // accepted.
                if (int.TryParse(xmlAttribute.Value, out result))
                    target.fuhg(result);
            }
        }
    }
}
