/*
 * Holds one binary record: a window size, a checksum, nine 16-bit code lengths, three flags packed
 * in one byte and a reserved byte, read and written in that order by a BinaryReader or
 * BinaryWriter, 28 bytes in all. The flag byte maps bit 0x1 to isFinal, 0x4 to hasDictionary and
 * 0x10 to hasTrailer. The blocks array is not part of the record; reading only allocates it, with
 * a size chosen by isFinal, and the accessors expose every field for other code to change.
 */
using System.IO;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

internal sealed class StreamState : RecordBase
{
    public bool GetHasDictionary()
    {
        return this.hasDictionary;
    }

    public void SetHasDictionary(bool value)
    {
        this.hasDictionary = value;
    }

    public FontTable2[] GetBlocks()
    {
        return this.blocks;
    }

    public void SetBlocks(FontTable2[] value)
    {
        this.blocks = value;
    }

    public int GetWindowSize()
    {
        return this.windowSize;
    }

    public void SetWindowSize(int value)
    {
        this.windowSize = value;
    }

    public uint GetChecksum()
    {
        return this.checksum;
    }

    public void SetChecksum(uint value)
    {
        this.checksum = value;
    }

    public short[] GetCodeLengths()
    {
        return this.codeLengths;
    }

    public void SetCodeLengths(short[] value)
    {
        this.codeLengths = value;
    }

    public bool GetIsFinal()
    {
        return this.isFinal;
    }

    public void SetIsFinal(bool value)
    {
        this.isFinal = value;
    }

    public bool GetHasTrailer()
    {
        return this.hasTrailer;
    }

    public void SetHasTrailer(bool value)
    {
        this.hasTrailer = value;
    }

    private int windowSize = 0;

    private uint checksum = 0u;

    private short[] codeLengths;

    private bool isFinal = false;

    private bool hasDictionary = false;

    private bool hasTrailer = false;

    /// <summary>
    /// Kept only so the byte read from the stream is written back unchanged.
    /// </summary>
    private byte reserved = 0;

    private FontTable2[] blocks;

    protected override void ReadState(System.IO.BinaryReader reader) {
        this.windowSize = reader.ReadInt32();
        this.checksum = reader.ReadUInt32();

        // The read always expects exactly nine entries, so a round trip only matches when
        // codeLengths holds nine.
        this.codeLengths = new short[9];
        for (int i = 0; i < this.codeLengths.Length; i++)
        {
            this.codeLengths[i] = reader.ReadInt16();
        }

        // For example, a flag byte of 0x15 sets all three flags, while 0x01 sets only isFinal.
        byte flag = reader.ReadByte();
        this.isFinal = (flag & (byte)0x1) == 0x1;

        // A final record gets one empty slot and any other record nine; the slots stay null until
        // filled elsewhere.
        if (this.isFinal) blocks = new FontTable2[1]; else blocks = new FontTable2[9];

        this.hasDictionary = (flag & (byte)0x4) == 0x4;
        this.hasTrailer = (flag & (byte)0x10) == 0x10;

        this.reserved = reader.ReadByte();
    }

    protected override void WriteState(System.IO.BinaryWriter writer) {
        writer.Write(this.windowSize);
        writer.Write(this.checksum);
        // codeLengths must be set before writing, since iterating a null array throws.
        foreach (short value in this.codeLengths)
        {
            writer.Write(value);
        }
        // Only the three known bits are rebuilt, so other bits from the byte that was read are not
        // written back.
        writer.Write((byte)((this.isFinal ? 0x1u : 0x0u) | (this.hasDictionary ? 0x4u : 0x0u) | (this.hasTrailer ? 0x10u : 0x0u)));
        writer.Write(this.reserved);
    }
}
