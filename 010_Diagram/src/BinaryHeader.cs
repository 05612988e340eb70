/*
 * Reads a fixed-layout header from an EndianReader and writes the same fields back through a
 * BlockWriter2. The constructor reads a 32-bit tag, fifteen 16-bit words and a 16-bit checksum, in
 * that order. WriteTo emits them in the same sequence. The checksum is the only field that can
 * change after construction, through SetChecksum.
 */
using System;

internal sealed class BinaryHeader : PayloadWriter
{
    internal readonly uint Tag;
    internal readonly short Word1;
    internal readonly short Word2;
    internal readonly short Word3;
    internal readonly ushort Word4;
    internal readonly short Word5;
    internal readonly short Word6;
    internal readonly short Word7;
    internal readonly short Word8;
    internal readonly short Word9;
    internal readonly short Word10;
    internal readonly short Word11;
    internal readonly short Word12;
    internal readonly short Word13;
    internal readonly short Word14;
    internal readonly short Word15;
    /// <summary>
    /// Not readonly, unlike the other fields, so SetChecksum can replace it; WriteTo writes
    /// whatever value it holds at that point.
    /// </summary>
    private ushort checksum;
    internal BinaryHeader(EndianReader reader)
    {
        this.Tag = reader.ReadUInt();
        // Any other tag throws NotSupportedException before anything else is read, so the
        // remaining header bytes stay unread.
        if (this.Tag != 0x10000)
        {
            throw new NotSupportedException(StringTable.GetString2(-231348093));
        }
        this.Word1 = reader.ReadShort();
        this.Word2 = reader.ReadShort();
        this.Word3 = reader.ReadShort();
        this.Word4 = reader.ReadUShort();
        this.Word5 = reader.ReadShort();
        this.Word6 = reader.ReadShort();
        this.Word7 = reader.ReadShort();
        this.Word8 = reader.ReadShort();
        this.Word9 = reader.ReadShort();
        this.Word10 = reader.ReadShort();
        this.Word11 = reader.ReadShort();
        this.Word12 = reader.ReadShort();
        this.Word13 = reader.ReadShort();
        this.Word14 = reader.ReadShort();
        this.Word15 = reader.ReadShort();
        // Goes through SetChecksum, so the value read here is only the starting value of the
        // mutable field.
        this.SetChecksum(reader.ReadUShort());
    }

    internal ushort GetChecksum()
    {
        return this.checksum;
    }

    internal void SetChecksum(ushort e)
    {
        this.checksum = e;
    }

    /// <summary>
    /// The write order must match the constructor's read order for a written header to read back
    /// with the same values.
    /// </summary>
    internal override void WriteTo(BlockWriter2 e)
    {
        e.abdm(this.Tag);
        e.abdn(this.Word1);
        e.abdn(this.Word2);
        e.abdn(this.Word3);
        // Word4 is the only unsigned word: it is read with ReadUShort but written through the same
        // abdn call as the signed words.
        e.abdn(this.Word4);
        e.abdn(this.Word5);
        e.abdn(this.Word6);
        e.abdn(this.Word7);
        e.abdn(this.Word8);
        e.abdn(this.Word9);
        e.abdn(this.Word10);
        e.abdn(this.Word11);
        e.abdn(this.Word12);
        e.abdn(this.Word13);
        e.abdn(this.Word14);
        e.abdn(this.Word15);
        e.abdn(this.GetChecksum());
    }
}
