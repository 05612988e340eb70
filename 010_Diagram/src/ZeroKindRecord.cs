/// <summary>
/// Text node of kind 0, built from a string-table entry and the code 0x40B2. GetOpacity returns
/// 122.
/// </summary>
internal sealed class ZeroKindRecord : TextNodeBase
{
	public ZeroKindRecord() : base(0, StringTable.GetString2(-231447940), 0x40B2)
	{
	}

	protected override byte GetOpacity()
	{
		return 122;
	}
}
