/*
 * Image width and height with a long offset.
 */
#pragma warning disable 1591

internal sealed class ImageSize
{
	public int Width;
	public int Height;
	public long Offset;
}

#pragma warning restore 1591
