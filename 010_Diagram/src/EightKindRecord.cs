/// <summary>
/// Text node of kind 8, built from a string-table entry and the code 0x406c.
/// </summary>
internal sealed class EightKindRecord : TextNodeBase
{
	public EightKindRecord() : base(8, StringTable.GetString2(-231465285), 0x406c)
	{
	}
}
