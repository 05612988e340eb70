/*
 * Reads a style description from one XML element into a StyleBase, which extends XmlSettings.
 * Parse fills the object in two passes, ParseChildren first and ParseAttributes second, each
 * matching local names case-insensitively against strings looked up in StringTable5. Child
 * elements yield fill and outline objects through BorderParser, repeatable gradient stops and
 * effects collected into arrays, and sections and frames built by ChildParser. Attributes yield
 * numbers, flags, strings and three enumerations. Unknown names and values that fail to parse are
 * skipped, so the matching fields keep their prior values.
 */
using System;

internal class StyleBase : XmlSettings
{
    private BorderParser fill;

    private BorderParser outline;

    /// <summary>
    /// Parse always leaves this non-null: it holds each gradient-stop child in document order, or
    /// is empty when there are none.
    /// </summary>
    private StopItem[] gradientStops;

    /// <summary>
    /// Filled the same way from effect children, one RecordData per element in document order.
    /// </summary>
    private RecordData[] effects;

    private uint identifier;

    private double opacity;

    /// <summary>
    /// Defaults to false, so a parsed style is not visible unless its attribute parses to true.
    /// </summary>
    private bool visible;

    private bool locked;

    private double lineWidth;

    private int index;

    private int level2;

    /// <summary>
    /// Stays at the enum's default value unless ParseAlignment recognizes the attribute text.
    /// </summary>
    private FillMode2 alignment;

    private bool enabled;

    internal BorderParser GetFill()
    {
        return fill;
    }

    internal void SetFill(BorderParser value)
    {
        fill = value;
    }

    internal BorderParser GetOutline()
    {
        return outline;
    }

    internal void SetOutline(BorderParser value)
    {
        outline = value;
    }

    internal StopItem[] GetGradientStops()
    {
        return gradientStops;
    }

    internal void SetGradientStops(StopItem[] value)
    {
        gradientStops = value;
    }

    internal RecordData[] GetEffects()
    {
        return effects;
    }

    internal void SetEffects(RecordData[] value)
    {
        effects = value;
    }

    internal uint GetIdentifier()
    {
        return identifier;
    }

    internal void SetIdentifier(uint value)
    {
        identifier = value;
    }

    internal double GetOpacity()
    {
        return opacity;
    }

    internal void SetOpacity(double value)
    {
        opacity = value;
    }

    internal bool GetVisible()
    {
        return visible;
    }

    internal void SetVisible(bool value)
    {
        visible = value;
    }

    internal bool GetLocked()
    {
        return locked;
    }

    internal void SetLocked(bool value)
    {
        locked = value;
    }

    internal double GetLineWidth()
    {
        return lineWidth;
    }

    internal void SetLineWidth(double value)
    {
        lineWidth = value;
    }

    internal int GetIndex()
    {
        return index;
    }

    internal void SetIndex(int value)
    {
        index = value;
    }

    internal int GetLevel2()
    {
        return level2;
    }

    internal void SetLevel2(int value)
    {
        level2 = value;
    }

    internal FillMode2 GetAlignment()
    {
        return alignment;
    }

    internal void SetAlignment(FillMode2 value)
    {
        alignment = value;
    }

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// node must be an element, because ParseAttributes iterates node.Attributes, which is null for
    /// other node kinds.
    /// </summary>
    internal static StyleBase Parse(System.Xml.XmlNode node)
    {
        var task = new StyleBase();
        ParseChildren(node, task);
        ParseAttributes(node, task);
        return task;
    }

    private static void ParseChildren(System.Xml.XmlNode node, StyleBase style)
    {
        // Stops and effects may repeat, so they are gathered in lists and turned into arrays after
        // the loop, while single-valued children simply overwrite their field.
        var list = new System.Collections.Generic.List<StopItem>();
        var list2 = new System.Collections.Generic.List<RecordData>();
        foreach (System.Xml.XmlNode item in node.ChildNodes)
        {
            // The first test uses if/else and the rest use continue; both forms stop at the first
            // matching name, so each child feeds at most one setter.
            if (item.LocalName.Equals(StringTable5.Lookup(-844292748), StringComparison.OrdinalIgnoreCase))
            {
                // BorderParser.Parse receives the whole child element, so that element's own
                // attributes and children are read there.
                style.SetFill(BorderParser.Parse(item));
            }
            else
            {
                if (item.LocalName.Equals(StringTable5.Lookup(-844457090), StringComparison.OrdinalIgnoreCase))
                {
                    style.SetOutline(BorderParser.Parse(item));
                    continue;
                }

                if (item.LocalName.Equals(StringTable5.Lookup(-844455582), StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(StopItem.FromXml(item));
                    continue;
                }

                if (item.LocalName.Equals(StringTable5.Lookup(-844455568), StringComparison.OrdinalIgnoreCase))
                {
                    list2.Add(RecordData.Parse(item));
                    continue;
                }

                if (item.LocalName.Equals(StringTable5.Lookup(-844363481), StringComparison.OrdinalIgnoreCase))
                {
                    // Only the direct children of this element go to ChildParser; the element
                    // itself and its attributes are not passed.
                    style.SetSections(ChildParser.cemp(item.ChildNodes));
                    continue;
                }

                if (item.LocalName.Equals(StringTable5.Lookup(-844455684), StringComparison.OrdinalIgnoreCase))
                {
                    style.SetFrames(ChildParser.cemq(item.ChildNodes));
                }
            }
        }

        style.SetGradientStops(list.ToArray());
        // Both arrays are set even when empty, which is what keeps them non-null after Parse.
        style.SetEffects(list2.ToArray());
    }

    /// <summary>
    /// Compares the value against eleven strings in order, ignoring case, and stops at the first
    /// match; a value matching none leaves the alignment unchanged instead of throwing.
    /// </summary>
    private static void ParseAlignment(StyleBase style, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-844755877), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.TopLeft);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844696548), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.Top);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844145939), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.TopRight);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844697098), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.Left);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844694320), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.Center);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844695307), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.Right);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844694662), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.BottomLeft);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844455679), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.Bottom);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844693098), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.BottomRight);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844455657), StringComparison.OrdinalIgnoreCase))
        {
            style.SetAlignment(FillMode2.Stretch);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844455651), StringComparison.OrdinalIgnoreCase))
        {
            // Tile is the last candidate; after it the method returns with no fallback value
            // applied.
            style.SetAlignment(FillMode2.Tile);
        }
    }

    /// <summary>
    /// Recognizes three values mapped to LineCap2.Flat, Round and Square, ignoring case; any other
    /// value is dropped and SetMode is not called.
    /// </summary>
    private static void ParseMode(StyleBase style, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-844184696), StringComparison.OrdinalIgnoreCase))
        {
            style.SetMode(LineCap2.Flat);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            style.SetMode(LineCap2.Round);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-845079303), StringComparison.OrdinalIgnoreCase))
        {
            style.SetMode(LineCap2.Square);
        }
    }

    /// <summary>
    /// Same pattern for text alignment: three values become TextAlign.Left, Center or Right through
    /// SetKind, and unrecognized values are dropped.
    /// </summary>
    private static void ParseKind(StyleBase style, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringTable5.Lookup(-845079328), StringComparison.OrdinalIgnoreCase))
        {
            style.SetKind(TextAlign.Left);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-844913367), StringComparison.OrdinalIgnoreCase))
        {
            style.SetKind(TextAlign.Center);
            return;
        }

        if (attribute.Value.Equals(StringTable5.Lookup(-845079332), StringComparison.OrdinalIgnoreCase))
        {
            style.SetKind(TextAlign.Right);
        }
    }

    private static void ParseAttributes(System.Xml.XmlNode node, StyleBase style)
    {
        // Each attribute is handled by the first name it matches. Typed values are stored only
        // when TryParse succeeds, so bad input leaves the previous value rather than raising an
        // exception.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844735422), StringComparison.OrdinalIgnoreCase))
            {
                // Integer style under the current culture: "42" parses, while "-1", "4.2" or a
                // value above uint.MaxValue fails.
                if (uint.TryParse(attribute.Value, out var result))
                {
                    style.SetIdentifier(result);
                }

                continue;
            }

            if (attribute.LocalName.Equals(StringTable5.Lookup(-844739591), StringComparison.OrdinalIgnoreCase))
            {
                // Only digits with an optional decimal point are accepted, in the invariant
                // culture: "0.5" is stored, while "-0.5", "1e-1" and "0,5" are rejected. No range
                // is enforced, so "2.5" is stored as is.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result2))
                {
                    style.SetOpacity(result2);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844220893), StringComparison.OrdinalIgnoreCase))
            {
                // bool.TryParse accepts "true" or "false" in any letter case with surrounding
                // whitespace; "1" or "yes" fail and leave the flag unchanged.
                if (bool.TryParse(attribute.Value, out var result3))
                {
                    style.SetVisible(result3);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-845079711), StringComparison.OrdinalIgnoreCase))
            {
                // Locked follows the same bool rules and stays false unless the attribute parses.
                if (bool.TryParse(attribute.Value, out var result4))
                {
                    style.SetLocked(result4);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455646), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result5))
                {
                    style.SetLineWidth(result5);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455627), StringComparison.OrdinalIgnoreCase))
            {
                // This attribute and level2 go through int.TryParse, so negative numbers are
                // accepted here, unlike in the double attributes.
                if (int.TryParse(attribute.Value, out var result6))
                {
                    style.SetIndex(result6);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455487), StringComparison.OrdinalIgnoreCase))
            {
                if (int.TryParse(attribute.Value, out var result7))
                {
                    style.SetLevel2(result7);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844877664), StringComparison.OrdinalIgnoreCase))
            {
                ParseAlignment(style, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844715348), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out var result8))
                {
                    style.SetEnabled(result8);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457688), StringComparison.OrdinalIgnoreCase))
            {
                // String attributes such as this one are stored verbatim, with no trimming or
                // checking.
                style.SetLabel(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
            {
                style.SetAuthor(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457495), StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out var result9))
                {
                    style.SetFlag(result9);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844454579), StringComparison.OrdinalIgnoreCase))
            {
                style.SetCode(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455808), StringComparison.OrdinalIgnoreCase))
            {
                if (uint.TryParse(attribute.Value, out var result10))
                {
                    // Version uses the same unsigned parse as the identifier, so negative text
                    // leaves it untouched.
                    style.SetVersion(result10);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), StringComparison.OrdinalIgnoreCase))
            {
                // Placement4 looks up this same StringTable5 key for its rotation attribute.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result11))
                {
                    style.SetScale(result11);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), StringComparison.OrdinalIgnoreCase))
            {
                // The name key here matches Placement4's unitY attribute, but the value is read as
                // a line cap through ParseMode rather than kept as text.
                ParseMode(style, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844455792), StringComparison.OrdinalIgnoreCase))
            {
                ParseKind(style, attribute);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), StringComparison.OrdinalIgnoreCase))
            {
                // Rate and the following offset use the same restricted double parse as opacity,
                // so signed values are dropped.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result12))
                {
                    style.SetRate(result12);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), StringComparison.OrdinalIgnoreCase))
            {
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out var result13))
                {
                    style.SetOffset(result13);
                }
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), StringComparison.OrdinalIgnoreCase))
            {
                style.SetNote(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844868219), StringComparison.OrdinalIgnoreCase) && int.TryParse(attribute.Value, out var result14))
            {
                style.SetLevel(result14);
            }
        }
    }
}
