using System.Collections.Generic;

sealed class ChunkRecord : Record
{
    private ushort _flags;
    private List<ushort> _values;

    internal ChunkRecord(long position, string name)
        : base(position, name)
    {
        _values = new List<ushort>();
    }

    /// <summary>
    /// Returns the flags read from the record.
    /// </summary>
    public ushort GetFlags()
    {
        return _flags;
    }

    /// <summary>
    /// Returns a copy of the values read from the record.
    /// </summary>
    public ushort[] GetValues()
    {
        return _values.ToArray();
    }

    internal override void ReadFields(BinaryInput input)
    {
        input.fanu(ezhz);
        // The first 16-bit value is read only to move past it. The flags are the value that
        // follows.
        input.faol();
        _flags = input.faol();
        ushort count = input.faol();
        // A count of zero leaves the list empty. The capacity is set before the loop, so adding
        // the values never reallocates.
        _values.Capacity = count;
        for (int i = 0; i < count; i++)
        {
            _values.Add(input.faol());
        }
    }
}
