/*
 * Parses a glyph table from the reader. It seeks to the stored offset, then reads a list of
 * indices, a counted run of values, a second index list and a counted list of glyph pairs, which
 * are checked against the value count. The getters return copies of the lists as arrays.
 */
using System.Collections.Generic;

internal sealed class RangeTable : GlyphTableBase
{
	/// <summary>
	/// Set only by ReadFrom, so the count and array getters for this list and the extra indices
	/// need ReadFrom to have run first.
	/// </summary>
	private List<ushort> indices;
	private List<ushort> values = new List<ushort>();
	private List<ushort> extraIndices;
	private List<GlyphPair> ranges = new List<GlyphPair>();

    internal RangeTable(long initPos) : base(initPos)
	{
	}

	public int GetIndexCount()
	{
		return this.indices.Count;
	}

	public ushort[] GetIndices()
	{
		return indices.ToArray();
	}

	public int GetValueCount()
	{
		// Reports one more than the number stored: a count field of 5 stores 4 values and reports
		// 5.
		return this.values.Count + 1;
	}

	public ushort[] GetValues()
	{
		return values.ToArray();
	}

	public int GetExtraIndexCount()
	{
		return this.extraIndices.Count;
	}

	public ushort[] GetExtraIndices()
	{
		return extraIndices.ToArray();
	}

	public int GetRangeCount()
	{
		return this.ranges.Count;
	}

	public GlyphPair GetRange(int index)
	{
		return ranges[index];
	}

	public GlyphPair[] GetRanges()
	{
		return ranges.ToArray();
	}

	internal override void ReadFrom(BinaryFontReader source)
	{
		source.SeekTo(this.version);
		this.indices = GlyphTableBase.ReadUShortList(source);
		ushort segCountX2 = source.ReadUInt16();
		// Reads one value fewer than the count field; the ushort is widened to int before
		// subtracting, so a count of zero reads nothing.
		for (int i = 0;i < segCountX2 - 1;i++)
		{
			values.Add(source.ReadUInt16());
		}
		this.extraIndices = GlyphTableBase.ReadUShortList(source);
		{
			int segCount = source.ReadUInt16();
			for (int i = 0;i < segCount;i++)
			{
                var segment = new GlyphPair(source.ReadUInt16(), source.ReadUInt16());
                ranges.Add(segment);
			}
		}
		// With the count of 5 from above, any pair whose first value is above 4 is rejected.
		SubtableBase.ValidateRanges(ranges, this.GetValueCount());
	}
}
