/*
 * Keeps NamedCache items in insertion order. The name indexer scans them linearly and returns the
 * first item whose GetName matches, or null when none does, so a later duplicate name is never
 * returned.
 */
using System.Collections.Generic;

internal sealed class JzeItemCollection
{
    private List<NamedCache> items = new List<NamedCache>();
    public JzeItemCollection()
    {
    }
    public void AddItem(NamedCache item)
    {
        items.Add(item);
    }

    public NamedCache this[string name]
    {
        get
        {
            NamedCache found = null;
            foreach (NamedCache item in items)
            {
                if (item.GetName() != name)
                {
                    continue;
                }
                found = item;
                break;
            }
            return found;
        }
    }
}
