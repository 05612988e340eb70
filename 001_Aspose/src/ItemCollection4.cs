/*
 * Collects SortedEntry records from a RecordReader4 into Items and keeps the newest in Current. A
 * kind-0 token stops reading, and other non-1 kinds have their payloads passed to bqyq.
 */
using System.Collections.Generic;

internal sealed class ItemCollection4
{
	internal SortedEntry Current;

	internal List<SortedEntry> Items;

	internal ItemCollection4()
	{
		Items = new List<SortedEntry>();
	}

	internal void ReadItems(RecordReader4 c)
	{
		c.bqzm();
		while (true)
		{
			ParseToken token = c.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				Current = SortedEntry.ReadFrom(c);
				Items.Add(Current);
				break;
			default:
				c.bqyq(token.Payload);
				break;
			}
		}
	}
}
