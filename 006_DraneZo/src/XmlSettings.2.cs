/*
 * Settings object filled from one XML node. FromXml reads child elements first, then attributes,
 * and each recognised name sets one field through its setter. Names are matched by LocalName with
 * ordinal, case-insensitive comparison, so namespace prefixes are ignored. Unknown names and
 * values that fail to parse are skipped, so the field keeps its default (null, false, 0 or an
 * empty nullable). When a name occurs more than once, the last occurrence wins.
 */
#nullable enable

internal class XmlSettings
{
    /// <summary>
    /// Set from the child nodes of a "CMap" child element via ChildParser.cemp.
    /// </summary>
    private NodeContentReader[] sections;
    /// <summary>
    /// Set from the child nodes of an "Encoding" child element via ChildParser.cemq.
    /// </summary>
    private aahf[] frames;
    /// <summary>
    /// Filled from the "Path" attribute.
    /// </summary>
    private global::System.String label;
    /// <summary>
    /// Filled from the "CMapName" attribute.
    /// </summary>
    private global::System.String author;
    /// <summary>
    /// Filled from "Enable" only when it parses as a Boolean.
    /// </summary>
    private global::System.Boolean flag;
    /// <summary>
    /// Holds the raw "LineWidth" text, unparsed.
    /// </summary>
    private global::System.String code;
    /// <summary>
    /// Filled from "Width" only when it parses as an unsigned integer; otherwise it stays null.
    /// </summary>
    private global::System.Nullable<global::System.UInt32> version;
    /// <summary>
    /// Filled from "Ascent".
    /// </summary>
    private global::System.Double scale;
    /// <summary>
    /// Filled from "LineType" through ReadMode.
    /// </summary>
    private LineCap2 mode;
    /// <summary>
    /// Filled from "Alignment" through ReadKind.
    /// </summary>
    private TextAlign kind;
    /// <summary>
    /// Filled from "WidthPercentage".
    /// </summary>
    private global::System.Double rate;
    /// <summary>
    /// Filled from "HeightPercentage".
    /// </summary>
    private global::System.Double offset;
    /// <summary>
    /// Holds the raw "WordSpacing" text.
    /// </summary>
    private global::System.String note;
    /// <summary>
    /// Filled from "CharacterSpacing" only when it parses as an Int32.
    /// </summary>
    private global::System.Int32 level;

    internal NodeContentReader[] GetSections()
    {
        var self = this;
        return self.sections;
    }

    internal void SetSections(NodeContentReader[] value)
    {
        sections = value;
    }

    internal aahf[] GetFrames()
    {
        var self = this;
        return self.frames;
    }

    internal void SetFrames(aahf[] value)
    {
        frames = value;
    }

    internal global::System.String GetLabel()
    {
        var self = this;
        return self.label;
    }

    internal void SetLabel(global::System.String value)
    {
        label = value;
    }

    internal global::System.String GetAuthor()
    {
        var self = this;
        return self.author;
    }

    internal void SetAuthor(global::System.String value)
    {
        author = value;
    }

    internal global::System.Boolean GetFlag()
    {
        var self = this;
        return self.flag;
    }

    internal void SetFlag(global::System.Boolean value)
    {
        flag = value;
    }

    internal global::System.String GetCode()
    {
        var self = this;
        return self.code;
    }

    internal void SetCode(global::System.String value)
    {
        code = value;
    }

    internal global::System.Nullable<global::System.UInt32> GetVersion()
    {
        var self = this;
        return self.version;
    }

    internal void SetVersion(global::System.Nullable<global::System.UInt32> value)
    {
        version = value;
    }

    internal global::System.Double GetScale()
    {
        var self = this;
        return self.scale;
    }

    internal void SetScale(global::System.Double value)
    {
        scale = value;
    }

    internal LineCap2 GetMode()
    {
        var self = this;
        return self.mode;
    }

    internal void SetMode(LineCap2 value)
    {
        mode = value;
    }

    internal TextAlign GetKind()
    {
        var self = this;
        return self.kind;
    }

    internal void SetKind(TextAlign value)
    {
        kind = value;
    }

    internal global::System.Double GetRate()
    {
        var self = this;
        return self.rate;
    }

    internal void SetRate(global::System.Double value)
    {
        rate = value;
    }

    internal global::System.Double GetOffset()
    {
        var self = this;
        return self.offset;
    }

    internal void SetOffset(global::System.Double value)
    {
        offset = value;
    }

    internal global::System.String GetNote()
    {
        var self = this;
        return self.note;
    }

    internal void SetNote(global::System.String value)
    {
        note = value;
    }

    internal global::System.Int32 GetLevel()
    {
        var self = this;
        return self.level;
    }

    internal void SetLevel(global::System.Int32 value)
    {
        level = value;
    }

    internal static XmlSettings FromXml(global::System.Xml.XmlNode node)
    {
        var result = new XmlSettings();

        // Children and attributes set separate fields, so the order of these two reads does not
        // affect the result.
        ReadChildren(node, result);
        ReadAttributes(node, result);

        return result;
    }

    private static void ReadChildren(global::System.Xml.XmlNode node, XmlSettings settings)
    {
        foreach (global::System.Xml.XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals("CMap", global::System.StringComparison.OrdinalIgnoreCase))
            {
                // The parsed array replaces any earlier one, so with several CMap children only
                // the last counts.
                settings.SetSections(ChildParser.cemp(child.ChildNodes));
            }
            else if (child.LocalName.Equals("Encoding", global::System.StringComparison.OrdinalIgnoreCase))
            {
                settings.SetFrames(ChildParser.cemq(child.ChildNodes));
            }
        }
    }

    private static void ReadMode(XmlSettings settings, global::System.Xml.XmlAttribute attribute)
    {
        // "Fixed" maps to LineBottom, "Proportional" to LineTop and "Dynamic" to Middle. Any other
        // value leaves mode unchanged.
        if (attribute.Value.Equals("Fixed", global::System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetMode(LineCap2.LineBottom);
        }
        else if (attribute.Value.Equals("Proportional", global::System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetMode(LineCap2.LineTop);
        }
        else if (attribute.Value.Equals("Dynamic", global::System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetMode(LineCap2.Middle);
        }
    }

    private static void ReadKind(XmlSettings settings, global::System.Xml.XmlAttribute attribute)
    {
        // The names map one to one onto TextAlign members. An unrecognised value leaves kind at
        // its default.
        if (attribute.Value.Equals("Left", global::System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(TextAlign.Left);
        }
        else if (attribute.Value.Equals("Right", global::System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(TextAlign.Right);
        }
        else if (attribute.Value.Equals("Center", global::System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind(TextAlign.Center);
        }
    }

    private static void ReadAttributes(global::System.Xml.XmlNode node, XmlSettings settings)
    {
        // The node should be an element: XmlNode.Attributes is null for other node types, and
        // enumerating it would then throw.
        foreach (global::System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals("Path", global::System.StringComparison.OrdinalIgnoreCase))
            {
                settings.SetLabel(attribute.Value);
            }
            else if (attribute.LocalName.Equals("CMapName", global::System.StringComparison.OrdinalIgnoreCase))
            {
                settings.SetAuthor(attribute.Value);
            }
            else if (attribute.LocalName.Equals("Enable", global::System.StringComparison.OrdinalIgnoreCase))
                {
                // Boolean.TryParse accepts "true" or "false" in any case, and anything else leaves
                // flag unchanged.
                if (global::System.Boolean.TryParse(attribute.Value, out global::System.Boolean enabled))
                {
                    settings.SetFlag(enabled);
                }
            }
            else if (attribute.LocalName.Equals("LineWidth", global::System.StringComparison.OrdinalIgnoreCase))
            {
                settings.SetCode(attribute.Value);
            }
            else if (attribute.LocalName.Equals("Width", global::System.StringComparison.OrdinalIgnoreCase))
            {
                // A negative or non-numeric width fails UInt32.TryParse and leaves version null.
                if (global::System.UInt32.TryParse(attribute.Value, out global::System.UInt32 width))
                {
                    settings.SetVersion(width);
                }
            }
            else if (attribute.LocalName.Equals("Ascent", global::System.StringComparison.OrdinalIgnoreCase))
            {
                // Only a decimal point is allowed with the invariant culture: "12.5" parses, while
                // "-1", " 3" or "1e3" fail and are ignored.
                if (global::System.Double.TryParse(attribute.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint, global::System.Globalization.CultureInfo.InvariantCulture, out global::System.Double ascent))
                {
                    settings.SetScale(ascent);
                }
            }
            else if (attribute.LocalName.Equals("LineType", global::System.StringComparison.OrdinalIgnoreCase))
            {
                ReadMode(settings, attribute);
            }
            else if (attribute.LocalName.Equals("Alignment", global::System.StringComparison.OrdinalIgnoreCase))
            {
                ReadKind(settings, attribute);
            }
            else if (attribute.LocalName.Equals("WidthPercentage", global::System.StringComparison.OrdinalIgnoreCase))
            {
                if (global::System.Double.TryParse(attribute.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint, global::System.Globalization.CultureInfo.InvariantCulture, out global::System.Double widthPercentage))
                {
                    settings.SetRate(widthPercentage);
                }
            }
            else if (attribute.LocalName.Equals("HeightPercentage", global::System.StringComparison.OrdinalIgnoreCase))
            {
                if (global::System.Double.TryParse(attribute.Value, global::System.Globalization.NumberStyles.AllowDecimalPoint, global::System.Globalization.CultureInfo.InvariantCulture, out global::System.Double heightPercentage))
                {
                    settings.SetOffset(heightPercentage);
                }
            }
            else if (attribute.LocalName.Equals("WordSpacing", global::System.StringComparison.OrdinalIgnoreCase))
            {
                settings.SetNote(attribute.Value);
            }
            else if (attribute.LocalName.Equals("CharacterSpacing", global::System.StringComparison.OrdinalIgnoreCase))
            {
                // The default integer style allows a sign and surrounding whitespace, so "-2" is
                // accepted.
                if (global::System.Int32.TryParse(attribute.Value, out global::System.Int32 spacing))
                {
                    settings.SetLevel(spacing);
                }
            }
        }
    }
}
