/// <summary>
/// Lists seven image formats, from Bmp at zero through Wmf at six.
/// </summary>
internal enum ImageFormat
{
	Bmp,
	Jpeg,
	Png,
	Gif,
	Tiff,
	Emf,
	Wmf
}
