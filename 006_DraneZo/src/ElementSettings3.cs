/*
 * Builds a settings record from an XML element. FromXml creates an empty instance and lets
 * ReadAttributes copy matching attributes into the two numeric fields and two text fields. It then
 * stores the element's inner text as the name. Attribute names are compared without regard to case
 * against strings returned by StringDecoder2, and any attribute that matches none of them is
 * ignored.
 */
using System;
using System.Globalization;

internal sealed class ElementSettings3
{
    private string name;

    private double width;

    private double height;

    private string label;

    private string source;

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal double GetWidth()
    {
        return width;
    }

    internal void SetWidth(double value)
    {
        width = value;
    }

    internal double GetHeight()
    {
        return height;
    }

    internal void SetHeight(double value)
    {
        height = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal string GetSource()
    {
        return source;
    }

    internal void SetSource(string value)
    {
        source = value;
    }

    /// <summary>
    /// The name is set after the attributes and comes from InnerText, which joins all descendant
    /// text, so an element with no text gets an empty name rather than null.
    /// </summary>
    internal static ElementSettings3 FromXml(System.Xml.XmlNode node)
    {
        ElementSettings3 settings = new ElementSettings3();
        ReadAttributes(node, settings);
        settings.SetName(node.InnerText);
        return settings;
    }

    private static void ReadAttributes(System.Xml.XmlNode node, ElementSettings3 settings)
    {
        // The branches exclude each other, so each attribute is handled by at most one setter, and
        // the first name test that matches decides which.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580565930), StringComparison.OrdinalIgnoreCase))
            {
                // Only a decimal point is permitted, with invariant culture: "12.5" parses, but
                // "-3", "1,000", " 4" or "1e3" fail and leave the width unchanged, which is 0 on a
                // new instance.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result))
                {
                    settings.SetWidth(result);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580565922), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result2))
                {
                    settings.SetHeight(result2);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951772), StringComparison.OrdinalIgnoreCase))
            {
                // Text attributes are stored exactly as read, with no trimming or checking.
                settings.SetLabel(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951763), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetSource(attribute.Value);
            }
        }
    }
}
