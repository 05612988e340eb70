/*
 * Record that, on Read, seeks the reader to the base's Checksum position and loads a list of
 * unsigned shorts into an array. GetLength and GetData depend on Read having run, since data stays
 * null until then.
 */
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class UShortBuffer : BinaryRecordBase
{
    private ushort[] data;

    private EntryCollection5 entries;

    internal UShortBuffer(long offset, long length, EntryCollection5 entries) : base(offset, length)
    {
        this.entries = entries;
    }

    public int GetLength()
    {
        return this.data.Length;
    }

    public ushort[] GetData()
    {
        return this.data;
    }

    internal override void Read(BigEndianReader reader)
    {
        reader.Seek(base.Checksum);
        this.data = BinaryRecordBase.ReadUShortList(reader).ToArray();
    }
}
