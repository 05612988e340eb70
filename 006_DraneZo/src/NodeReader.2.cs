/// <summary>
/// Splits an ItemList into a root item, an optional header wrapped in pjj and an optional tail, and
/// Serialize rebuilds a sequence from them in that order.
/// </summary>
internal sealed class NodeReader
{
	private readonly ItemList root;

	internal readonly pjj header;

	internal readonly ItemList tail;

	internal NodeReader(ItemList items)
	{
		root = items[0];
		header = null;
		tail = null;
		// With three or more items, item 1 is the header and item 2 the tail. With exactly two, a
		// BitString tag on item 1 makes it the tail. Items past index 2 are not kept.
		if (items.btbi() > 2)
		{
			header = new pjj(items[1]);
			tail = items[2];
		}
		else if (items.btbi() > 1)
		{
			ItemList second = items[1];
			if (second.btbl() == TagClass.BitString)
			{
				tail = second;
			}
			else
			{
				header = new pjj(second);
			}
		}
	}

	internal IEncodable GetHead()
	{
		return (IEncodable)root.btbp();
	}

	internal ItemList Serialize()
	{
		ItemList list = new ItemList(TagClass.Sequence, root.btbf());
		if (header != null)
		{
			list.btcg(header.eblw);
		}
		if (tail != null)
		{
			list.btcg(tail);
		}
		return list;
	}
}
