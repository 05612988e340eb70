/*
 * Builds a configuration from one XML element: Parse creates an empty instance, fills it from the
 * element's children, then from the element's own attributes. Names are matched case-insensitively
 * against decoded strings, and an unrecognised child or attribute is skipped. Each match just
 * calls a setter, so a repeated name lets the later one win. A value that fails to parse, or an
 * enumerated value outside the recognised set, leaves the earlier setting in place.
 */
using System;
using System.Globalization;
using System.Xml;

internal class ElementConfiguration : XmlConfig
{
    /// <summary>
    /// Set from a recognised child element; stays null when that child is absent, as does
    /// _secondaryRef.
    /// </summary>
    private ParsedAttributes _primaryRef;

    private ParsedAttributes _secondaryRef;

    /// <summary>
    /// Holds a child's InnerText, which joins the text of all its descendants, so nested markup is
    /// flattened.
    /// </summary>
    private string _text;

    /// <summary>
    /// Both flags stay false unless a matching attribute parses as a boolean.
    /// </summary>
    private bool _flagA;

    private bool _flagB;

    /// <summary>
    /// Changes only when the matching attribute holds one of two recognised values; otherwise keeps
    /// default(ElementKind).
    /// </summary>
    private ElementKind _kind;

    internal ParsedAttributes GetPrimaryRef()
    {
        return _primaryRef;
    }

    internal void SetPrimaryRef(ParsedAttributes value)
    {
        _primaryRef = value;
    }

    internal ParsedAttributes GetSecondaryRef()
    {
        return _secondaryRef;
    }

    internal void SetSecondaryRef(ParsedAttributes value)
    {
        _secondaryRef = value;
    }

    internal string GetText()
    {
        return _text;
    }

    internal void SetText(string value)
    {
        _text = value;
    }

    internal bool GetFlagA()
    {
        return _flagA;
    }

    internal void SetFlagA(bool value)
    {
        _flagA = value;
    }

    internal bool GetFlagB()
    {
        return _flagB;
    }

    internal void SetFlagB(bool value)
    {
        _flagB = value;
    }

    internal ElementKind GetKind()
    {
        return _kind;
    }

    internal void SetKind(ElementKind value)
    {
        _kind = value;
    }

    internal static ElementConfiguration Parse(XmlNode xmlNode)
    {
        ElementConfiguration configuration = new ElementConfiguration();
        ParseChildren(xmlNode, configuration);
        // xmlNode must be an element, because XmlNode.Attributes is null for other node kinds and
        // the foreach in ParseAttributes would then throw.
        ParseAttributes(xmlNode, configuration);
        return configuration;
    }

    private static void ParseChildren(XmlNode xmlNode, ElementConfiguration configuration)
    {
        // All child nodes are visited, not only elements, and LocalName drops any namespace
        // prefix; the first matching branch wins.
        foreach (XmlNode child in xmlNode.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580950319), StringComparison.OrdinalIgnoreCase))
            {
                // The whole child node goes to ParsedAttributes.Parse; a later child with the same
                // name replaces this result.
                configuration.SetPrimaryRef(ParsedAttributes.Parse(child));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581031032), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetSecondaryRef(ParsedAttributes.Parse(child));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580951891), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetText(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
            {
                // Sections and blocks come from the grandchildren, passed as a node list.
                configuration.SetSections(PdfHelpers.ParseElements(child.ChildNodes));
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580953257), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetBlocks(PdfHelpers.ParseItems(child.ChildNodes));
            }
        }
    }

    /// <summary>
    /// A value matching neither string leaves the kind unchanged; the early return skips the second
    /// test once the first matches.
    /// </summary>
    private static void ParseKind(ElementConfiguration configuration, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580238432), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetKind(ElementKind.Primary);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580951929), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetKind(ElementKind.Secondary);
        }
    }

    /// <summary>
    /// Unmatched values are ignored. The center case uses the same decoded key as ParseAlignment's
    /// center case, while start and end use different keys there.
    /// </summary>
    private static void ParseMode(ElementConfiguration configuration, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1581206396), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetMode(AlignmentMode.Start);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetMode(AlignmentMode.Center);
            return;
        }

        if (attribute.Value.Equals(StringDecoder2.GetString(1580251172), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetMode(AlignmentMode.End);
        }
    }

    /// <summary>
    /// Same three-way mapping as ParseMode, onto ItemKind4, written as an else-if chain instead of
    /// early returns; the effect is the same.
    /// </summary>
    private static void ParseAlignment(ElementConfiguration configuration, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580251167), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetAlignment(ItemKind4.Start);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetAlignment(ItemKind4.Center);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580251147), StringComparison.OrdinalIgnoreCase))
        {
            configuration.SetAlignment(ItemKind4.End);
        }
    }

    private static void ParseAttributes(XmlNode xmlNode, ElementConfiguration configuration)
    {
        foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
        {
            if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1581224621), StringComparison.OrdinalIgnoreCase))
            {
                // bool.TryParse accepts true or false in any letter case with surrounding
                // whitespace; 1 or yes fails, and the flag keeps its value.
                if (bool.TryParse(xmlAttribute.Value, out var result))
                {
                    configuration.SetFlagA(result);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580238492), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(xmlAttribute.Value, out var result2))
                {
                    configuration.SetFlagB(result2);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580951822), StringComparison.OrdinalIgnoreCase))
            {
                ParseKind(configuration, xmlAttribute);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580949973), StringComparison.OrdinalIgnoreCase))
            {
                // Title, label, category and format are stored as the raw attribute text, with no
                // trimming.
                configuration.SetTitle(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetLabel(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580949914), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(xmlAttribute.Value, out var result3))
                {
                    configuration.SetEnabled(result3);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580952958), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetCategory(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
            {
                // Current culture and integer style apply, so a negative number or one above
                // 4294967295 fails and is dropped.
                if (uint.TryParse(xmlAttribute.Value, out var result4))
                {
                    configuration.SetPriority(result4);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1581119378), StringComparison.OrdinalIgnoreCase))
            {
                // Only a decimal point is allowed: 12.5 parses, but -1, a leading space, 1e3 or a
                // thousands separator fails, so width cannot be set negative here.
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var result5))
                {
                    configuration.SetWidth(result5);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1581205709), StringComparison.OrdinalIgnoreCase))
            {
                ParseMode(configuration, xmlAttribute);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580951885), StringComparison.OrdinalIgnoreCase))
            {
                ParseAlignment(configuration, xmlAttribute);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950488), StringComparison.OrdinalIgnoreCase))
            {
                // Offsets also allow a sign and surrounding whitespace, so " -3.5 " parses to
                // -3.5; exponents still fail.
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var result6))
                {
                    configuration.SetOffsetX(result6);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1581200229), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(xmlAttribute.Value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var result7))
                {
                    configuration.SetOffsetY(result7);
                }
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580950478), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetFormat(xmlAttribute.Value);
            }
            else if (xmlAttribute.LocalName.Equals(StringDecoder2.GetString(1580593946), StringComparison.OrdinalIgnoreCase) && int.TryParse(xmlAttribute.Value, out var result8))
            {
                // The default integer style and current culture apply, so 7 and -2 parse but 7.0
                // does not.
                configuration.SetDepth(result8);
            }
        }
    }
}
