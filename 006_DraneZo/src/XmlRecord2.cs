/*
 * Builds a record from one XML element: two named child elements give the start and end points
 * through ParsedAttributes.Parse, and seven attributes fill priority, weight, label, category,
 * threshold, description and scale. Names are matched on LocalName ignoring case, unknown names
 * are ignored, and a repeated name overwrites the earlier value.
 */
using System;
using System.Globalization;
using System.Xml;

internal class XmlRecord2
{
    private ParsedAttributes startPoint;
    private ParsedAttributes endPoint;
    /// <summary>
    /// Stays null unless a priority attribute parses as an unsigned integer.
    /// </summary>
    private uint? priority;
    private double weight;
    private string label;
    private string category;
    private double threshold;
    private string description;
    private double scale;

    internal ParsedAttributes GetStartPoint()
    {
        return startPoint;
    }

    internal void SetStartPoint(ParsedAttributes value)
    {
        startPoint = value;
    }

    internal ParsedAttributes GetEndPoint()
    {
        return endPoint;
    }

    internal void SetEndPoint(ParsedAttributes value)
    {
        endPoint = value;
    }

    internal uint? GetPriority()
    {
        return priority;
    }

    internal void SetPriority(uint? value)
    {
        priority = value;
    }

    internal double GetWeight()
    {
        return weight;
    }

    internal void SetWeight(double value)
    {
        weight = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal string GetCategory()
    {
        return category;
    }

    internal void SetCategory(string value)
    {
        category = value;
    }

    internal double GetThreshold()
    {
        return threshold;
    }

    internal void SetThreshold(double value)
    {
        threshold = value;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal void SetDescription(string value)
    {
        description = value;
    }

    internal double GetScale()
    {
        return scale;
    }

    internal void SetScale(double value)
    {
        scale = value;
    }

    /// <summary>
    /// Children and attributes set separate fields, so the order of the two reads does not change
    /// the result.
    /// </summary>
    internal static XmlRecord2 FromXml(XmlNode node)
    {
        var info = new XmlRecord2();
        ReadChildren(node, info);
        ReadAttributes(node, info);

        return info;
    }

    private static void ReadChildren(XmlNode node, XmlRecord2 info)
    {
        // Only direct children are examined; nested elements with the same names are not visited.
        foreach (XmlNode child in node.ChildNodes)
        {
            // Matching on LocalName ignores any namespace prefix.
            if (child.LocalName.Equals(StringDecoder2.GetString(1581031032), StringComparison.OrdinalIgnoreCase))
            {
                info.SetStartPoint(ParsedAttributes.Parse(child));
                continue;
            }

            if (child.LocalName.Equals(StringDecoder2.GetString(1580950319), StringComparison.OrdinalIgnoreCase))
            {
                info.SetEndPoint(ParsedAttributes.Parse(child));
            }
        }
    }

    private static void ReadAttributes(XmlNode node, XmlRecord2 info)
    {
        // The node must carry an attribute collection; XmlNode.Attributes is null for non-element
        // nodes.
        foreach (XmlAttribute attr in node.Attributes)
        {
            if (attr.LocalName.Equals(StringDecoder2.GetString(1580950329), StringComparison.OrdinalIgnoreCase))
            {
                // Uses the current culture and integer style, so values such as -1 or 5000000000
                // fail and leave priority unchanged.
                if (uint.TryParse(attr.Value, out var priorityValue))
                {
                    info.SetPriority(priorityValue);
                }

                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
            {
                // AllowDecimalPoint alone admits digits with one '.' in invariant form: 2.5
                // parses, while -1, 1e3, 1,000 or text with surrounding spaces fail and leave
                // weight at its prior value, 0 by default.
                if (double.TryParse(attr.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var weightValue))
                {
                    info.SetWeight(weightValue);
                }

                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
            {
                // Stored as written, including an empty string.
                info.SetLabel(attr.Value);
                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
            {
                info.SetCategory(attr.Value);
                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
            {
                // Same parsing rule as weight; a rejected value leaves threshold unchanged.
                if (double.TryParse(attr.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var thresholdValue))
                {
                    info.SetThreshold(thresholdValue);
                }

                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                info.SetDescription(attr.Value);
                continue;
            }

            if (attr.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
            {
                // Same parsing rule again; for example 0.75 gives 0.75, while -0.75 keeps the
                // previous scale.
                if (double.TryParse(attr.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var scaleValue))
                {
                    info.SetScale(scaleValue);
                }
            }
        }
    }
}
