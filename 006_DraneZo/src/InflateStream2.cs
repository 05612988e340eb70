/*
 * Inflates a zlib-wrapped Deflate stream read from BaseStream and hands it out one byte at a time,
 * optionally through a DecoderChain. ReadZlibHeader checks the two header bytes and allows reading
 * to start. ReadDecoded, PeekByte and NextByte then take bytes from a 32 KB circular window and
 * call FillWindow whenever the window is empty. FillWindow reads a block header when the previous
 * block has ended. It then copies raw stored bytes, or decodes one literal or one length/distance
 * match through lookup tables built by BuildTable. ReadBits and DecodeSymbol share the
 * bitBuffer/bitCount reader. Malformed or truncated input sets both blockDone and lastBlock, so
 * every later read returns -1.
 */
using System.IO;

internal sealed partial class InflateStream2 : Stream, DecoderChain.IDecoderStep
{
    /// <summary>
    /// A length or distance value is BaseValue plus ReadBits(ExtraBits); no bits are read when
    /// ExtraBits is 0.
    /// </summary>
    public struct RangeCode
    {
        public int ExtraBits;

        public int BaseValue;

        public RangeCode(int extraBits, int baseValue)
        {
            this.ExtraBits = extraBits;
            this.BaseValue = baseValue;
        }
    }

    /// <summary>
    /// A single-level lookup table: Entries has 2^Bits slots, indexed by the next Bits input bits
    /// taken low bit first.
    /// </summary>
    public struct HuffmanTable
    {
        public HuffmanEntry[] Entries;

        public int Bits;

        public HuffmanTable(HuffmanEntry[] entries, int bits)
        {
            this.Entries = entries;
            this.Bits = bits;
        }
    }

    /// <summary>
    /// Length is the number of bits the code consumes. A Length of 0 marks a slot that no code
    /// reaches, and DecodeSymbol rejects it.
    /// </summary>
    public struct HuffmanEntry
    {
        public ushort Length;

        public ushort Symbol;

        public HuffmanEntry(ushort length, ushort symbol)
        {
            this.Length = length;
            this.Symbol = symbol;
        }

        /// <summary>
        /// True only when both Length and Symbol are equal.
        /// </summary>
        public bool MatchesCode(HuffmanEntry other)
        {
            return this.Length == other.Length && this.Symbol == other.Symbol;
        }
    }

    protected Stream BaseStream;

    bool closed = false;

    long position;
    public HuffmanEntry ZeroEntry = new HuffmanEntry(0, 0);
    ReaderHost owner;

    DecoderChain decoderChain;

    /// <summary>
    /// Every index is masked with 0xFFFF &gt;&gt; 1 = 32767, so 32767 + 1 wraps to 0. windowPos is
    /// both where FillWindow writes and where readers consume, so FillWindow runs only once
    /// available is 0 and unread bytes are never overwritten.
    /// </summary>
    byte[] window = new byte[32768];
    int windowPos;
    int available;

    /// <summary>
    /// New bytes are ORed in above the bitCount bits already held and are consumed from the low
    /// end.
    /// </summary>
    int bitBuffer;
    int bitCount;

    /// <summary>
    /// 318 = 288 literal/length lengths plus 30 distance lengths, the largest totals
    /// ReadDynamicTables accepts.
    /// </summary>
    int[] codeLengths = new int[318];

    HuffmanTable literalTable;
    HuffmanTable distanceTable;

    bool compressed;
    int storedRemaining;

    bool blockDone;
    bool lastBlock;

    static int[] CodeLengthOrder;

    static RangeCode[] LengthRanges;

    static RangeCode[] DistanceRanges;

    static HuffmanEntry[] FixedEntries1;

    static HuffmanEntry[] FixedEntries2;

    static HuffmanTable FixedLiteralTable;

    static HuffmanTable FixedDistanceTable;

    /// <summary>
    /// Any predictor other than 1 makes ReadDecoded and PeekByte delegate to a DecoderChain built
    /// over this stream.
    /// </summary>
    public InflateStream2(Stream stream, int predictor, int colors, int bitsPerComponent, int columns) : this(stream)
    {
        if (predictor != 1)
        {
            decoderChain = new DecoderChain(this, predictor, colors, bitsPerComponent, columns);
        }
        else
        {
            decoderChain = null;
        }

        literalTable.Entries = null;
        distanceTable.Entries = null;
    }

    public InflateStream2(Stream stream)
    {
        BaseStream = stream;
    }

    internal void SetOwner(ReaderHost value)
    {
        owner = value;
    }

    /// <summary>
    /// Resets all state to "ended", then clears lastBlock only if the method is 8, (CMF*256+FLG) is
    /// divisible by 31 and the dictionary bit 0x20 is clear. For example, 0x78 0x9C gives 30876 =
    /// 31*996 and passes. On success blockDone stays true, so the first FillWindow reads a block
    /// header; any failure makes every read return -1 at once.
    /// </summary>
    public void ReadZlibHeader()
    {
        windowPos = 0;
        available = 0;

        bitBuffer = 0;
        bitCount = 0;

        compressed = false;

        blockDone = true;
        lastBlock = true;

        if (BaseStream.CanSeek)
            BaseStream.Seek(0, SeekOrigin.Begin);

        blockDone = lastBlock = true;

        int cmf = BaseStream.ReadByte();
        int flg = BaseStream.ReadByte();

        if (cmf == -1 || flg == -1)
            return;

        if ((cmf & 0x0F) != 8)
            return;

        if (((cmf << 8) + flg) % 31 != 0)
            return;

        if ((flg & 0x20) != 0)
            return;

        lastBlock = false;
    }

    /// <summary>
    /// Read one decoded byte.
    /// </summary>
    public int ReadDecoded()
    {
        if (decoderChain != null)
            return decoderChain.cccx();

        // FillWindow may produce nothing: an end-of-block sets available to 0 and the next pass
        // reads the next header. The loop ends only when the final block is done.
        while (available == 0)
        {
            if (blockDone && lastBlock)
                return -1;
            FillWindow();
        }

        byte a = window[windowPos];
        windowPos = (windowPos + 1) & (0xFFFF >> 1);
        available--;
        return a;
    }

    /// <summary>
    /// Reads the peek byte without seeking
    /// </summary>
    /// <returns>Peek byte.</returns>
    public int PeekByte()
    {
        // Refills exactly as ReadDecoded does, but leaves windowPos and available unchanged, so
        // the next read returns this same byte.
        if (decoderChain != null)
            return decoderChain.cccw();

        while (available == 0)
        {
            if (blockDone && lastBlock)
                return -1;
            FillWindow();
        }

        return window[windowPos];
    }

    /// <summary>
    /// Read one inflated byte, bypassing the decoder chain.
    /// </summary>
    public int NextByte()
    {
        // The same as ReadDecoded without the decoder chain branch.
        while (available == 0)
        {
            if (blockDone && lastBlock)
                return -1;
            FillWindow();
        }

        byte a = window[windowPos];
        windowPos = (windowPos + 1) & (0xFFFF >> 1);
        --available;
        return a;
    }

    /// <summary>
    /// Decodes the next piece of the current block into the window.
    /// </summary>
    void FillWindow()
    {
        int symbol = 0;

        // If the header fails, ReadBlockHeader has already set both end flags, so the caller's
        // loop stops.
        if (blockDone && !ReadBlockHeader())
            return;

        int count;
        int extra;
        int length;
        int distance;
        int copied;

        // Each call produces one piece: a single literal byte, an end of block, or one match.
        if (compressed)
        {
            int decoded;
            while ((decoded = DecodeSymbol(literalTable)) != -1)
            {
                symbol = decoded;
                if (symbol < 256)
                {
                    // The literal is written at windowPos without advancing it; the reader moves
                    // past it.
                    window[windowPos] = (byte) symbol;
                    available = 1;
                    return;
                }

                if (symbol == 256)
                {
                    blockDone = true;
                    available = 0;
                    return;
                }

                // Symbol 257 becomes index 0 into LengthRanges.
                symbol -= 257;

                // Subtract 257 because 0 to 255 are 8-bit literals, 256 is
                // end-of-block, 257 to 285 are lengths.

                length = InflateStream2.LengthRanges[symbol].ExtraBits;
                if (length > 0)
                {
                    if ((length = ReadBits(length)) == -1)
                        break;
                }

                length = InflateStream2.LengthRanges[symbol].BaseValue + length;

                if ((symbol = DecodeSymbol(distanceTable)) == -1)
                    break;

                extra = InflateStream2.DistanceRanges[symbol].ExtraBits;

                if (extra > 0 && (extra = ReadBits(extra)) == -1)
                    break;

                distance = InflateStream2.DistanceRanges[symbol].BaseValue + extra;

                int target = windowPos;
                // Minus binds tighter than &, so windowPos 5 with distance 10 gives 32763. Copying
                // byte by byte lets the source run into bytes just written: distance 1 with length
                // 4 repeats the previous byte four times.
                int source = windowPos - distance & (0xFFFF >> 1);

                for (copied = 0; copied < length; copied++)
                {
                    window[target] = window[source];
                    target = (target + 1) & (0xFFFF >> 1);
                    source = (source + 1) & (0xFFFF >> 1);
                }

                available = length;
                return;

            }
        }
        else
        {
            // stored block
            count = storedRemaining < 32768 ? storedRemaining : 32768;

            // A stored block supplies up to a full window per call, read straight from BaseStream
            // rather than through bitBuffer.
            copied = 0; // count
            int current = windowPos; // current

            for (; copied < count; copied++)
            {
                int x = BaseStream.ReadByte();
                if(x == -1)
                {
                    // End of input inside the block keeps the bytes already copied and ends the
                    // stream.
                    lastBlock = blockDone = true;
                    break;
                }

                window[current] = (byte) x;
                current = (current + 1) & (0xFFFF >> 1);
            }

            available = copied;
            storedRemaining -= count;

            if (storedRemaining == 0)
                blockDone = true;

            return;
        }

        // error: invalid data
        lastBlock = blockDone = true;
        // Reached when the symbol loop breaks, so invalid or truncated data ends the stream.
        available = 0;
    }

    /// <summary>
    /// Reads the header of the next block and prepares its tables.
    /// </summary>
    bool ReadBlockHeader()
    {
        literalTable.Entries = null;
        distanceTable.Entries = null;

        // Bit 0 is the final-block flag and bits 1–2 are the type; 5 (binary 101) means a final
        // dynamic block. At end of input, -1 & 1 sets lastBlock and -1 >> 1 stays -1, which is
        // then treated as invalid.
        int header = ReadBits(3);

        if ((header & 1) != 0)
            lastBlock = true;

        header >>= 1;

        bool valid;

        if (header == 0)
        {
            compressed = false;
            valid = ReadStoredLength();
        }
        else if (header == 1)
        {
            compressed = true;
            UseFixedTables();
            valid = true;
        }
        else if (header == 2)
        {
            compressed = true;
            valid = ReadDynamicTables();
        }
        else
        {
            valid = false;
        }

        if (!valid)
        {
            blockDone = lastBlock = true;
            return false;
        }

        blockDone = false;
        return true;
    }

    bool ReadStoredLength()
    {
        int j;
        // Stored data starts on a byte boundary, so the partial byte's remaining bits are dropped;
        // whole bytes still buffered are read first.
        bitBuffer >>= bitCount & 7;
        bitCount -= bitCount & 7;
        // The first two bytes form storedRemaining, low byte first: 0x10 then 0x02 gives 528.
        if ((j = ReadBits(8)) == -1)
            return false;

        storedRemaining = (j & 0xFF);

        if ((j = ReadBits(8)) == -1)
            return false;

        storedRemaining |= ((j & 0xFF) << 8);

        if ((j = ReadBits(8)) == -1)
            return false;

        int b = (j & 0xFF);

        if ((j = ReadBits(8)) == -1)
            return false;

        b |= ((j & 0xFF) << 8);

        // FillWindow reads stored bytes directly from BaseStream, so the bit reader is reset here.
        bitBuffer = bitCount = 0; // clear input bits 
        return true;
    }

    void UseFixedTables()
    {
        literalTable.Entries = FixedLiteralTable.Entries;
        literalTable.Bits = FixedLiteralTable.Bits;
        distanceTable.Entries = FixedDistanceTable.Entries;
        distanceTable.Bits = FixedDistanceTable.Bits;
    }

    /// <summary>
    /// The header gives 5 bits + 257 literal/length counts, 5 bits + 1 distance counts and 4 bits +
    /// 4 code-length counts.
    /// </summary>
    bool ReadDynamicTables()
    {
        int[] bl = new int[19];

        int i, j, t;
        HuffmanTable codeLengthTable = default(HuffmanTable);
        codeLengthTable.Entries = null;

        int literalCount = ReadBits(5);
        if (literalCount == -1)
            return false;
        literalCount += 257;

        int distanceCount = ReadBits(5);
        if (distanceCount == -1)
            return false;
        distanceCount++;
        int length = ReadBits(4);

        if (length == -1)
            return false;
        length += 4;

        // distanceCount can reach 32 from its 5 bits, so values above 30 are rejected here.
        if (literalCount > 288 || distanceCount > 30 || length > 19)
            return false;

        for (i = 0; i < 19; i++)
            bl[i] = 0;

        // code length code lengths, 3 bits each
        for (i = 0; i < length; i++)
        {
            int c;
            if ((c = ReadBits(3)) == -1)
                return false;

            // Lengths arrive in CodeLengthOrder's sequence; slots that are not sent stay 0.
            bl[InflateStream2.CodeLengthOrder[i]] = c;
        }

        BuildTable(bl, 0, 19, ref codeLengthTable);

        // literal lengths, distance lengths in codeLengths[0..literalCount+distanceCount]

        i = j = 0;
        t = 0; // previous length

        int k;
        while (i < literalCount + distanceCount)
        {
            if ((k = DecodeSymbol(codeLengthTable)) == -1)
                return false;

            // Code 16 repeats t 3–6 times, 17 writes 3–10 zeros and 18 writes 11–138 zeros. Codes
            // 17 and 18 reset t to 0, and t starts at 0, so a following or leading 16 repeats
            // zeros. A run past the total rejects the table.
            if (k == 16) // repeat the previous length
            {
                if ((j = ReadBits(2)) == -1)
                    return false;
                j += 3;

                if (i + j > literalCount + distanceCount)
                    return false;

                while (j-- > 0)
                    codeLengths[i++] = t;
            }
            else if (k == 17)
            {
                if ((j = ReadBits(3)) == -1)
                    return false;
                j += 3;
                if (i + j > literalCount + distanceCount)
                    return false;
                t = 0;

                while (j-- > 0)
                    codeLengths[i++] = 0;
            }
            else if (k == 18)
            {
                if ((j = ReadBits(7)) == -1)
                    return false;
                j += 11;
                if (i + j > literalCount + distanceCount)
                    return false;
                t = 0;

                while (j-- > 0)
                    codeLengths[i++] = 0;
            }
            else
            {
                codeLengths[i++] = t = k;
            }
        }

        // Distance lengths start at literalCount, and BuildTable numbers symbols from its offset,
        // so distance symbols start at 0.
        BuildTable(codeLengths, 0, literalCount, ref literalTable);
        BuildTable(codeLengths, literalCount, distanceCount, ref distanceTable);
        codeLengthTable.Entries = null;
        return true;
    }

    /// <summary>
    /// Builds canonical codes: shorter lengths come first, and within one length symbols take
    /// consecutive codes k in increasing order. k doubles after each length. Each code is
    /// bit-reversed for the low-first reader and fills every slot whose low j bits match, stepping
    /// by i = 2^j. For lengths A=1, B=2, C=2: A fills slots 0 and 2, B gets code 10 at slot 1, and
    /// C gets 11 at slot 3. If all lengths are 0, the single slot has Length 0, so every decode
    /// fails.
    /// </summary>
    void BuildTable(int[] lengths, int offset, int count, ref HuffmanTable table)
    {
        table.Bits = 0;

        int i;

        for (i = 0; i < count; i++)
        {
            if (lengths[i + offset] > table.Bits)
                table.Bits = lengths[i + offset];
        }

        int j, k;
        int l = 1 << table.Bits;
        table.Entries = new HuffmanEntry[l];

        for (i = 0; i < l; i++)
        {
            table.Entries[i].Length = 0;
            table.Entries[i].Symbol = 0;
        }

        for (j = 1, k = 0, i = 2; j <= table.Bits;)
        {
            for (int z = 0; z < count; z++)
            {
                if (lengths[z + offset] == j)
                {
                    int ii = 0;
                    int temp = k;

                    for (int x = 0; x < j; x++)
                    {
                        ii = (ii << 1) | temp & 1;
                        temp >>= 1;
                    }

                    for (int w = ii; w < l; w += i)
                    {
                        table.Entries[w].Length = (ushort) j;
                        table.Entries[w].Symbol = (ushort) z;
                    }

                    k++;
                }
            }

            j++;
            k <<= 1;
            i <<= 1;
        }
    }

    /// <summary>
    /// At end of input the loop stops early and still looks up the symbol. Unfilled high bits are
    /// zero, so a short final code can decode; the lookup fails if the entry needs more bits than
    /// are buffered.
    /// </summary>
    int DecodeSymbol(HuffmanTable table)
    {
        while (bitCount < table.Bits)
        {
            int j = BaseStream.ReadByte();
            if (j == -1)
                break;
            bitBuffer |= (j & 0xFF) << bitCount;

            bitCount += 8;
        }

        HuffmanEntry hold = table.Entries[bitBuffer & ((1 << table.Bits) - 1)];

        int bits = hold.Length;

        if (bitCount == 0 || bitCount < bits || bits == 0)
            return -1; // invalid code

        bitBuffer >>= bits;
        bitCount -= bits;
        return hold.Symbol;
    }

    /// <summary>
    /// Bits that arrived first come out lowest: a buffer of 0b1101 holding 4 bits gives ReadBits(3)
    /// = 5 and leaves 0b1. At end of input it returns -1 and keeps what is buffered.
    /// </summary>
    int ReadBits(int needed)
    {
        while (bitCount < needed)
        {
            int x;
            if ((x = BaseStream.ReadByte()) == -1)
                return -1;
            bitBuffer |= (x & 0xFF) << bitCount;

            bitCount += 8;
        }

        int symbol = bitBuffer & ((1 << needed) - 1);
        bitBuffer >>= needed;
        bitCount -= needed;
        return symbol;
    }

    public override void Flush()
    {}

    /// <summary>
    /// Seeking does nothing and returns 0, matching CanSeek being false.
    /// </summary>
    public override long Seek(long offset, SeekOrigin origin)
    {
        return 0;
    }
    public override void SetLength(long value)
    {}

    /// <summary>
    /// Stops at the first -1 from ReadDecoded, so fewer than count bytes are returned only at end
    /// or after an error; returns 0 once closed is set.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count)
    {
        int read = 0;

        if (!closed)
        {
            for (int i = 0; i < count; i++)
            {
                int x = this.ReadDecoded();
                if (x == -1)
                    break;
                read++;
                buffer[offset + i] = (byte) x;
            }
        }

        return read;
    }
    public override void Write(byte[] buffer, int offset, int count)
    {}

    public override bool CanRead
    {
        get { return true; }
    }
    public override bool CanSeek
    {
        get { return false; }
    }
    public override bool CanWrite
    {
        get { return false; }
    }
    public override long Length
    {
        get { return 0; }
    }
    public override long Position
    {
        get { return 0; }
        set { position = value; }
    }
}
