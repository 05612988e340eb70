/// <summary>
/// Decodes LZW-compressed data as a stream of bytes. On the first read the rest of the input is
/// copied into memory, and codes 9 to 12 bits wide are pulled from that copy with a bit reader;
/// each code becomes a byte string that is handed out one byte at a time. When version is not 1, a
/// PredictorDecoder given this stream as its source produces the bytes instead. Code 256 clears the
/// table, and code 257 or running out of bits ends the data.
/// </summary>
sealed class LzwDecompressStream : BufferedStreamBase, PredictorDecoder.ISource, IFlagProvider
{
    PredictorDecoder predictor;
    /// <summary>
    /// Slots 0 to 255 hold single bytes, 256 and 257 hold looked-up strings in place of the clear
    /// and end codes, and decoded strings start at 258.
    /// </summary>
    readonly System.Collections.Generic.List<object> table = new System.Collections.Generic.List<object>();
    int codeLength = 9;
    /// <summary>
    /// Subtracted from the table sizes at which the code width grows; with 1, the switch to 10 bits
    /// comes at 511 entries instead of 512.
    /// </summary>
    int earlyChange;
    bool endOfData;
    int position;
    BitReader bitReader;
    System.IO.Stream input;
    bool closed;
    byte[] currentEntry;
    int entryLength;
    int entryIndex;
    int previousCode;
    long totalRead;
    System.IO.Stream bufferedStream;
    int bufferedCount;
    bool initialized;

    public LzwDecompressStream(BufferedStreamBase inputStream, int version, int stackSize, int clearingStackValue, int dictionarySize, int rawFormat)
        : base(inputStream)
    {
        input = inputStream;
        if (version != 1)
        {
            predictor = new PredictorDecoder(this, version, stackSize, clearingStackValue, dictionarySize);
        }
        else
        {
            predictor = null;
        }

        earlyChange = rawFormat;
        endOfData = false;
        position = 0;
        ResetTable();
    }

    public void Reset()
    {
        // Once initialized, input is the in-memory copy, so this rewinds the copied data and needs
        // a fresh bit reader.
        input.Seek(0, System.IO.SeekOrigin.Begin);
        if (initialized)
        {
            bitReader = new BitReader(input);
            bitReader.Seek(0, System.IO.SeekOrigin.Begin);
        }

        entryIndex = 0;
        entryLength = 0;
        endOfData = false;
        position = 0;
        ResetTable();
    }

    public override int ReadByte()
    {
        if (!initialized)
        {
            Initialize();
        }

        return ReadNextByte();
    }

    void Initialize()
    {
        BufferInput();
        bitReader = new BitReader(input);
        bitReader.Seek(0, System.IO.SeekOrigin.Begin);
        initialized = true;
    }

    void BufferInput()
    {
        // Reads Length and Position, so the input must support seeking.
        bufferedStream = new System.IO.MemoryStream((int)(input.Length - input.Position));
        int currentValue = -1;
        while ((currentValue = input.ReadByte()) != -1)
        {
            bufferedStream.WriteByte((byte)currentValue);
            bufferedCount++;
        }

        bufferedStream.Position = 0;
        // After the swap, input is the memory copy and bufferedStream keeps the original stream.
        System.IO.Stream tempStream = input;
        input = bufferedStream;
        bufferedStream = tempStream;
    }

    int ReadNextByte()
    {
        if (predictor == null)
        {
            return ReadBufferedByte();
        }

        return predictor.ReadByte();
    }

    public int ReadBufferedByte()
    {
        if (!endOfData && entryIndex >= entryLength)
        {
            ReadNextEntry();
        }

        if (endOfData)
        {
            return -1;
        }

        byte[] entry = currentEntry;
        int index = entryIndex++;
        byte value = entry[index];
        return value;
    }

    void ReadNextEntry()
    {
        int readBits = default;
        try
        {
            currentEntry = null;
            int code;
            // A short read or code 257 leaves currentEntry null, which marks the end of data
            // below.
            if (bitReader.ReadBits(out code, 0, codeLength) == codeLength)
            {
                if (code != 257)
                {
                    if (code == 256)
                    {
                        // After a clear, repeated clear codes are skipped and the next code's
                        // entry is output directly; previousCode was reset to -1, so this adds no
                        // entry.
                        ResetTable();
                        do
                        {
                            readBits = bitReader.ReadBits(out code, 0, codeLength);
                        }
                        while (code == 256);

                        if (readBits == codeLength && code != 257)
                        {
                            currentEntry = (byte[])table[code];
                        }
                    }
                    else if (code < table.Count)
                    {
                        currentEntry = (byte[])table[code];
                        // The first code of the stream has no previous string and adds nothing.
                        if (previousCode >= 0)
                        {
                            AddEntry(Append((byte[])table[previousCode], currentEntry[0]));
                        }
                    }
                    else
                    {
                        // A code not yet in the table is the previous string plus its own first
                        // byte: after AB, such a code yields and adds ABA.
                        currentEntry = (byte[])table[previousCode];
                        currentEntry = Append(currentEntry, currentEntry[0]);
                        AddEntry(currentEntry);
                    }

                    previousCode = code;
                }
            }

            endOfData = currentEntry == null;
            if (currentEntry != null)
            {
                entryLength = currentEntry.Length;
                entryIndex = 0;
            }
        }
        catch (System.Exception)
        {
            // Any failure, such as a code beyond the table, surfaces as ApplicationException with
            // a looked-up message and without the original exception.
            throw new System.ApplicationException(StringTable5.Lookup(-844227656));
        }
    }

    void ResetTable()
    {
        table.Clear();
        for (int i = 0; i < 256; i++)
        {
            table.Add(new byte[]{(byte)i});
        }

        table.Add(StringTable5.Lookup(-844225441));
        table.Add(StringTable5.Lookup(-844225427));
        codeLength = 9;
        previousCode = -1;
    }

    void AddEntry(byte[] value)
    {
        table.Add(value);
        // The width changes only at these exact counts, so once it reaches 12 bits it stays there
        // however large the table grows.
        if (table.Count == 512 - earlyChange)
        {
            codeLength = 10;
        }
        else if (table.Count == 1024 - earlyChange)
        {
            codeLength = 11;
        }
        else if (table.Count == 2048 - earlyChange)
        {
            codeLength = 12;
        }
    }

    static byte[] Append(byte[] a, byte b)
    {
        var ms = new System.IO.MemoryStream(a.Length);
        try
        {
            ms.Write(a, 0, a.Length);
            ms.WriteByte(b);
            return ms.ToArray();
        }
        finally
        {
            ((System.IDisposable)ms).Dispose();
        }
    }

    public override void Flush()
    {
        while (!endOfData)
        {
            ReadByte();
        }

        // Reads until the decoder marks end of data; then the memory copy is closed and input goes
        // back to the original stream, which is flushed only if it is an IFlagProvider.
        if (input != bufferedStream)
        {
            input.Close();
            input = bufferedStream;
        }

        if (input is IFlagProvider)
        {
            input.Flush();
        }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int bytesRead = 0;
        if (!initialized)
        {
            Initialize();
        }

        if (!closed)
        {
            // Stops at the first -1, so the result is below count when the data ends and 0 once it
            // has ended.
            for (int i = 0; i < count; i++)
            {
                int data = ReadNextByte();
                if (data == -1)
                {
                    break;
                }

                bytesRead++;
                buffer[offset + i] = (byte)data;
            }
        }

        return bytesRead;
    }

    public bool IsEnabled()
    {
        LzwDecompressStream stream = this;
        var finished = stream.endOfData;
        return finished;
    }
}
