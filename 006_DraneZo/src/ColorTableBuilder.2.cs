internal sealed class ColorTableBuilder : ColorTableBase
{
	protected override byte[][] BuildColorTable(int[] Lookup)
	{
		byte[][] result = new byte[256][];
		// Each of the 256 possible bytes gets ahfj entries of ahfh bytes; the loop writes three
		// bytes per entry, so this sizing assumes ahfh is at least 3.
		int offsetGuess = ahfh * ahfj;
		for (int v = 0; v < 256; v++)
		{
			result[v] = new byte[offsetGuess];
			int offset = 0;
			for (int i = 0; i < ahfj; i++)
			{
				// Extracts the i-th packed index of width cqqd from byte v, most significant
				// first; for 2 bits per index and i = 0 this is v >> 6.
				int s = (v >> 8 - (i + 1) * cqqd) & ahfk;
				int c = Lookup[s];
				byte r = (byte)(c >> 16 & 0xFF);
				byte g = (byte)(c >> 8 & 0xFF);
				byte b = (byte)(c & 0xFF);
				// Palette entries are 0xRRGGBB integers but are stored in blue, green, red order.
				result[v][offset++] = b;
				result[v][offset++] = g;
				result[v][offset++] = r;
			}
		}

		return result;
	}
}
