/*
 * Keys rmv items by the string etiy returns, so ContainsItem matches any item sharing that key.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class NamedItemCollection2 : KeyedCollection<string, rmv>
{
    public NamedItemCollection2(IEnumerable<rmv> items)
    {
        foreach (rmv item in items)
        {
            // Duplicate keys make Add throw.
            Add(item);
        }
    }

    protected override string GetKeyForItem(rmv item)
    {
        return item.etiy();
    }

    public bool ContainsItem(rmv item)
    {
        return Contains(GetKeyForItem(item));
    }
}
