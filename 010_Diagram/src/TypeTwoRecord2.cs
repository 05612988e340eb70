/// <summary>
/// A TextNodeBase fixed to code 2, a StringTable name and 16604.
/// </summary>
sealed internal class TypeTwoRecord2 : TextNodeBase
{
	public TypeTwoRecord2() : base(2, StringTable.GetString2(-231465184), 16604)
	{
	}
}
