/*
 * Reads and writes a fixed-layout binary record. The record holds a two-value header, a 16-bit
 * flags field, a reserved 32-bit value, a 32-bit length and another reserved 32-bit value. Writing
 * follows the same order as reading, and the reserved values are always written as 0.
 */
using System.IO;

sealed class TableRecord3 : BinaryRecord10
{
    internal int Flags;
    internal OffsetPair Header = new OffsetPair();
    long length;

    internal sealed class OffsetPair : BinaryRecord10
    {
        long offset;
        long padding;

        protected override void ReadContent(BinaryReader a)
        {
            this.offset = BinaryHelper.ReadUInt32(a);
            this.padding = BinaryHelper.ReadUInt32(a);
        }

        protected override void WriteContent(BinaryWriter a)
        {
            BinaryHelper.WriteInt32(a, this.offset);
            BinaryHelper.WriteInt32(a, this.padding);
        }
    }

    protected override void ReadContent(BinaryReader a)
    {
        this.Header.ReadFrom(a);
        this.Flags = BinaryHelper.ReadUInt16(a);
        // The reserved values are read only to advance the reader; their contents are dropped.
        BinaryHelper.ReadUInt32(a);
        this.length = BinaryHelper.ReadUInt32(a);
        BinaryHelper.ReadUInt32(a);
    }

    protected override void WriteContent(BinaryWriter a)
    {
        this.Header.WriteTo(a);
        BinaryHelper.WriteInt16(a, this.Flags);
        // Zeros take the place of the reserved values that were dropped on read.
        BinaryHelper.WriteInt32(a, 0);
        BinaryHelper.WriteInt32(a, this.length);
        BinaryHelper.WriteInt32(a, 0);
    }
}
