/*
 * Two-value switch between compressing and decompressing, numbered 0 and 1.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal enum CompressionMode2 : int
	{
		Compress = 0,
		Decompress = 1,
	}
}
