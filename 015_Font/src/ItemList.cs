/*
 * Clone makes a shallow copy: a new ItemList holding the same CapabilityList references in the
 * same order.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemList : List<CapabilityList>, ICloneable
{
    public object Clone()
    {
        ItemList copy = new ItemList();
        foreach (CapabilityList item in this)
        {
            copy.Add(item);
        }
        return copy;
    }
}
