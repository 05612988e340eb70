/*
 * Reads a table made of a ushort count followed by that many ResourceTable entries, and keeps them
 * in read order.
 */
using System.Collections.Generic;

internal sealed class ItemTable : GlyphTableBase
{
    private ushort count;
    private FontCollection collection;
    private List<ResourceTable> items = new List<ResourceTable>();

    internal ItemTable(long offset, FontCollection fontCollection)
        : base(offset)
    {
        this.collection = fontCollection;
    }

    public ResourceTable[] GetItems()
    {
        // A new array is returned on each call, so changing it does not change the stored list.
        return this.items.ToArray();
    }

    internal override void ReadFrom(BinaryFontReader reader)
    {
        // Reading starts at the position held in the base's version field, and each entry receives
        // that same value, the collection and the shared reader. Entries are appended, so a second
        // call adds to the ones read earlier.
        reader.SeekTo(this.version);
        this.count = reader.ReadUInt16();
        for (int i = 0; i < this.count; i++)
        {
            this.items.Add(new ResourceTable(this.version, this.collection, reader));
        }
    }
}
