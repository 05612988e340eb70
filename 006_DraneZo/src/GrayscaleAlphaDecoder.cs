/// <remarks>
/// 
/// Converts four-byte BGR pixels to LA(Luminosity Alpha) byte pairs.
/// 
/// </remarks>
internal sealed class GrayscaleAlphaDecoder : PixelConverterBase
{
	/// <summary>
	/// Reads B, G and R, then skips the fourth byte of each source pixel. It writes the Rec. 709
	/// luma sum followed by a constant alpha of 255, reading rows RowStride apart.
	/// </summary>
	protected override void DecodeGrayscaleAlphaRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int iNewIdx = 0;
		for (int iImgHIdx = 0; iImgHIdx < height; iImgHIdx++)
		{
			int iCurByteOffset = sourceOffset + (RowStride * iImgHIdx);
			iNewIdx = iImgHIdx * targetStride + targetOffset;
			for (int iImgWIdx = 0; iImgWIdx < width; iImgWIdx++)
			{
				byte blue = source[iCurByteOffset++];
				byte green = source[iCurByteOffset++];
				byte red = source[iCurByteOffset++];
				iCurByteOffset++;
				// The cast truncates: pure red 255 gives 54.2, stored as 54.
				target[iNewIdx++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
				target[iNewIdx++] = 255;
			}
		}
	}
}
