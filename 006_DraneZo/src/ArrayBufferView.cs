/*
 * Wraps a byte array with a separately stored length that script sees as byteLength. The static
 * helpers read and write signed and unsigned integers and floating-point values at byte offsets
 * into that array. Single bytes go through the indexer. Wider values go through BitConverter on
 * the raw array, so they use the machine's byte order.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[DomInterface]
[JsName("ArrayBuffer")]
[ComInterfaceKind(VersionLevel.Level1)]
internal sealed class ArrayBufferView : BufferBase
{
    /// <summary>
    /// The indexer and every Read/Write helper address this array directly, so its own length, not
    /// byteLength, decides which offsets are accepted.
    /// </summary>
    private readonly byte[] buffer;
    /// <summary>
    /// Stored as given at construction and only ever returned through ByteLength.
    /// </summary>
    private readonly int byteLength;
    private ArrayBufferView(byte[] buffer, int byteLength)
    {
        this.buffer = buffer;
        this.byteLength = byteLength;
    }
    [JsName("byteLength")]
    public int ByteLength
    {
        get
        {
            return this.byteLength;
        }
    }
    public byte this[int index]
    {
        get
        {
            return this.buffer[index];
        }
        set
        {
            this.buffer[index] = value;
        }
    }
    /// <summary>
    /// Hands out the backing array itself rather than a copy, so writes through either side are
    /// seen by the other.
    /// </summary>
    public static explicit operator byte[](ArrayBufferView view)
    {
        return view.buffer;
    }
    /// <summary>
    /// The cast keeps the bit pattern, so a stored 0xFF reads back as -1, and WriteSByte with -1
    /// stores 255.
    /// </summary>
    internal static sbyte ReadSByte(ArrayBufferView byteArray, int byteOffset)
    {
        return (sbyte)byteArray[byteOffset];
    }
    internal static void WriteSByte(ArrayBufferView byteArray, int byteOffset, sbyte value)
    {
        byteArray[byteOffset] = (byte)value;
    }
    internal static byte ReadByte(ArrayBufferView byteArray, int byteOffset)
    {
        return byteArray[byteOffset];
    }
    internal static void WriteByte(ArrayBufferView byteArray, int byteOffset, byte value)
    {
        byteArray[byteOffset] = value;
    }
    internal static short ReadInt16(ArrayBufferView byteArray, int byteOffset)
    {
        // BitConverter throws ArgumentException when fewer than two bytes remain after byteOffset;
        // the wider readers below need four or eight.
        return BitConverter.ToInt16(byteArray.buffer, byteOffset);
    }
    internal static void WriteInt16(ArrayBufferView byteArray, int byteOffset, short value)
    {
        BitConverter.GetBytes(value).CopyTo(byteArray.buffer, byteOffset);
    }
    internal static ushort ReadUInt16(ArrayBufferView byteArray, int byteOffset)
    {
        return BitConverter.ToUInt16(byteArray.buffer, byteOffset);
    }
    internal static void WriteUInt16(ArrayBufferView byteArray, int byteOffset, ushort value)
    {
        BitConverter.GetBytes(value).CopyTo(byteArray.buffer, byteOffset);
    }
    internal static int ReadInt32(ArrayBufferView byteArray, int byteOffset)
    {
        return BitConverter.ToInt32(byteArray.buffer, byteOffset);
    }
    internal static void WriteInt32(ArrayBufferView byteArray, int byteOffset, int value)
    {
        // GetBytes builds a temporary array that CopyTo places at byteOffset. On a little-endian
        // machine, WriteInt32(view, 4, 1) sets indices 4 to 7 to 1, 0, 0, 0. CopyTo throws if the
        // four bytes do not fit.
        BitConverter.GetBytes(value).CopyTo(byteArray.buffer, byteOffset);
    }
    internal static uint ReadUInt32(ArrayBufferView byteArray, int byteOffset)
    {
        return BitConverter.ToUInt32(byteArray.buffer, byteOffset);
    }
    internal static void WriteUInt32(ArrayBufferView byteArray, int byteOffset, uint value)
    {
        BitConverter.GetBytes(value).CopyTo(byteArray.buffer, byteOffset);
    }
    internal static float ReadSingle(ArrayBufferView byteArray, int byteOffset)
    {
        return BitConverter.ToSingle(byteArray.buffer, byteOffset);
    }
    internal static void WriteSingle(ArrayBufferView byteArray, int byteOffset, float value)
    {
        BitConverter.GetBytes(value).CopyTo(byteArray.buffer, byteOffset);
    }
    internal static double ReadDouble(ArrayBufferView byteArray, int byteOffset)
    {
        return BitConverter.ToDouble(byteArray.buffer, byteOffset);
    }
    internal static void WriteDouble(ArrayBufferView byteArray, int byteOffset, double value)
    {
        BitConverter.GetBytes(value).CopyTo(byteArray.buffer, byteOffset);
    }
}
