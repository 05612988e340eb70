/*
 * Collects one apok() link per added source. Build wraps them in a ColumnTypeInfo and empties the
 * list for the next batch.
 */
using System.Collections.Generic;

internal sealed class ItemCollector2
{
	private readonly List<ChainLink> items = new List<ChainLink>();

	public ItemCollector2()
	{
	}

	public void AddItem(ItemSource c)
	{
		items.Add(c.apok());
	}

	public ColumnTypeInfo Build()
	{
		ColumnTypeInfo result = new ColumnTypeInfo(new ValueWrapper5(items.ToArray()));
		items.Clear();
		return result;
	}
}
