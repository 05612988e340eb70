using System;
using System.IO;

/// <summary>
/// The stream reader
/// </summary>
internal sealed class EncodedStreamReader : IDisposable
{
    private readonly int bufferSize;
    private readonly System.Text.Encoding encoding;
    private readonly Stream stream;
    private readonly Decoder streamDecoder;
    private bool endOfStream;
    private bool preambleChecked;

    /// <summary>
    /// Initializes a new instance of the <see cref="EncodedStreamReader"/> class.
    /// </summary>
    /// <param name="stream">
    /// The stream.
    /// </param>
    public EncodedStreamReader(Stream stream)
        : this(stream, new System.Text.UTF8Encoding(false))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EncodedStreamReader"/> class.
    /// </summary>
    /// <param name="stream">
    /// The stream.
    /// </param>
    /// <param name="encoding">
    /// The encoding.
    /// </param>
    public EncodedStreamReader(Stream stream, System.Text.Encoding encoding)
        : this(stream, encoding, 4096)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EncodedStreamReader"/> class.
    /// </summary>
    /// <param name="stream">
    /// The stream.
    /// </param>
    /// <param name="encoding">
    /// The encoding.
    /// </param>
    /// <param name="bufferSize">
    /// The buffer size.
    /// </param>
    public EncodedStreamReader(Stream stream, System.Text.Encoding encoding, int bufferSize)
    {
        // The default UTF8Encoding(false) has an empty preamble, so with it nothing is stripped
        // from segments.
        endOfStream = false;
        this.stream = stream;
        streamDecoder = new Decoder(encoding);
        this.encoding = encoding;
        this.bufferSize = bufferSize;
    }

    /// <summary>
    /// Adds the bytes to the buffered data.
    /// </summary>
    /// <param name="value">
    /// The bytes.
    /// </param>
    public void Write(byte[] value)
    {
        // Written bytes join the same queue as stream data and are read before more is pulled from
        // the stream. No preamble is stripped from them.
        streamDecoder.AddSegment(value);
    }

    /// <summary>
    /// Adds the encoded text to the buffered data.
    /// </summary>
    /// <param name="value">
    /// The text.
    /// </param>
    public void Write(string value)
    {
        // GetBytes adds no preamble, so the text goes in exactly as encoded.
        streamDecoder.AddSegment(encoding.GetBytes(value));
    }

    /// <summary>
    /// The dispose.
    /// </summary>
    public void Dispose()
    {
        // The reader owns the stream; disposing it closes the stream.
        stream.Close();
    }

    /// <summary>
    /// The read byte.
    /// </summary>
    /// <returns>
    /// The System.Int32.
    /// </returns>
    public int ReadByte()
    {
        // Returns -1 only once the stream is exhausted. The loop retries because a segment can add
        // no data, for example one that held only a preamble.
        var result = -1;
        while (result == -1)
        {
            if (!streamDecoder.HasData() && ReadSegment() == 0)
            {
                endOfStream = true;
                return -1;
            }
            result = streamDecoder.ReadByte();
        }
        return result;
    }

    /// <summary>
    /// The read.
    /// </summary>
    /// <param name="destination">
    /// The destination.
    /// </param>
    /// <param name="offset">
    /// The offset.
    /// </param>
    /// <param name="size">
    /// The size.
    /// </param>
    /// <returns>
    /// The System.Int32.
    /// </returns>
    public int Read(byte[] destination, int offset, int size)
    {
        // Returns fewer than size bytes only at end of stream. A size of zero returns 0 without
        // reading.
        var result = 0;
        while (result < size)
        {
            if (!streamDecoder.HasData() && ReadSegment() == 0)
            {
                endOfStream = true;
                return result;
            }
            result += streamDecoder.Read(destination, offset + result, size - result);
        }
        return result;
    }

    /// <summary>
    /// The read.
    /// </summary>
    /// <param name="destination">
    /// The destination.
    /// </param>
    /// <param name="offset">
    /// The offset.
    /// </param>
    /// <param name="size">
    /// The size.
    /// </param>
    /// <returns>
    /// The System.Int32.
    /// </returns>
    public int Read(char[] destination, int offset, int size)
    {
        var result = 0;
        while (result < size)
        {
            if (!streamDecoder.HasData() && ReadSegment() == 0)
            {
                endOfStream = true;
                return result;
            }
            result += streamDecoder.Read(destination, offset + result, size - result);
        }
        return result;
    }

    /// <summary>
    /// The read to end.
    /// </summary>
    /// <returns>
    /// The System.Byte[].
    /// </returns>
    public byte[] ReadAllBytes()
    {
        // Stops when the stream is exhausted or ReadToEnd reports no more data.
        var ms = new MemoryStream();
        bool more;
        do
        {
            if (!streamDecoder.HasData() && ReadSegment() == 0)
            {
                endOfStream = true;
                return ms.ToArray();
            }
            var bytes = streamDecoder.ReadToEnd(out more);
            ms.Write(bytes, 0, bytes.Length);
        }
        while (more);
        return ms.ToArray();
    }

    /// <summary>
    /// The read file content to end.
    /// </summary>
    /// <returns>
    /// The System.String.
    /// </returns>
    public string ReadAllText()
    {
        // Decoded with the reader's own encoding; the stream preamble has already been dropped.
        var rawContent = ReadAllBytes();
        return this.encoding.GetString(rawContent);
    }

    private int GetPreambleBytesLength(byte[] rawBytes)
    {
        // Returns the preamble length when the buffer starts with every preamble byte, otherwise
        // 0. An empty preamble gives 0.
        byte[] preamble = this.encoding.GetPreamble();
        bool found = true;
        for (int i = 0; i < preamble.Length; i++)
        {
            if (preamble[i] != rawBytes[i])
            {
                found = false;
            }
        }
        if (!found)
        {
            return 0;
        }
        return preamble.Length;
    }

    private int ReadSegment()
    {
        // A fresh buffer is used on each call, so a full buffer can be handed over without
        // copying.
        var buffer = new byte[bufferSize];
        var length = stream.Read(buffer, 0, buffer.Length);
        // Some encodings start with a preamble which is an array of bytes. These bytes
        // are signs to define which format is being used.
        int bytesPreambleLength = preambleChecked ? 0 : GetPreambleBytesLength(buffer);
        preambleChecked = true;
        // A segment holding only the preamble adds nothing, but its length is still returned so
        // callers read again.
        if (length - bytesPreambleLength > 0)
        {
            if (length != buffer.Length || bytesPreambleLength > 0)
            {
                // Example: 10 bytes read with a 3-byte preamble become a 7-byte segment.
                var newBuffer = new byte[length - bytesPreambleLength];
                Buffer.BlockCopy(buffer, bytesPreambleLength, newBuffer, 0, length - bytesPreambleLength);
                streamDecoder.AddSegment(newBuffer);
            }
            else
            {
                streamDecoder.AddSegment(buffer);
            }
        }
        // Returns the raw count, preamble included; 0 means the stream has ended.
        return length;
    }
}

/// <summary>
/// Searches a byte sequence inside a byte array.
/// </summary>
internal sealed class BytePatternSearch
{
    /// <summary>
    /// The index of.
    /// </summary>
    /// <param name="lookInThis">
    /// The look in this.
    /// </param>
    /// <param name="find">
    /// The find.
    /// </param>
    /// <returns>
    /// The System.Int32.
    /// </returns>
    public static int IndexOfSequence(byte[] lookInThis, byte[] find)
    {
        // Returns the first index of find, or -1. Null arrays throw, and an empty find throws in
        // GetShiftTable.
        int i;
        // A single byte is a plain scan; the shift table needs at least two entries.
        if (find.Length == 1)
        {
            for (i = 0; i < lookInThis.Length; i++)
            {
                if (lookInThis[i] == find[0])
                {
                    return i;
                }
            }
            return -1;
        }
        var start = 0;
        var matched = 0;
        int[] shiftTable = GetShiftTable(find);
        // start is the candidate offset and matched counts bytes already equal. After a mismatch,
        // matched becomes the table's border length, so those bytes are not compared again.
        while (start + matched < lookInThis.Length)
        {
            if (find[matched] == lookInThis[start + matched])
            {
                if (matched == find.Length - 1)
                {
                    return start;
                }
                matched++;
            }
            else
            {
                // A table value of -1 at matched 0 moves start forward by one. Example: for
                // pattern {1,2,1,3} the table is [-1,0,0,1]; a mismatch at matched 3 moves start
                // by 2 and keeps 1 byte matched.
                start = start + matched - shiftTable[matched];
                matched = shiftTable[matched] > -1 ? shiftTable[matched] : 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Entry i is the longest proper prefix of pattern[0..i-1] that is also its suffix; entry 0 is
    /// -1 as a marker.
    /// </summary>
    private static int[] GetShiftTable(byte[] pattern)
    {
        var shiftTable = new int[pattern.Length];
        var first = 2;
        var second = 0;
        shiftTable[0] = -1;
        shiftTable[1] = 0;
        while (first < pattern.Length)
        {
            if (pattern[first - 1] == pattern[second])
            {
                second++;
                shiftTable[first] = second;
                first++;
            }
            else
            {
                if (second > 0)
                {
                    second = shiftTable[second];
                }
                else
                {
                    shiftTable[first] = 0;
                    first++;
                }
            }
        }
        return shiftTable;
    }
}
