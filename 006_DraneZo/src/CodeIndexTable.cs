/*
 * Maps codes to glyph indexes by registering two reader callbacks with the base table. One reads a
 * start code, a count and one glyph index per consecutive code; the other reads ranges that each
 * share one glyph index. Lookups go through the base dictionary, and IndexOf returns 0 when the
 * base lookup gives -1.
 */
using System.Collections.Generic;

internal sealed class CodeIndexTable : iix
{
	internal CodeIndexTable(long offset, long length)
		: base(offset, length, StringTable5.Lookup(-844786644))
	{
		cdji(ReadSequentialCodes);
		cdjk(ReadCodeRanges);
	}

	public int ItemCount()
	{
		return cdiy;
	}

	protected override string __nf4fd65d6b83924773cadd9f3()
	{
		return StringTable5.Lookup(-844786644);
	}

	public bool HasKey(Glyph glyph)
	{
		return cdix.ContainsKey(glyph);
	}

	public bool HasValue(ushort value)
	{
		return cdix.ContainsValue(value);
	}

	public int IndexOf(Glyph glyph)
	{
		int num = cdjg(glyph);
		if (num != -1)
		{
			return num;
		}
		return 0;
	}

	public IEnumerable<Glyph> Keys()
	{
		return cdix.Keys;
	}

	public IEnumerable<int> Values()
	{
		return cdix.Values;
	}

	private void ReadSequentialCodes(BinaryInput input)
	{
		ushort num = input.faol();
		int num2 = input.faol();
		for (int i = 0; i < num2; i++)
		{
			// Codes count up from the start value, so start 32 with count 3 yields codes 32, 33
			// and 34.
			ushort code = (ushort)((uint)num + (uint)i);
			int glyphIndex = input.faol();
			cdjf(new Version2(code), glyphIndex);
		}
	}

	private void ReadCodeRanges(BinaryInput input)
	{
		uint num = 0u;
		int num2 = input.faol();
		for (int i = 0; i < num2; i++)
		{
			uint num3 = input.faol();
			uint num4 = input.faol();
			uint glyphIndex = input.faol();
			// The range end is inclusive, so start 65, end 67 and glyph 9 registers codes 65, 66
			// and 67, all with glyph 9.
			for (num = num3; num < num4 + 1; num++)
			{
				cdjf(new Version2(num), (int)glyphIndex);
			}
		}
	}
}
