/// <summary>
/// Lists sixteen blend modes with implicit values 0 through 15, from Normal to Luminosity, so
/// reordering members changes the stored numbers.
/// </summary>
internal enum BlendMode2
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
