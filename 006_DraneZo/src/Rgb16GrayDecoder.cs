/// <remarks>
/// 
/// Converts 16-bit RGB555 pixels to LA(Luminosity Alpha) byte pairs.
/// 
/// </remarks>
internal sealed class Rgb16GrayDecoder : PixelConverterBase
{
	/// <summary>
	/// Unpacks each little-endian RGB555 pixel (bits 10-14, 5-9, 0-4) and scales each 5-bit channel
	/// by 255/31 with rounding. It then writes the Rec. 709 luma and an alpha of 255; byteInRow
	/// steps two bytes per pixel.
	/// </summary>
	protected override void DecodeRgb16GrayRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int targetIndex;
		for (int srcRow = 0; srcRow < height; srcRow++)
		{
			int srcRowIdx = sourceOffset + (RowStride * srcRow);
			targetIndex = srcRow * targetStride + targetOffset;
			int byteInRow = 0;
			for (int srcCol = 0; srcCol < width; srcCol++)
			{
				int fourUShort555 = (source[(srcRowIdx + byteInRow)] | (source[(srcRowIdx + byteInRow + 1)] << 8));
				byte r = (byte)(8.225806451612904 * (((fourUShort555 & 0x7c00) >> 10)) + 0.5);
				byte g = (byte)(8.225806451612904 * (((fourUShort555 & 0x03e0) >> 5)) + 0.5);
				byte b = (byte)(8.225806451612904 * ((fourUShort555 & 0x001f)) + 0.5);
				// Example: 0x7C00 gives r = 255 and g = b = 0, so the luma is 54.
				target[targetIndex++] = (byte)(0.2126 * r + 0.7152 * g + 0.0722 * b);
				target[targetIndex++] = 255;
				byteInRow += 2;
			}
		}
	}
}
