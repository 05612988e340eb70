/// <summary>
/// Text node with fixed base arguments 0, a table string and 16551, and an opacity of 122.
/// </summary>
internal sealed class FontRecord2 : TextNodeBase
{
	public FontRecord2() : base(0, StringTable.GetString2(-231434398), 16551)
	{
	}

	protected override byte GetOpacity()
	{
		return 122;
	}
}
