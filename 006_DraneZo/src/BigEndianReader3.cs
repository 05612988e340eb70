/*
 * Reads binary input in big-endian order on top of BinaryReader. The 16- and 32-bit integer
 * overrides take the base reader's little-endian result and pass it through BitUtil's reverse
 * helpers. Floats and chars are read as raw bytes and reversed before BitConverter decodes them.
 * The other methods are renamed passthroughs to the base reader.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;

internal sealed class BigEndianReader3 : System.IO.BinaryReader
{
    public BigEndianReader3(Stream input) : base(input)
    {
    }
    [System.CLSCompliant(false)]
    public override uint ReadUInt32()
    {
        return BitUtil.ReverseUInt32(base.ReadUInt32());
    }
    public override int ReadInt32()
    {
        return BitUtil.ReverseInt32((int)base.ReadUInt32());
    }
    public override short ReadInt16()
    {
        return BitUtil.ReverseInt16(base.ReadInt16());
    }
    [System.CLSCompliant(false)]
    public override ushort ReadUInt16()
    {
        return BitUtil.ReverseUInt16(base.ReadUInt16());
    }
    public float ReadSingleBigEndian()
    {
        // Reversing the four bytes turns big-endian input into the order BitConverter uses on a
        // little-endian host. Near the end of the stream ReadBytes may return fewer than four
        // bytes, and ToSingle then throws.
        byte[] bytes = this.ReadByteBuffer(4);
        System.Array.Reverse(bytes);
        return System.BitConverter.ToSingle(bytes, 0);
    }
    public new bool ReadBoolean()
    {
        return base.ReadBoolean();
    }
    public char ReadCharBigEndian()
    {
        byte[] bytes = this.ReadByteBuffer(2);
        System.Array.Reverse(bytes);
        return System.BitConverter.ToChar(bytes, 0);
    }
    public char[] ReadCharBuffer(int count)
    {
        return base.ReadChars(count);
    }
    public byte ReadByteValue()
    {
        return base.ReadByte();
    }
    public byte[] ReadByteBuffer(int count)
    {
        return base.ReadBytes(count);
    }
    [System.CLSCompliant(false)]
    public sbyte ReadSignedByte()
    {
        return base.ReadSByte();
    }
    public int ReadInto(byte[] buffer, int index, int count)
    {
        return base.Read(buffer, index, count);
    }
    public char[] ReadByteAsChars(int count)
    {
        char[] chars = new char[count];
        for (int i = 0; i < chars.Length; i++)
        {
            // Each byte is widened straight to a char with no encoding, so 0x41 gives 'A' and 0xE9
            // gives U+00E9. ReadByte throws EndOfStreamException at the end of input.
            chars[i] = (char)base.ReadByte();
        }
        return chars;
    }
}
