/// <summary>
/// Holds bitmap header values as plain fields: size, dimensions, bit depth, compression,
/// resolution, palette counts, and the red, green and blue channel masks.
/// </summary>
internal struct BitmapHeader
{
	internal uint Size;

	internal uint Width;

	internal uint Height;

	internal uint Reserved;

	internal ushort BitCount;

	internal uint Compression;

	internal uint ImageSize;

	internal uint XPelsPerMeter;

	internal uint YPelsPerMeter;

	internal uint ColorsUsed;

	internal uint ColorsImportant;

	internal uint RedMask;

	internal uint GreenMask;

	internal uint BlueMask;
}
