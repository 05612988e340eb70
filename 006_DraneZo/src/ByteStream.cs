/// <summary>
/// Decodes Ascii85 text read through StreamBase into bytes. DecodeGroup collects up to five digit
/// characters, skipping whitespace, counting lines, expanding 'z' and stopping at the '~&gt;' end
/// marker. ReadByte hands out the decoded bytes from a four-slot buffer and calls DecodeGroup again
/// once that buffer is used up. Read and Flush both consume input through ReadByte.
/// </summary>
internal sealed class ByteStream : StreamBase, IEncoderSink, IFlagHolder
{
    private readonly int[] decoded = new int[4];
    private readonly int[] group = new int[5];
    /// <summary>
    /// Next slot of decoded to return; when it reaches outputCount, a new group is decoded.
    /// </summary>
    private int outputIndex;
    private int outputCount;
    private bool endReached;
    private int lineNumber = 1;
    /// <summary>
    /// Character read before the current one within the same group, so an LF directly after a CR is
    /// not counted as a second line.
    /// </summary>
    private int previousChar = -1;

    public ByteStream(System.IO.Stream source) : base(source)
    {
        outputIndex = 0;
        outputCount = 0;
        endReached = false;
    }

    public override int ReadByte()
    {
        bool flag = outputIndex >= outputCount;
        if (flag)
        {
            bool flag2 = endReached;
            if (flag2)
            {
                return -1;
            }
            // -1 means the end marker came with no characters pending, which ends the stream.
            outputCount = DecodeGroup();
            bool flag3 = outputCount < 0;
            if (flag3)
            {
                return -1;
            }
            outputIndex = 0;
        }
        int result = decoded[outputIndex++];
        return result;
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
        int num = 0;
        int i = 0;
        while (i < count)
        {
            int num2 = ReadByte();
            bool flag = num2 == -1;
            if (flag)
            {
                break;
            }
            num++;
            buffer[offset + i] = (byte)num2;
            i++;
        }
        return num;
    }

    public int GetLineNumber()
    {
        return lineNumber;
    }

    private int DecodeGroup()
    {
        int num = 0;
        int current = -1;
        while (!endReached && num < 5)
        {
            previousChar = current;
            current = base.ReadByte();
            bool flag = current <= 13;
            if (flag)
            {
                bool flag2 = current == -1;
                if (flag2)
                {
                    // Input that runs out before '~>' raises ReadException2.
                    throw new ReadException2(StringDecoder2.GetString(1581235742));
                }
                switch (current)
                {
                case 0:
                case 9:
                case 12:
                    continue;
                case 10:
                    bool flag3 = previousChar != 13;
                    if (flag3)
                    {
                        lineNumber++;
                    }
                    continue;
                case 13:
                    lineNumber++;
                    continue;
                }
            }
            else
            {
                switch (current)
                {
                case 32:
                    continue;
                // 'z' yields four zero bytes at once.
                case 122:
                    decoded[0] = (decoded[1] = (decoded[2] = (decoded[3] = 0)));
                    return 4;
                case 126:
                    bool flag4 = base.ReadByte() != 62;
                    if (flag4)
                    {
                        throw new ReadException2(StringDecoder2.GetString(1581235762));
                    }
                    // Ends the loop; any characters already in group are decoded below as a
                    // partial group.
                    endReached = true;
                    continue;
                }
            }
            group[num++] = current;
        }
        bool flag5 = num > 0;
        if (flag5)
        {
            // Unfilled positions are set to the digit 84. Read characters become digits by subtracting 33,
            // the code of '!'.
            for (int i = 0; i < group.Length; i++)
            {
                bool flag6 = i >= num;
                if (flag6)
                {
                    group[i] = 84;
                }
                else
                {
                    group[i] -= 33;
                }
            }
            // Example: the final group "!!" becomes digits 0, 0, 84, 84, 84, so the sum is 84*7225
            // + 84*85 + 84 = 614124, whose top byte 0 is the single decoded byte. The mask keeps
            // the value within 32 bits.
            long num4 = group[0] * 52200625L + group[1] * 614125L + group[2] * 7225L + group[3] * 85L + group[4] & 4294967295L;
            decoded[0] = (int)(num4 >> 24 & 255L);
            decoded[1] = (int)(num4 >> 16 & 255L);
            decoded[2] = (int)(num4 >> 8 & 255L);
            decoded[3] = (int)(num4 & 255L);
        }
        // n characters give n - 1 bytes: five give four, two give one, and none gives -1.
        return num - 1;
    }

    /// <summary>
    /// Delegates to cebc when it is an IFlagHolder. Otherwise it calls Mark(4) and reads up to four
    /// characters, not counting CR or LF. It calls RestoreMark if '~&gt;' begins among the first
    /// three, else Reset; these paths return true.
    /// </summary>
    public bool IsEnabled()
    {
        bool flag = cebc is IFlagHolder;
        if (flag)
        {
            return ((IFlagHolder)cebc).IsEnabled();
        }
        bool flag2 = endReached;
        if (flag2)
        {
            return true;
        }
        ((StreamBase)cebc).Mark(4);
        int num = -1;
        int num2 = 0;
        while (num2 < 4)
        {
            num = base.ReadByte();
            bool flag3 = num == 13 || num == 10;
            if (flag3)
            {
                num2--;
            }
            else
            {
                bool flag4 = num == 126 && num2 < 3;
                if (flag4)
                {
                    bool flag5 = base.ReadByte() != 62;
                    if (flag5)
                    {
                        throw new ReadException2(StringDecoder2.GetString(1581235762));
                    }
                    ((StreamBase)cebc).RestoreMark();
                    return true;
                }
            }
            num2++;
        }
        ((StreamBase)cebc).Reset();
        return true;
    }

    /// <summary>
    /// Reads until the end marker, then flushes cebc only if it is an IFlagHolder.
    /// </summary>
    public override void Flush()
    {
        while (!endReached)
        {
            ReadByte();
        }
        bool flag = cebc is IFlagHolder;
        if (flag)
        {
            cebc.Flush();
        }
    }
}
