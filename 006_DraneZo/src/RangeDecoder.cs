/// <summary>
/// Decodes bits from a byte stream with an adaptive binary arithmetic decoder, and builds signed
/// integers and fixed-width unsigned values out of those bits. Each bit is decoded against a
/// context: one byte in a caller-supplied ContextBuffer that packs a table state and the currently
/// more probable bit. The static table gives each state's probability and its successor states.
/// SetInputStream and then Initialize must run before any decode call. Each public decode method
/// makes its buffer argument the active one, so all state updates land in that buffer.
/// </summary>
internal sealed class RangeDecoder
{
    /// <summary>
    /// Interval width. Renormalize restores bit 15 (32768) whenever a decode step clears it.
    /// </summary>
    private uint interval;
    /// <summary>
    /// Its upper 16 bits are compared with interval. Its lower bits hold input not yet shifted up.
    /// </summary>
    private uint code;
    private uint contextIndex;
    /// <summary>
    /// Input bits still waiting in the low part of code before ReadNextByte must supply more.
    /// </summary>
    private uint bitCounter;
    private ContextBuffer contexts;
    private byte currentByte;
    /// <summary>
    /// One byte of lookahead, so a 255 byte can be checked against the byte that follows it.
    /// </summary>
    private byte nextByte;
    private System.IO.Stream stream = null;
    /// <summary>
    /// Context index for DecodeIntegerBit, built from the bits already decoded in the current
    /// integer.
    /// </summary>
    private uint previous;

    /// <summary>
    /// Each row holds a probability to subtract from interval, the next state after a more-probable
    /// outcome, the next state after a less-probable outcome, and a flag. Only rows 0, 6 and 14 set
    /// the flag, which flips the stored more probable bit.
    /// </summary>
    private static TableEntry[] table = new TableEntry[]
    {
        new TableEntry(22017u, 1, 1, 1),
        new TableEntry(13313u, 2, 6, 0),
        new TableEntry(6145u, 3, 9, 0),
        new TableEntry(2753u, 4, 12, 0),
        new TableEntry(1313u, 5, 29, 0),
        new TableEntry(545u, 38, 33, 0),
        new TableEntry(22017u, 7, 6, 1),
        new TableEntry(21505u, 8, 14, 0),
        new TableEntry(18433u, 9, 14, 0),
        new TableEntry(14337u, 10, 14, 0),
        new TableEntry(12289u, 11, 17, 0),
        new TableEntry(9217u, 12, 18, 0),
        new TableEntry(7169u, 13, 20, 0),
        new TableEntry(5633u, 29, 21, 0),
        new TableEntry(22017u, 15, 14, 1),
        new TableEntry(21505u, 16, 14, 0),
        new TableEntry(20737u, 17, 15, 0),
        new TableEntry(18433u, 18, 16, 0),
        new TableEntry(14337u, 19, 17, 0),
        new TableEntry(13313u, 20, 18, 0),
        new TableEntry(12289u, 21, 19, 0),
        new TableEntry(10241u, 22, 19, 0),
        new TableEntry(9217u, 23, 20, 0),
        new TableEntry(8705u, 24, 21, 0),
        new TableEntry(7169u, 25, 22, 0),
        new TableEntry(6145u, 26, 23, 0),
        new TableEntry(5633u, 27, 24, 0),
        new TableEntry(5121u, 28, 25, 0),
        new TableEntry(4609u, 29, 26, 0),
        new TableEntry(4353u, 30, 27, 0),
        new TableEntry(2753u, 31, 28, 0),
        new TableEntry(2497u, 32, 29, 0),
        new TableEntry(2209u, 33, 30, 0),
        new TableEntry(1313u, 34, 31, 0),
        new TableEntry(1089u, 35, 32, 0),
        new TableEntry(673u, 36, 33, 0),
        new TableEntry(545u, 37, 34, 0),
        new TableEntry(321u, 38, 35, 0),
        new TableEntry(273u, 39, 36, 0),
        new TableEntry(133u, 40, 37, 0),
        new TableEntry(73u, 41, 38, 0),
        new TableEntry(37u, 42, 39, 0),
        new TableEntry(21u, 43, 40, 0),
        new TableEntry(9u, 44, 41, 0),
        new TableEntry(5u, 45, 42, 0),
        new TableEntry(1u, 45, 43, 0),
        new TableEntry(22017u, 46, 46, 0)
    };

    private uint GetCodeHigh()
    {
        return code >> 16 & 65535u;
    }

    private void SetCodeHigh(uint value)
    {
        // Replaces only the upper 16 bits and keeps the pending low input bits.
        code = code & 65535u | value << 16;
    }

    public void SetInputStream(System.IO.Stream a)
    {
        stream = a;
    }

    private uint GetProbability(uint state)
    {
        return table[(int)state].probability;
    }

    private byte GetNextStateOnZero(uint state)
    {
        return table[(int)state].nextStateOnZero;
    }

    private byte GetNextStateOnOne(uint state)
    {
        return table[(int)state].nextStateOnOne;
    }

    private byte GetSwitchFlag(uint state)
    {
        return table[(int)state].switchFlag;
    }

    /// <summary>
    /// A context byte keeps the more probable bit in bit 0 and the state index in bits 1 to 7.
    /// </summary>
    private byte GetMostProbableBit(uint index)
    {
        return contexts.GetLowBit(index);
    }

    private byte GetState(uint index)
    {
        return contexts.GetHighBit(index);
    }

    private void SetMostProbableBit(uint index, byte value)
    {
        contexts.SetLowBit(index, value);
    }

    private void SetState(uint index, byte value)
    {
        contexts.SetHighBit(index, value);
    }

    /// <summary>
    /// Shrinks interval by the state's probability. If the upper code half is below the result, the
    /// lower sub-interval was hit. While bit 15 is still set, the stored bit is returned with no
    /// state change. Example: interval 32768 minus 22017 leaves 10751, which lacks bit 15, so even
    /// a lower hit goes through ExchangeMostProbable and Renormalize.
    /// </summary>
    private uint DecodeBit()
    {
        interval -= GetProbability(GetState(contextIndex));
        uint bit;
        if (GetCodeHigh() < interval)
        {
            if ((interval & 32768u) == 0u)
            {
                bit = ExchangeMostProbable();
                Renormalize();
            }
            else
            {
                bit = GetMostProbableBit(contextIndex);
            }
        }
        else
        {
            // Measures the code from the start of the upper sub-interval.
            SetCodeHigh(GetCodeHigh() - interval);
            bit = ExchangeLeastProbable();
            Renormalize();
        }

        return bit;
    }

    /// <summary>
    /// The lower part (interval) has become smaller than the upper part (the probability), so their
    /// roles swap. In that case it yields the less probable bit and may flip the stored bit.
    /// </summary>
    private uint ExchangeMostProbable()
    {
        uint bit;
        if (interval < GetProbability(GetState(contextIndex)))
        {
            bit = (byte)(1 - GetMostProbableBit(contextIndex));
            if (GetSwitchFlag(GetState(contextIndex)) == 1)
            {
                SetMostProbableBit(contextIndex, (byte)bit);
            }

            SetState(contextIndex, GetNextStateOnOne(GetState(contextIndex)));
        }
        else
        {
            bit = GetMostProbableBit(contextIndex);
            SetState(contextIndex, GetNextStateOnZero(GetState(contextIndex)));
        }

        return bit;
    }

    /// <summary>
    /// The upper sub-interval's width is the probability, so interval takes that value in both
    /// branches. When that part is the larger one, it yields the more probable bit.
    /// </summary>
    private uint ExchangeLeastProbable()
    {
        uint bit;
        if (interval < GetProbability(GetState(contextIndex)))
        {
            interval = GetProbability(GetState(contextIndex));
            bit = GetMostProbableBit(contextIndex);
            SetState(contextIndex, GetNextStateOnZero(GetState(contextIndex)));
        }
        else
        {
            interval = GetProbability(GetState(contextIndex));
            bit = (byte)(1 - GetMostProbableBit(contextIndex));
            if (GetSwitchFlag(GetState(contextIndex)) == 1)
            {
                SetMostProbableBit(contextIndex, (byte)bit);
            }

            SetState(contextIndex, GetNextStateOnOne(GetState(contextIndex)));
        }

        return bit;
    }

    /// <summary>
    /// Doubles interval and code until bit 15 is set again, fetching a byte whenever bitCounter
    /// runs out. Example: 10751 becomes 21502 and then 43004, which stops the loop.
    /// </summary>
    private void Renormalize()
    {
        do
        {
            if (bitCounter == 0u)
            {
                ReadNextByte();
            }

            interval <<= 1;
            code <<= 1;
            bitCounter--;
        }
        while ((interval & 32768u) == 0u);
    }

    private void ReadNextByte()
    {
        if (currentByte == byte.MaxValue)
        {
            // The byte after a 255 is not consumed when it is above 143. The counter is refilled
            // without changing code, so later shifts bring in zeros, and the next refill repeats
            // this check.
            if (nextByte > 143)
            {
                bitCounter = 8u;
                return;
            }

            AdvanceBytes();
            // After a 255 the byte enters one bit higher and only 7 fresh bits are counted.
            code = (uint)((long)(code + 65024u) - (currentByte << 9));
            bitCounter = 7u;
            return;
        }

        AdvanceBytes();
        // Adds the inverted byte at bits 8 to 15. For example, byte 16 adds 239 << 8 = 61184.
        code = (uint)((long)(code + 65280u) - (currentByte << 8));
        bitCounter = 8u;
    }

    private void AdvanceBytes()
    {
        currentByte = nextByte;
        nextByte = ReadByte();
    }

    private byte ReadByte()
    {
        // At end of stream Stream.ReadByte returns -1, which this cast turns into 255 in an
        // unchecked context.
        return (byte)stream.ReadByte();
    }

    /// <summary>
    /// Puts the inverted first byte in bits 16 to 23 and merges one more byte. It then shifts by 7,
    /// takes 7 off bitCounter and starts interval at 32768.
    /// </summary>
    private void InitializeDecoder()
    {
        currentByte = ReadByte();
        code = (currentByte ^ 255u) << 16;
        nextByte = ReadByte();
        ReadNextByte();
        code <<= 7;
        bitCounter -= 7u;
        interval = 32768u;
    }

    /// <summary>
    /// Uses previous as the context and appends the bit to it. Once previous reaches 256, it keeps
    /// the last 8 bits with bit 8 forced on. Indices therefore stay within 1 to 511, so the buffer
    /// needs at least 512 entries.
    /// </summary>
    private uint DecodeIntegerBit()
    {
        contextIndex = previous;
        uint bit = DecodeBit();
        if (previous < 256u)
        {
            previous = previous << 1 | bit;
        }
        else
        {
            previous = (previous << 1 | bit) & 511u | 256u;
        }

        return bit;
    }

    /// <summary>
    /// Reads count bits, most significant first, along the shared previous chain.
    /// </summary>
    private int DecodeBits(int count)
    {
        int result = 0;
        int i = 0;
        while (i < count)
        {
            result = result << 1 | (int)DecodeIntegerBit();
            i++;
        }

        return result;
    }

    /// <summary>
    /// Decodes one bit at the caller's context index a in buffer b.
    /// </summary>
    public int DecodeBitWithContext(uint a, ContextBuffer b)
    {
        contexts = b;
        contextIndex = a;
        return (int)DecodeBit();
    }

    /// <summary>
    /// Reads a sign bit, then a run of up to five 1 bits that selects a range. That range's bits
    /// are added to its base: 0..3, 4..19, 20..83, 84..339, 340..4435, or 4436 plus 32 bits.
    /// Example: sign 0, prefix 1,0 and bits 0101 give 5 + 4 = 9. A negative zero returns false and
    /// leaves a unchanged.
    /// </summary>
    public bool DecodeDistance(ref int a, ContextBuffer b)
    {
        int result;
        contexts = b;
        // Restarts the context chain at 1 so each integer's contexts do not depend on the previous
        // integer.
        previous = 1u;
        uint sign = DecodeIntegerBit();
        if (DecodeIntegerBit() == 0u)
        {
            result = DecodeBits(2);
        }
        else if (DecodeIntegerBit() == 0u)
        {
            result = DecodeBits(4) + 4;
        }
        else if (DecodeIntegerBit() == 0u)
        {
            result = DecodeBits(6) + 20;
        }
        else if (DecodeIntegerBit() == 0u)
        {
            result = DecodeBits(8) + 84;
        }
        else if (DecodeIntegerBit() == 0u)
        {
            result = DecodeBits(12) + 340;
        }
        else
        {
            result = DecodeBits(32) + 4436;
        }

        if (sign != 0u)
        {
            if (result == 0)
            {
                return false;
            }

            result = -result;
        }

        a = result;
        return true;
    }

    /// <summary>
    /// Decodes an a-bit value, most significant first. The context index is the bits read so far
    /// behind a leading 1, so b needs at least 2^a entries. Example: a = 3 and bits 1,0,1 give
    /// value 13, and 13 - 8 = 5.
    /// </summary>
    public uint DecodeDirectBits(uint a, ContextBuffer b)
    {
        contexts = b;
        uint value = 1u;
        for (int i = 0; i < a; i++)
        {
            contextIndex = value;
            uint bit = DecodeBit();
            value = (value << 1) | bit;
        }

        return (uint)((long)value - (1 << (int)a));
    }

    /// <summary>
    /// Reads from the stream at once, so SetInputStream must come first.
    /// </summary>
    public void Initialize()
    {
        InitializeDecoder();
    }

    /// <summary>
    /// A zeroed buffer puts every context at state 0 with more probable bit 0.
    /// </summary>
    public sealed class ContextBuffer
    {
        public byte[] data;

        public ContextBuffer(int a)
        {
            data = new byte[a];
        }

        public void Clear()
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0;
            }
        }

        public int GetLength()
        {
            return data.Length;
        }

        /// <summary>
        /// Allocates a new array, so the two buffers share no storage afterwards.
        /// </summary>
        public void CopyFrom(ContextBuffer a)
        {
            data = new byte[a.data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = a.data[i];
            }
        }

        public ContextBuffer Clone()
        {
            ContextBuffer copy = new ContextBuffer(data.Length);
            copy.CopyFrom(this);
            return copy;
        }

        public byte GetLowBit(uint a)
        {
            return (byte)(data[(int)a] & 1);
        }

        /// <summary>
        /// Shifts off bit 0, so states up to 127 can be stored even though the table has 47 rows.
        /// </summary>
        public byte GetHighBit(uint a)
        {
            return (byte)(data[(int)a] >> 1);
        }

        public void SetLowBit(uint a, byte b)
        {
            data[(int)a] = (byte)(data[(int)a] & 254 | b & 1);
        }

        public void SetHighBit(uint a, byte b)
        {
            // Keeps bit 0. The byte cast drops any bits of b shifted above bit 7.
            data[(int)a] = (byte)(data[(int)a] & 1 | b << 1);
        }
    }

    private sealed class TableEntry
    {
        public uint probability;
        public byte nextStateOnZero;
        public byte nextStateOnOne;
        public byte switchFlag;

        public TableEntry(uint a, byte b, byte c, byte d)
        {
            probability = a;
            nextStateOnZero = b;
            nextStateOnOne = c;
            switchFlag = d;
        }
    }
}
