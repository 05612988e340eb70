/// <summary>
/// Pairs an unsigned 16-bit index with a signed 16-bit value, read from BinaryReader2 and written
/// to DataWriter in the order Index, then Value.
/// </summary>
internal struct IndexPair
{
	internal ushort Index;

	internal short Value;

	internal IndexPair(ushort index, short value)
	{
		this = default(IndexPair);
		Index = index;
		Value = value;
	}

	internal IndexPair(BinaryReader2 reader)
	{
		this = default(IndexPair);
		Index = reader.dirp();
		Value = reader.diro();
	}

	internal void Write(DataWriter writer)
	{
		writer.awbv(Index);
		writer.awbv(Value);
	}
}
