/// <summary>
/// Seeds the inherited acej list with three entries taken from the string table.
/// </summary>
internal class ReservedNameList : ReservedKeywordList
{
	public ReservedNameList()
	{
		object item = StringTable.xjd(-301311859);
		object item2 = StringTable.xjd(-300944733);
		object item3 = StringTable.xjd(-301311232);
		acej.Add(item);
		acej.Add(item2);
		acej.Add(item3);
	}
}
