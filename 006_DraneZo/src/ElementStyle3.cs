/*
 * Builds an element style from one XML node by reading a geometry child plus width, height and
 * anchor attributes. Parse creates the object, fills it from child nodes first and attributes
 * second, and returns it. Names are compared ignoring case, and a value that does not match or
 * parse leaves its field unchanged.
 */
using System;
using System.Xml;

internal sealed class ElementStyle3
{
    private BorderParser geometry;
    private double width;
    private double height;
    /// <summary>
    /// Stays null unless an anchor attribute matches one of the three recognised values.
    /// </summary>
    private AnchorMode? anchor;

    internal BorderParser GetGeometry() => geometry;
    internal void SetGeometry(BorderParser value) => geometry = value;
    internal double GetWidth() => width;
    internal void SetWidth(double value) => width = value;
    internal double GetHeight() => height;
    internal void SetHeight(double value) => height = value;
    internal AnchorMode? GetAnchor() => anchor;
    internal void SetAnchor(AnchorMode? value) => anchor = value;

    internal static ElementStyle3 Parse(XmlNode node)
    {
        ElementStyle3 textDecorationElement = new ElementStyle3();
        // Children are read before attributes, but they touch different fields, so the order does
        // not change the result.
        ParseChildren(node, textDecorationElement);
        ParseAttributes(node, textDecorationElement);
        return textDecorationElement;
    }

    private static void ParseChildren(XmlNode node, ElementStyle3 textDecorationElement)
    {
        // When several children match, each one is parsed and the last one's geometry is kept.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringTable5.Lookup(-844739952), StringComparison.OrdinalIgnoreCase))
            {
                textDecorationElement.SetGeometry(BorderParser.cutg(child));
            }
        }
    }

    private static void ParseAnchor(ElementStyle3 textDecorationElement, XmlAttribute attr)
    {
        // Matching ignores case; a value matching none of the three leaves the anchor as it was,
        // which is null for a fresh object.
        if (attr.Value.Equals(StringTable5.Lookup(-844755877), StringComparison.OrdinalIgnoreCase))
        {
            textDecorationElement.SetAnchor(AnchorMode.fivb);
        }
        else if (attr.Value.Equals(StringTable5.Lookup(-844736497), StringComparison.OrdinalIgnoreCase))
        {
            textDecorationElement.SetAnchor(AnchorMode.fivc);
        }
        else if (attr.Value.Equals(StringTable5.Lookup(-844753496), StringComparison.OrdinalIgnoreCase))
        {
            textDecorationElement.SetAnchor(AnchorMode.fivd);
        }
    }

    private static void ParseAttributes(XmlNode node, ElementStyle3 textDecorationElement)
    {
        // An attribute that appears twice overwrites the earlier value, because the loop runs in
        // document order.
        foreach (XmlAttribute attr in node.Attributes)
        {
            if (attr.LocalName.Equals(StringTable5.Lookup(-844883963), StringComparison.OrdinalIgnoreCase))
            {
                // NumberStyles.AllowDecimalPoint alone rejects signs, exponents and surrounding
                // whitespace, so "12.5" parses but "-3" or " 4" fails and width stays 0.
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out double width))
                {
                    textDecorationElement.SetWidth(width);
                }
            }
            else if (attr.LocalName.Equals(StringTable5.Lookup(-844883955), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out double height))
                {
                    textDecorationElement.SetHeight(height);
                }
            }
            else if (attr.LocalName.Equals(StringTable5.Lookup(-844454666), StringComparison.OrdinalIgnoreCase))
            {
                ParseAnchor(textDecorationElement, attr);
            }
        }
    }
}
