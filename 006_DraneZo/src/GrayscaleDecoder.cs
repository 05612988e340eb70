/// <remarks>
/// 
/// Converts four-byte BGR pixels to L(Luminosity) bytes.
/// 
/// </remarks>
internal sealed class GrayscaleDecoder : PixelConverterBase
{
	/// <summary>
	/// Uses the same luma weights as the alpha variant but writes one output byte per pixel. Each
	/// source pixel is four bytes in B, G, R order, and the fourth is ignored.
	/// </summary>
	protected override void DecodeGrayscaleRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int iNewIdx = 0;
		for (int p = 0; p < height; p++)
		{
			int iCurByteOffset = sourceOffset + (RowStride * p);
			iNewIdx = p * targetStride + targetOffset;
			for (int r = 0; r < width; r++)
			{
				byte blue = source[iCurByteOffset++];
				byte green = source[iCurByteOffset++];
				byte red = source[iCurByteOffset++];
				iCurByteOffset++;
				// Pure green 255 gives 182.4, truncated to 182.
				target[iNewIdx++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
			}
		}
	}
}
