/*
 * Get creates a new list with capacity 4 on each call. Contains clears the list it is given and
 * always returns true.
 */
using System.Collections.Generic;

internal sealed class ListPool : BaseLookup<List<AttributeKey3>>
{
    private readonly int initialCapacity = 4;

    public ListPool()
    {
    }

    public override List<AttributeKey3> Get()
    {
        return new List<AttributeKey3>(this.initialCapacity);
    }

    public override bool Contains(List<AttributeKey3> list)
    {
        list.Clear();
        return true;
    }
}
