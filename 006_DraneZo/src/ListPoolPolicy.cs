/*
 * Pool policy for NullableText lists: Find creates a list with capacity 4, and Matches clears a
 * returned list and always accepts it.
 */
using System.Collections.Generic;

internal sealed class ListPoolPolicy : ResourceBase<List<NullableText>>
{
    private readonly int capacity = 4;

    public ListPoolPolicy()
    {
    }

    public override List<NullableText> Find()
    {
        return new List<NullableText>(capacity);
    }

    public override bool Matches(List<NullableText> list)
    {
        list.Clear();
        return true;
    }
}
