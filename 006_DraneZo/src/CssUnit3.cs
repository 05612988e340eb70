/*
 * Names CSS units with fixed values 0 to 19. Each member carries a System.ComponentModel
 * DescriptionAttribute holding its written suffix, such as "px" for Px or "grad" for Grad.
 */
using System.ComponentModel;

[aavl]
internal enum CssUnit3
{
	/// <summary>
	/// Number has the value 0, so an unset CssUnit3 field holds Number.
	/// </summary>
	[System.ComponentModel.Description("")]
	Number = 0,
	[System.ComponentModel.Description("%")]
	Percent = 1,
	[System.ComponentModel.Description("em")]
	Ems = 2,
	[System.ComponentModel.Description("ex")]
	Exs = 3,
	[System.ComponentModel.Description("px")]
	Px = 4,
	[System.ComponentModel.Description("cm")]
	Cm = 5,
	[System.ComponentModel.Description("mm")]
	Mm = 6,
	[System.ComponentModel.Description("in")]
	In = 7,
	[System.ComponentModel.Description("pt")]
	Pt = 8,
	[System.ComponentModel.Description("pc")]
	Pc = 9,
	[System.ComponentModel.Description("deg")]
	Deg = 10,
	[System.ComponentModel.Description("rad")]
	Rad = 11,
	[System.ComponentModel.Description("grad")]
	Grad = 12,
	[System.ComponentModel.Description("ms")]
	Ms = 13,
	[System.ComponentModel.Description("s")]
	S = 14,
	/// <summary>
	/// Hz and kHz keep a capital H in their descriptions, so a case-sensitive comparison against
	/// these suffixes must match that casing exactly.
	/// </summary>
	[System.ComponentModel.Description("Hz")]
	Hz = 15,
	[System.ComponentModel.Description("kHz")]
	Khz = 16,
	[System.ComponentModel.Description("dpi")]
	Dpi = 17,
	[System.ComponentModel.Description("dpcm")]
	Dpcm = 18,
	[System.ComponentModel.Description("dppx")]
	Dppx = 19
}
