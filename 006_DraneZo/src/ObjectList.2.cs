/*
 * Holds records of type T read from one binary block, which callers then read by count, by index
 * or as an array copy.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ObjectList<T> : BinaryRecordBase where T : byc, new()
{
    private readonly List<T> items = new List<T>();

    internal ObjectList(long offset, long length) : base(offset, length)
    {
    }

    public int GetCount()
    {
        return items.Count;
    }

    [IndexerName("Entry")]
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

    /// <summary>
    /// Calls reader.fttl with Size, then reads a list of 16-bit offsets. Each offset produces one
    /// new T, which gets Size, that offset and the reader. Items are only appended and never
    /// cleared.
    /// </summary>
    public override void __nfad59f3d34e4d035fe07af8f(PackedReader reader)
    {
        reader.fttl(Size);
        List<ushort> offsets = BinaryRecordBase.ReadUShortList(reader);
        for (int i = 0; i < offsets.Count; i++)
        {
            T item = new T();
            item.arrm(Size, offsets[i], reader);
            items.Add(item);
        }
    }
}
