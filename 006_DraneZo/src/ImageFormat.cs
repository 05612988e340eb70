/// <summary>
/// Seven image formats, Bmp through Wmf, valued 0 to 6 by declaration order.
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
