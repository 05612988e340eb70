/// <summary>
/// Text node built with fixed base arguments: 0, a string-table name, and 16572.
/// </summary>
internal sealed class DefaultRecordB : TextNodeBase
{
	public DefaultRecordB() : base(0, StringTable.GetString2(-231447787), 16572)
	{
	}
}
