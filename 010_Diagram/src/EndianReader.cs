/*
 * Reads from one stream through a BinaryReader. Its 16- and 32-bit integers go through
 * BitUtilities swap helpers after the little-endian read, while bytes, booleans and chars are
 * returned as read.
 */
using System;
using System.IO;

internal sealed class EndianReader
{
    System.IO.BinaryReader reader;

    /// <summary>
    /// Leaves reader null, so any read on an instance built this way throws NullReferenceException.
    /// </summary>
    private EndianReader()
        : base()
    {
    }

    public EndianReader(Stream inputStream)
    {
        this.reader = new System.IO.BinaryReader(inputStream);
    }

    public Stream GetBaseStream()
    {
        return this.reader.BaseStream;
    }

    public int ReadInt()
    {
        return BitUtilities.SwapInt32(this.reader.ReadInt32());
    }

    [CLSCompliant(false)]
    public uint ReadUInt()
    {
        return BitUtilities.SwapUInt32(this.reader.ReadUInt32());
    }

    public short ReadShort()
    {
        return BitUtilities.SwapInt16(this.reader.ReadInt16());
    }

    [CLSCompliant(false)]
    public ushort ReadUShort()
    {
        return BitUtilities.SwapUInt16(this.reader.ReadUInt16());
    }

    public bool ReadBool()
    {
        return this.reader.ReadBoolean();
    }

    /// <summary>
    /// Uses the BinaryReader's encoding, UTF-8 here since none is passed, so size counts chars, not
    /// bytes.
    /// </summary>
    public char[] ReadChars(int size)
    {
        return this.reader.ReadChars(size);
    }

    public byte ReadByte()
    {
        return this.reader.ReadByte();
    }

    public byte[] ReadBytes(int size)
    {
        return this.reader.ReadBytes(size);
    }

    /// <summary>
    /// May return fewer than count bytes, and 0 at end of stream, without throwing.
    /// </summary>
    public int ReadInto(byte[] buffer, int offset, int count)
    {
        return this.reader.Read(buffer, offset, count);
    }

    /// <summary>
    /// Widens each byte to one char, so 0xE9 becomes U+00E9; throws EndOfStreamException when fewer
    /// than size bytes remain.
    /// </summary>
    public char[] ReadByteChars(int size)
    {
        char[] output = new char[size];

        for (int i = 0; i < output.Length; i++)
        {
            char c = (char)this.reader.ReadByte();
            output[i] = c;
        }

        return output;
    }
}
