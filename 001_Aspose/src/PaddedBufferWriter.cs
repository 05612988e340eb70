/*
 * Builds a byte sequence in memory. Unsigned 32-bit integers are written big-endian, while byte
 * arrays, strings and big integers are written as a 4-byte length followed by their bytes. Callers
 * append in any order and then read the result with ToByteArray or PadAndGetBytes. Padding is
 * written into the buffer itself, so later writes and reads include it.
 */
using Org.BouncyCastle.Math;
using System;
using System.IO;
using System.Text;

internal sealed class PaddedBufferWriter
{
    private readonly MemoryStream buffer = new MemoryStream();

    public PaddedBufferWriter()
    {
    }

    public void WriteUInt32(uint value)
    {
        // Most significant byte first, so 0x01020304 becomes the bytes 01 02 03 04.
        this.buffer.WriteByte(Convert.ToByte((value >> 24) & 255));
        this.buffer.WriteByte(Convert.ToByte((value >> 16) & 255));
        this.buffer.WriteByte(Convert.ToByte((value >> 8) & 255));
        this.buffer.WriteByte(Convert.ToByte((value >> 0) & 255));
    }

    public void WriteBigInteger(BigInteger value)
    {
        this.WriteLengthPrefixedBytes(value.cjlq());
    }

    public void WriteLengthPrefixedBytes(byte[] data)
    {
        this.WriteUInt32((uint) data.Length);
        this.WriteBytes(data);
    }

    public void WriteBytes(byte[] data)
    {
        try
        {
            this.buffer.Write(data, 0, data.Length);
        }
        catch (IOException ex)
        {
            throw new InvalidOperationException(ex.Message, ex);
        }
    }

    public void WriteAsciiString(string text)
    {
        this.WriteLengthPrefixedBytes(Encoding.ASCII.GetBytes(text));
    }

    public void WriteUtf8String(string text)
    {
        this.WriteLengthPrefixedBytes(TextCodec2.ncn(text));
    }

    public byte[] ToByteArray()
    {
        return this.buffer.ToArray();
    }

    public byte[] ToAlignedByteArray()
    {
        return this.PadAndGetBytes(8);
    }

    public byte[] PadAndGetBytes(int blockSize)
    {
        // With block size 8 and 13 buffered bytes, the remainder is 5 and the padding is 3, so
        // bytes 1, 2, 3 are appended for 16 in all. A buffer that is already aligned gets nothing
        // added.
        int remainder = ((int) this.buffer.Length) % blockSize;
        if (remainder != 0)
        {
            int padding = blockSize - remainder;
            int value = 1;
            while (value <= padding)
            {
                this.buffer.WriteByte(Convert.ToByte(value));
                ++value;
            }
        }

        return this.buffer.ToArray();
    }
}
