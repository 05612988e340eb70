/*
 * Holds the caller's list by reference and hands out a fresh array copy on each GetItems call.
 */
using System.Collections.Generic;

internal sealed class ItemList20
{
    private List<ItemPair2> items = new List<ItemPair2>();

    internal ItemList20(List<ItemPair2> items)
    {
        this.items = items;
    }

    public ItemPair2[] GetItems()
    {
        return items.ToArray();
    }
}
