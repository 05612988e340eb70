/// <summary>
/// Text node built from the base values 1, a table string and 16424.
/// </summary>
internal sealed class PlaceholderRecord2 : TextNodeBase
{
	public PlaceholderRecord2()
		: base(1, StringTable.GetString2(-231465110), 16424)
	{
	}
}
