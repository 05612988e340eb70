/*
 * Lists CSS value units. Each member carries the standard Description attribute holding its unit
 * suffix text, such as "px" for Px and "deg" for Degree. The enum also carries EnumDescription,
 * and its values run from 0 to 19 in declaration order.
 */
using System.ComponentModel;

[EnumDescription]
enum CssUnit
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
    Centimeter = 5,
    [Description("mm")]
    Millimeter = 6,
    [Description("in")]
    Inch = 7,
    [Description("pt")]
    Point = 8,
    [Description("pc")]
    Pica = 9,
    [Description("deg")]
    Degree = 10,
    [Description("rad")]
    Radian = 11,
    [Description("grad")]
    Grad = 12,
    [Description("ms")]
    Millisecond = 13,
    [Description("s")]
    Second = 14,
    /// <summary>
    /// Hz and kHz are the only descriptions that contain upper-case letters.
    /// </summary>
    [Description("Hz")]
    Hertz = 15,
    [Description("kHz")]
    Kilohertz = 16,
    [Description("dpi")]
    Dpi = 17,
    [Description("dpcm")]
    Dpcm = 18,
    [Description("dppx")]
    Dppx = 19
}
