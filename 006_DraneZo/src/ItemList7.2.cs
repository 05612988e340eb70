/*
 * Copy of a ResizableBox list whose RemoveAt ends an item instead of removing it.
 */
using System.Collections.Generic;

internal sealed class ItemList7 : List<ResizableBox>
{
    public ItemList7(List<ResizableBox> items)
    {
        foreach (ResizableBox item in items)
        {
            Add(item);
        }
    }

    internal new void RemoveAt(int n)
    {
        // Position n maps to index n - 2, so n = 2 ends item 0. Out-of-range positions are
        // ignored.
        int index = n - 2;
        if (index > -1 && index < this.Count)
        {
            this[index].End();
        }
    }
}
