/*
 * Builds a placement description from one XML element. Child elements supply an anchor and an
 * offset, each handed to BorderParser, and attributes supply a z-order, rotation, two unit
 * strings, horizontal and vertical scale, and a tag. Parse creates the object and fills it through
 * ParseChildren and then ParseAttributes, which only write fields through the setters. Names are
 * compared case-insensitively against strings from StringTable5, and anything unmatched or
 * unparsable is skipped.
 */
using System;

internal class Placement4
{
    private BorderParser anchor;

    private BorderParser offset;

    /// <summary>
    /// Nullable so that an absent or unparsable z-order stays null and can be told apart from an
    /// explicit zero.
    /// </summary>
    private System.Nullable<uint> zOrder;

    private double rotation;

    private string unitX;

    private string unitY;

    /// <summary>
    /// Like scaleY and rotation, this keeps the double default of 0, not 1, when its attribute is
    /// missing or fails to parse.
    /// </summary>
    private double scaleX;

    private string tag;

    private double scaleY;

    internal BorderParser GetAnchor()
    {
        return anchor;
    }

    internal void SetAnchor(BorderParser value)
    {
        anchor = value;
    }

    internal BorderParser GetOffset()
    {
        return offset;
    }

    internal void SetOffset(BorderParser value)
    {
        offset = value;
    }

    internal System.Nullable<uint> GetZOrder()
    {
        return zOrder;
    }

    internal void SetZOrder(System.Nullable<uint> value)
    {
        zOrder = value;
    }

    internal double GetRotation()
    {
        return rotation;
    }

    internal void SetRotation(double value)
    {
        rotation = value;
    }

    internal string GetUnitX()
    {
        return unitX;
    }

    internal void SetUnitX(string value)
    {
        unitX = value;
    }

    internal string GetUnitY()
    {
        return unitY;
    }

    internal void SetUnitY(string value)
    {
        unitY = value;
    }

    internal double GetScaleX()
    {
        return scaleX;
    }

    internal void SetScaleX(double value)
    {
        scaleX = value;
    }

    internal string GetTag()
    {
        return tag;
    }

    internal void SetTag(string value)
    {
        tag = value;
    }

    internal double GetScaleY()
    {
        return scaleY;
    }

    internal void SetScaleY(double value)
    {
        scaleY = value;
    }

    /// <summary>
    /// node must be an element, because XmlNode.Attributes is null for other node kinds and
    /// ParseAttributes would then throw NullReferenceException.
    /// </summary>
    internal static Placement4 Parse(System.Xml.XmlNode node)
    {
        var result = new Placement4();
        ParseChildren(node, result);
        ParseAttributes(node, result);
        return result;
    }

    private static void ParseChildren(System.Xml.XmlNode node, Placement4 placement)
    {
        // Each match overwrites its field, so a repeated child element means the last one wins;
        // other child elements are ignored.
        foreach (System.Xml.XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringTable5.Lookup(-844292748), StringComparison.OrdinalIgnoreCase))
            {
                placement.SetAnchor(BorderParser.Parse(childNode));
                continue;
            }

            if (childNode.LocalName.Equals(StringTable5.Lookup(-844457090), StringComparison.OrdinalIgnoreCase))
            {
                placement.SetOffset(BorderParser.Parse(childNode));
            }
        }
    }

    private static void ParseAttributes(System.Xml.XmlNode node, Placement4 placement)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457204), StringComparison.OrdinalIgnoreCase))
            {
                // uint.TryParse uses integer style under the current culture, so "7" is stored
                // while "-1" or "2.5" fail and leave the z-order null.
                if (uint.TryParse(attribute.Value, out var result))
                {
                    placement.SetZOrder(result);
                }

                continue;
            }

            if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
            {
                // AllowDecimalPoint alone, with the invariant culture, permits digits and one
                // point: "12.5" parses, but "-12.5", " 12.5", "1e2" and "12,5" fail and rotation
                // stays 0.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result2))
                {
                    placement.SetRotation(result2);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
            {
                // Unit strings are stored verbatim, without any check.
                placement.SetUnitX(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
            {
                placement.SetUnitY(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result3))
                {
                    placement.SetScaleX(result3);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
            {
                placement.SetTag(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase) && double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result4))
            {
                placement.SetScaleY(result4);
            }
        }
    }
}
