/*
 * Holds a list of vectors and clones it deeply: Clone returns a new collection filled with each
 * item's Copy() result, in the same order.
 */
using System;

internal sealed class CloneableCollection : ICloneable
{
    private ElementList10 items;

    internal CloneableCollection()
    {
        items = new ElementList10();
    }

    public ElementList10 GetItems()
    {
        return items;
    }

    public object Clone()
    {
        CloneableCollection copy = new CloneableCollection();
        foreach (ICloneableVector item in items)
        {
            copy.items.Add(item.Copy());
        }
        return copy;
    }
}
