/// <summary>
/// A TextNodeBase fixed to code 4, a StringTable name and 16450.
/// </summary>
sealed internal class TypeFourRecord : TextNodeBase
{
	public TypeFourRecord() : base(4, StringTable.GetString2(-231447956), 16450)
	{
	}
}
