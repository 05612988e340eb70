/*
 * Writes values to the inherited Emitter4 output with the most significant byte first.
 */
using System;

internal sealed class BigEndianWriter : Emitter4
{
    public void WriteInt32(int value)
    {
        Write(ByteOrder.GetInt32Bytes(value));
    }

    public void WriteInt16(int value)
    {
        // The int is cast to short first, so 70000 keeps only its low 16 bits and is written as
        // 4464.
        Write(ByteOrder.GetInt16Bytes((short)value));
    }

    public void WriteSingle(float value)
    {
        byte[] bytes = BitConverter.GetBytes(value);
        Array.Reverse(bytes);
        Write(bytes);
    }

    public void WriteByte(byte value)
    {
        Write(value);
    }

    public void WriteBytes(byte[] buffer, int offset, int count)
    {
        Write(buffer, offset, count);
    }
}
