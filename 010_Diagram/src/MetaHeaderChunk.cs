/// <summary>
/// MetaHeaderChunk.
/// </summary>
internal sealed class MetaHeaderChunk : LabeledRecord
{
	/// <summary>
	/// Reads the chunk from the buffer at the given offset.
	/// </summary>
	public MetaHeaderChunk(byte[] ptr, int offset) : base(ptr, offset, StringTable.GetString2(-231447950), 16577)
	{
	}
	
	public MetaHeaderChunk() : base(StringTable.GetString2(-231447950), 16577)
	{
	}

	/// <summary>
	/// Replaces the base record flags with a fixed value for this chunk.
	/// </summary>
	protected override byte GetRecordFlags() 
	{
		return 123;
	}
}
