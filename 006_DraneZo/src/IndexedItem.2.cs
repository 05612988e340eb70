/// <summary>
/// Pairs an item position with parameters passed to the base.
/// </summary>
internal sealed class IndexedItem : ErrorBase
{
	public int ItemIndex;
	
	public IndexedItem(int index, IStringBuffer2 parameters)
		: base(parameters)
	{
		ItemIndex = index;
	}
}
