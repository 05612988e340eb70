/// <summary>
/// Passes 3, a StringTable name and 16406 to TextNodeBase, and adds nothing else.
/// </summary>
internal sealed class FixedRecordThree : TextNodeBase
{
	public FixedRecordThree()
		: base(3, StringTable.GetString2(-231453837), 16406)
	{
	}
}
