/*
 * Maps character codes to target values through a list of code ranges read from a binary source.
 * ReadFrom must consume the fields in exactly this order, because the base class continues reading
 * from the point where it stops.
 */
using System.Collections.Generic;

internal sealed class CidRangeMap : CodeMapBase
{
	private sealed class RangeEntry
	{
		public uint Start;

		public uint End;

		public uint Target;
	}

	private byte[] codeTable;

	private RangeEntry[] ranges;

	internal override void ReadFrom(BinaryInput reader)
	{
		// Two 32-bit header values are read and discarded so the 8192-byte table starts at the
		// right offset.
		reader.ReadUInt32();
		reader.ReadUInt32();
		codeTable = new byte[8192];
		int i;
		for (i = 0; i < codeTable.Length; i++)
		{
			codeTable[i] = reader.ReadByte();
		}
		uint num = reader.ReadUInt32();
		List<RangeEntry> entries = new List<RangeEntry>();
		for (uint j = 0; j < num; j++)
		{
			RangeEntry entry = new RangeEntry();
			entry.Start = reader.ReadUInt32();
			entry.End = reader.ReadUInt32();
			entry.Target = reader.ReadUInt32();
			entries.Add(entry);
		}
		ranges = entries.ToArray();
		base.ReadFrom(reader);
	}

	/// <summary>
	/// A match gives Target plus the offset into the range: with Start 100, End 110 and Target 500,
	/// code 105 maps to 505. The loop stops at the first range lying wholly above the code, so it
	/// relies on ranges sorted by Start, and it returns 0 when no range matches.
	/// </summary>
	public override uint MapCode(uint i)
	{
		for (int j = 0; j < ranges.Length; j++)
		{
			if (i >= ranges[j].Start && i <= ranges[j].End)
			{
				return ranges[j].Target + i - ranges[j].Start;
			}
			if (i >= ranges[j].End || i >= ranges[j].Start)
			{
				continue;
			}
			break;
		}
		return 0u;
	}
}
