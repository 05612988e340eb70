/*
 * Parses one record: seeks to the inherited dataLength, reads a 16-bit id and a 16-bit count, then
 * the 16-bit values after them; GetValues returns a new array on each call.
 */
using System.Collections.Generic;

internal sealed class ArrayRecord2 : RecordBase
{
    private int _id;
    private ushort _count;
    private readonly List<ushort> _values = new List<ushort>();

    internal ArrayRecord2(long offset, long length) : base(offset, length)
    {
    }

    internal int GetCount()
    {
        return _count;
    }

    internal ushort[] GetValues()
    {
        return _values.ToArray();
    }

    internal int GetId()
    {
        return _id;
    }

    public override void Read(BinaryStreamReader reader)
    {
        reader.SeekTo(dataLength);
        _id = reader.ReadUInt16();
        _count = reader.ReadUInt16();
        // Reads _count minus one values, so a count of 0 or 1 reads none.
        for (int i = 0; i < _count - 1; i++)
        {
            _values.Add(reader.ReadUInt16());
        }
    }
}
