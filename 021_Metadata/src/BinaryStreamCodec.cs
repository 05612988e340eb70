using System;
using System.IO;
using System.Text;

/// <summary>
///     Reads and writes binary values and strings in streams.
/// </summary>
internal sealed class BinaryStreamCodec : ByteOrderConverter
{
    /// <summary>
    /// Every string read and write in this class uses this encoding. Numeric byte order comes from
    /// the base converter set up in the constructor.
    /// </summary>
    private readonly Encoding hea;

    /// <summary>
    ///     Initializes a new instance of <see cref="BinaryStreamCodec" /> using the specified encoding and byte order.
    /// </summary>
    /// <param name="encoding">The encoding to use when writing strings and characters.</param>
    /// <param name="bigEndian">
    ///     <c>true</c> to use big-endian byte order; otherwise, <c>false</c> to use little-endian byte
    ///     order.
    /// </param>
    public BinaryStreamCodec(Encoding encoding, bool bigEndian)
        : base(bigEndian)
    {
        // A null encoding is rejected here, so no later string method has to check the field.
        if (encoding == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154170));
        }

        this.hea = encoding;
    }

    /// <summary>Gets the encoding used.</summary>
    public Encoding GetEncoding()
    {
        return this.hea;
    }

    /// <summary>Gets bytes from string.</summary>
    /// <param name="value">The source string.</param>
    /// <returns>The bytes from string.</returns>
    public byte[] GetBytes2(string value)
    {
        // A null value is treated as an empty string, so null input gives the empty string's bytes
        // instead of an exception.
        return this.hea.GetBytes(value ?? string.Empty);
    }

    /// <summary>Reads a sequence of bytes from a <paramref name="stream" />.</summary>
    /// <param name="stream">The stream to read from.</param>
    /// <param name="count">The number of bytes to read.</param>
    /// <returns>An array that contains the bytes read from the stream.</returns>
    public byte[] ReadBytes(Stream stream, int count)
    {
        if (stream == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154157));
        }

        // A negative count fails when the array is created. A count of zero gives an empty array.
        var buffer = new byte[count];
        // The result of a single Read call is compared with count. A shorter result throws
        // EndOfStreamException, and the position has still moved past the bytes that were read.
        if (stream.Read(buffer, 0, count) != buffer.Length)
        {
            throw new EndOfStreamException(StringTable.GetTagName(-510154152));
        }

        return buffer;
    }

    /// <summary>Reads the encoded string.</summary>
    /// <param name="s">The stream to read from.</param>
    /// <param name="length">The length.</param>
    /// <returns>String.</returns>
    /// <exception cref="ArgumentNullException">stream</exception>
    public string ReadString(Stream s, int length)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154186));
        }

        // length counts bytes, not characters, so with a multi-byte encoding the string can be
        // shorter than length.
        var b = this.ReadBytes(s, length);
        return this.DecodeString(b);
    }

    /// <summary>Reads the unsigned integer32.</summary>
    /// <param name="s">The stream to read from.</param>
    /// <param name="count">The count.</param>
    /// <returns>UInt32.</returns>
    /// <exception cref="ArgumentNullException">stream</exception>
    public uint ReadUInt32(Stream s, int count)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154237));
        }

        var b = this.ReadBytes(s, count);
        return ReadUInt32(b);
    }

    /// <summary>Reads the integer32.</summary>
    /// <param name="s">The stream to read from.</param>
    /// <param name="count">The count.</param>
    /// <returns>Int32.</returns>
    /// <exception cref="ArgumentNullException">stream</exception>
    public int ReadInt32(Stream s, int count)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154232));
        }

        var b = this.ReadBytes(s, count);
        return ReadInt32(b);
    }

    /// <summary>Reads the integer64.</summary>
    /// <param name="s">The stream to read from.</param>
    /// <param name="count">The count.</param>
    /// <returns>Int64.</returns>
    /// <exception cref="ArgumentNullException">stream</exception>
    public long ReadInt64(Stream s, int count)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154219));
        }

        var b = this.ReadBytes(s, count);
        return this.ReadInt64(b);
    }

    /// <summary>Reads the integer16.</summary>
    /// <param name="s">The stream to read from.</param>
    /// <param name="count">The count.</param>
    /// <returns>Int16.</returns>
    /// <exception cref="ArgumentNullException">stream</exception>
    public short ReadInt16(Stream s, int count)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154270));
        }

        var b = this.ReadBytes(s, count);
        return ReadInt16(b);
    }

    /// <summary>Unsigned integer16.</summary>
    /// <param name="s">The stream to read from.</param>
    /// <param name="count">The count.</param>
    /// <returns>UInt16.</returns>
    /// <exception cref="ArgumentNullException">stream</exception>
    public ushort ReadUInt16(Stream s, int count)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154257));
        }

        var b = this.ReadBytes(s, count);
        return ReadUInt16(b);
    }

    /// <summary>Gets string from bytes.</summary>
    /// <param name="value">The source bytes.</param>
    /// <returns>The string from bytes.</returns>
    /// <exception cref="ArgumentNullException">value</exception>
    public string DecodeString(byte[] value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154252));
        }

        return this.hea.GetString(value);
    }

    /// <summary>Gets string from bytes.</summary>
    /// <param name="value">The source bytes.</param>
    /// <param name="index">Index of the byte.</param>
    /// <param name="count">The count of bytes.</param>
    /// <returns>The string from bytes.</returns>
    /// <exception cref="ArgumentNullException">value</exception>
    public string DecodeSegment(byte[] value, int index, int count)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154303));
        }

        // Encoding.GetString checks index and count against value and throws
        // ArgumentOutOfRangeException when they fall outside it.
        return this.hea.GetString(value, index, count);
    }

    /// <summary>Writes the stream.</summary>
    /// <param name="s">The stream to write.</param>
    /// <param name="b">The bytes to write.</param>
    /// <exception cref="ArgumentNullException">stream</exception>
    public void WriteBytes(Stream s, byte[] b)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154290));
        }

        // Writes at the stream's current position and moves it forward by b.Length.
        s.Write(b, 0, b.Length);
    }

    /// <summary>
    ///     Unsigned integer16.
    /// </summary>
    /// <param name="s">The stream to write.</param>
    /// <param name="source">The source.</param>
    /// <exception cref="ArgumentNullException">stream</exception>
    public void WriteUInt16(Stream s, ushort source)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154277));
        }

        var b = this.GetBytes(source);
        this.WriteBytes(s, b);
    }

    /// <summary>Signed integer32.</summary>
    /// <param name="s">The stream to write.</param>
    /// <param name="source">The source.</param>
    /// <exception cref="ArgumentNullException">stream</exception>
    public void WriteInt32(Stream s, int source)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154336));
        }

        var b = this.GetBytes(source);
        this.WriteBytes(s, b);
    }

    /// <summary>
    ///     Unsigned integer32.
    /// </summary>
    /// <param name="s">The stream to write.</param>
    /// <param name="source">The source.</param>
    /// <exception cref="ArgumentNullException">stream</exception>
    public void WriteUInt32(Stream s, uint source)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154323));
        }

        var b = this.GetBytes(source);
        this.WriteBytes(s, b);
    }

    /// <summary>
    ///     Integer64.
    /// </summary>
    /// <param name="s">The stream to write.</param>
    /// <param name="source">The source.</param>
    /// <exception cref="ArgumentNullException">stream</exception>
    public void WriteInt64(Stream s, long source)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154310));
        }

        var b = this.GetBytes(source);
        this.WriteBytes(s, b);
    }

    /// <summary>
    ///     Writes the encoded string.
    /// </summary>
    /// <param name="s">The stream to write.</param>
    /// <param name="source">The source.</param>
    /// <exception cref="ArgumentNullException">stream</exception>
    public void WriteString(Stream s, string source)
    {
        if (s == null)
        {
            throw new ArgumentNullException(StringTable.GetTagName(-510154361));
        }

        // Unlike GetBytes2, a null source goes straight to the encoding, which throws instead of
        // writing nothing.
        var b = this.hea.GetBytes(source);
        this.WriteBytes(s, b);
    }

    /// <summary>Removes the specified length from a stream specified by a given offset, collapsing it in the process.</summary>
    /// <param name="s">The source stream.</param>
    /// <param name="offset">The offset to remove data from.</param>
    /// <param name="length">The length, in bytes, of the data to remove.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="offset" /> or <paramref name="length" /> is out of range.</exception>
    /// <remarks>
    ///     This method effectively removes bytes from the stream by moving data from after the source offset forward the
    ///     specified length.
    ///     Use this method to quickly remove data rather than copying the surrounding data and writing it.
    ///     <para><b>End users should never call this method.</b></para>
    /// </remarks>
    public void RemoveRange(Stream s, long offset, long length)
    {
        // Zero and negative lengths are rejected. Here offset must lie inside the data, so offset
        // equal to Length is refused even though the shift routines accept it.
        if (length <= 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510154356));
        }

        if (offset < 0 || offset >= s.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510154343));
        }

        // An end past the stream is clipped to Length. Example: on a 100-byte stream, offset 10
        // and length 20 move bytes 30..99 down to 10 and cut the stream to 80 bytes. Offset 90 and
        // length 20 clip the end to 100 and cut the stream to 90.
        ValidateRange(s, offset + length > s.Length ? s.Length : offset + length, offset);
    }

    /// <summary>Inserts a byte array into a stream at a given position.</summary>
    /// <param name="s">The source stream.</param>
    /// <param name="offset">The offset to insert the new data at.</param>
    /// <param name="data">The data to insert.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="offset" /> is out of range.</exception>
    /// <remarks>
    ///     This method effectively inserts a new byte array into the existing stream by moving the data that follows the
    ///     insertion point forward
    ///     by the length of the data being inserted. This allows you to add data to a stream quickly rather than copying the
    ///     surrounding data and writing it.
    ///     <para>Note that this method appends data if the provided offset is equal to the stream length.</para>
    ///     <para>End users should never call this method.</para>
    /// </remarks>
    public void InsertBytes(Stream s, long offset, byte[] data)
    {
        // Opens a gap of data.Length bytes at offset by pushing the tail up, then fills the gap.
        // Example: 8 bytes at offset 20 of a 50-byte stream grow it to 58 bytes, move bytes 20..49
        // to 28..57 and write the data at 20..27. With offset equal to Length nothing moves and
        // the data is appended.
        ValidateRange(s, offset, offset + data.Length);

        // The shift leaves the position somewhere else, so it is set again before the write.
        s.Position = offset;
        s.Write(data, 0, data.Length);
    }

    /// <summary>Moves the data found at a specified offset to another offset, resizing the source stream as needed.</summary>
    /// <param name="s">The source stream.</param>
    /// <param name="offset">The offset of the data to move.</param>
    /// <param name="length">The offset to move the data to.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="offset" /> or <paramref name="length" /> is out of range.</exception>
    /// <remarks>
    ///     This method effectively inserts a specified length of data in the stream at the given offset, allowing you
    ///     to easily add more space to insert some other data. Note that existing data is not overwritten but instead
    ///     moved.
    ///     <para>Note that this method appends data if the provided offset is equal to the stream length.</para>
    ///     <para>End users should never call this method.</para>
    /// </remarks>
    public void ValidateRange(Stream s, long offset, long length)
    {
        // Moves everything from offset to the end so that it starts at length, using a 32768-byte
        // buffer. The stream grows or shrinks to fit.
        ShiftBytes(s, offset, length, 32768);
    }

    /// <summary>
    ///     Moves the data found at a specified offset to another offset, resizing the source stream as needed, using a
    ///     specified buffer size.
    /// </summary>
    /// <param name="s">The source stream.</param>
    /// <param name="offset">The offset of the data to move.</param>
    /// <param name="length">The offset to move the data to.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="offset" /> or <paramref name="length" /> is out of range.</exception>
    /// <remarks>
    ///     This method effectively inserts a specified length of data in the stream at the given offset, allowing you
    ///     to easily add more space to insert some other data. Note that existing data is not overwritten but instead
    ///     moved.
    ///     <para>Note that this method appends data if the provided offset is equal to the stream length.</para>
    ///     <para>End users should never call this method.</para>
    /// </remarks>
    public void ShiftBytes(Stream s, long offset, long length, int bufferSize)
    {
        // count covers the whole tail, so no byte after offset is left behind.
        ShiftBytesCore(s, offset, length, s.Length - offset, bufferSize);
    }

    /// <summary>
    ///     Moves a given number of bytes found at a specified offset to another offset, resizing the source stream as
    ///     needed.
    /// </summary>
    /// <param name="s">The source stream.</param>
    /// <param name="offset">The offset of the data to move.</param>
    /// <param name="length">The offset to move the data to.</param>
    /// <param name="count">The number of bytes to actually move after the <paramref name="offset" />.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="offset" /> or <paramref name="length" /> is out of range.</exception>
    /// <remarks>
    ///     This method effectively inserts a specified length of data in the stream at the given offset, allowing you
    ///     to easily add more space to insert some other data. Note that existing data is not overwritten but instead
    ///     moved.
    ///     <para>Note that this method appends data if the provided offset is equal to the stream length.</para>
    ///     <para>End users should never call this method.</para>
    /// </remarks>
    public void ShiftBytesBy(Stream s, long offset, long length, long count)
    {
        // Same as ShiftBytesCore with a 32768-byte buffer. Only count bytes after offset are
        // moved.
        ShiftBytesCore(s, offset, length, count, 32768);
    }

    /// <summary>
    ///     Moves a given number of bytes found at a specified offset to another offset, resizing the source stream as
    ///     needed, using a specified buffer size.
    /// </summary>
    /// <param name="s">The source stream.</param>
    /// <param name="offset">The offset of the data to move.</param>
    /// <param name="length">The offset to move the data to.</param>
    /// <param name="count">The number of bytes to actually move after the <paramref name="offset" />.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="offset" /> or <paramref name="length" /> is out of range.</exception>
    /// <remarks>
    ///     This method effectively inserts a specified length of data in the stream at the given offset, allowing you
    ///     to easily add more space to insert some other data. Note that existing data is not overwritten but instead
    ///     moved.
    ///     <para>Note that this method appends data if the provided offset is equal to the stream length.</para>
    ///     <para>End users should never call this method.</para>
    /// </remarks>
    public void ShiftBytesCore(Stream s, long offset, long length, long count, int bufferSize)
    {
        // offset may equal Length, which means an empty tail and lets callers append. length is
        // only checked for being non-negative and may lie past the end.
        if (offset < 0 || offset > s.Length)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510154394));
        }

        if (length < 0)
        {
            throw new ArgumentOutOfRangeException(StringTable.GetTagName(-510154381));
        }

        long readpos;
        var buffer = new byte[bufferSize];

        // Moving down: the target range starts before the source range, so copying front to back
        // never overwrites bytes that are still unread. When offset equals length, nothing is
        // moved or resized.
        if (offset > length)
        {
            readpos = offset;
            var writepos = length;
            var num = 0;

            // Stops after count bytes or at the end of the stream, whichever comes first.
            while (num < count && readpos < s.Length)
            {
                s.Position = readpos;

                var read = s.Read(buffer, 0, (int)Math.Min(count - num, buffer.Length));
                readpos += read;
                s.Position = writepos;
                s.Write(buffer, 0, read);

                writepos += read;
                num += read;
            }

            // The stream is cut only when the moved block reached the end. Otherwise the bytes
            // after the block stay in place. Example: Length 100, offset 30, length 10 and count
            // 70 give 100 - 30 + 10 = 80.
            if (s.Length - offset <= count)
            {
                s.SetLength(s.Length - offset + length);
            }
        }
        else if (offset < length)
        {
            long writepos;
            long num;
            // Moving up: the target range lies above the source range, so chunks are copied from
            // the end backwards to keep unread bytes intact. increase is the size of the gap
            // opened in front of the block.
            var increase = length - offset;
            // The stream is lengthened first so the highest chunk has room. This branch never
            // shortens the stream.
            if (length + count > s.Length)
            {
                s.SetLength(length + count);
            }

            // readpos starts at the end of the block and walks down to offset.
            readpos = offset + count;
            num = 0;
            while (num < count && readpos > offset)
            {
                // Each chunk is limited by the buffer size, the bytes left above offset, and the
                // bytes still to move.
                var chunk = Math.Min(buffer.Length, (int)(readpos - offset));
                chunk = (int)Math.Min(count - num, chunk);

                readpos -= chunk;
                writepos = readpos + increase;

                s.Position = readpos;
                s.Read(buffer, 0, chunk);
                s.Position = writepos;
                s.Write(buffer, 0, chunk);

                num += chunk;
            }
        }
    }

    /// <summary>Writes an Integer32 to a specified offset in a specified stream.</summary>
    /// <param name="s">The stream to write to.</param>
    /// <param name="offset">The offset to write the value to.</param>
    /// <param name="value">The value to write.</param>
    /// <remarks>
    ///     The <see cref="Stream.Position" /> of the <paramref name="s" /> is left at the position immediately after the
    ///     written value.
    /// </remarks>
    public void OverwriteAt(Stream s, long offset, int value)
    {
        // Overwrites in place instead of inserting. The stream only grows if the value runs past
        // its end.
        var bytes = this.GetBytes(value);

        s.Position = offset;
        s.Write(bytes, 0, bytes.Length);
    }

    /// <summary>Copies one stream to another.</summary>
    /// <param name="srcStream">The source stream.</param>
    /// <param name="dstStream">The destination stream.</param>
    internal static void CopyTo(Stream srcStream, Stream dstStream)
    {
        CopyTo(srcStream, dstStream, 32768);
    }

    /// <summary>Reads all data in a given stream and stores it in memory as bytes.</summary>
    /// <param name="srcStream">The stream to read from.</param>
    /// <returns>A <see cref="Stream" /> containing the data read from the source stream.</returns>
    internal static Stream CopyToMemory(Stream srcStream)
    {
        // The copy leaves the MemoryStream positioned at its end, so readers must rewind it before
        // reading.
        var m = new MemoryStream();
        CopyTo(srcStream, m);
        return m;
    }

    internal static byte[] ReadAllBytes(Stream s)
    {
        // Rewinds first, so the result always starts at byte 0 whatever the current position. The
        // stream must support seeking and Length.
        s.Seek(0, SeekOrigin.Begin);

        var sample = new byte[s.Length];
        var total = 0;
        int read;
        while (total < sample.Length && (read = s.Read(sample, total, sample.Length - total)) > 0)
        {
            total += read;
        }

        if (total < sample.Length)
        {
            Array.Resize(ref sample, total);
        }

        return sample;
    }

    /// <summary>Copies one stream to another.</summary>
    /// <param name="srcStream">The source stream.</param>
    /// <param name="dstStream">The destination stream.</param>
    /// <param name="bufferSize">Size of the buffer.</param>
    private static void CopyTo(Stream srcStream, Stream dstStream, int bufferSize)
    {
        // The copy always starts from the beginning of the source. The destination is written from
        // its own current position.
        srcStream.Seek(0, SeekOrigin.Begin);

        var b = new byte[bufferSize];

        // A Read that returns 0 marks the end of the source.
        for (var c = srcStream.Read(b, 0, bufferSize); c != 0; c = srcStream.Read(b, 0, bufferSize))
        {
            dstStream.Write(b, 0, c);
        }
    }
}
