/*
 * Reads a binary table starting at IBinarySerializable2.offset. The layout is a count, a pair
 * count, count − 1 ushort values, and then the IndexPair entries, which ApplyPairs processes
 * together with the count.
 */
using System.Collections.Generic;

internal sealed class PairTable3 : IBinarySerializable2
{
	private int shortCount;

	private readonly List<ushort> shortValues = new List<ushort>();

	private readonly List<IndexPair> pairs = new List<IndexPair>();

	internal int GetShortCount()
	{
		return this.shortCount;
	}

	private void SetShortCount(int value)
	{
		this.shortCount = value;
	}

	internal int GetPairCount()
	{
		return this.pairs.Count;
	}

	internal int GetShortValueCount()
	{
		return this.shortValues.Count;
	}

	internal ushort[] ToShortArray()
	{
		return this.shortValues.ToArray();
	}

	public IndexPair GetPair(int index)
	{
		return this.pairs[index];
	}

	public ushort GetShortValue(int index)
	{
		return this.shortValues[index];
	}

	public override void Read(BinaryStreamReader reader)
	{
		reader.SeekTo(IBinarySerializable2.offset);
		this.SetShortCount(reader.ReadUInt16());
		int num = reader.ReadUInt16();
		// One value fewer than the stored count is read, so a count of 5 yields 4 values and
		// GetShortValueCount returns 4 while GetShortCount returns 5. A count of 0 or 1 reads
		// none.
		for (int i = 0; i < this.GetShortCount() - 1; i++)
		{
			this.shortValues.Add(reader.ReadUInt16());
		}
		for (int j = 0; j < num; j++)
		{
			this.pairs.Add(new IndexPair(reader.ReadUInt16(), reader.ReadUInt16()));
		}
		IBinarySerializable2.ApplyPairs(this.pairs, this.GetShortCount());
	}
}
