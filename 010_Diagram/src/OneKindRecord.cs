/// <summary>
/// Text node of kind 1, built from a string-table entry and the code 0x4015.
/// </summary>
internal sealed class OneKindRecord : TextNodeBase
{
	public OneKindRecord() : base(1, StringTable.GetString2(-231434008), 0x4015)
	{
	}
}
