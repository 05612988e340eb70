/// <summary>
/// Builds a row of packed colours for every byte value: the byte is cut into NUMCOLORS fields of
/// BPC bits, and each field picks a colour from srct.
/// </summary>
internal sealed class LookupTableBuilder : ColorTableBase
{
	protected override byte[][] BuildLookupTable(int[] srct)
	{
		int i, j;
		byte[][] dithertable = new byte[256][];
		int dithersize = BITNESS * NUMCOLORS;

		for (i = 0; i < 256; i++)
		{
			dithertable[i] = new byte[dithersize];
			int x = 0;
			for (j = 0; j < NUMCOLORS; j++)
			{
				// Fields run from the top bits down; with BPC 2 and NUMMASK 3, byte 180 gives
				// indices 2, 3, 1, 0.
				int k = (i >> (8 - (j + 1) * BPC)) & NUMMASK;
				int col = srct[k];
				byte r = (byte)(col >> 24);
				byte g = (byte)((col >> 16) & 0xff);
				byte b = (byte)((col >> 8) & 0xff);
				byte a = (byte)(col & 0xff);
				dithertable[i][x++] = a;
				dithertable[i][x++] = b;
				dithertable[i][x++] = g;
				dithertable[i][x++] = r;
			}
		}
		return dithertable;
	}
}
