/// <summary>
/// Expands the int table a into 256 byte rows: row i joins, from high bits to low, the entries
/// picked by each dsba-bit group of i, each written low byte first.
/// </summary>
internal sealed class LookupTableBuilder : sub
{
	protected override byte[][] BuildTables(int[] a)
	{
		int num = fhtv * fhtx;
		int num2 = 0;
		byte[][] array = new byte[256][];
		for (int i = 0; i < 256; i++)
		{
			array[i] = new byte[num];
			num2 = 0;
			for (int j = 0; j < fhtx; j++)
			{
				// For dsba 4 and fhty 15, i 0xA3 picks index 10, then 3.
				int num3 = (i >> 8 - (j + 1) * dsba) & fhty;
				int num4 = a[num3];
				byte b = (byte)(num4 >> 24);
				byte b2 = (byte)(num4 >> 16);
				byte b3 = (byte)(num4 >> 8);
				byte b4 = (byte)num4;
				array[i][num2++] = b4;
				array[i][num2++] = b3;
				array[i][num2++] = b2;
				array[i][num2++] = b;
			}
		}
		return array;
	}
}
