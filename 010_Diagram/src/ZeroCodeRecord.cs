/// <summary>
/// TextNodeBase preset with 0, a string-table name and 16460.
/// </summary>
internal sealed class ZeroCodeRecord : TextNodeBase
{
	public ZeroCodeRecord() : base(0, StringTable.GetString2(-231447875), 16460)
	{
	}
}
