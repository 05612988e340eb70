/// <summary>
/// Labeled record with one fixed label and the constant 16392, read from a byte array at an offset
/// or created empty.
/// </summary>
internal sealed class MetafileByteStream : LabeledRecord
{
	public MetafileByteStream(byte[] data, int offset) : base(data, offset, StringTable.GetString2(-231448419), 16392)
	{
	}
	public MetafileByteStream() : base(StringTable.GetString2(-231448419), 16392)
	{
	}
}
