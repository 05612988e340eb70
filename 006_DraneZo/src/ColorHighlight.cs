/*
 * Keeps one highlight colour value, reports it as a single described entry, and writes it into an
 * RtfContainer as a TextDefaults item. WriteTo chooses that item's description from the colour
 * with a switch. None, NullValue and any unnamed value all share the default branch.
 */
using System.ComponentModel;

internal sealed class ColorHighlight : IResources {
    /// <summary>
    /// Starts as NullValue, but the only constructor overwrites it at once, so that start value is
    /// never seen through GetColor.
    /// </summary>
    private ColorHighlight.WhighlightColorValues color = ColorHighlight.WhighlightColorValues.NullValue;
    internal ColorHighlight(ColorHighlight.WhighlightColorValues value) {
        color = value;
    }
    public ColorHighlight.WhighlightColorValues GetColor() {
        return this.color;
    }
    public void SetColor(ColorHighlight.WhighlightColorValues value) {
        color = value;
    }
    /// <summary>
    /// Always returns an array of exactly one entry, built from a decoded label and the current
    /// colour, so the colour's Description attribute can go with it.
    /// </summary>
    public ItemDescriptor2[] BuildEntries() {
        ItemDescriptor2[] entries = new ItemDescriptor2[1];
        entries[0] = ItemDescriptor2.CreateDescribed<ColorHighlight.WhighlightColorValues>(StringDecoder2.GetString(1580719538), this.color);
        return entries;
    }
    /// <summary>
    /// This type has no linked entries, so the result is always an empty array, never null.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries() {
        return new ItemDescriptor4[0];
    }
    /// <summary>
    /// Adds exactly one item per call, so calling it twice adds two items. The item's key is the
    /// same every time and only its description changes with the colour.
    /// </summary>
    internal void WriteTo(RtfContainer container) {
        TextDefaults item = new TextDefaults(StringDecoder2.GetString(1580725482));
        // There is one case for each of the sixteen named colours. None (16) and NullValue (17)
        // have no case of their own and take the default description, as would any cast integer
        // outside the enum.
        switch (color) {
        case ColorHighlight.WhighlightColorValues.Black:
            item.Description(StringDecoder2.GetString(1580718449));
            break;
        case ColorHighlight.WhighlightColorValues.Blue:
            item.Description(StringDecoder2.GetString(1580718341));
            break;
        case ColorHighlight.WhighlightColorValues.Cyan:
            item.Description(StringDecoder2.GetString(1580718366));
            break;
        case ColorHighlight.WhighlightColorValues.Green:
            item.Description(StringDecoder2.GetString(1580718380));
            break;
        case ColorHighlight.WhighlightColorValues.Magenta:
            item.Description(StringDecoder2.GetString(1580718370));
            break;
        case ColorHighlight.WhighlightColorValues.Red:
            item.Description(StringDecoder2.GetString(1580718384));
            break;
        case ColorHighlight.WhighlightColorValues.Yellow:
            item.Description(StringDecoder2.GetString(1580718538));
            break;
        case ColorHighlight.WhighlightColorValues.White:
            item.Description(StringDecoder2.GetString(1580718553));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_blue:
            item.Description(StringDecoder2.GetString(1580718573));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_cyan:
            item.Description(StringDecoder2.GetString(1580718563));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_green:
            item.Description(StringDecoder2.GetString(1580718577));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_magenta:
            item.Description(StringDecoder2.GetString(1580718471));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_red:
            item.Description(StringDecoder2.GetString(1580718485));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_yellow:
            item.Description(StringDecoder2.GetString(1580718507));
            break;
        case ColorHighlight.WhighlightColorValues.Dark_gray:
            item.Description(StringDecoder2.GetString(1580718521));
            break;
        case ColorHighlight.WhighlightColorValues.Light_gray:
            item.Description(StringDecoder2.GetString(1580718159));
            break;
        default: item.Description(StringDecoder2.GetString(1580718173));
            break;
        }
        container.AddItem(item);
    }
    /// <summary>
    /// Each member's Description attribute carries the text form of that colour. The values run 0
    /// to 17, and None and NullValue are separate members.
    /// </summary>
    internal enum WhighlightColorValues : int {
        [Description("black")]
        Black = 0,
        [Description("blue")]
        Blue = 1,
        [Description("cyan")]
        Cyan = 2,
        [Description("green")]
        Green = 3,
        [Description("magenta")]
        Magenta = 4,
        [Description("red")]
        Red = 5,
        [Description("yellow")]
        Yellow = 6,
        [Description("white")]
        White = 7,
        [Description("darkBlue")]
        Dark_blue = 8,
        [Description("darkCyan")]
        Dark_cyan = 9,
        [Description("darkGreen")]
        Dark_green = 10,
        [Description("darkMagenta")]
        Dark_magenta = 11,
        [Description("darkRed")]
        Dark_red = 12,
        [Description("darkYellow")]
        Dark_yellow = 13,
        [Description("darkGray")]
        Dark_gray = 14,
        [Description("lightGray")]
        Light_gray = 15,
        [Description("none")]
        None = 16,
        [Description("null value")]
        NullValue = 17,
    }
}
