/// <summary>
/// Seven image format kinds in declaration order; Bmp is zero and the default value.
/// </summary>
internal enum ImageFormat2
{
	Bmp,
	Jpeg,
	Png,
	Gif,
	Tiff,
	Emf,
	Wmf
}
