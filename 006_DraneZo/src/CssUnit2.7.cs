/*
 * Lists CSS value units, each tagged through DescriptionAttribute with the suffix written after a
 * number, such as px, deg or Hz.
 */
using System.ComponentModel;

#nullable disable
[ibe]
internal enum CssUnit2
{
  /// <summary>
  /// Number comes first, so it is the enum's default value of zero.
  /// </summary>
  [Description("")] Number,
  [Description("%")] Percent,
  [Description("em")] Ems,
  [Description("ex")] Exs,
  [Description("px")] Px,
  [Description("cm")] Cm,
  [Description("mm")] Mm,
  [Description("in")] In,
  [Description("pt")] Pt,
  [Description("pc")] Pc,
  [Description("deg")] Degrees,
  [Description("rad")] Radians,
  [Description("grad")] Grad,
  [Description("ms")] Milliseconds,
  [Description("s")] Seconds,
  [Description("Hz")] Hertz,
  [Description("kHz")] Kilohertz,
  [Description("dpi")] Dpi,
  [Description("dpcm")] Dpcm,
  [Description("dppx")] Dppx,
}
