/// <summary>
/// Holds one highlight colour from a fixed set and exposes it two ways: as a single "w:val"
/// name/value pair with no child rules, and as a "w:highlight" attribute appended to a content
/// writer. The colour can be replaced after construction through SetColor.
/// </summary>
internal sealed class HighlightColorProperty : IStyleCatalog
{
    /// <summary>
    /// Each member's Description text is the same string WriteHighlight emits, so a new or renamed
    /// member needs both the attribute and a switch case.
    /// </summary>
    internal enum WhighlightColorValues
    {
        [System.ComponentModel.Description("black")]
        Black,
        [System.ComponentModel.Description("blue")]
        Blue,
        [System.ComponentModel.Description("cyan")]
        Cyan,
        [System.ComponentModel.Description("green")]
        Green,
        [System.ComponentModel.Description("magenta")]
        Magenta,
        [System.ComponentModel.Description("red")]
        Red,
        [System.ComponentModel.Description("yellow")]
        Yellow,
        [System.ComponentModel.Description("white")]
        White,
        [System.ComponentModel.Description("darkBlue")]
        Dark_blue,
        [System.ComponentModel.Description("darkCyan")]
        Dark_cyan,
        [System.ComponentModel.Description("darkGreen")]
        Dark_green,
        [System.ComponentModel.Description("darkMagenta")]
        Dark_magenta,
        [System.ComponentModel.Description("darkRed")]
        Dark_red,
        [System.ComponentModel.Description("darkYellow")]
        Dark_yellow,
        [System.ComponentModel.Description("darkGray")]
        Dark_gray,
        [System.ComponentModel.Description("lightGray")]
        Light_gray,
        [System.ComponentModel.Description("none")]
        None,
        /// <summary>
        /// NullValue marks an unset colour; its Description is never written, since WriteHighlight
        /// emits "none" for it.
        /// </summary>
        [System.ComponentModel.Description("null value")]
        NullValue
    }

    /// <summary>
    /// The NullValue initializer is always overwritten, because the only constructor assigns color.
    /// </summary>
    private WhighlightColorValues color = WhighlightColorValues.NullValue;

    internal HighlightColorProperty(WhighlightColorValues newValue)
    {
        color = newValue;
    }

    public WhighlightColorValues GetColor()
    {
        return color;
    }

    public void SetColor(WhighlightColorValues newValue)
    {
        color = newValue;
    }

    /// <summary>
    /// The pair carries the enum value itself, not its Description string; turning it into text is
    /// left to NameValuePair2.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[1]
        {
            NameValuePair2.Create("w:val", color)
        };
    }

    /// <summary>
    /// Returns a fresh empty array on each call, because this property has no child nodes.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }

    internal void WriteHighlight(ContentWriter dom1)
    {
        // Each call builds a new attribute and appends it, so calling twice appends two highlight
        // attributes.
        XmlAttribute2 appendChild = new XmlAttribute2("w:highlight");
        switch (color)
        {
        case WhighlightColorValues.Black:
            appendChild.SetValue("black");
            break;
        case WhighlightColorValues.Blue:
            appendChild.SetValue("blue");
            break;
        case WhighlightColorValues.Cyan:
            appendChild.SetValue("cyan");
            break;
        case WhighlightColorValues.Green:
            appendChild.SetValue("green");
            break;
        case WhighlightColorValues.Magenta:
            appendChild.SetValue("magenta");
            break;
        case WhighlightColorValues.Red:
            appendChild.SetValue("red");
            break;
        case WhighlightColorValues.Yellow:
            appendChild.SetValue("yellow");
            break;
        case WhighlightColorValues.White:
            appendChild.SetValue("white");
            break;
        case WhighlightColorValues.Dark_blue:
            appendChild.SetValue("darkBlue");
            break;
        case WhighlightColorValues.Dark_cyan:
            appendChild.SetValue("darkCyan");
            break;
        case WhighlightColorValues.Dark_green:
            appendChild.SetValue("darkGreen");
            break;
        case WhighlightColorValues.Dark_magenta:
            appendChild.SetValue("darkMagenta");
            break;
        case WhighlightColorValues.Dark_red:
            appendChild.SetValue("darkRed");
            break;
        case WhighlightColorValues.Dark_yellow:
            appendChild.SetValue("darkYellow");
            break;
        case WhighlightColorValues.Dark_gray:
            appendChild.SetValue("darkGray");
            break;
        case WhighlightColorValues.Light_gray:
            appendChild.SetValue("lightGray");
            break;
        // Members without their own case, None and NullValue, are both written as "none".
        default:
            appendChild.SetValue("none");
            break;
        }
        dom1.Append(appendChild);
    }
}
