/*
 * Binary record holding a list of ShapeFlags items. Reading skips a 16-bit header value and then
 * reads exactly itemCount items, so SetItemCount must be called first, and a count of 0 reads
 * nothing. Writing emits the fixed header value 4 and every listed item, but not the count.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class RecordSection : BinaryRecord10
{
    private ushort itemCount;

    private List<ShapeFlags> items = new();

    public RecordSection()
    {
    }

    internal List<ShapeFlags> GetItems()
    {
        return items;
    }

    internal ushort GetItemCount()
    {
        return itemCount;
    }

    internal void SetItemCount(ushort count)
    {
        itemCount = count;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        _ = reader.ReadUInt16();
        for (int i = itemCount; i > 0; i--)
        {
            ShapeFlags item = new ShapeFlags();
            item.ReadFrom(reader);
            items.Add(item);
        }
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write((ushort)4);
        foreach (ShapeFlags item in GetItems())
        {
            item.WriteTo(writer);
        }
    }
}
