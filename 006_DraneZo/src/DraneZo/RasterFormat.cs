/*
 * Int-backed enumeration of seven image formats, numbered zero through six.
 */
namespace DraneZo
{
	internal enum RasterFormat : int
	{
		Bmp,
		Jpeg,
		Png,
		Gif,
		Tiff,
		Emf,
		Wmf
	}
}
