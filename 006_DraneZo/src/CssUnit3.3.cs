/*
 * CSS numeric units, each member tagged with a Description holding its literal suffix text, so
 * code can map between enum members and unit strings.
 */
using System.ComponentModel;

[DebugInfo]
internal enum CssUnit3
{
    [Description("")]
    Number,
    [Description("%")]
    Percent,
    [Description("em")]
    Ems,
    [Description("ex")]
    Exs,
    [Description("px")]
    Px,
    [Description("cm")]
    Cm,
    [Description("mm")]
    Mm,
    [Description("in")]
    In,
    [Description("pt")]
    Pt,
    [Description("pc")]
    Pc,
    [Description("deg")]
    Deg,
    [Description("rad")]
    Rad,
    [Description("grad")]
    Grad,
    [Description("ms")]
    Ms,
    [Description("s")]
    S,
    /// <summary>
    /// The frequency suffixes keep mixed case, Hz and kHz, unlike the other suffixes, which are all
    /// lowercase.
    /// </summary>
    [Description("Hz")]
    Hz,
    [Description("kHz")]
    Khz,
    [Description("dpi")]
    Dpi,
    [Description("dpcm")]
    Dpcm,
    [Description("dppx")]
    Dppx
}
