/*
 * Reads big-endian integers from a byte array that is kept by reference, moving a cursor that
 * starts at zero past each value it reads. SetPosition allows offsets from 0 through the length.
 * The reads do no checks of their own, so reading past the end throws IndexOutOfRangeException
 * before the cursor moves.
 */
using System;

internal sealed class BigEndianReader2
{
    private int position;

    private byte[] data;

    public BigEndianReader2(byte[] data)
    {
        this.data = data;
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int position)
    {
        if (position < 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580592551));
        }

        if (position > data.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580592223));
        }

        this.position = position;
    }

    public int GetLength()
    {
        return data.Length;
    }

    public long ReadInt64()
    {
        // The first uint read supplies the high 32 bits; a uint widens to long without sign bits,
        // so the OR with the low half is exact.
        long num = ReadUInt32();
        num <<= 32;
        return num | (long)ReadUInt32();
    }

    public uint ReadUInt32()
    {
        uint num = ReadUInt16();
        num <<= 16;
        return num | ReadUInt16();
    }

    public int ReadInt32()
    {
        int result = ((data[position] << 24) | (data[position + 1] << 16) | (data[position + 2] << 8) | data[position + 3]);
        position += 4;
        return result;
    }

    public ushort ReadUInt16()
    {
        ushort result = (ushort)((data[position] << 8) | data[position + 1]);
        position += 2;
        return result;
    }

    public short ReadInt16()
    {
        // The cast keeps the sign, so bytes FF FE give -2.
        short result = (short)((data[position] << 8) | data[position + 1]);
        position += 2;
        return result;
    }

    public byte ReadByte()
    {
        byte result = data[position];
        position++;
        return result;
    }
}
