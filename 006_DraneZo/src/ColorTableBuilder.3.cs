/// <summary>
/// Precomputes, for each byte value from 0 to 255, the dkrd palette colors packed into it. Each
/// color is written as four bytes in blue, green, red, alpha order.
/// </summary>
internal sealed class ColorTableBuilder : LookupTableBuilder
{
	protected override byte[][] BuildColorTable(int[] palette)
	{
		byte[][] table = new byte[256][];
		int entrySize = this.dkrb * this.dkrd;
		for (int i = 0; i < 256; i++)
		{
			table[i] = new byte[entrySize];
			int position = 0;
			for (int j = 0; j < this.dkrd; j++)
			{
				// Field j is (i >> (8 - (j+1)*esqj)) & dkre, so indices are taken from the high
				// bits of i downward.
				int index = i >> 8 - (j + 1) * this.esqj & this.dkre;
				int color = palette[index];
				byte alpha = (byte)(color >> 24);
				byte red = (byte)(color >> 16 & 255);
				byte green = (byte)(color >> 8 & 255);
				byte blue = (byte)(color & 255);
				table[i][position++] = blue;
				table[i][position++] = green;
				table[i][position++] = red;
				table[i][position++] = alpha;
			}
		}
		return table;
	}
}
