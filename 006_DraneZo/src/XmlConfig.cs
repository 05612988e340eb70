/*
 * Holds display settings read from one XML element and gives them plain getters and setters.
 * ParseConfig creates an empty config, fills sections and blocks from named child elements, then
 * sets the scalar fields from the element's attributes. Names of children, attributes and
 * enumeration words are all matched by local name, ignoring case. A value that fails to parse or
 * matches no known word is skipped, so the field keeps its default or whatever an earlier
 * attribute set. Unknown children and attributes are ignored.
 */
using System.Xml;

#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1572
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CA2211
#pragma warning disable CA2231
#pragma warning disable CS8613 
#pragma warning disable CA2227 
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8604
#pragma warning disable CS8625
internal class XmlConfig
{
    /// <summary>
    /// Filled from the children of one named child element; stays null when that child is absent.
    /// </summary>
    private XmlSectionParser[] sections;
    private ItemCollection7[] blocks;
    private string title;
    private string label;
    private bool enabled;
    private string category;
    /// <summary>
    /// Nullable so that a config without a valid priority attribute can be told apart from one with
    /// priority 0.
    /// </summary>
    private uint? priority;
    private double width;
    private AlignmentMode mode;
    private ItemKind4 alignment;
    private double offsetX;
    private double offsetY;
    private string format;
    private int depth;
    /// <summary>
    /// Returns the stored array itself, so changes made to its items are seen through this config.
    /// </summary>
    internal XmlSectionParser[] GetSections()
    {
        return this.sections;
    }
    internal void SetSections(XmlSectionParser[] value)
    {
        this.sections = value;
    }
    internal ItemCollection7[] GetBlocks()
    {
        return this.blocks;
    }
    internal void SetBlocks(ItemCollection7[] value)
    {
        this.blocks = value;
    }
    internal string GetTitle()
    {
        return this.title;
    }
    internal void SetTitle(string value)
    {
        this.title = value;
    }
    internal string GetLabel()
    {
        return this.label;
    }
    internal void SetLabel(string value)
    {
        this.label = value;
    }
    internal bool IsEnabled()
    {
        return this.enabled;
    }
    internal void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    internal string GetCategory()
    {
        return this.category;
    }
    internal void SetCategory(string value)
    {
        this.category = value;
    }
    internal uint? GetPriority()
    {
        return this.priority;
    }
    internal void SetPriority(uint? value)
    {
        this.priority = value;
    }
    internal double GetWidth()
    {
        return this.width;
    }
    internal void SetWidth(double value)
    {
        this.width = value;
    }
    internal AlignmentMode GetMode()
    {
        return this.mode;
    }
    internal void SetMode(AlignmentMode value)
    {
        this.mode = value;
    }
    internal ItemKind4 GetAlignment()
    {
        return this.alignment;
    }
    internal void SetAlignment(ItemKind4 value)
    {
        this.alignment = value;
    }
    internal double GetOffsetX()
    {
        return this.offsetX;
    }
    internal void SetOffsetX(double value)
    {
        this.offsetX = value;
    }
    internal double GetOffsetY()
    {
        return this.offsetY;
    }
    internal void SetOffsetY(double value)
    {
        this.offsetY = value;
    }
    internal string GetFormat()
    {
        return this.format;
    }
    internal void SetFormat(string value)
    {
        this.format = value;
    }
    internal int GetDepth()
    {
        return this.depth;
    }
    internal void SetDepth(int value)
    {
        this.depth = value;
    }
    /// <summary>
    /// Pass an element node: for other node kinds Attributes is null, and the loop in
    /// ParseAttributes would throw.
    /// </summary>
    internal static XmlConfig ParseConfig(XmlNode node)
    {
        XmlConfig config = new XmlConfig();
        // Children and attributes write different fields, so the two calls do not overwrite each
        // other's results.
        XmlConfig.ParseChildren(node, config);
        XmlConfig.ParseAttributes(node, config);
        return config;
    }
    private static void ParseChildren(XmlNode node, XmlConfig config)
    {
        // If the same child name appears more than once, the last one replaces the arrays set by
        // earlier ones.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetSections(PdfHelpers.ParseElements(child.ChildNodes));
                continue;
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580953257), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetBlocks(PdfHelpers.ParseItems(child.ChildNodes));
            }
        }
    }
    /// <summary>
    /// Maps the attribute value to Left, Center or Right; any other value leaves the mode unchanged
    /// rather than resetting it.
    /// </summary>
    private static void ParseMode(XmlConfig config, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1581206396), global::System.StringComparison.OrdinalIgnoreCase))
        {
            config.SetMode(AlignmentMode.Left);
        }
        else
        {
            // The Center word is looked up with the same string id that ParseAlignment uses for
            // its Center case.
            if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetMode(AlignmentMode.Center);
                return;
            }
            if (attribute.Value.Equals(StringDecoder2.GetString(1580251172), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetMode(AlignmentMode.Right);
            }
        }
    }
    /// <summary>
    /// Maps the value to Top, Center or Bottom; an unrecognized value leaves the alignment as it
    /// was.
    /// </summary>
    private static void ParseAlignment(XmlConfig config, XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580251167), global::System.StringComparison.OrdinalIgnoreCase))
        {
            config.SetAlignment(ItemKind4.Top);
        }
        else
        {
            if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetAlignment(ItemKind4.Center);
                return;
            }
            if (attribute.Value.Equals(StringDecoder2.GetString(1580251147), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetAlignment(ItemKind4.Bottom);
            }
        }
    }
    private static void ParseAttributes(XmlNode node, XmlConfig config)
    {
        // Attributes are handled in document order, so if two attributes resolve to the same
        // setting, the later valid one wins.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            // Title and label values are taken as written, including an empty string.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetTitle(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetLabel(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949914), global::System.StringComparison.OrdinalIgnoreCase))
            {
                bool enabled;
                // bool.TryParse accepts true or false in any case, with surrounding white space;
                // anything else, such as 1 or yes, leaves enabled unchanged.
                if (!bool.TryParse(attribute.Value, out enabled))
                {
                    continue;
                }
                config.SetEnabled(enabled);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952958), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetCategory(attribute.Value);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), global::System.StringComparison.OrdinalIgnoreCase))
            {
                uint priority;
                // Uses the current culture and integer style: 7 is stored, while -1, 1.5 or
                // 4294967296 fail and the earlier priority stays.
                if (!uint.TryParse(attribute.Value, out priority))
                {
                    continue;
                }
                config.SetPriority((uint?)priority);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1581119378), global::System.StringComparison.OrdinalIgnoreCase))
            {
                double width;
                // AllowDecimalPoint alone rejects a sign, white space, exponents and thousands
                // separators: 12.5 gives 12.5, but -3 or a value with a leading space is skipped.
                // InvariantCulture fixes the point as the decimal mark.
                if (!double.TryParse(attribute.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint, global::System.Globalization.CultureInfo.InvariantCulture, out width))
                {
                    continue;
                }
                config.SetWidth(width);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1581205709), global::System.StringComparison.OrdinalIgnoreCase))
            {
                XmlConfig.ParseMode(config, attribute);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951885), global::System.StringComparison.OrdinalIgnoreCase))
            {
                XmlConfig.ParseAlignment(config, attribute);
                continue;
            }
            // Unlike width, offsets may carry a sign and surrounding white space, so negative
            // offsets can be read from the attribute.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950488), global::System.StringComparison.OrdinalIgnoreCase))
            {
                double offsetX;
                // With these flags a padded value such as -4.5 surrounded by spaces reads as -4.5,
                // while 1e2 still fails because exponents are not allowed.
                if (!double.TryParse(attribute.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint | global::System.Globalization.NumberStyles.AllowLeadingSign | global::System.Globalization.NumberStyles.AllowLeadingWhite | global::System.Globalization.NumberStyles.AllowTrailingWhite, global::System.Globalization.CultureInfo.InvariantCulture, out offsetX))
                {
                    continue;
                }
                config.SetOffsetX(offsetX);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1581200229), global::System.StringComparison.OrdinalIgnoreCase))
            {
                double offsetY;
                // Parsed with the same flags as the horizontal offset.
                if (!double.TryParse(attribute.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint | global::System.Globalization.NumberStyles.AllowLeadingSign | global::System.Globalization.NumberStyles.AllowLeadingWhite | global::System.Globalization.NumberStyles.AllowTrailingWhite, global::System.Globalization.CultureInfo.InvariantCulture, out offsetY))
                {
                    continue;
                }
                config.SetOffsetY(offsetY);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950478), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetFormat(attribute.Value);
                continue;
            }
            // The test is inverted: every attribute that matched none of the names above ends up
            // here and is skipped.
            if (!attribute.LocalName.Equals(StringDecoder2.GetString(1580593946), global::System.StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            int depth;
            // Integer parse with the current culture; a sign is allowed, so -2 is stored, but 2.0
            // is skipped.
            if (!int.TryParse(attribute.Value, out depth))
            {
                continue;
            }
            config.SetDepth(depth);
        }
    }
}
#pragma warning restore CS1591
