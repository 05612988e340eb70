/// <summary>
/// Passes 1, a StringTable name and 16537 to TextNodeBase, and adds nothing else.
/// </summary>
internal sealed class FixedRecordOne : TextNodeBase
{
	public FixedRecordOne()
		: base(1, StringTable.GetString2(-231447674), 16537)
	{
	}
}
