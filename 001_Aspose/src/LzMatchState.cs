/*
 * Describes a run of consecutive 7-byte entries in an index block, together with the span of the
 * data block they cover, and copies that run into another BitWriter block. Initialize fixes the
 * run and its byte span. TrySetPosition and MoveEntries then use limit, which ComputeLimit works
 * out only when it is first needed, if Initialize got a negative end.
 */
using System;

internal sealed class LzMatchState : IndexRange
{
	private int position;

	private byte[] indexBlock;

	private byte[] dataBlock;

	private int lastIndex;

	private int startOffset;

	private int length;

	private int limit;

	private int entryCount;

	public void Initialize(byte[] indexData, byte[] data, int first, int count, int end)
	{
		this.indexBlock = indexData;
		this.dataBlock = data;
		// Example: first 2 and count 3 give lastIndex 4. If aeas yields 100 at index 2 and 160 at
		// index 5, startOffset is 100 and length is 60, and end 150 makes limit 50.
		this.lastIndex = first + count - 1;
		this.startOffset = BitWriter.aeas(indexData, first);
		this.length = BitWriter.aeas(indexData, first + count) - this.startOffset;
		this.limit = ((end >= 0) ? (end - this.startOffset) : -1);
		this.entryCount = count;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetEntrySize()
	{
		return this.entryCount;
	}

	/// <summary>
	/// With length 60 and limit 50: 70 clamps position to 60 and returns true, 55 sets 55 and
	/// returns true, and 40 sets 60 and returns false.
	/// </summary>
	public bool TrySetPosition(int value)
	{
		if (value >= this.length)
		{
			this.position = this.length;
			return true;
		}
		if (this.limit < 0)
		{
			this.ComputeLimit();
		}
		if (value >= this.limit)
		{
			this.position = value;
			return true;
		}
		this.position = this.length;
		return false;
	}

	private void ComputeLimit()
	{
		// The asua result is made relative to startOffset. With a single entry, startOffset is
		// passed where aeas at lastIndex would otherwise go.
		this.limit = BlockMath.asua((int)BitWriter.adzz(this.indexBlock, this.lastIndex), this.dataBlock, (this.entryCount == 1) ? this.startOffset : BitWriter.aeas(this.indexBlock, this.lastIndex), this.startOffset + this.length) - this.startOffset;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetPosition()
	{
		return this.position;
	}

	public void MoveEntries(BitWriter target, int blockIndex, int entryIndex, int dataOffset)
	{
		byte[] entries = target.adzi[blockIndex];
		// The source entry lastIndex - entryCount + 1 equals first, and each entry sits 7 bytes
		// apart after a 4-byte header.
		Buffer.BlockCopy(this.indexBlock, 4 + (this.lastIndex - this.entryCount + 1) * 7, entries, 4 + entryIndex * 7, this.entryCount * 7);
		// Header bytes 2 and 3 are copied only when the run starts at index 0 and lands at index
		// 0.
		if (entryIndex == 0 && this.lastIndex == this.entryCount - 1)
		{
			entries[2] = this.indexBlock[2];
			entries[3] = this.indexBlock[3];
		}
		byte[] data = target.adzs(blockIndex);
		if (dataOffset != this.startOffset)
		{
			int count = BitWriter.aeam(entries);
			if (entryIndex + this.entryCount < count)
			{
				BitWriter.aeap(entries, entryIndex + this.entryCount);
				BitWriter.adzz(entries, entryIndex + 1, dataOffset - this.startOffset, data.Length);
				BitWriter.aeap(entries, count);
			}
			else
			{
				BitWriter.adzz(entries, entryIndex + 1, dataOffset - this.startOffset, data.Length);
			}
		}
		if (target.aeaj())
		{
			if (this.limit < 0)
			{
				this.ComputeLimit();
			}
			Buffer.BlockCopy(this.dataBlock, this.startOffset, data, dataOffset, this.limit);
			target.adzs(blockIndex, data, dataOffset, this.limit);
			return;
		}
		Buffer.BlockCopy(this.dataBlock, this.startOffset, data, dataOffset, (this.limit < 0) ? this.length : this.limit);
	}
}
