/*
 * Holds records of type T read from a binary reader. Load seeks to dataLength, reads a list of
 * ushort offsets, and creates and reads one T per offset relative to dataLength. Each Load call
 * appends to the existing items.
 */
using System;
using System.Collections.Generic;

internal sealed class RecordCollection<T> : RecordBase where T : IRecordEntry, new()
{
    private readonly List<T> items = new List<T>();

    internal RecordCollection(long offset, long length) : base(offset, length)
    {
    }

    internal int GetCount()
    {
        return items.Count;
    }

    internal T this[int index]
    {
        get { return items[index]; }
    }

    /// <summary>
    /// This returns a copy, so changing the array does not alter the collection.
    /// </summary>
    internal T[] GetItemsArray()
    {
        return items.ToArray();
    }

    public override void Load(BinaryStreamReader reader)
    {
        reader.SeekTo(dataLength);
        List<ushort> offsets = RecordBase.ReadUInt16List(reader);
        for (int i = 0; i < offsets.Count; i++)
        {
            T item = Activator.CreateInstance<T>();
            item.Read(dataLength, offsets[i], reader);
            items.Add(item);
        }
    }
}
