/// <summary>
/// Maps each three-byte source pixel to three output bytes through the inherited RgbTable. Output
/// rows are written back to back from index 0 of the destination.
/// </summary>
internal sealed class LookupTableColorConverter : ColorConverterBase
{
	protected override void ConvertWithLookup(byte[] source, int sourceOffset, int sourceStride, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int target = 0;
		for (int i = 0; i < height; i++)
		{
			int index = RowStride * i;
			for (int j = 0; j < width; j++)
			{
				byte first = source[index++];
				byte second = source[index++];
				byte third = source[index++];
				// Because + binds tighter than >>, the three entries are summed before the right
				// shift by 16 and the truncation to a byte. With bytes 1,2,3 this reads
				// RgbTable[3], [258] and [513].
				destination[target++] = (byte)(RgbTable[third] + RgbTable[second + 256] + RgbTable[first + 512] >> 16);
				destination[target++] = (byte)(RgbTable[third + 768] + RgbTable[second + 1024] + RgbTable[first + 1280] >> 16);
				destination[target++] = (byte)(RgbTable[third + 1280] + RgbTable[second + 1536] + RgbTable[first + 1792] >> 16);
			}
		}
	}
}
