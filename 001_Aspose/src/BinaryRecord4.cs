/// <summary>
/// Two-byte type-207 record; first byte is 1 when fieldSet is enabled.
/// </summary>
internal sealed class BinaryRecord4 : RecordBase
{
	internal BinaryRecord4(PivotFieldSet fieldSet)
	{
		RecordType = 207;
		RecordData = new byte[2];
		if (fieldSet.IsEnabled)
		{
			RecordData[0] = 1;
		}
	}
}
