/*
 * Clone copies only the outer list: the new list holds the same TypedItemList objects in the same
 * order, so changing an inner list shows in both.
 */
using System;
using System.Collections.Generic;
 
 
internal sealed class CloneableRunList : List<TypedItemList>, ICloneable
{
    public object Clone()
    {
        CloneableRunList list = new CloneableRunList();
        using (IEnumerator<TypedItemList> enumerator = base.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                TypedItemList current = enumerator.Current;
                list.Add(current);
            }
        }
        return list;
    }
}
