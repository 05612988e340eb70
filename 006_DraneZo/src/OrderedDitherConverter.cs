/// <summary>
/// Converts rows of three-byte source pixels, read as luma, cb and cr, into four-byte output pixels
/// through precomputed tables in ColorConverterBase. For each of the first three output bytes, a
/// chroma term is added to luma and the sum is read from a clamp table. The fourth output byte is
/// fixed at 255. Source rows start stride bytes apart and output rows destinationStride bytes
/// apart.
/// </summary>
internal sealed class OrderedDitherConverter : ColorConverterBase
{
	public OrderedDitherConverter()
	{
	}

	protected override void ConvertRows(byte[] source, int sourceOffset, int format, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
	{
		int outIndex;
		int inIndex;
		int row;
		// clampOffset is added to every index so that sums below zero still fall inside
		// clampTable.
		int clampOffset = LookupTables.GetClampOffset();
		byte[] clampTable = LookupTables.GetClampTable();
		for (row = 0; row < height; row++)
		{
			inIndex = sourceOffset + stride * row;
			outIndex = destinationOffset + destinationStride * row;
			for (int x = 0; x < width; x++)
			{
				byte luma = source[inIndex++];
				byte cb = source[inIndex++];
				byte cr = source[inIndex++];
				destination[outIndex++] = clampTable[clampOffset + luma + ColorConverterBase.CrRedTable[cr]];
				// The two green terms are summed first and then lose their low 16 bits before luma
				// is added, unlike the single-table red and blue terms.
				destination[outIndex++] = clampTable[clampOffset + luma + BitOperations.ShiftRight(ColorConverterBase.CbGreenTable[cb] + ColorConverterBase.CrGreenTable[cr], 16)];
				destination[outIndex++] = clampTable[clampOffset + luma + ColorConverterBase.CbBlueTable[cb]];
				destination[outIndex++] = byte.MaxValue;
			}
		}
	}
}
