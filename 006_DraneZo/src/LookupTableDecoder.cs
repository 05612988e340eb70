/*
 * Converts rows of three-byte pixels to three output bytes each. Every output channel is the sum
 * of three lookup-table entries, one per input byte, cut down to bits 16 to 23.
 */
using System;

/// <remarks>
/// 
/// Convert an 8-bit YCbCr byte[] to an 8-bit RGB byte[] format.
/// 
/// </remarks>
internal sealed class LookupTableDecoder : LookupRowDecoderBase
{
	protected override void DecodeLookupRows(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] target, int targetOffset, int targetStride)
	{
		int iNewIdx = 0;

		for (int iSrcY = 0; iSrcY < height; iSrcY++)
		{
			// Source rows start RowStride times the row index from the array start; the target is
			// packed three bytes per pixel from index 0.
			int iRndPx = RowStride * iSrcY;

			for (int iSrcX = 0; iSrcX < width; iSrcX++)
			{
				byte first = source[iRndPx++];
				byte second = source[iRndPx++];
				byte third = source[iRndPx++];
				// + binds tighter than >>, so the whole sum is shifted.
				target[iNewIdx++] = (byte)(LookupTable[third] + LookupTable[second + 256] + LookupTable[first + 512] >> 16);
				target[iNewIdx++] = (byte)(LookupTable[third + 768] + LookupTable[second + 1024] + LookupTable[first + 1280] >> 16);
				target[iNewIdx++] = (byte)(LookupTable[third + 1280] + LookupTable[second + 1536] + LookupTable[first + 1792] >> 16);
			}
		}
	}
}
