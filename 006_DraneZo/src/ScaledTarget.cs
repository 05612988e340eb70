/*
 * Builds a ScaledTarget from an XML node, holding a parsed target and an optional scale. Parse
 * reads the child elements first and then the attributes of the same node.
 */
using System;
using System.Globalization;
using System.Xml;

#nullable disable
internal sealed class ScaledTarget
{
    private ParsedAttributes _viewBox;

    private double? _version;

    internal ParsedAttributes GetTarget()
    {
        return _viewBox;
    }

    internal void SetTarget(ParsedAttributes value)
    {
        _viewBox = value;
    }

    internal double? GetScale()
    {
        return _version;
    }

    internal void SetScale(double? value)
    {
        _version = value;
    }

    internal static ScaledTarget Parse(XmlNode node)
    {
        ScaledTarget result;

        result = new ScaledTarget();
        ParseChildren(node, result);
        ParseAttributes(node, result);
        return result;
    }

    private static void ParseChildren(XmlNode node, ScaledTarget target)
    {
        // Each child whose local name matches, ignoring case, replaces the target, so the last
        // matching child wins; with no match, the target stays null.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580723133), StringComparison.OrdinalIgnoreCase))
            {
                target.SetTarget(ParsedAttributes.Parse(childNode));
            }
        }
    }

    private static void ParseAttributes(XmlNode node, ScaledTarget target)
    {
        double result;

        foreach (XmlAttribute attribute in node.Attributes)
        {
            // Only digits and a decimal point in invariant culture are accepted: "1.5" parses,
            // while "-1" or "1e3" fail and leave the scale unchanged. A later valid match
            // overwrites an earlier one.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950262), StringComparison.OrdinalIgnoreCase) && double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out result))
            {
                target.SetScale(result);
            }
        }
    }
}
