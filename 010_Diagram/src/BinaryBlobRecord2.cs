/// <summary>
/// LabeledRecord with a string-table label and code 16480, read from bytes at an offset or created
/// empty.
/// </summary>
internal sealed class BinaryBlobRecord2 : LabeledRecord
{
	internal BinaryBlobRecord2(byte[] data, int n) : base(data, n, StringTable.GetString2(-231447544), 16480)
	{
	}

	internal BinaryBlobRecord2() : base(StringTable.GetString2(-231447544), 16480)
	{
	}
}
