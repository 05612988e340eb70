/*
 * Enumerates CSS numeric units, numbered 0 through 19 in declaration order, with each member's
 * unit suffix held in a Description attribute.
 */
using System.ComponentModel;

[bpj]
internal enum CssUnitType
{
    [Description("")]
    Number = 0,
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
    /// Hz and kHz keep a capital H, so any case-sensitive match on the Description text needs that
    /// exact casing.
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
    Dppx = 19
}
