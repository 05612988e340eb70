/// <summary>
/// Converts three-byte pixels to three output bytes through fixed-point tables. Each output byte
/// sums three LookupTable entries, one per input byte, each from its own 256-entry block, and keeps
/// bits 16 to 23.
/// </summary>
internal sealed class LookupPixelConverter : LookupConverterBase
{
	protected override void ConvertPixels(byte[] input, int inputOffset, int inputStride, int width, int height, byte[] output, int outputOffset, int outputStride)
	{
		// Output rows are written back to back from index 0, while input rows start at multiples
		// of SourceStride.
		int outIndex = 0;
		for (int y = 0; y < height; y++)
		{
			int inIndex = SourceStride * y;
			for (int x = 0; x < width; x++)
			{
				byte first = input[inIndex++];
				byte second = input[inIndex++];
				byte third = input[inIndex++];
				// A sum of 8323072 (127 × 65536) shifts down to 127.
				output[outIndex++] = (byte)((LookupTable[third] + LookupTable[second + 256] + LookupTable[first + 512]) >> 16);
				output[outIndex++] = (byte)((LookupTable[third + 768] + LookupTable[second + 1024] + LookupTable[first + 1280]) >> 16);
				output[outIndex++] = (byte)((LookupTable[third + 1280] + LookupTable[second + 1536] + LookupTable[first + 1792]) >> 16);
			}
		}
	}
}
