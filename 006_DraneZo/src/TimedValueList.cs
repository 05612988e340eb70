/*
 * Groups items by a double key. The sorted list keeps the groups in key order for positional
 * access, and dkjf gives direct lookup by key. AddItem keeps both collections in step by adding
 * every new group to each. Items keep their insertion order within a group.
 */
using System.Collections.Generic;
sealed partial class TimedValueList : SortedList<double, BiiList>
{
    public TimedValueList()
    {
        dkjf = new SafeDictionary<double, BiiList>();
    }

    public void AddItem(double key, Item item)
    {

        // A null lookup result is treated as "no group for this key yet".
        BiiList list=dkjf[key];
        if ((object)list == null)
        {
            list = new BiiList();
            ((Dictionary<double, BiiList>)dkjf).Add(key,list);
            Add(key,list);
        }
        list.Append(item);
    }

    [System.Runtime.CompilerServices.IndexerName("GroupAt")]
    public BiiList this[double key]
    {
        get
        {
            return dkjf[key];
        }
    }

    public BiiList GetValueAt(int index)
    {

        return Values[index];
    }

    public Item GetLastItem()
    {

        // Returns the newest item of the group with the largest key. Both the collection and that
        // group must be non-empty.
        BiiList list = GetValueAt(Count - 1);
        Item item = list[list.Count - 1];
        return item;
    }

    public Item GetFirstItem()
    {

        // Requires at least one key. Returns null when the smallest-key group is null or empty.
        BiiList list = GetValueAt(0);
        if ((object)list != null)
        {
            if (list.Count > 0)
                return list[0];
        }
        return null;
    }
}
