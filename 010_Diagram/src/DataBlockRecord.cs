/// <summary>
/// Labeled record with a fixed label and type code 16539, built from bytes at an offset or created
/// empty.
/// </summary>
internal sealed class DataBlockRecord : LabeledRecord
{
	public DataBlockRecord(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231421780), 16539)
	{
	}
	public DataBlockRecord()
		: base(StringTable.GetString2(-231421780), 16539)
	{
	}
}
