/*
 * Maps character codes to glyph indices through runs, where each code in a run maps to the run's
 * start glyph plus its offset within the run. Runs are built from a subtable's sorted glyph map or
 * read from a stream, and GetBytes writes them in the field layout the reader expects.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class RangeCodeMap : ComponentRecord2
{
	private RangeEntry[] ranges;

	private uint language;

	internal RangeCodeMap(CmapSubtable headTable)
		: base(headTable.GetKind(), headTable.GetIndex(), headTable.GetOwner())
	{
		BuildRanges(headTable);
	}

	internal override void __n4deed728285d7e8fddd012cd(BigEndianReader inStream)
	{
		// Skips the 32-bit field that GetBytes fills with the total length.
		inStream.ReadUInt32();
		language = inStream.ReadUInt32();
		uint num = inStream.ReadUInt32();
		List<RangeEntry> list = new List<RangeEntry>();
		for (uint i = 0; i < num; i++)
		{
			RangeEntry entry = new RangeEntry();
			entry.Start = inStream.ReadUInt32();
			entry.End = inStream.ReadUInt32();
			entry.Target = inStream.ReadUInt32();
			list.Add(entry);
		}
		ranges = list.ToArray();
		base.__n4deed728285d7e8fddd012cd(inStream);
	}

	internal override void GetBytes(out byte[] data, out uint length)
	{
		using MemoryStream memoryStream = new MemoryStream();
		using (FontWriter3 writer = new FontWriter3(memoryStream, leaveOpen: true))
		{
			writer.WriteUInt16(12);
			writer.WriteUInt16(0);
			writer.WriteTag(0u);
			writer.WriteTag(language);
			writer.WriteTag((uint)ranges.Length);
			for (int i = 0; i < ranges.Length; i++)
			{
				writer.WriteTag(ranges[i].Start);
				writer.WriteTag(ranges[i].End);
				writer.WriteTag(ranges[i].Target);
			}
			length = (uint)memoryStream.Position;
			// The length is known only after every run is written, so the placeholder at offset 4
			// is patched afterwards.
			writer.SetPosition(4L);
			writer.WriteTag(length);
		}
		memoryStream.Close();
		data = memoryStream.ToArray();
	}

	public override uint Translate(uint code)
	{
		for (int i = 0; i < ranges.Length; i++)
		{
			// Example: a run 65..70 starting at glyph 10 maps code 67 to 12.
			if (code >= ranges[i].Start && code <= ranges[i].End)
				return ranges[i].Target + code - ranges[i].Start;

			// Runs are taken as ascending, so the scan stops once the code lies below a run's
			// start; codes matching no run give 0.
			if (code < ranges[i].End && code < ranges[i].Start)
				break;
		}
		return 0u;
	}

	public override List<uint> GetOffsets()
	{
		int i;
		List<uint> list = new List<uint>();
		for (i = 0; i < ranges.Length; i++)
		{
			RangeEntry range = ranges[i];
			uint num = range.Start;
			uint num2 = range.End;
			for (uint num3 = num; num3 <= num2; num3++)
			{
				list.Add(num3);
			}
		}
		return list;
	}

	private void BuildRanges(CmapSubtable headTable)
	{
		language = 0u;
		SortedList<uint, uint> sortedList = headTable.GetGlyphMap();
		List<RangeEntry> list = new List<RangeEntry>();
		bool flag = true;
		RangeEntry range = new RangeEntry();
		foreach (uint key in sortedList.Keys)
		{
			if (flag)
			{
				flag = false;
				list.Add(new RangeEntry());
				// RangeEntry is a class, so setting fields on range updates the entry already
				// stored in list.
				range = list[list.Count - 1];
				range.Start = key;
				range.Target = sortedList[key];
			}
			// A run continues while the next code exists and maps to the next glyph; {65:10,
			// 66:11, 67:20} gives 65..66 at 10 and 67..67 at 20.
			uint num = range.Target + (key - range.Start) + 1;
			if (!sortedList.ContainsKey(key + 1) || sortedList[key + 1] != num)
			{
				range.End = key;
				flag = true;
			}
		}
		ranges = list.ToArray();
	}

	private sealed class RangeEntry
	{
		public uint Start;

		public uint End;

		public uint Target;
	}
}
