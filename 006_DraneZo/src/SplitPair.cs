/*
 * Holds two ItemList values, taken either from the first element of a list that must have exactly
 * two entries or from two non-null arguments, and returns them unchanged through its getters.
 */
using System;
using System.Data;
internal sealed class SplitPair
{
    private readonly ItemList left;

    private readonly ItemList right;

    public SplitPair(ItemList items)
    {
        // Only the first element of items is read, and any later elements are ignored.
        ItemList pair = items[0];
        // If the first element has any count other than two, a DataException is thrown before
        // either field is set.
        if (pair.Count() != 2L)
        {
            throw new DataException(StringTable2.GetString2(2121624664));
        }

        left = pair[0];
        right = pair[1];
    }

    public SplitPair(ItemList left, ItemList right)
    {
        // Each side is checked on its own, so a missing left and a missing right raise different
        // messages.
        if (left == null)
        {
            throw new DataException(StringTable2.GetString2(2121624746));
        }

        if (right == null)
        {
            throw new DataException(StringTable2.GetString2(2121624820));
        }

        this.left = left;
        this.right = right;
    }

    public ItemList GetLeft()
    {
        return left;
    }

    public ItemList GetRight()
    {
        return right;
    }
}
