/*
 * Declares CSS units as enum members and attaches each one's unit text through a Description
 * attribute, covering lengths, angles, times, frequencies and resolutions.
 */
using System.ComponentModel;

[EnumDescription]
internal enum CssUnit : int
{
    [Description("")]
    Number = 0,
    /// <summary>
    /// The text for Percent is the % sign alone, with no letters.
    /// </summary>
    [Description("%")]
    Percent = 1,
    [Description("em")]
    Ems = 2,
    [Description("ex")]
    Exs = 3,
    [Description("px")]
    Px = 4,
    [Description("cm")]
    Cm = 5,
    [Description("mm")]
    Mm = 6,
    [Description("in")]
    In = 7,
    [Description("pt")]
    Pt = 8,
    [Description("pc")]
    Pc = 9,
    [Description("deg")]
    Deg = 10,
    [Description("rad")]
    Rad = 11,
    [Description("grad")]
    Grad = 12,
    [Description("ms")]
    Ms = 13,
    [Description("s")]
    S = 14,
    /// <summary>
    /// Hz and kHz keep their mixed case in the description, unlike the member names Hz and Khz.
    /// </summary>
    [Description("Hz")]
    Hz = 15,
    [Description("kHz")]
    Khz = 16,
    [Description("dpi")]
    Dpi = 17,
    [Description("dpcm")]
    Dpcm = 18,
    [Description("dppx")]
    Dppx = 19,
}
