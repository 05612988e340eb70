/*
 * Reads 16-bit offsets at the stored position and creates one T per offset, passing the base
 * position and the raw offset to InitializeOffset. No failure is caught here, so one bad entry
 * stops the whole read.
 */
using System.Collections.Generic;

internal sealed class RecordList<T> : GlyphTableBase where T : SubtableBase, new()
{
    private List<T> items = new List<T>();

    internal RecordList(long offset, long parentOffset)
        : base(offset, parentOffset)
    {
    }

    public int Count()
    {
        return items.Count;
    }

    public T this[int index]
    {
        get
        {
            return items[index];
        }
    }

    public T[] ToArray()
    {
        return items.ToArray();
    }

    internal override void ReadFrom(BinaryFontReader reader)
    {
        reader.SeekTo(version);
        List<ushort> list = ReadUShortList(reader);
        for (int i = 0; i < list.Count; i++)
        {
            T item = new T();
            item.InitializeOffset(version, list[i], reader);
            items.Add(item);
        }
    }
}
