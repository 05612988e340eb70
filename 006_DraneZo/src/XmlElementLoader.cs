using System;
using System.Globalization;

/// <summary>
/// Hyperlink settings read from one XML element. The identifier is the one field this class adds.
/// </summary>
internal sealed class XmlElementLoader : ShapeHyperlink
{
    private uint identifier;

    internal uint GetIdentifier()
    {
        return identifier;
    }

    internal void SetIdentifier(uint value)
    {
        identifier = value;
    }

    /// <summary>
    /// Children are read before attributes. Neither step depends on the other's results.
    /// </summary>
    internal static XmlElementLoader Load(System.Xml.XmlNode node)
    {
        XmlElementLoader loader = new XmlElementLoader();
        LoadChildren(node, loader);
        LoadAttributes(node, loader);
        return loader;
    }

    /// <summary>
    /// Names are matched without regard to case. Unknown children are ignored, and a repeated child
    /// overwrites the one read before it.
    /// </summary>
    private static void LoadChildren(System.Xml.XmlNode node, XmlElementLoader loader)
    {
        foreach (System.Xml.XmlNode item in node.ChildNodes)
        {
            if (item.LocalName.Equals(StringDecoder2.GetString(1580723166), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetTarget(ElementSettings.FromXml(item));
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetSections(PdfHelpers.ParseElements(item.ChildNodes));
            }
            else if (item.LocalName.Equals(StringDecoder2.GetString(1580953257), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetBlocks(PdfHelpers.ParseItems(item.ChildNodes));
            }
        }
    }

    /// <summary>
    /// Unrecognised values leave the mode as it was, so there is no error and no reset.
    /// </summary>
    private static void ApplyMode(XmlElementLoader loader, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1581206396), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetMode(AlignmentMode.Sequential);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetMode(AlignmentMode.Grouped);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580251172), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetMode(AlignmentMode.Overlapping);
        }
    }

    /// <summary>
    /// One decoded string is shared with ApplyMode and maps to Group here. Unknown values leave the
    /// alignment unchanged.
    /// </summary>
    private static void ApplyAlignment(XmlElementLoader loader, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetAlignment(ItemKind4.Single);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetAlignment(ItemKind4.Group);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580251147), StringComparison.OrdinalIgnoreCase))
        {
            loader.SetAlignment(ItemKind4.Overlay);
        }
    }

    /// <summary>
    /// Values that fail to parse are skipped silently, so the previous or default value stays. If a
    /// name repeats, the last valid value wins.
    /// </summary>
    private static void LoadAttributes(System.Xml.XmlNode node, XmlElementLoader loader)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var result))
                {
                    loader.SetIdentifier(result);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949555), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var result2))
                {
                    loader.SetShapeId(result2);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951878), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var result3))
                {
                    loader.SetStartSlide(result3);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231431), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var result4))
                {
                    loader.SetEndSlide(result4);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetTitle(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetLabel(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out var result5))
                {
                    loader.SetEnabled(result5);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetCategory(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var result6))
                {
                    loader.SetPriority(result6);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
            {
                // The number style allows only a decimal point with invariant culture, so a sign,
                // exponent, thousands separator or surrounding spaces make the parse fail. For
                // example, "-1.5" is rejected.
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result7))
                {
                    loader.SetWidth(result7);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
            {
                ApplyMode(loader, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951885), StringComparison.OrdinalIgnoreCase))
            {
                ApplyAlignment(loader, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var result8))
                {
                    loader.SetOffsetX(result8);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var result9))
                {
                    loader.SetOffsetY(result9);
                }
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                loader.SetFormat(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out var result10))
            {
                loader.SetDepth(result10);
            }
        }
    }
}
