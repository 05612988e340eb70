/// <summary>
/// Image file formats with implicit values from Bmp at 0 through Wmf at 6, so the default value is
/// Bmp.
/// </summary>
enum RasterFormat
{
	Bmp,
	Jpeg,
	Png,
	Gif,
	Tiff,
	Emf,
	Wmf
}
