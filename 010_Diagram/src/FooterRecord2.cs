/// <summary>
/// TextNodeBase preset with 0, a StringTable label and 16428; opacity 122.
/// </summary>
internal sealed class FooterRecord2 : TextNodeBase
{
	public FooterRecord2()
		: base(0, StringTable.GetString2(-231448293), 16428)
	{
	}
	protected override byte GetOpacity()
	{
		return 122;
	}
}
