/// <summary>
/// Precomputes, for every possible byte, the colors of the palette indices packed in it, stored
/// blue, green, red per index, with the most significant index first.
/// </summary>
internal sealed class LookupTableBuilder : LookupTableBuilderBase
{
	protected override byte[][] BuildLookupTables(int[] palette)
	{
		int value, offset;
		byte[][] tables = new byte[256][];
		int index;
		int tableLength = BytesPerEntry * EntriesPerByte;
		for (value = 0; value < 256; value++)
		{
			tables[value] = new byte[tableLength];
			offset = 0;
			for (index = 0; index < EntriesPerByte; index++)
			{
				// With 2 bits per index and mask 3, byte 180 (10110100) yields indices 2, 3, 1, 0.
				int colorIndex = (value >> 8 - (index + 1) * BitsPerPixel) & ValueMask;
				int color = palette[colorIndex];
				byte red = (byte)(color >> 16);
				byte green = (byte)(color >> 8);
				byte blue = (byte)color;
				tables[value][offset++] = blue;
				tables[value][offset++] = green;
				tables[value][offset++] = red;
			}
		}
		return tables;
	}
}
