using System;
using System.Text;

/// <summary>
/// Class for little/big endian data conversions.
/// </summary>
internal class ByteOrderConverter
{
    private readonly bool useBigEndian;

    /// <summary>
    /// Creates new converter with specified endianness.
    /// </summary>
    /// <param name="bigEndian">If true, use big endian.</param>
    public ByteOrderConverter(bool bigEndian)
    {
        useBigEndian = bigEndian;
    }

    /// <summary>
    /// Gets if converter uses big endian for conversion.
    /// </summary>
    public bool IsBigEndian()
    {
        return useBigEndian;
    }

    private bool ShouldReverse()
    {
        return useBigEndian == BitConverter.IsLittleEndian;
    }

    /// <summary>
    /// Compares two byte arrays for equality.
    /// </summary>
    public static bool AreEqual(byte[] first, byte[] second)
    {
        if (first == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510271570));
        }

        if (second == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510271557));
        }

        if (first.Length != second.Length)
        {
            return false;
        }

        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts short value to array of bytes.
    /// </summary>
    public byte[] GetBytes(short value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts ushort value to array of bytes.
    /// </summary>
    public byte[] GetBytes(ushort value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts int value to array of bytes.
    /// </summary>
    public byte[] GetBytes(int value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts long value to array of bytes.
    /// </summary>
    public byte[] GetBytes(long value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts uint value to array of bytes.
    /// </summary>
    public byte[] GetBytes(uint value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts array of bytes into long value.
    /// </summary>
    public long ReadInt64(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToInt64(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into long value without changing the source array.
    /// </summary>
    public long ReadInt64Copy(byte[] value)
    {
        return BitConverter.ToInt64(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into uint value.
    /// </summary>
    public uint ReadUInt32(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToUInt32(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into uint value without changing the source array.
    /// </summary>
    public uint ReadUInt32Copy(byte[] value)
    {
        return BitConverter.ToUInt32(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into int value.
    /// </summary>
    public int ReadInt32(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToInt32(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into int value without changing the source array.
    /// </summary>
    public int ReadInt32Copy(byte[] value)
    {
        return BitConverter.ToInt32(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into ushort value.
    /// </summary>
    public ushort ReadUInt16(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToUInt16(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into ushort value without changing the source array.
    /// </summary>
    public ushort ReadUInt16Copy(byte[] value)
    {
        return BitConverter.ToUInt16(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into short value.
    /// </summary>
    public short ReadInt16(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToInt16(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into short value without changing the source array.
    /// </summary>
    public short ReadInt16Copy(byte[] value)
    {
        return BitConverter.ToInt16(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into float value.
    /// </summary>
    public float ReadSingle(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToSingle(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into float value without changing the source array.
    /// </summary>
    public float ReadSingleCopy(byte[] value)
    {
        return BitConverter.ToSingle(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into double value.
    /// </summary>
    public double ReadDouble(byte[] value)
    {
        ReverseIfNeeded(value);
        return BitConverter.ToDouble(value, 0);
    }

    /// <summary>
    /// Converts array of bytes into double value without changing the source array.
    /// </summary>
    public double ReadDoubleCopy(byte[] value)
    {
        return BitConverter.ToDouble(GetOrderedCopy(value), 0);
    }

    /// <summary>
    /// Converts array of bytes into ASCII string.
    /// </summary>
    public string ReadAsciiString(byte[] value)
    {
        return Encoding.ASCII.GetString(value);
    }

    /// <summary>
    /// Return sub array
    /// </summary>
    /// <param name="bytearray">Array of bytes.</param>
    /// <param name="index">Start index.</param>
    /// <param name="len">Number of bytes.</param>
    public byte[] Slice(byte[] bytearray, int index, int len)
    {
        var bb = new byte[len];
        Array.Copy(bytearray, index, bb, 0, len);
        return bb;
    }

    /// <summary>
    /// Check specified bit in value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="position">One-based bit position.</param>
    public bool IsBitSet(long value, byte position)
    {
        return (value & (1L << position - 1)) != 0;
    }

    /// <summary>
    /// Converts float value to array of bytes.
    /// </summary>
    public byte[] GetBytes(float value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts double value to array of bytes.
    /// </summary>
    public byte[] GetBytes(double value)
    {
        var array = BitConverter.GetBytes(value);
        ReverseIfNeeded(array);
        return array;
    }

    /// <summary>
    /// Converts ASCII string to array of bytes.
    /// </summary>
    public byte[] GetBytes(string value)
    {
        return Encoding.ASCII.GetBytes(value);
    }

    private void ReverseIfNeeded(byte[] value)
    {
        if (ShouldReverse())
        {
            Array.Reverse(value);
        }
    }

    private byte[] GetOrderedCopy(byte[] value)
    {
        if (ShouldReverse())
        {
            var newValue = new byte[value.Length];
            for (int i = 0; i < value.Length; i++)
            {
                newValue[value.Length - 1 - i] = value[i];
            }

            return newValue;
        }
        else
        {
            return value;
        }
    }
}
