/*
 * Unit kinds with implicit values from Number at 0 to Dppx at 19. Each member carries its unit
 * text in a DescriptionAttribute, for example px for Px and % for Percent. That text is reachable
 * only by reflecting over the member's attributes, not from the enum value or its name.
 */
using System.ComponentModel;

[vdu]
internal enum UnitKind : int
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
    /// Description text is case-sensitive as written: Hz and kHz keep the capital H, while the
    /// member names use Hz and Khz.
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
