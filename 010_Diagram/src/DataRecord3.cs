/// <summary>
/// Both constructors hand the base record the same fixed string and numeric code.
/// </summary>
internal sealed class DataRecord3 : NamedStringRecord
{
	public DataRecord3(byte[] cmpFrmlData, int frmlSize)
		: base(cmpFrmlData, frmlSize, StringTable.GetString2(-231448004), 1073741834)
	{
	}

	public DataRecord3()
		: base(StringTable.GetString2(-231448004), 1073741834)
	{
	}
}
