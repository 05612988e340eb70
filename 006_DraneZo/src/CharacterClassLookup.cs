/*
 * Maps a code point to an integer class through a multi-stage table read once from an embedded
 * resource of 32-bit integers. Get chooses the path by range: out-of-range input returns the
 * default, non-surrogate BMP and high-surrogate code points use two-level lookups, higher code
 * points below highStart use three levels, and the rest share one final entry.
 */
using System.IO;

internal sealed class CharacterClassLookup
{
	private readonly int highStart;
	private int defaultValue;
	private static int[] table;

	static CharacterClassLookup()
	{
		using (Stream stream = Config2.EmbeddedResources.OpenResource(StringDecoder2.GetString(1580372491)))
		{
			table = new int[(int)(stream.Length / 4L)];
			BinaryReader binaryReader = new BinaryReader(stream);
			for (int i = 0; i < table.Length; i++)
			{
				table[i] = binaryReader.ReadInt32();
			}
		}
	}
	public CharacterClassLookup(int data, int def)
	{
		this.highStart = data;
		this.defaultValue = def;
	}
	public int Get(int a)
	{
		if (a < 0 || a > 1114111)
		{
			return this.defaultValue;
		}
		if (a < 55296 || (a > 56319 && a <= 65535))
		{
			if (a == 60)
			{
				return 0;
			}
			if (a == 62)
			{
				return 2;
			}
			// Two code points are special-cased above; for a = 100, a>>5 is 3 and a&31 is 4, so
			// the entry read is at table[3]*4 + 4.
			int num = (table[a >> 5] << 2) + (a & 31);
			return table[num];
		}
		if (a <= 65535)
		{
			int num2 = (table[2048 + (a - 55296 >> 5)] << 2) + (a & 31);
			return table[num2];
		}
		if (a < this.highStart)
		{
			int num3 = table[2080 + (a >> 11)];
			num3 = table[num3 + (a >> 5 & 63)];
			num3 = (num3 << 2) + (a & 31);
			return table[num3];
		}
		return table[table.Length - 4];
	}
}
