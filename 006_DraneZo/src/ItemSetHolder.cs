/*
 * Holds one HashSet of AnchorValue that starts empty. GetItems returns that same instance, so
 * callers add to and read from the shared set.
 */
using System.Collections.Generic;

internal sealed class ItemSetHolder
{
    private HashSet<AnchorValue> items;

    public ItemSetHolder()
    {
        SetItems(new());
    }

    internal HashSet<AnchorValue> GetItems()
    {
        ItemSetHolder t = this;
        return t.items;
    }

    private void SetItems(HashSet<AnchorValue> a)
    {
        items = a;
    }
}
