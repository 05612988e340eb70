/// <summary>
/// MetaFooterChunk
/// </summary>
internal sealed class MetaFooterChunk : LabeledRecord
{
	/// <summary>
	/// Reads the chunk from the buffer at the given offset.
	/// </summary>
	public MetaFooterChunk(byte[] ptr, int offset) : base(ptr, offset, StringTable.GetString2(-231433998), 16506)
	{
	}
	
	/// <summary>
	/// Creates an empty chunk with the same label and number.
	/// </summary>
	public MetaFooterChunk() : base(StringTable.GetString2(-231433998), 16506)
	{
	}
}
