/// <summary>
/// A TextNodeBase fixed to 1, a string-table text and 16598.
/// </summary>
internal sealed class FixedRecordOne3 : TextNodeBase
{
	public FixedRecordOne3()
		: base(1, StringTable.GetString2(-231464968), 16598)
	{
	}
}
