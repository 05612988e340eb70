/*
 * Reads big-endian binary data from the start of a stream, using SwapBytes to reverse the
 * little-endian integers that BinaryReader returns. The array helpers scale bytes, unsigned shorts
 * and 16.16 fixed values to floats. GetPosition and SetPosition move within the same underlying
 * stream.
 */
using System;
using System.IO;

internal sealed class BigEndianReader3
{
    private BinaryReader reader;

    public BigEndianReader3(Stream a)
    {
        // Rewinds so reading always starts at byte 0; a non-seekable stream throws here.
        a.Position = 0L;
        reader = new BinaryReader(a);
    }

    public byte ReadByte()
    {
        return reader.ReadByte();
    }

    public ushort ReadUShortBE()
    {
        // Bytes 0x12 0x34 come back from ReadUInt16 as 0x3412 and are swapped to 0x1234.
        return SwapBytes(reader.ReadUInt16());
    }

    public uint ReadUIntBE()
    {
        return SwapBytes(reader.ReadUInt32());
    }

    public ulong ReadULongBE()
    {
        return SwapBytes(reader.ReadUInt64());
    }

    public byte[] ReadBytes(int a)
    {
        return reader.ReadBytes(a);
    }

    public float[] ReadByteArrayAsUnitFloats(int a)
    {
        float[] array = new float[a];
        for (int i = 0; i < a; i++)
        {
            // 255 maps to 1.0 and 128 to about 0.502.
            array[i] = ReadByte() / 255f;
        }

        return array;
    }

    public float[] ReadUShortArrayAsFloats(int a)
    {
        float[] array = new float[a];
        for (int i = 0; i < a; i++)
        {
            array[i] = (float)ReadUShortBE() / 65535f;
        }

        return array;
    }

    public float[] ReadFixedArray(int a)
    {
        float[] array = new float[a];
        for (int i = 0; i < a; i++)
        {
            // The int cast keeps the sign: 0x00018000 gives 1.5, and 0xFFFF0000 gives -1.0.
            array[i] = (float)(int)ReadUIntBE() / 65536f;
        }

        return array;
    }

    public uint[] ReadUIntArray(int a)
    {
        uint[] array = new uint[a];
        for (int i = 0; i < a; i++)
        {
            array[i] = ReadUIntBE();
        }

        return array;
    }

    public void Close()
    {
        reader.Close();
    }

    private static ushort SwapBytes(ushort a)
    {
        return (ushort)((a << 8) | (a >> 8));
    }

    private static uint SwapBytes(uint a)
    {
        return (uint)((int)(a << 24) | (int)(((a >> 8) & 0xFF) << 16) | (int)(((a >> 16) & 0xFF) << 8) | (a >> 24));
    }

    private static ulong SwapBytes(ulong a)
    {
        // Reversing the host-order bytes swaps the value on either host byte order.
        byte[] bytes = BitConverter.GetBytes(a);
        Array.Reverse(bytes);
        return BitConverter.ToUInt64(bytes, 0);
    }

    public long GetPosition()
    {
        return reader.BaseStream.Position;
    }

    public void SetPosition(long a)
    {
        reader.BaseStream.Position = a;
    }
}
