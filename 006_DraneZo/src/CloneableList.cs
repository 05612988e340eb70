/*
 * Clone returns a new list holding the same TypedItemList references in the same order; the items
 * themselves are shared, not copied.
 */
using System;
using System.Collections.Generic;

internal sealed class CloneableList : List<TypedItemList>, ICloneable
{
    public object Clone()
    {
        TypedItemList item = null;
        CloneableList clone = new CloneableList();
        foreach (TypedItemList item2 in this)
        {
            item = item2;
            clone.Add(item);
        }

        return clone;
    }
}
