/*
 * Record holding ushort values, loaded by seeking the reader to the base's Checksum value and
 * reading a ushort list; ToArray returns a copy.
 */
using System.Collections.Generic;

internal sealed class ShortArrayRecord : BinaryRecordBase
{
    private List<ushort> values = new List<ushort>();

    internal ShortArrayRecord(long offset, long length) : base(offset, length)
    {
    }

    public int Count()
    {
        return values.Count;
    }

    public ushort[] ToArray()
    {
        return values.ToArray();
    }

    internal override void Load(BigEndianReader reader)
    {
        reader.Seek(Checksum);
        values = BinaryRecordBase.ReadUShortList(reader);
    }
}
