/*
 * Wraps a stream and decrypts it byte by byte with the Type 1 font cipher, a 16-bit running key
 * that advances on each cipher byte using the constants 52845 and 22719. On the first read it
 * consumes and discards a prefix of skipLength decrypted values, handling either binary input or
 * hex-digit input rewrapped in ByteReader5; a skip length of -1 turns decryption off. When a
 * header size is given, decrypted bytes are also kept in a growable buffer, along with how many
 * bytes each item took. That buffer lets ReadNumber decode charstring numbers, InsertCharacter
 * place a byte before recorded items and GetCharData return a copy.
 */
using System;
using System.IO;

internal sealed class Type1FontStream : StreamBase, IEncryptor
{
    /// <summary>
    /// Running decryption key, seeded by the constructor and advanced by every Decode call, so
    /// bytes must be decoded in stream order.
    /// </summary>
    private int key;
    private int skipLength;
    private int multiplier;
    private int increment;
    private byte[] headBuffer;
    /// <summary>
    /// Set while ReadNumberRecorded reads operand bytes, so ReadByte does not add them to the
    /// buffer as separate items.
    /// </summary>
    private bool recording;
    /// <summary>
    /// One entry per recorded item holding its byte count; InsertCharacter sums entries to find how
    /// many trailing bytes to shift.
    /// </summary>
    private BoundedBuffer<int> headLengths;
    private int headLength;
    private bool keepLineBreaks = false;
    private bool first = true;

    public Type1FontStream(System.IO.Stream main, int seed, int skip, int headerSize)
        : base(main)
    {
        key = seed;
        // With the charstring key 4330, line feeds and carriage returns inside the prefix count as
        // data instead of being skipped.
        bool isCharStringKey = (seed == 4330);
        if (isCharStringKey)
        {
            keepLineBreaks = true;
        }
        skipLength = skip;
        multiplier = 52845;
        increment = 22719;
        if (headerSize != 0)
        {
            // Without a header size the buffer stays null, and ReadNumberRecorded, InsertCharacter
            // and GetCharData throw ArgumentException.
            headBuffer = new byte[headerSize];
            headLengths = new BoundedBuffer<int>(5);
        }
    }

    private int Decode(int cipherByte)
    {
        int result;
        // Skip length -1 marks unencrypted input, so the byte is returned unchanged and the key
        // never moves.
        bool isPlain = (skipLength == -1);
        if (isPlain)
        {
            result = cipherByte;
        }
        else
        {
            // Shift binds tighter than XOR, so the cipher byte is XORed with the key's high byte.
            // Example with key 4330 and cipher byte 0: 4330 >>> 8 is 16, giving plain byte 16, and
            // the key becomes (4330 * 52845 + 22719) % 65536 = 55393.
            int plainByte = (cipherByte ^ key >>> 8) % 256;
            key = ((cipherByte + key) * multiplier + increment) % 65536;
            result = plainByte;
        }
        return result;
    }

    private void AppendHead(int value)
    {
        EnsureHeadCapacity(headLength + 1);
        headBuffer[headLength] = (byte)value;
        headLength++;
    }

    private void EnsureHeadCapacity(int needed)
    {
        if (needed > headBuffer.Length)
        {
            // Grows to at least double the current size, so a 4-byte buffer that needs 5 becomes
            // 8, keeping repeated appends cheap.
            Array.Resize(ref headBuffer, Math.Max(needed, headBuffer.Length * 2));
        }
    }

    public override int ReadByte()
    {
        // The prefix is consumed only once, on the first call, before any byte is returned to the
        // caller.
        bool isFirst = first;
        if (isFirst)
        {
            bool hasPrefix = (skipLength != -1);
            if (hasPrefix)
            {
                byte[] bytes = new byte[skipLength];
                bool isBinary = false;
                int count;
                for (count = 0; count < skipLength;)
                {
                    int value = base.ReadByte();
                    // Unless line breaks are kept, bytes 10 and 13 are dropped and do not count
                    // toward the prefix length; the decrement cancels the increment below.
                    bool isLineBreak = !keepLineBreaks && (value == 10 || value == 13);
                    if (isLineBreak)
                    {
                        count--;
                    }
                    else
                    {
                        bytes[count] = (byte)value;
                        bool isHexDigit = Char.IsDigit((char)value)
                            || (value >= 97 && value <= 102)
                            || (value >= 65 && value <= 70);
                        // A single byte outside 0-9, a-f and A-F is enough to treat the whole
                        // prefix as binary.
                        if (!isHexDigit)
                        {
                            isBinary = true;
                        }
                    }
                    count++;
                }
                if (isBinary)
                {
                    for (int index = 0; index < bytes.Length;)
                    {
                        // Results are discarded; decoding only advances the key past the prefix.
                        Decode(bytes[index] & 0xff);
                        index++;
                    }
                }
                else
                {
                    Stream hexReader = new ByteReader5(new MemoryStream(bytes), true);
                    int decodedCount;
                    int decoded;
                    for (decodedCount = 0; (decoded = hexReader.ReadByte()) >= 0;)
                    {
                        Decode(decoded);
                        decodedCount++;
                    }
                    // From here on every read, including all later data, goes through ByteReader5
                    // wrapped around the original stream.
                    baseStream = new ByteReader5(baseStream, true);
                    // If the prefix bytes produced fewer than skipLength values, more are read and
                    // decoded from the wrapped stream until the count reaches skipLength.
                    for (; decodedCount < skipLength;)
                    {
                        Decode(base.ReadByte());
                        decodedCount++;
                    }
                }
            }
            first = false;
        }
        int raw = base.ReadByte();
        int result;
        bool isEnd = (raw == -1);
        if (isEnd)
        {
            result = -1;
        }
        else
        {
            int plainByte = Decode(raw);
            // While ReadNumberRecorded is active, bytes are not recorded here; otherwise each
            // decrypted byte becomes its own one-byte item.
            bool record = headBuffer != null && !recording;
            if (record)
            {
                AppendHead(plainByte);
                headLengths.Add(1);
            }
            result = plainByte;
        }
        return result;
    }

    internal int ReadNumber(int token)
    {
        bool noBuffer = headBuffer == null;
        int result;
        if (noBuffer)
        {
            result = ReadNumberPlain(token);
        }
        else
        {
            result = ReadNumberRecorded(token);
        }
        return result;
    }

    internal int ReadNumberPlain(int token)
    {
        int number = 0;
        // Single-byte range of the charstring number encoding: 139 gives 0, 32 gives -107 and 246
        // gives 107.
        bool isSmall = (token >= 32 && token <= 246);
        if (isSmall)
        {
            number = token - 139;
        }
        else
        {
            bool isPositive = (token >= 247 && token <= 250);
            if (isPositive)
            {
                int next = ReadByte();
                // Token 247 with next byte 0 gives 108; token 250 with 255 gives 3 * 256 + 255 +
                // 108 = 1131.
                number = (token - 247) * 256 + next + 108;
            }
            else
            {
                bool isNegative = (token >= 251 && token <= 254);
                if (isNegative)
                {
                    int next = ReadByte();
                    // Mirror of the positive range: 251 with 0 gives -108, and 254 with 255 gives
                    // -1131.
                    number = -(token - 251) * 256 - next - 108;
                }
                else
                {
                    // Any other token reads a four-byte big-endian integer, highest byte first.
                    number = (ReadByte() << 24) + (ReadByte() << 16) + (ReadByte() << 8) + ReadByte();
                }
            }
        }
        return number;
    }

    internal int ReadNumberRecorded(int token)
    {
        int length;
        bool noBuffer = headBuffer == null;
        if (noBuffer)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581234282));
        }
        recording = true;
        // Length starts at 1 for the token byte, and each operand byte adds one, so a single
        // headLengths entry added at the end covers token and operands together.
        length = 1;
        headLengths.Discard();
        int number = 0;
        bool isSmall = (token >= 32 && token <= 246);
        if (isSmall)
        {
            number = token - 139;
        }
        else
        {
            bool isPositive = (token >= 247 && token <= 250);
            if (isPositive)
            {
                int next = ReadByte();
                length++;
                AppendHead(next);
                number = (token - 247) * 256 + next + 108;
            }
            else
            {
                bool isNegative = (token >= 251 && token <= 254);
                if (isNegative)
                {
                    int next = ReadByte();
                    AppendHead(next);
                    length++;
                    number = -(token - 251) * 256 - next - 108;
                }
                else
                {
                    int byte1 = ReadByte();
                    AppendHead(byte1);
                    int byte2 = ReadByte();
                    AppendHead(byte2);
                    int byte3 = ReadByte();
                    AppendHead(byte3);
                    int byte4 = ReadByte();
                    AppendHead(byte4);
                    length += 4;
                    number = (byte1 << 24) + (byte2 << 16) + (byte3 << 8) + byte4;
                }
            }
        }
        headLengths.Add(length);
        recording = false;
        return number;
    }

    internal void InsertCharacter(int val, int howlong)
    {
        int total, start;
        byte[] tail;
        bool noBuffer = (headBuffer == null);
        if (noBuffer)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581234282));
        }
        total = 0;
        int i = 0;
        for (; i < howlong;)
        {
            bool isEmpty = (headLengths.GetCount() == 0);
            if (isEmpty)
            {
                break;
            }
            // Sums the byte counts of up to howlong entries, stopping early when none are left.
            total += headLengths.Take();
            i++;
        }
        // The summed bytes are treated as the last total bytes of the buffer. Example: headLength
        // 10 with taken lengths 1 and 5 gives total 6 and start 4; bytes 4-9 move to 5-10, val
        // goes into slot 4 and headLength becomes 11.
        start = headLength - total;
        EnsureHeadCapacity(headLength + 1);
        tail = new byte[total];
        Array.Copy(headBuffer, start, tail, 0, total);
        headBuffer[start] = (byte)val;
        Array.Copy(tail, 0, headBuffer, headLength - total + 1, total);
        // The inserted byte gets no entry in headLengths.
        headLength++;
    }

    internal byte[] GetCharData()
    {
        bool noBuffer = headBuffer == null;
        if (noBuffer)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581234282));
        }
        byte[] b = new byte[headLength];
        // Returns a copy trimmed to headLength, so spare capacity is left out and later changes to
        // the buffer do not affect it.
        Array.Copy(headBuffer, 0, b, 0, headLength);
        return b;
    }
}
