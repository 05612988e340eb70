/*
 * Parses, rebuilds and writes a table of code groups in which each group maps a contiguous run of
 * codes onto consecutive glyph numbers. The stream parser and the SortedList builder both fill the
 * three parallel arrays, which hold groupCount entries each. The CellFormatTable and SortedList
 * converters then expand every group code by code, and the writer emits the arrays back in the
 * same order. Each group is three 32-bit values, so the table body takes 12 bytes per group.
 */
using System;
using System.Collections;

internal sealed class CellRangeIndex : CmapSubtable
{
	private int groupCount;
	private int[] startCodes;
	private int[] endCodes;
	private int[] startGlyphs;

	internal CellRangeIndex(int startRow, int endRow)
		: base(startRow, endRow)
	{
	}

	/// <summary>
	/// Expects the stream to sit at the table's format word, and any format other than 12 throws.
	/// The uint16 after the format and the following 32-bit length are read and discarded.
	/// </summary>
	internal override void Process(LittleEndianReader reader)
	{
		long num = (long) reader.GetStream().Position;
		if (reader.ReadUInt16Le() != 12)
			throw new InvalidOperationException(StringTable.xjd(-301288041));
		reader.ReadUInt16Le();
		reader.ReadInt32Le();
		this.extraCode = reader.ReadInt32Le();
		int count = reader.ReadInt32Le();
		// Rejects a negative count, or one whose 12-byte groups would run past the end of the
		// stream, before any array is allocated; for example, 1000 groups need 12000 remaining
		// bytes.
		if (count < 0 || (long) count * 12 > reader.GetStream().Length - reader.GetStream().Position)
			throw new InvalidOperationException(StringTable.xjd(-301288041));
		this.groupCount = count;
		this.startCodes = new int[this.groupCount];
		this.endCodes = new int[this.groupCount];
		this.startGlyphs = new int[this.groupCount];
		for (int index = 0; index < this.groupCount; ++index)
		{
			this.startCodes[index] = reader.ReadInt32Le();
			this.endCodes[index] = reader.ReadInt32Le();
			this.startGlyphs[index] = reader.ReadInt32Le();
		}
	}

	internal override CellFormatTable Process(GlyphMap workbookEnv)
	{
		CellFormatTable dynArray = new CellFormatTable();
		// Groups are visited last to first. Within a group the glyph grows with the code: a group
		// 65..67 starting at glyph 10 yields 65→10, 66→11 and 67→12.
		for (int group = this.groupCount - 1; group >= 0; --group)
		{
			for (int code = this.startCodes[group]; code <= this.endCodes[group]; ++code)
			{
				int glyph = this.startGlyphs[group] + (code - this.startCodes[group]);
				EncodedPair baseXf = workbookEnv.EntryAt(glyph);
				Margins2 rec = new Margins2(code, glyph, baseXf.Code, baseXf.Weight);
				dynArray.AddFormat(rec);
			}
		}
		// The record from BuildRange is added after all group records and also becomes the table's
		// default format.
		Margins2 rec1 = this.BuildRange(workbookEnv);
		dynArray.AddFormat(rec1);
		dynArray.SetDefaultFormat(rec1);
		return dynArray;
	}

	/// <summary>
	/// Builds one single-code group per entry, in SortedList key order, without merging adjacent
	/// codes. Any entry with Next set throws.
	/// </summary>
	internal override void Process(SortedList dr)
	{
		this.groupCount = dr.Count;
		this.startCodes = new int[this.groupCount];
		this.endCodes = new int[this.groupCount];
		this.startGlyphs = new int[this.groupCount];
		for (int index = 0; index < dr.Count; ++index)
		{
			CharInfo position = (CharInfo) dr.GetKey(index);
			if (position.Next != null)
				throw new InvalidOperationException(StringTable.xjd(-301287960));
			int primary = position.Primary;
			int num = (int) dr.GetByIndex(index);
			this.startCodes[index] = primary;
			this.endCodes[index] = primary;
			this.startGlyphs[index] = num;
		}
	}

	internal override void Process(BigEndianWriter outStr)
	{
		this.WriteTable(outStr);
	}

	internal override SortedList Process(CellFormatTable store)
	{
		SortedList sortedList = new SortedList();
		for (int num1 = 0; num1 < this.groupCount; ++num1)
		{
			for (int index = this.startCodes[num1]; index <= this.endCodes[num1]; ++index)
			{
				Margins2 rec = store.GetOrDefaultFormat(index);
				// Only the first code that reaches a given GetTop value is kept, scanning groups
				// in array order, so later codes mapping to an already-seen value are left out of
				// the result.
				if (!sortedList.ContainsValue(rec.GetTop()))
					sortedList.Add(new CharInfo(index, 0), rec.GetTop());
			}
		}
		return sortedList;
	}

	private void WriteTable(BigEndianWriter o)
	{
		o.WriteUInt16(12);
		o.WriteUInt16(0);
		// The declared length is the 16-byte header plus 12 bytes per group; two groups give 16 +
		// 2 * 3 * 4 = 40.
		int num1 = 16 + this.groupCount * 3 * 4;
		o.WriteInt32(num1);
		o.WriteInt32(this.extraCode);
		o.WriteInt32(this.groupCount);
		for (int index = 0; index < this.groupCount; ++index)
		{
			o.WriteInt32(this.startCodes[index]);
			o.WriteInt32(this.endCodes[index]);
			o.WriteInt32(this.startGlyphs[index]);
		}
	}
}
