internal sealed class TableCursor
{
	private readonly int[] offsets;

	private readonly byte[] data;

	private readonly int count;

	private readonly BigEndianReader4 reader;

	private readonly short offsetSize;

	/// <summary>
	/// The table is a 16-bit count, a one-byte offset size, then count + 1 packed offsets.
	/// </summary>
	internal TableCursor(BigEndianReader4 source)
	{
		reader = source;
		count = reader.ReadUInt16();
		offsetSize = reader.ReadUInt8AsShort();
		offsets = reader.ReadPackedInts(offsetSize, count + 1);
		// The final offset marks the end of the data. The value passed is offsets[count] - 1, for
		// example offsets 1, 4, 9 give 8.
		data = reader.GetReader().goxq(offsets[count] - 1);
	}

	internal byte[] GetData()
	{
		return data;
	}
}
