/// <summary>
/// Fixes the base text-node arguments to 1, a table string and 16536.
/// </summary>
internal sealed class ColumnRecord2 : TextNodeBase
{
	public ColumnRecord2() : base(1, StringTable.GetString2(-231465010), 16536)
	{
	}
}
