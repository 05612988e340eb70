/// <summary>
/// Image formats with Unknown as the zero default, then Emf through Tiff numbered 1 to 8.
/// </summary>
internal enum ImageFormat2
{
	Unknown,
	Emf,
	Wmf,
	Pict,
	Jpeg,
	Png,
	Bmp,
	Gif,
	Tiff
}
