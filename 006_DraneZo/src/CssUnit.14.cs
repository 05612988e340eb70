/*
 * Enumerates CSS value units for lengths, angles, times, frequencies and resolutions. Each
 * member's Description attribute holds the unit's suffix as it is written in CSS.
 */
using System.ComponentModel;

[noi]
internal enum CssUnit {
	[Description("")]Number,
	[Description("%")]Percent,
	[Description("em")]Ems,
	[Description("ex")]Exs,
	[Description("px")]Px,
	[Description("cm")]Cm,
	[Description("mm")]Mm,
	[Description("in")]In,
	[Description("pt")]Pt,
	[Description("pc")]Pc,
	[Description("deg")]Deg,
	[Description("rad")]Rad,
	[Description("grad")]Grad,
	[Description("ms")]Ms,
	[Description("s")]Seconds,
	[Description("Hz")]Hertz,
	[Description("kHz")]KiloHertz,
	[Description("dpi")]Dpi,
	[Description("dpcm")]Dpcm,
	[Description("dppx")]Dppx,
}
