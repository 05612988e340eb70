/// <summary>
/// Maps items by their cyfr id. Register rejects a repeated id through Dictionary.Add, and the
/// indexer returns the item's cyfs array, throwing KeyNotFoundException for any id that Contains
/// reports as absent.
/// </summary>
internal sealed class ItemRegistry2
{
    private readonly System.Collections.Generic.Dictionary<int, mgp> items = new System.Collections.Generic.Dictionary<int, mgp>();

    public int Register(mgp item)
    {
        Guard2.bnjm(item, StringTable5.Lookup(-844735208));
        items.Add(item.cyfr(), item);
        return item.cyfr();
    }

    public bool Contains(int id)
    {
        return items.ContainsKey(id);
    }

    public float[] this[int id]
    {
        get
        {
            return items[id].cyfs();
        }
    }
}
