/// <summary>
/// Sixteen blend modes, from Normal at 0 to Luminosity at 15.
/// </summary>
internal enum BlendMode
{
	Normal,
	Multiply,
	Screen,
	Overlay,
	Darken,
	Lighten,
	ColorDodge,
	ColorBurn,
	HardLight,
	SoftLight,
	Difference,
	Exclusion,
	Hue,
	Saturation,
	Color,
	Luminosity
}
