using System;

/// <remarks>
/// 
/// Convert the LA(Luminosity Alpha) double to L(Luminosity) byte format.
/// 
/// </remarks>
internal sealed class EveryOtherByteDecoder : PixelConverterBase
{
	/// <summary>
	/// Keeps the first byte of each two-byte pixel in the given region, writing one byte per pixel
	/// into the target region.
	/// </summary>
	protected override void DecodeEveryOtherByte(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		for (int y = 0; y < height; y++)
		{
			int sourceIndex = sourceOffset + y * RowStride;
			int targetIndex = targetOffset + y * targetStride;
			for (int x = 0; x < width; x++)
			{
				target[targetIndex + x] = source[sourceIndex + 2 * x];
			}
		}
	}
}
