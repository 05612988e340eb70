/// <summary>
/// String record with a different fixed name and code that keeps NamedStringRecord's record type.
/// </summary>
sealed class RecordBlockAlt : NamedStringRecord
{
	public RecordBlockAlt(byte[] buffer, int dataSize)
		: base(buffer, dataSize, StringTable.GetString2(-231448436), 1073742036)
	{
	}

	public RecordBlockAlt()
		: base(StringTable.GetString2(-231448436), 1073742036)
	{
	}
}
