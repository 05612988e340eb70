/*
 * Length, angle, time, frequency and resolution units, each with its text suffix in a Description
 * attribute.
 */
using System.ComponentModel;

[yli]
internal enum LengthUnit
{
  /// <summary>
  /// The members carry implicit values from 0 (Number) to 19 (Dppx) in declaration order, so
  /// inserting or reordering members changes those stored numbers.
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
  [Description("deg")] Deg,
  [Description("rad")] Rad,
  [Description("grad")] Grad,
  [Description("ms")] Ms,
  [Description("s")] S,
  [Description("Hz")] Hz,
  [Description("kHz")] Khz,
  [Description("dpi")] Dpi,
  [Description("dpcm")] Dpcm,
  [Description("dppx")] Dppx,
}
