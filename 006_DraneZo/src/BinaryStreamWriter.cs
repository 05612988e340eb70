/*
 * Writes values to a wrapped Stream in big-endian order, high byte first, and covers signed and
 * unsigned integers of 8 to 64 bits, ASCII or named-encoding text, three fixed-point layouts and a
 * whole-seconds date. Most write methods return the number of bytes they emitted, so callers can
 * total sizes as they go. Position, length and seek calls pass straight to the stream. Disposal
 * closes the stream only when the constructor was told the writer owns it.
 */
using System;
using System.IO;
using System.Text;

internal sealed class BinaryStreamWriter : IDisposable
{
    private Stream stream;
    private bool ownsStream;

    public BinaryStreamWriter(Stream stream, bool ownsStream)
    {
        this.stream = stream;
        this.ownsStream = ownsStream;
    }

    public Stream GetStream()
    {
        return stream;
    }

    public long GetPosition()
    {
        return stream.Position;
    }

    public void SetPosition(long position)
    {
        stream.Position = position;
    }

    public long GetLength()
    {
        return stream.Length;
    }

    public bool IsAtEnd()
    {
        // True once the position reaches the length: with length 10, position 10 gives 10 > 9. An
        // empty stream is at its end at position 0, because 0 > -1.
        return GetPosition() > GetLength() - 1L;
    }

    public void Seek(long position)
    {
        stream.Seek(position, SeekOrigin.Begin);
    }

    public void WriteUInt8(byte value)
    {
        stream.WriteByte(value);
    }

    public void WriteByteValue(byte value)
    {
        WriteUInt8(value);
    }

    public void WriteBytes(byte[] data)
    {
        stream.Write(data, 0, data.Length);
    }

    public void WriteBytes(byte[] data, int length)
    {
        stream.Write(data, 0, length);
    }

    public int WriteAscii(string data)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(data);
        stream.Write(bytes, 0, bytes.Length);
        return bytes.Length;
    }

    public int WriteEncoded(string data, string encoding)
    {
        byte[] bytes = Encoding.GetEncoding(encoding).GetBytes(data);
        stream.Write(bytes, 0, bytes.Length);
        return bytes.Length;
    }

    public int WriteInt16(short value)
    {
        // The high byte goes first, so 0x1234 is written as 0x12 and then 0x34; the int, uint and
        // long writers follow the same order.
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
        return 2;
    }

    public int WriteUInt16(ushort value)
    {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
        return 2;
    }

    public int WriteInt32(int value)
    {
        stream.WriteByte((byte)(value >> 24));
        stream.WriteByte((byte)(value >> 16));
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
        return 4;
    }

    public int WriteUInt32(uint value)
    {
        stream.WriteByte((byte)(value >> 24));
        stream.WriteByte((byte)(value >> 16));
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
        return 4;
    }

    public int WriteUInt32Value(uint value)
    {
        stream.WriteByte((byte)(value >> 24));
        stream.WriteByte((byte)(value >> 16));
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
        return 4;
    }

    public int WriteInt64(long value)
    {
        stream.WriteByte((byte)(value >> 56));
        stream.WriteByte((byte)(value >> 48));
        stream.WriteByte((byte)(value >> 40));
        stream.WriteByte((byte)(value >> 32));
        stream.WriteByte((byte)(value >> 24));
        stream.WriteByte((byte)(value >> 16));
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
        return 8;
    }

    public int WriteFixed(float value)
    {
        // The integer part comes from Math.Floor and the fraction is scaled by 65536. For -1.25
        // the floor is -2, written as 0xFFFE, and the fraction is 0.75, written as 49152 (0xC000).
        WriteInt16((short)Math.Floor(value));
        WriteUInt16((ushort)((value - Math.Floor(value)) * 65536d));
        return 4;
    }

    public int WriteF2Dot14(double value)
    {
        // Scales by 2^14 and rounds to the nearest step, so 0.5 becomes 8192 (0x2000) and 1.0
        // becomes 16384.
        WriteInt16((short)Math.Round(value * 16384d));
        return 2;
    }

    public int WriteF26Dot6(double value)
    {
        // Scales by 64 and rounds, so 1.5 becomes 96 and 2.01 becomes 129.
        WriteInt32((int)Math.Round(value * 64d));
        return 4;
    }

    internal int WriteMacDate(DateTime value)
    {
        DateTime epoch = new DateTime(1904, 1, 1);
        // The cast drops any fractional second. A date before the epoch gives a negative count,
        // which is still written as eight bytes.
        TimeSpan elapsed = value - epoch;
        double seconds = elapsed.TotalSeconds;
        WriteInt64((long)seconds);
        return 8;
    }

    internal int WriteFWord(short value)
    {
        return WriteInt16(value);
    }

    internal int WriteUFWord(ushort value)
    {
        return WriteUInt16(value);
    }

    /// <summary>
    /// Dispose is an explicit interface member, so it can only be reached through IDisposable, for
    /// example from a using block. A stream the writer does not own stays open.
    /// </summary>
    void IDisposable.Dispose()
    {
        if (ownsStream)
        {
            stream.Close();
        }
    }
}
