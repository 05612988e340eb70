/*
 * Reads and writes a character-to-glyph mapping table: a version field that must be zero, a count,
 * and platform/encoding records pointing at subtables. The constructor groups the records by
 * platform and encoding and loads one main subtable, trying several pairs in a fixed order, plus
 * an optional format-14 subtable under pair (0,5). PartitionMappings can later replace both
 * subtables from a sorted code-to-glyph list. WriteTo writes the directory twice: once before the
 * subtables and again afterwards, once their offsets are known. CreateMapping and Encode hand work
 * to the current main subtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells;

internal sealed partial class GdefTable : RecordBase4
{
	/// <summary>
	/// Maps the key from MakeKey to a List of CmapRecord. Records that share a pair stay in the
	/// same list in file order, so each later read can fall back to the next one.
	/// </summary>
	private System.Collections.Hashtable recordsByKey = new System.Collections.Hashtable();

	private CmapSubtable unicodeSubtable;

	private OffsetIndexTable variationSubtable;

	internal GdefTable(LittleEndianReader c)
	{
		// Record offsets are relative to this start position. For example, a table starting at 100
		// with an offset of 12 gives a StreamOffset of 112.
		int num = (int)c.GetStream().Position;
		if (c.ReadUInt16Le() != 0)
		{
			throw new System.InvalidOperationException(StringTable.GetString(-301288347));
		}
		int num2 = c.ReadUInt16Le();
		for (int i = 0; i < num2; i++)
		{
			int num3 = c.ReadUInt16Le();
			int num4 = c.ReadUInt16Le();
			int num5 = c.ReadInt32Le();
			CmapRecord record = new CmapRecord();
			record.PlatformId = num3;
			record.EncodingId = num4;
			record.StreamOffset = num + num5;
			string text = MakeKey(num3, num4);
			System.Collections.Generic.List<CmapRecord> list = (System.Collections.Generic.List<CmapRecord>)recordsByKey[text];
			if (list == null)
			{
				list = new System.Collections.Generic.List<CmapRecord>();
				recordsByKey[text] = list;
			}
			list.Add(record);
		}
		// Pairs are tried in the order (3,10), (3,0), (3,1), (3,4), and the first subtable in a
		// readable format wins. If none is found, the constructor throws.
		unicodeSubtable = ReadSubtable(c, (System.Collections.Generic.List<CmapRecord>)recordsByKey[MakeKey(3, 10)]);
		if (unicodeSubtable == null)
		{
			unicodeSubtable = ReadSubtable(c, (System.Collections.Generic.List<CmapRecord>)recordsByKey[MakeKey(3, 0)]);
		}
		if (unicodeSubtable == null)
		{
			unicodeSubtable = ReadSubtable(c, (System.Collections.Generic.List<CmapRecord>)recordsByKey[MakeKey(3, 1)]);
		}
		if (unicodeSubtable == null)
		{
			unicodeSubtable = ReadSubtable(c, (System.Collections.Generic.List<CmapRecord>)recordsByKey[MakeKey(3, 4)]);
		}
		if (unicodeSubtable == null)
		{
			throw new System.InvalidOperationException(StringTable.GetString(-301288008));
		}
		// This is null when no (0,5) record has format 14.
		variationSubtable = (OffsetIndexTable)ReadSubtable(c, (System.Collections.Generic.List<CmapRecord>)recordsByKey[MakeKey(0, 5)], 14);
	}

	internal CellFormatTable CreateMapping(GlyphMap c)
	{
		CellFormatTable table = unicodeSubtable.Process(c);
		// Fallback is turned on only when the main subtable is the (3,0) pair; see
		// HasDefaultUnicodeMap.
		table.SetFallbackEnabled(HasDefaultUnicodeMap());
		table.IndexMap = variationSubtable;
		return table;
	}

	internal void PartitionMappings(System.Collections.SortedList c)
	{
		System.Collections.SortedList sortedList = new System.Collections.SortedList();
		System.Collections.SortedList sortedList2 = new System.Collections.SortedList();
		System.Collections.SortedList sortedList3 = new System.Collections.SortedList();
		for (int i = 0; i < c.Count; i++)
		{
			CharInfo charInfo = (CharInfo)c.GetKey(i);
			int num = (int)c.GetByIndex(i);
			// Entries without a variant go to sortedList2, and also to sortedList if the code fits
			// in 16 bits. Entries with a variant go only to sortedList3.
			if (charInfo.Variant == null)
			{
				if (charInfo.Primary < 65536)
				{
					sortedList.Add(charInfo, num);
				}
				sortedList2.Add(charInfo, num);
			}
			else
			{
				sortedList3.Add(charInfo, num);
			}
		}
		// Equal counts mean no code is 65536 or higher, so a (3,1) format-4 subtable is enough. If
		// both lists are empty, the existing main subtable is kept.
		if (sortedList.Count == sortedList2.Count)
		{
			if (sortedList.Count > 0)
			{
				unicodeSubtable = new CmapFormat4Table(3, 1);
				unicodeSubtable.Process(sortedList);
			}
		}
		else
		{
			unicodeSubtable = new CellRangeIndex(3, 10);
			unicodeSubtable.Process(sortedList2);
		}
		if (sortedList3.Count > 0)
		{
			variationSubtable = new OffsetIndexTable(0, 5);
			variationSubtable.BuildFrom(sortedList3);
		}
		else
		{
			variationSubtable = null;
		}
	}

	internal override void WriteTo(BigEndianWriter c)
	{
		int num = (int)c.GetBaseStream().Position;
		// Writes a version of zero, which matches the check in the constructor.
		c.WriteInt16(0);
		System.Collections.Generic.List<CmapRecord> list = new System.Collections.Generic.List<CmapRecord>();
		CmapRecord record = new CmapRecord();
		record.PlatformId = unicodeSubtable.primaryCode;
		record.EncodingId = unicodeSubtable.secondaryCode;
		record.Subtable = unicodeSubtable;
		list.Add(record);
		if (variationSubtable != null)
		{
			CmapRecord record2 = new CmapRecord();
			record2.PlatformId = variationSubtable.primaryCode;
			record2.EncodingId = variationSubtable.secondaryCode;
			record2.Subtable = variationSubtable;
			list.Add(record2);
		}
		// Records are sorted by platform and then encoding before they are written.
		list.Sort();
		c.WriteInt16(list.Count);
		// The first pass writes placeholder offsets, because DataOffset is not yet set.
		WriteRecords(c, list);
		foreach (CmapRecord item in list)
		{
			// Each offset is measured from the start of the table, taken just before that subtable
			// is written.
			item.DataOffset = (int)(c.GetBaseStream().Position - num);
			item.Subtable.Process(c);
		}
		// Seeks back past the version and count fields (2 + 2 bytes) and overwrites the directory,
		// now with real offsets.
		c.GetBaseStream().Position = num + 2 + 2;
		WriteRecords(c, list);
	}

	private void WriteRecords(BigEndianWriter c, System.Collections.Generic.List<CmapRecord> e)
	{
		foreach (CmapRecord item in e)
		{
			item.Write(c);
		}
	}

	internal System.Collections.SortedList Encode(CellFormatTable c)
	{
		return unicodeSubtable.Process(c);
	}

	internal bool HasDefaultUnicodeMap()
	{
		// This is true only for platform 3 with encoding 0.
		if (unicodeSubtable.primaryCode == 3)
		{
			return unicodeSubtable.secondaryCode == 0;
		}
		return false;
	}

	/// <summary>
	/// The format is read from the first two bytes and the stream is rewound, so the subtable
	/// parser starts at its own header. The first record with format 2, 4 or 12 is parsed and
	/// returned. It returns null if the list is null or no record has a known format.
	/// </summary>
	private static CmapSubtable ReadSubtable(LittleEndianReader c, List<CmapRecord> e)
	{
		if (e == null)
		{
			return null;
		}
		CmapSubtable subtable = null;
		foreach (CmapRecord item in e)
		{
			c.GetStream().Position = item.StreamOffset;
			int num = c.ReadUInt16Le();
			c.GetStream().Position = item.StreamOffset;
			switch (num)
			{
			case 2:
				subtable = new CmapTable(item.PlatformId, item.EncodingId);
				break;
			case 4:
				subtable = new CmapFormat4Table(item.PlatformId, item.EncodingId);
				break;
			case 12:
				subtable = new CellRangeIndex(item.PlatformId, item.EncodingId);
				break;
			default:
				subtable = null;
				break;
			}
			if (subtable != null)
			{
				subtable.Process(c);
				break;
			}
		}
		return subtable;
	}

	/// <summary>
	/// Works like the other overload, but skips any record whose format is not g. It also accepts
	/// format 14.
	/// </summary>
	private static CmapSubtable ReadSubtable(LittleEndianReader c, List<CmapRecord> e, int g)
	{
		if (e == null)
		{
			return null;
		}
		CmapSubtable subtable = null;
		foreach (CmapRecord item in e)
		{
			c.GetStream().Position = item.StreamOffset;
			int num = c.ReadUInt16Le();
			c.GetStream().Position = item.StreamOffset;
			if (num != g)
			{
				continue;
			}
			switch (num)
			{
			case 2:
				subtable = new CmapTable(item.PlatformId, item.EncodingId);
				break;
			case 4:
				subtable = new CmapFormat4Table(item.PlatformId, item.EncodingId);
				break;
			case 12:
				subtable = new CellRangeIndex(item.PlatformId, item.EncodingId);
				break;
			case 14:
				subtable = new OffsetIndexTable(item.PlatformId, item.EncodingId);
				break;
			default:
				subtable = null;
				break;
			}
			if (subtable != null)
			{
				subtable.Process(c);
				break;
			}
		}
		return subtable;
	}

	private static string MakeKey(int c, int e)
	{
		return NumberFormatter.FormatInt(c) + StringTable.GetString(-301353922) + NumberFormatter.FormatInt(e);
	}

	private sealed partial class CmapRecord : IComparable
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public int PlatformId;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public int EncodingId;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public int DataOffset;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public int StreamOffset;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public CmapSubtable Subtable;

		/// <summary>
		/// A null argument sorts before this record. Otherwise records are ordered by PlatformId,
		/// then EncodingId, using CompareValues.
		/// </summary>
		public int CompareTo(object c)
		{
			if (c == null)
			{
				return 1;
			}
			CmapRecord other = (CmapRecord)c;
			int num = CompareValues(PlatformId, other.PlatformId);
			if (num != 0)
			{
				return num;
			}
			num = CompareValues(EncodingId, other.EncodingId);
			if (num != 0)
			{
				return num;
			}
			return 0;
		}
	}
}
