/// <summary>
/// Text node with fixed base settings whose opacity is always 122.
/// </summary>
internal sealed class EndRecord2 : TextNodeBase
{
	public EndRecord2()
		: base(0, StringTable.GetString2(-231434068), 16557)
	{
	}

	protected override byte GetOpacity()
	{
		return 122;
	}
}
