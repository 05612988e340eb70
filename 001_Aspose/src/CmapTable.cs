/*
 * Reads a format 2 character-to-glyph subtable and turns it into lookup tables.
 * Process(LittleEndianReader) must run first, because it loads the 256 sub-header keys, one
 * segment per distinct key / 8, and the trailing glyph id array. GetGlyphIndex encodes a
 * character, picks a segment from the first byte and maps a byte through that segment. The other
 * two Process overloads scan codes 0 to 65534.
 */
using System;
using System.Collections;
using System.Diagnostics;

internal sealed class CmapTable : CmapSubtable
{
	private struct CmapSegment
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int FirstCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int EntryCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int IdDelta;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int IdRangeOffset;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int RangeOffsetPosition;
	}

	private CmapSegment[] segments;

	private int[] glyphIds;

	private int glyphIdsStart;

	private int[] subHeaderKeys = new int[256];

	public CmapTable(int primary, int secondary)
		: base(primary, secondary)
	{
	}

	private int GetGlyphIndex(int code)
	{
		// A return of -1 means the character could not be encoded. A return of 0 means the code
		// falls outside the read data or outside the segment's range.
		byte[] bytes = EncodeChar((char)code);
		if (bytes == null)
		{
			return -1;
		}
		byte first = bytes[0];
		int segmentIndex;
		byte low;
		if (bytes.Length > 1)
		{
			segmentIndex = subHeaderKeys[first] / 8;
			// A key that selects segment 0 marks a one-byte code, so the first byte itself is the
			// value looked up.
			low = ((segmentIndex != 0) ? bytes[1] : first);
		}
		else
		{
			segmentIndex = 0;
			low = first;
		}
		if (segmentIndex < 0 || segmentIndex >= segments.Length)
		{
			return 0;
		}
		CmapSegment segment = segments[segmentIndex];
		int glyph;
		if (segment.FirstCode <= low && low < segment.FirstCode + segment.EntryCount)
		{
			// IdRangeOffset counts bytes from the position where it was read, so subtracting
			// glyphIdsStart gives a byte offset into glyphIds. For example, a RangeOffsetPosition
			// of 620, an IdRangeOffset of 14 and a glyphIdsStart of 634 give position 0, which
			// selects glyphIds[low - FirstCode].
			int glyphPosition = segment.RangeOffsetPosition + segment.IdRangeOffset - glyphIdsStart;
			int glyphIndex = glyphPosition / 2 + (low - segment.FirstCode);
			if (glyphPosition < 0 || glyphIndex < 0 || glyphIndex >= glyphIds.Length)
			{
				return 0;
			}
			glyph = glyphIds[glyphIndex];
			if (glyph != 0)
			{
				// A zero entry stays 0. Any other entry adds IdDelta wrapped to 16 bits, so 65530
				// with a delta of 10 gives 4.
				glyph = (glyph + segment.IdDelta) % 65536;
			}
		}
		else
		{
			glyph = 0;
		}
		return glyph;
	}

	internal override CellFormatTable Process(GlyphMap map)
	{
		CellFormatTable table = new CellFormatTable();
		for (int i = 0; i < 65535; i++)
		{
			int glyph = GetGlyphIndex(i);
			if (glyph >= 0)
			{
				EncodedPair pair = map.EntryAt(glyph);
				Margins2 entry = new Margins2(i, glyph, pair.Code, pair.Weight);
				table.AddFormat(entry);
			}
		}
		Margins2 range = BuildRange(map);
		table.AddFormat(range);
		table.SetDefaultFormat(range);
		return table;
	}

	private byte[] EncodeChar(char c)
	{
		System.Text.Encoding encoding = null;
		if (primaryCode == 3)
		{
			switch (secondaryCode)
			{
			case 2:
				encoding = System.Text.Encoding.GetEncoding(StringTable.xjd(-301414749));
				break;
			case 3:
				encoding = System.Text.Encoding.GetEncoding(StringTable.xjd(-301288136));
				break;
			case 4:
				encoding = System.Text.Encoding.GetEncoding(StringTable.xjd(-301288149));
				break;
			}
		}
		if (encoding != null)
		{
			byte[] bytes = encoding.GetBytes(new char[1] { c });
			// Decoding the bytes back and comparing the result rejects characters that the chosen
			// encoding cannot represent.
			if (encoding.GetString(bytes)[0] != c)
			{
				return null;
			}
			return bytes;
		}
		return System.Text.Encoding.Unicode.GetBytes(new char[1] { c });
	}

	internal override SortedList Process(CellFormatTable table)
	{
		SortedList sortedList = new SortedList();
		for (int i = 0; i < 65535; i++)
		{
			Margins2 entry = table.GetOrDefaultFormat(i);
			// Only the first code for each distinct GetTop value is kept, keyed by a CharInfo for
			// that code.
			if (!sortedList.ContainsValue(entry.GetTop()))
			{
				sortedList.Add(new CharInfo(i, 0), entry.GetTop());
			}
		}
		return sortedList;
	}

	internal override void Process(LittleEndianReader reader)
	{
		int start = (int)reader.GetStream().Position;
		if (reader.ReadUInt16Le() != 2)
		{
			throw new InvalidOperationException(StringTable.xjd(-301288041));
		}
		int length = reader.ReadUInt16Le();
		extraCode = reader.ReadUInt16Le();
		Hashtable keys = new Hashtable();
		for (int i = 0; i < 256; i++)
		{
			int key = reader.ReadUInt16Le();
			subHeaderKeys[i] = key;
			// Only the distinct values of key / 8 are counted, and their count sets how many
			// segments are read next.
			keys[key / 8] = null;
		}
		segments = new CmapSegment[keys.Count];
		for (int j = 0; j < segments.Length; j++)
		{
			segments[j] = default(CmapSegment);
			segments[j].FirstCode = reader.ReadUInt16Le();
			segments[j].EntryCount = reader.ReadUInt16Le();
			segments[j].IdDelta = reader.ReadInt16Le();
			// The position is captured before IdRangeOffset is read because GetGlyphIndex treats
			// that offset as relative to it.
			segments[j].RangeOffsetPosition = (int)reader.GetStream().Position;
			segments[j].IdRangeOffset = reader.ReadUInt16Le();
		}
		glyphIdsStart = (int)reader.GetStream().Position;
		// Glyph ids fill the rest of the subtable. With start 100, length 700 and two segments,
		// glyphIdsStart is 100 + 6 + 512 + 16 = 634, which gives (800 - 634) / 2 = 83 ids.
		glyphIds = new int[Math.Max(0, (start + length - glyphIdsStart) / 2)];
		for (int k = 0; k < glyphIds.Length; k++)
		{
			glyphIds[k] = reader.ReadUInt16Le();
		}
	}
}
