/*
 * Builds shape settings from an XML node: a matching child element becomes the parsed model, and
 * three attributes, compared by local name ignoring case, set width, height and alignment.
 * Children are read before attributes, and anything unmatched or unparsable leaves its field at
 * its default, which is zero for sizes and null for alignment.
 */
using System;
using System.Globalization;

internal sealed class ShapeSettings2
{
    private ParsedAttributes model;
    private double width;
    private double height;

    /// <summary>
    /// Stays null until an attribute value matches one of the three alignment names.
    /// </summary>
    private Nullable<ShapeAlignment> alignment;

    internal ParsedAttributes GetModel()
    {
        return model;
    }

    internal void SetModel(ParsedAttributes value)
    {
        model = value;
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

    internal Nullable<ShapeAlignment> GetAlignment()
    {
        return alignment;
    }

    internal void SetAlignment(Nullable<ShapeAlignment> value)
    {
        alignment = value;
    }

    internal static ShapeSettings2 FromXmlNode(System.Xml.XmlNode node)
    {
        ShapeSettings2 settings = new ShapeSettings2();
        ReadChildNodes(node, settings);
        ReadAttributes(node, settings);
        return settings;
    }

    private static void ReadChildNodes(System.Xml.XmlNode node, ShapeSettings2 settings)
    {
        foreach (System.Xml.XmlNode item in node.ChildNodes)
        {
            // Each matching child is parsed in turn, so the last one wins.
            if (item.LocalName.Equals(StringDecoder2.GetString(1580723133), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetModel(ParsedAttributes.Parse(item));
            }
        }
    }

    /// <summary>
    /// A value that matches none of the three names leaves the alignment as it was.
    /// </summary>
    private static void ApplyAlignment(ShapeSettings2 settings, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580706923), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetAlignment(ShapeAlignment.Left);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580726572), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetAlignment(ShapeAlignment.Center);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580708995), StringComparison.OrdinalIgnoreCase))
        {
            settings.SetAlignment(ShapeAlignment.Right);
        }
    }

    private static void ReadAttributes(System.Xml.XmlNode node, ShapeSettings2 settings)
    {
        System.Xml.XmlAttribute xmlAttribute = null;
        // Expects an element node, since XmlNode.Attributes is null for non-element nodes and the
        // foreach would then throw.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            xmlAttribute = attribute;
            // The first name tested selects width, which the final else branch handles; repeated
            // attributes overwrite earlier ones.
            if (!xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580565930), StringComparison.OrdinalIgnoreCase))
            {
                if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580565922), StringComparison.OrdinalIgnoreCase))
                {
                    // AllowDecimalPoint alone accepts only digits with an optional invariant
                    // point: "12.5" parses, while "-3", "1e2" or " 4" fail and leave the height
                    // untouched.
                    if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result2))
                    {
                        settings.SetHeight(result2);
                    }
                }
                else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950167), StringComparison.OrdinalIgnoreCase))
                {
                    ApplyAlignment(settings, xmlAttribute);
                }
            }
            else if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result))
            {
                settings.SetWidth(result);
            }
        }
    }
}
