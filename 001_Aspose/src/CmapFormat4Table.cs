/*
 * Reads, rebuilds and writes a format 4 character-to-glyph subtable. Parse reads the header, four
 * parallel per-segment arrays of length segCountX2 / 2 and a trailing glyph-id array, and
 * WriteTable emits the same layout. BuildCharacterMap walks every code of every segment to produce
 * a table of character and glyph entries. Initialize builds one single-code segment for each entry
 * of a sorted code-to-glyph list. endCodes, startCodes, idDeltas and idRangeOffsets are indexed by
 * segment and must stay the same length.
 */
using System;
using System.Collections;

internal sealed class CmapFormat4Table : CmapSubtable
{
	private int segCountX2;
	private int searchRange;
	private int entrySelector;
	private int rangeShift;
	private int[] endCodes;
	private int[] startCodes;
	private int[] idDeltas;
	private int[] idRangeOffsets;
	private int[] glyphIds;
	internal CmapFormat4Table(int c, int e) : base(c, e)
	{
	}
	internal override void Parse(LittleEndianReader c)
	{
		int pos = (int)c.GetStream().Position;
		if (c.ReadUInt16Le() != 4)
		{
			throw new InvalidOperationException(StringTable.xjd(-301288041));
		}
		// The length is counted in bytes from pos, the position of the format field, so pos +
		// tableEndPosition marks the subtable's end.
		int tableEndPosition = c.ReadUInt16Le();
		whi = c.ReadUInt16Le();
		segCountX2 = c.ReadUInt16Le();
		searchRange = c.ReadUInt16Le();
		entrySelector = c.ReadUInt16Le();
		rangeShift = c.ReadUInt16Le();
		int n = segCountX2 / 2;
		endCodes = CmapSubtable.whl(c, n);
		// Skips the 16-bit word between the end-code and start-code arrays; WriteTable writes 0 in
		// the same place.
		c.ReadUInt16Le();
		startCodes = CmapSubtable.whl(c, n);
		idDeltas = CmapSubtable.whk(c, n);
		idRangeOffsets = CmapSubtable.whl(c, n);
		int num = pos + tableEndPosition;
		// The glyph-id array fills the bytes left between the current position and the subtable
		// end, at two bytes per entry. A negative gap, where the length field is smaller than the
		// arrays already read, is clamped to zero.
		int num2 = (num - (int)c.GetStream().Position) / 2;
		if (num2 < 0)
		{
			num2 = 0;
		}
		// When at least four more bytes exist past the computed end, two extra entries are read
		// beyond it.
		if (num + 4 <= c.GetStream().Length)
		{
			num2 += 2;
		}
		glyphIds = CmapSubtable.whl(c, num2);
	}
	internal override CellFormatTable BuildCharacterMap(GlyphMap c)
	{
		CellFormatTable table = new CellFormatTable();
		int[] array = endCodes;
		int num = array.Length;
		for (int i = 0; i < num; i++)
		{
			for (int num2 = startCodes[i]; num2 <= array[i]; num2++)
			{
				int index;
				// Code 65535 always maps to glyph 0, whatever its segment holds.
				if (num2 == 65535)
				{
					index = 0;
				}
				else
				{
					switch (idRangeOffsets[i])
					{
					case 0:
						// With no range offset, the glyph is the code plus the segment delta,
						// wrapped to 16 bits. For example, code 65 with delta −29 gives 36, and
						// code 10 with delta 65530 gives 65540 & 65535 = 4. A result of 65535
						// becomes glyph 0.
						index = (num2 + idDeltas[i] & 65535);
						if (index == 65535)
						{
							index = 0;
						}
						break;
					case 65535:
						index = 0;
						break;
					default:
						int num3 = num2 - startCodes[i];
						// Turns the byte offset into a glyphIds index: half the offset, plus the
						// code's distance from the segment start, minus the segment count num,
						// plus the segment index i. Example: num = 4, i = 1, offset 8 and code =
						// start + 2 give 4 + 2 − 4 + 1 = 3. An index outside glyphIds gives glyph
						// 0.
						int num4 = idRangeOffsets[i] / 2 + num3 - num + i;
						index = (num4 >= 0 && num4 < glyphIds.Length) ? glyphIds[num4] : 0;
						// A nonzero glyph read from the array also gets the segment delta added,
						// wrapped to 16 bits; 0 stays 0.
						if (index != 0)
						{
							index = (index + idDeltas[i] & 65535);
						}
						break;
					}
				}
				EncodedPair pair = c.lzk(index);
				Margins2 entry = new Margins2(MapCharacterCode(num2), index, pair.Code, pair.Weight);
				table.AddFormat(entry);
				// An entry whose GetTop() returns 0 is also passed to SetDefaultFormat.
				if (entry.GetTop() == 0)
				{
					table.SetDefaultFormat(entry);
				}
			}
		}
		return table;
	}
	private int MapCharacterCode(int c)
	{
		// The code is converted only when whg is 3 and whh is 4; otherwise it is returned
		// unchanged, and so is 65535.
		if (whg != 3 || whh != 4)
		{
			return c;
		}
		if (c == 65535)
		{
			return c;
		}
		// The code is split into two bytes, high byte first, and decoded with the encoding named
		// by the string table; the first character's ahtw is returned.
		byte[] bytes = new byte[]
		{
			(byte)(c >> 8),
			(byte)c
		};
		string @string = System.Text.Encoding.GetEncoding(StringTable.xjd(-301288149)).GetString(bytes);
		return CharUtility.asbg().asbg(@string)[0].ahtw;
	}
	internal override void Initialize(SortedList c)
	{
		int count = c.Count;
		// The last key must have ahtw 65535 and its value must be 0, or an exception is thrown. An
		// empty list fails earlier, at index −1.
		if (((CharInfo)c.GetKey(count - 1)).ahtw != 65535)
		{
			throw new InvalidOperationException(StringTable.xjd(-301288160));
		}
		if ((int)c.GetByIndex(count - 1) != 0)
		{
			throw new InvalidOperationException(StringTable.xjd(-301288099));
		}
		int count2 = c.Count;
		segCountX2 = count2 * 2;
		// Example for 5 entries: floor(log2 5) = 2, so searchRange = 2 << 2 = 8, entrySelector =
		// log2(8 / 2) = 2 and rangeShift = 10 − 8 = 2.
		searchRange = 2 << (int)Math.Floor(Math.Log((double)count2) / Math.Log(2.0));
		entrySelector = (int)(Math.Log((double)searchRange / 2.0) / Math.Log(2.0));
		rangeShift = 2 * count2 - searchRange;
		endCodes = new int[count2];
		startCodes = new int[count2];
		idDeltas = new int[count2];
		idRangeOffsets = new int[count2];
		// No glyph-id array is built. Each segment starts and ends at one code and maps it through
		// idDeltas alone, with idRangeOffsets left at 0; code 65 mapped to glyph 36 stores delta
		// −29.
		glyphIds = new int[0];
		for (int i = 0; i < c.Count; i++)
		{
			CharInfo charInfo = (CharInfo)c.GetKey(i);
			// A key with a non-null Next is rejected with an exception.
			if (charInfo.Next != null)
			{
				throw new InvalidOperationException(StringTable.xjd(-301287960));
			}
			int ahtw = charInfo.ahtw;
			int num = (int)c.GetByIndex(i);
			endCodes[i] = ahtw;
			startCodes[i] = ahtw;
			idDeltas[i] = num - ahtw;
		}
	}
	internal override void Write(BigEndianWriter c)
	{
		this.WriteTable(c);
	}
	internal override SortedList ToSortedList(CellFormatTable c)
	{
		SortedList sortedList = new SortedList();
		int num = segCountX2 / 2;
		for (int i = 0; i < num; i++)
		{
			int num2 = startCodes[i];
			int num3 = endCodes[i];
			for (int j = num2; j <= num3; j++)
			{
				Margins2 entry = c.GetOrDefaultFormat(j);
				// Only the first code seen for each glyph value is kept, so later codes sharing
				// that glyph are dropped.
				if (!sortedList.ContainsValue(entry.GetTop()))
				{
					sortedList.Add(j, entry.GetTop());
				}
			}
		}
		return sortedList;
	}
	private void WriteTable(BigEndianWriter c)
	{
		c.borx(4);
		// The length is 16 bytes of fixed words (seven header words plus the pad word), plus four
		// arrays of segCountX2 bytes each, plus two bytes per glyph id. For example, 5 segments
		// and no glyph ids give 16 + 40 = 56.
		int num = 16 + segCountX2 * 4 + glyphIds.Length * 2;
		c.borx(num);
		c.borx(whi);
		c.borx(segCountX2);
		c.borx(searchRange);
		c.borx(entrySelector);
		c.borx(rangeShift);
		CmapSubtable.whl(endCodes, c);
		c.borx(0);
		CmapSubtable.whl(startCodes, c);
		CmapSubtable.whl(idDeltas, c);
		CmapSubtable.whl(idRangeOffsets, c);
		CmapSubtable.whl(glyphIds, c);
	}
}
