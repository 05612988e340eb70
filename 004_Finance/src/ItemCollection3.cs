/// <summary>
/// Ordered list of RecordInfo2 items with the stock Collection&lt;T&gt; behaviour and nothing
/// added.
/// </summary>
internal sealed class ItemCollection3 : System.Collections.ObjectModel.Collection<RecordInfo2>
{
	public ItemCollection3()
	{
	}
}
