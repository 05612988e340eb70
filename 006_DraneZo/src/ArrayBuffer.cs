/*
 * Wraps a byte array and a separately stored length as a script-visible buffer, and adds static
 * helpers that read and write typed values at a byte offset. Single bytes and sbytes go through
 * the indexer. Wider types go through BitConverter on the backing array, so byte order is the
 * machine's own (BitConverter.IsLittleEndian).
 */
using System;
using System.Runtime.InteropServices;

/// <summary>A fixed block of bytes exposed to document scripts.</summary>
[ComVisible(true)]
[Scriptable]
[Tag("ArrayBuffer")]
[Scope(ElementKind.Class)]
internal sealed class ArrayBuffer : ObservableModel
{
    /// <summary>
    /// Backing store. The explicit byte[] conversion returns this same array rather than a copy, so
    /// writes made through that array change this buffer.
    /// </summary>
    private readonly byte[] data;
    /// <summary>
    /// Returned by ByteLength. It is kept apart from data.Length, and neither the indexer nor the
    /// typed helpers consult it.
    /// </summary>
    private readonly int length;

    private ArrayBuffer(byte[] data, int length)
    {
        this.data = data;
        this.length = length;
    }

    [Tag("byteLength")]
    public int ByteLength
    {
        get { return length; }
    }

    public byte this[int index]
    {
        get { return data[index]; }
        set { data[index] = value; }
    }

    public static explicit operator byte[](ArrayBuffer buffer)
    {
        return buffer.data;
    }

    /// <summary>
    /// Reinterprets the stored byte as signed; in an unchecked context 0xFF reads as -1.
    /// </summary>
    internal static sbyte ReadSByte(ArrayBuffer buffer, int offset)
    {
        return (sbyte)buffer[offset];
    }

    internal static void WriteSByte(ArrayBuffer buffer, int offset, sbyte value)
    {
        buffer[offset] = (byte)value;
    }

    internal static byte ReadByte(ArrayBuffer buffer, int offset)
    {
        return buffer[offset];
    }

    internal static void WriteByte(ArrayBuffer buffer, int offset, byte value)
    {
        buffer[offset] = value;
    }

    /// <summary>
    /// Needs two bytes from offset onward. With offset equal to the last index, BitConverter throws
    /// ArgumentException.
    /// </summary>
    internal static short ReadInt16(ArrayBuffer buffer, int offset)
    {
        return BitConverter.ToInt16(buffer.data, offset);
    }

    internal static void WriteInt16(ArrayBuffer buffer, int offset, short value)
    {
        // GetBytes yields a two-byte array in machine order; CopyTo throws if fewer than two bytes
        // remain after offset.
        BitConverter.GetBytes(value).CopyTo(buffer.data, offset);
    }

    internal static ushort ReadUInt16(ArrayBuffer buffer, int offset)
    {
        return BitConverter.ToUInt16(buffer.data, offset);
    }

    internal static void WriteUInt16(ArrayBuffer buffer, int offset, ushort value)
    {
        BitConverter.GetBytes(value).CopyTo(buffer.data, offset);
    }

    internal static int ReadInt32(ArrayBuffer buffer, int offset)
    {
        return BitConverter.ToInt32(buffer.data, offset);
    }

    internal static void WriteInt32(ArrayBuffer buffer, int offset, int value)
    {
        BitConverter.GetBytes(value).CopyTo(buffer.data, offset);
    }

    internal static uint ReadUInt32(ArrayBuffer buffer, int offset)
    {
        return BitConverter.ToUInt32(buffer.data, offset);
    }

    internal static void WriteUInt32(ArrayBuffer buffer, int offset, uint value)
    {
        BitConverter.GetBytes(value).CopyTo(buffer.data, offset);
    }

    internal static float ReadSingle(ArrayBuffer buffer, int offset)
    {
        return BitConverter.ToSingle(buffer.data, offset);
    }

    internal static void WriteSingle(ArrayBuffer buffer, int offset, float value)
    {
        BitConverter.GetBytes(value).CopyTo(buffer.data, offset);
    }

    internal static double ReadDouble(ArrayBuffer buffer, int offset)
    {
        return BitConverter.ToDouble(buffer.data, offset);
    }

    internal static void WriteDouble(ArrayBuffer buffer, int offset, double value)
    {
        BitConverter.GetBytes(value).CopyTo(buffer.data, offset);
    }
}
