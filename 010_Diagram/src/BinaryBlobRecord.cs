/*
 * A NamedStringRecord with a fixed name and fixed numeric code, built from a buffer and size or
 * empty.
 */
using Aspose.Diagram;

internal sealed class BinaryBlobRecord : NamedStringRecord
{
	public BinaryBlobRecord(byte[] data, int size) : base(data, size, StringTable.GetString2(-231448469), 1073742023)
	{
	}
	
	public BinaryBlobRecord() : base(StringTable.GetString2(-231448469), 1073742023)
	{
	}
}
