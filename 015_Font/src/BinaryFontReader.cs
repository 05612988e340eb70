/*
 * Reads big-endian binary font data from the stream supplied by a StreamSource, turning bytes into
 * integers, fixed-point numbers, strings and Mac-epoch dates. Every multi-byte reader puts the
 * most significant byte first, and the signed readers reinterpret the unsigned results, so each
 * value comes from the stream's current position and advances it. Short reads throw
 * EndOfStreamException, except in ReadStringRaw with allowShortRead. Callers reposition with
 * SeekTo before reading a table; ReadTableHeader consumes twelve bytes. Disposing closes the
 * stream only when the source asks for it.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Font.Sources;

internal sealed class BinaryFontReader : IDisposable
{
    /// <summary>
    /// Obtained from the source once, in the constructor; every read and seek goes through this one
    /// stream.
    /// </summary>
    Stream stream;
    StreamSource source;

    public BinaryFontReader(StreamSource source)
    {
        this.stream = source.GetFontStream();
        this.source = source;
    }

    public long GetPosition()
    {
        return this.stream.Position;
    }

    public long GetLength()
    {
        return this.stream.Length;
    }

    /// <summary>
    /// True once the position has reached or passed the length, e.g. position 10 in a 10-byte
    /// stream.
    /// </summary>
    public bool IsAtEnd()
    {
        return this.GetPosition() > this.GetLength() - 1L;
    }

    public void SeekTo(long position)
    {
        this.stream.Seek(position, SeekOrigin.Begin);
    }

    public byte ReadByte()
    {
        int value = this.stream.ReadByte();
        if (value == -1)
        {
            throw new EndOfStreamException();
        }

        return (byte)value;
    }

    public sbyte ReadSByte()
    {
        int value = this.stream.ReadByte();
        if (value == -1)
        {
            throw new EndOfStreamException();
        }

        return (sbyte)value;
    }

    public byte[] ReadBytes(int count)
    {
        byte[] buffer = new byte[count];
        this.ReadBytesInto(count, buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Requires a single Read call to deliver all count bytes at offset; anything fewer throws and
    /// leaves the buffer partly filled.
    /// </summary>
    public void ReadBytesInto(int count, byte[] buffer, int offset)
    {
        if (this.stream.Read(buffer, offset, count) < count)
        {
            throw new EndOfStreamException();
        }
    }

    /// <summary>
    /// A zero count also throws, because Read then returns 0.
    /// </summary>
    public string ReadAscii(int count)
    {
        byte[] buffer = new byte[count];
        int read = this.stream.Read(buffer, 0, count);
        if (read == 0 || read < count)
        {
            throw new EndOfStreamException();
        }

        return Encoding.ASCII.GetString(buffer);
    }

    public string ReadString(int count, string encodingName)
    {
        string text = this.ReadStringRaw(count, encodingName, false);
        return text;
    }

    /// <summary>
    /// With count 0 nothing is read and the result is the decoding of an empty buffer. With
    /// allowShortRead, bytes past the end of the stream stay zero.
    /// </summary>
    public string ReadStringRaw(int count, string encodingName, bool allowShortRead)
    {
        byte[] buffer = new byte[count];
        if (count != 0)
        {
            int read = this.stream.Read(buffer, 0, count);
            if (!allowShortRead)
            {
                if (read == 0 || read < count)
                {
                    throw new EndOfStreamException();
                }
            }
        }

        // For this one encoding name, zero bytes are dropped before decoding so they do not appear
        // in the string; other encodings decode the whole buffer.
        if (encodingName == StringDecoder.GetString(1905195002))
        {
            byte[] filtered = new byte[count];
            int length = 0;
            foreach (byte value in buffer)
            {
                if (value == 0)
                {
                    continue;
                }

                filtered[length++] = value;
            }

            return Encoding.GetEncoding(encodingName).GetString(filtered, 0, length);
        }
        else
        {
            return Encoding.GetEncoding(encodingName).GetString(buffer);
        }
    }

    public DateTime ReadMacDate()
    {
        DateTime date = this.ReadMacDateLenient(false);
        return date;
    }

    /// <summary>
    /// Reads a signed 64-bit count of seconds and adds it to the epoch built below. If the sum
    /// falls outside the DateTime range, lenient mode returns the epoch itself instead of
    /// rethrowing. Example: 86400 gives one day after the epoch.
    /// </summary>
    public DateTime ReadMacDateLenient(bool lenient)
    {
        long seconds = this.ReadInt64();
        DateTime date = new DateTime(1904, 1, 1);
        try
        {
            DateTime result = date.AddSeconds(seconds);
            date = result;
        }
        catch (ArgumentOutOfRangeException)
        {
            if (!lenient)
            {
                throw;
            }
        }

        return date;
    }

    public float ReadFixed()
    {
        // 16.16 fixed point: a signed integer word, then an unsigned fraction word. Example:
        // 0x0001, 0x8000 gives 1 + 32768/65536 = 1.5; 0xFFFF, 0x8000 gives -1 + 0.5 = -0.5.
        float value = this.ReadInt16() + this.ReadUInt16() / 65536f;
        return value;
    }

    public ushort ReadUShort()
    {
        ushort value = this.ReadUInt16();
        return value;
    }

    public short ReadShort()
    {
        short value = this.ReadInt16();
        return value;
    }

    public sbyte ReadInt8()
    {
        byte value = this.ReadUInt8Checked();
        // Bytes 0 to 126 stay as they are and higher bytes are lowered by 256, e.g. 200 becomes
        // -56.
        return (sbyte)(value < 127 ? value : value - 256);
    }

    public double ReadF2Dot14()
    {
        short value = this.ReadInt16();
        // 2.14 fixed point: the arithmetic shift yields the signed integer part and the low 14
        // bits give the fraction. Example: 0x7000 gives 1 + 12288/16384 = 1.75; 0xC000 (-16384)
        // gives -1 + 0 = -1.
        return (value >> 14) + (value & 16383) / 16384.0;
    }

    public double ReadF26Dot6()
    {
        // 26.6 fixed point with 6 fraction bits, so 96 reads as 1.5.
        double value = this.ReadInt32() / 64.0;
        return value;
    }

    public short ReadInt16()
    {
        // Reinterprets the unsigned value, so 0xFFFF becomes -1.
        short value = (short)this.ReadUInt16();
        return value;
    }

    public int ReadInt32()
    {
        uint value = this.ReadUInt32();
        return (int)value;
    }

    public long ReadInt64()
    {
        byte[] buffer = new byte[8];
        int read = this.stream.Read(buffer, 0, 8);
        if (read == 0 || read < 8)
        {
            throw new EndOfStreamException();
        }

        // Most significant byte first; the top byte, shifted by 56, carries the sign.
        return ((long)buffer[0] << 56) + ((long)buffer[1] << 48) + ((long)buffer[2] << 40) + ((long)buffer[3] << 32) + ((long)buffer[4] << 24) + ((long)buffer[5] << 16) + ((long)buffer[6] << 8) + (long)buffer[7];
    }

    public byte ReadUInt8Checked()
    {
        int value = this.stream.ReadByte();
        if (value < 0)
        {
            throw new EndOfStreamException();
        }

        return (byte)value;
    }

    public ushort ReadUInt16()
    {
        // Two single-byte reads, high byte first, so bytes 0x01 0x02 give 258.
        int high = stream.ReadByte();
        if (high == -1)
        {
            throw new EndOfStreamException();
        }

        int low = stream.ReadByte();
        if (low == -1)
        {
            throw new EndOfStreamException();
        }

        return (ushort)((high << 8) + low);
    }

    public uint ReadUInt32()
    {
        byte[] buffer = new byte[4];
        int read = this.stream.Read(buffer, 0, 4);
        if (read == 0 || read < 4)
        {
            throw new EndOfStreamException();
        }

        return ((uint)buffer[0] << 24) + ((uint)buffer[1] << 16) + ((uint)buffer[2] << 8) + (uint)buffer[3];
    }

    /// <summary>
    /// Explicit implementation, reached through a using block or an IDisposable cast; the source
    /// decides whether the stream is closed.
    /// </summary>
    void IDisposable.Dispose()
    {
        if (this.source.MustCloseAfterUse())
        {
            this.stream.Close();
        }
    }

    /// <summary>
    /// Reads a 4-byte tag followed by four 16-bit values, twelve bytes in all, and passes them to
    /// MetricsRecord in the order read.
    /// </summary>
    public MetricsRecord ReadTableHeader()
    {
        uint tag = this.ReadUInt32();
        ushort first = this.ReadUInt16();
        ushort second = this.ReadUInt16();
        ushort third = this.ReadUInt16();
        ushort fourth = this.ReadUInt16();
        MetricsRecord record = new MetricsRecord(tag, first, second, third, fourth);
        return record;
    }
}
