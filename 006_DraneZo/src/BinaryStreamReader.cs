using System;
using System.IO;
using System.Text;

/// <summary>
/// Stream reader for big-endian data
/// </summary>
internal class BinaryStreamReader
{
    /// <summary>
    /// Base stream reader
    /// </summary>
    private BinaryReader rd;

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryStreamReader"/> class.
    /// </summary>
    /// <param name="stream">Source stream</param>
    public BinaryStreamReader(Stream stream)
    {
        this.rd = new BinaryReader(stream);
    }

    /// <summary>
    /// Returns a input stream
    /// </summary>
    /// <returns>Input stream</returns>
    internal Stream GetBaseStream()
    {
        return this.rd.BaseStream;
    }

    /// <summary>
    /// Read int
    /// </summary>
    /// <returns>Int</returns>
    public int ReadInt32()
    {
        // The underlying reader is little-endian; reversing the bytes yields the big-endian value
        // stored in the stream.
        return BitUtils.ReverseBytesInt(this.rd.ReadInt32());
    }

    /// <summary>
    /// Read fixed-point number
    /// </summary>
    /// <returns>Float</returns>
    public float ReadFixedPoint()
    {
        // Sixteen-dot-sixteen format: a signed whole part followed by an unsigned fraction over
        // 65536, so bytes 00 01 80 00 give 1 + 32768/65536 = 1.5.
        return (float)this.ReadInt16() + (float)this.ReadUInt16() / 65536;
    }

    /// <summary>
    /// Read unsigned int
    /// </summary>
    /// <returns>unsigned int</returns>
    [CLSCompliant(false)]
    public uint ReadUInt32()
    {
        return BitUtils.ReverseBytesUInt(this.rd.ReadUInt32());
    }

    /// <summary>
    /// Read short
    /// </summary>
    /// <returns>Short</returns>
    public short ReadInt16()
    {
        return BitUtils.ReverseBytesShort(this.rd.ReadInt16());
    }

    /// <summary>
    /// Read unsigned short
    /// </summary>
    /// <returns>Unsigned Short</returns>
    [CLSCompliant(false)]
    public ushort ReadUInt16()
    {
        return BitUtils.ReverseBytesUShort(this.rd.ReadUInt16());
    }

    /// <summary>
    /// Read single precision float
    /// </summary>
    /// <returns>single precision float as float</returns>
    public float ReadSingle()
    {
        // A short read at end of stream returns fewer than four bytes, and the conversion below
        // then throws.
        byte[] data = this.ReadBytes(4);

        // Reversal assumes a little-endian host, as the integer reads do.
        Array.Reverse(data);

        return BitConverter.ToSingle(data, 0);
    }

    /// <summary>
    /// Reads a Boolean value from the current stream and advances the current position of the stream by one byte.
    /// </summary>
    /// <returns>The value read</returns>
    public bool ReadBoolean()
    {
        return rd.ReadBoolean();
    }

    /// <summary>
    /// Reads a two-byte big-endian character from the current stream.
    /// </summary>
    /// <returns>The character read</returns>
    public char ReadChar()
    {
        byte[] data = this.ReadBytes(2);
        Array.Reverse(data);
        return BitConverter.ToChar(data, 0);
    }

    /// <summary>
    /// Read chars count-times.
    /// </summary>
    /// <param name = "count">
    /// The count.
    /// </param>
    /// <returns>
    /// an array of chars.
    /// </returns>
    public char[] ReadChars(int count)
    {
        // Unlike ReadChar, this decodes through the reader's own encoding and does not swap bytes.
        return rd.ReadChars(count);
    }

    /// <summary>
    /// Reads a byte from the current stream.
    /// </summary>
    /// <returns>The Byte</returns>
    public byte ReadByte()
    {
        return this.rd.ReadByte();
    }

    /// <summary>
    /// Reads an array of bytes.
    /// </summary>
    /// <param name = "count">The number of bytes to read from the stream</param>
    /// <returns>An array of bytes</returns>
    public byte[] ReadBytes(int count)
    {
        return this.rd.ReadBytes(count);
    }

    /// <summary>
    /// Reads a number of bytes into the specified buffer.
    /// </summary>
    /// <param name="buffer">Buffer to read into</param>
    /// <param name="index">Index within the buffer to write the data</param>
    /// <param name="count">Number of bytes to read</param>
    /// <returns>Total bytes read</returns>
    public int ReadInto(byte[] buffer, int index, int count)
    {
        return this.rd.Read(buffer, index, count);
    }

    /// <summary>
    /// Read count-times.
    /// </summary>
    /// <param name="count">The count.</param>
    /// <returns>an array of chars.</returns>
    public char[] ReadAsciiChars(int count)
    {
        char[] rez = new char[count];

        for (int i = 0; i < rez.Length; i++)
        {
            // Each byte becomes one char with the same code, so values above 127 pass through
            // unchanged.
            rez[i] = (char)this.rd.ReadByte();
        }

        return rez;
    }

    /// <summary>
    /// Read i-bytes and creates string
    /// </summary>
    /// <param name="count">Number of bytes to read</param>
    /// <returns>The string that was read</returns>
    public string ReadAsciiString(int count)
    {
        byte[] res = new byte[count];
        int readedCount = this.rd.Read(res, 0, count);

        // Any short read is treated as end of stream, so a partial string is never returned.
        if (readedCount == 0 || readedCount < count)
        {
            throw new EndOfStreamException();
        }

        return Encoding.ASCII.GetString(res);
    }

    /// <summary>
    /// Read specified number of charachters from current position return
    /// </summary>
    /// <param name="count">No of chars to read</param>
    /// <param name="charset">CharSet to get encoding value</param>
    /// <returns>String read from stream</returns>
    public string ReadString(int count, string charset)
    {
        return this.ReadStringChecked(count, charset, false);
    }
    
    /// <summary>
    /// Read specified number of charachters from current position return
    /// </summary>
    /// <param name="count">No of chars to read</param>
    /// <param name="charset">CharSet to get encoding value</param>
    /// <param name="ignoreEOF">True, if no exception should be thrown if length of counter exceeds length of the buffer</param>
    /// <returns>String read from stream</returns>
    public string ReadStringChecked(int count, string charset, bool ignoreEOF)
    {
        byte[] res = new byte[count];
        int readedCount = 0;
        // With a zero count nothing is read and an empty string is decoded.
        if (count > 0)
        {
            readedCount = this.rd.Read(res, 0, count);

            if (!ignoreEOF)
            {
                // When ignoreEOF is true, unread trailing bytes stay zero in the buffer and are
                // decoded as such.
                if (readedCount == 0 || readedCount < count)
                {
                    throw new EndOfStreamException();
                }
            }
        }

        // For this one charset, zero bytes are dropped before decoding, wherever they occur in the
        // buffer.
        if (charset == StringDecoder2.GetString(1580466394))
        {
            byte[] newbytes = new byte[count];
            int newlength = 0;
            foreach (byte b in res)
            {
                if (b != 0)
                {
                    newbytes[newlength++] = b;
                }
            }

            return Encoding.GetEncoding(charset).GetString(newbytes, 0, newlength);
        }

        return Encoding.GetEncoding(charset).GetString(res);
    }

    /// <summary>
    /// Seeks to the specified position from the beginning of the base stream. <para>It does not take into account
    /// bytes that are consumed by BinaryReader's caching.</para>
    /// </summary>
    /// <param name="position">Position to seek from the beginning of stream</param>
    public void SeekTo(long position)
    {
        // Bytes already buffered by the reader are not discarded, so reads right after a seek may
        // not start at the new position.
        this.GetBaseStream().Seek(position, SeekOrigin.Begin);
    }

    /// <summary>
    /// Gets the position in the base stream. It does not take into account bytes that are consumed by
    /// <see cref="BinaryReader"/>'s encoding.
    /// </summary>
    /// <returns>may return wrong position</returns>
    internal long GetPosition()
    {
        return this.rd.BaseStream.Position;
    }
}
