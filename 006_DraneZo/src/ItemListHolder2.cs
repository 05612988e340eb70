/*
 * Tagged sub-entry carrying a mutable list of Packet2 items, initially empty.
 */
using System.Collections.Generic;

internal sealed class ItemListHolder2 : SubEntry
{
    public List<Packet2> Items = new List<Packet2>();

    public ItemListHolder2(short tag) : base(tag)
    {

    }
}
