/*
 * Decompresses a zlib-wrapped deflate stream that it reads byte by byte from InputStream, and can
 * pass the inflated bytes through a ScanlineDecoder. ReadZlibHeader must run first: it resets the
 * bit reader and the window, and it clears lastBlock only when the two header bytes are valid, so
 * otherwise every read reports end of data. Readers take bytes from a 32 KB ring window. When none
 * are pending they call DecodeNext, which reads block headers and tables through ReadBlockHeader
 * and then puts a literal, a back-reference copy or a run of stored bytes into the window. Errors
 * and end of input set blockDone and lastBlock together, and every reader treats that as end of
 * stream.
 */
using System.IO;

internal sealed partial class InflateStream : Stream, ScanlineDecoder.IByteSource
{
    protected Stream InputStream = null;
    private bool closed = false;
    private long position = 0;
    private ScanlineDecoder decoder = null;
    private int windowPosition = 0;
    private int pendingBytes = 0;
    private int bitBuffer = 0;
    private int bitCount = 0;
    private HuffmanTable literalTable;
    private HuffmanTable distanceTable;
    private bool huffmanBlock = false;
    private int storedRemaining = 0;
    private bool blockDone;
    private bool lastBlock;
    public HuffmanCode EmptyCode = new HuffmanCode(0, 0);
    private InflateMode mode = InflateMode.HeaderPNG;
    /// <summary>
    /// Ring buffer of inflated output, indexed with "&amp; 32767". windowPosition is the next byte
    /// to hand out, and pendingBytes counts the decoded bytes from there that are not yet consumed.
    /// Its size equals the largest deflate distance and caps each stored chunk.
    /// </summary>
    private byte[] window = new byte[32768];
    /// <summary>
    /// Holds the literal/length code lengths, followed directly by the distance code lengths, of a
    /// dynamic block. 318 is 288 plus 30, the largest counts ReadDynamicTables accepts.
    /// </summary>
    private int[] codeLengths = new int[318];
    // Huffman tables
    private static int[] codeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };
    /// <summary>
    /// Indexed by length symbol minus 257, giving the extra bits to read and the base length.
    /// Example: symbol 266 is index 9, with one extra bit on base 13, so lengths 13 or 14.
    /// </summary>
    private static LengthEntry[] lengthEntries = { new LengthEntry(0, 3), new LengthEntry(0, 4), new LengthEntry(0, 5), new LengthEntry(0, 6), new LengthEntry(0, 7), new LengthEntry(0, 8), new LengthEntry(0, 9), new LengthEntry(0, 10), new LengthEntry(1, 11), new LengthEntry(1, 13), new LengthEntry(1, 15), new LengthEntry(1, 17), new LengthEntry(2, 19), new LengthEntry(2, 23), new LengthEntry(2, 27), new LengthEntry(2, 31), new LengthEntry(3, 35), new LengthEntry(3, 43), new LengthEntry(3, 51), new LengthEntry(3, 59), new LengthEntry(4, 67), new LengthEntry(4, 83), new LengthEntry(4, 99), new LengthEntry(4, 115), new LengthEntry(5, 131), new LengthEntry(5, 163), new LengthEntry(5, 195), new LengthEntry(5, 227), new LengthEntry(0, 258), new LengthEntry(0, 0) };
    /// <summary>
    /// Indexed by distance symbol, giving the extra bits and the base distance. Example: symbol 6
    /// reads 2 extra bits on base 9, giving distances 9 to 12.
    /// </summary>
    private static LengthEntry[] distanceEntries = { new LengthEntry(0, 1), new LengthEntry(0, 2), new LengthEntry(0, 3), new LengthEntry(0, 4), new LengthEntry(1, 5), new LengthEntry(1, 7), new LengthEntry(2, 9), new LengthEntry(2, 13), new LengthEntry(3, 17), new LengthEntry(3, 25), new LengthEntry(4, 33), new LengthEntry(4, 49), new LengthEntry(5, 65), new LengthEntry(5, 97), new LengthEntry(6, 129), new LengthEntry(6, 193), new LengthEntry(7, 257), new LengthEntry(7, 385), new LengthEntry(8, 513), new LengthEntry(8, 769), new LengthEntry(9, 1025), new LengthEntry(9, 1537), new LengthEntry(10, 2049), new LengthEntry(10, 3073), new LengthEntry(11, 4097), new LengthEntry(11, 6145), new LengthEntry(12, 8193), new LengthEntry(12, 12289), new LengthEntry(13, 16385), new LengthEntry(13, 24577) };
    private static HuffmanCode[] fixedLiteralCodes = { new HuffmanCode(12, 8), new HuffmanCode(140, 8), new HuffmanCode(76, 8), new HuffmanCode(204, 8) };
    private static HuffmanCode[] fixedDistanceCodes = { new HuffmanCode(5, 5), new HuffmanCode(21, 5), new HuffmanCode(11, 5), new HuffmanCode(27, 5), new HuffmanCode(7, 5), new HuffmanCode(23, 5) };
    private static HuffmanTable fixedLiteralTable;
    private static HuffmanTable fixedDistanceTable;

    /// <summary>
    /// Any b other than 1 creates a ScanlineDecoder that receives this stream together with b to e.
    /// With b equal to 1, reads return the inflated bytes unchanged.
    /// </summary>
    public InflateStream(Stream a, int b, int c, int d, int e)
        : this(a)
    {
        if (b != 1)
            this.decoder = new ScanlineDecoder(this, b, c, d, e);
        else
            this.decoder = null;

        literalTable.Codes = null;
        distanceTable.Codes = null;
    }

    public InflateStream(Stream a)
    {
        InputStream = a;
    }

    internal void SetMode(InflateMode a)
    {
        mode = a;
    }

    /// <summary>
    /// The window, the bit reader and both end flags are reset before the header is checked, so a
    /// failed check leaves the stream at end of data. Seeking to 0 when possible makes a repeated
    /// call restart from the start of the input. Example: 0x78 0x9C passes, since the low nibble of
    /// 0x78 is 8, 0x789C = 30876 = 31 × 996, and bit 0x20 of 0x9C is clear.
    /// </summary>
    public void ReadZlibHeader()
    {
        windowPosition = 0;
        pendingBytes = 0;
        bitBuffer = 0;
        bitCount = 0;
        huffmanBlock = false;
        blockDone = true;
        lastBlock = true;
        if (InputStream.CanSeek)
        {
            InputStream.Seek(0, SeekOrigin.Begin);
        }
        blockDone = lastBlock = true;
        int head1 = InputStream.ReadByte();
        int head2 = InputStream.ReadByte();
        if (!(head1 == -1 || head2 == -1))
        {
            // CMF field is stored first in zlib's header, followed by FLG
            // compression should be deflate, for a max log window of 32K
            if ((head1 & 0x0f) != 8 || ((head1 << 8) + head2) % 31 != 0)
                return;
            if ((head2 & 0x20) != 0) // dictionary used - not supported
                return;
            // Clearing lastBlock while blockDone stays true makes the first DecodeNext read a
            // block header.
            lastBlock = false;
        }
    }

    /// <summary>
    /// Consuming read. With a decoder, the decoder supplies the byte. Otherwise pending window
    /// bytes are drained, decoding more as needed, and -1 is returned once the final block is
    /// finished or decoding failed.
    /// </summary>
    public int ReadByteWithDecoder()
    {
        int result;
        try
        {
            if (this.decoder != null)
            {
                return this.decoder.ReadNext();
            }
            // A decode step can yield no bytes (an end-of-block symbol, a new block header, an
            // empty stored block), so this loops until bytes appear or the stream ends.
            while (pendingBytes == 0)
            {
                if (blockDone && lastBlock)
                    return -1;
                DecodeNext();
            }
            byte b = this.window[this.windowPosition];
            this.windowPosition = ((this.windowPosition + 1) & 32767);
            this.pendingBytes--;
            result = (int)b;
        }
        catch
        {
            throw;
        }
        return result;
    }

    /// <summary>
    /// Same lookup as ReadByteWithDecoder, but windowPosition and pendingBytes stay unchanged, so
    /// the next consuming read returns the same byte. With a decoder, the decoder's PeekByte result
    /// is returned instead.
    /// </summary>
    public int ReadByteOrDecode()
    {
        int result;
        if (this.decoder != null)
        {
            result = this.decoder.PeekByte();
        }
        else
        {
            while (this.pendingBytes == 0)
            {
                if (this.blockDone && this.lastBlock)
                    return -1;
                this.DecodeNext();
            }
            byte b = this.window[this.windowPosition];
            result = (int)b;
        }
        return result;
    }

    /// <summary>
    /// Consumes one inflated byte straight from the window and never goes through the decoder. It
    /// uses the same end-of-stream rule as the other readers.
    /// </summary>
    public int NextSourceByte()
    {
        while (this.pendingBytes == 0)
        {
            if (this.blockDone && this.lastBlock)
                return -1;
            this.DecodeNext();
        }
        byte result = this.window[this.windowPosition];
        this.windowPosition = ((this.windowPosition + 1) & 32767);
        this.pendingBytes--;
        return (int)result;
    }

    /// <summary>
    /// Writes the next output into the window starting at windowPosition. Callers only call it when
    /// pendingBytes is 0, so writing there never overwrites unread bytes. When the current block is
    /// finished a new header is read first, and a failed header leaves nothing pending and both end
    /// flags set.
    /// </summary>
    private void DecodeNext()
    {
        if (blockDone && !ReadBlockHeader())
        {
            return;
        }

        if (huffmanBlock) // otherwise uncompressed
        {
            // decode block using Huffman encoding
            int code;
            // -1 from DecodeSymbol or ReadBits means end of input or an invalid code. Clearing
            // pendingBytes and setting both flags ends the stream.
            if ((code = this.DecodeSymbol(this.literalTable)) == -1)
            {
                pendingBytes = 0;
                this.blockDone = lastBlock = true;
                return;
            }
            if (code < 256)
            {
                // A literal goes straight into the window slot that the next read consumes.
                this.window[this.windowPosition] = (byte)code;
                this.pendingBytes = 1;
            }
            else if (code == 256) // EOB - end of data
            {
                blockDone = true;
                pendingBytes = 0;
            }
            else
            {
                int len, dist;
                code -= 257;
                // Only 29 length symbols, 257 to 285, have table entries here; any higher symbol
                // ends the stream.
                if (code >= 29)
                {
                    pendingBytes = 0;
                    this.blockDone = lastBlock = true;
                    return;
                }
                len = lengthEntries[code].ExtraBits;
                if (len > 0 && (len = this.ReadBits(len)) == -1)
                {
                    pendingBytes = 0;
                    this.blockDone = lastBlock = true;
                    return;
                }

                len += lengthEntries[code].BaseValue;
                if ((code = this.DecodeSymbol(this.distanceTable)) == -1)
                {
                    pendingBytes = 0;
                    this.blockDone = lastBlock = true;
                    return;
                }
                dist = distanceEntries[code].ExtraBits;
                if (dist > 0 && (dist = this.ReadBits(dist)) == -1)
                {
                    pendingBytes = 0;
                    this.blockDone = lastBlock = true;
                    return;
                }
                dist += distanceEntries[code].BaseValue;

                // copy
                int i, j;
                // The copy goes byte by byte from dist bytes back, so an overlapping match repeats
                // recent output. Example: dist 1 with len 4 after a byte X writes X four times.
                // Masking keeps both indices inside the ring.
                i = windowPosition;
                j = (windowPosition - dist) & 32767;
                for (int loop = 0; loop < len; loop++)
                {
                    this.window[i] = this.window[j];
                    i = ((i + 1) & 32767);
                    j = ((j + 1) & 32767);
                }

                // The copied bytes become pending, starting at the unchanged windowPosition.
                pendingBytes = len;
            }
        }
        else // uncompressed
        {
            // read block
            int len = ((this.storedRemaining < 32768) ? this.storedRemaining : 32768);

            int loop = 0;
            int j = windowPosition;
            while (loop < len)
            {
                int data;
                // Stored bytes come straight from InputStream, which is why ReadBlockHeader
                // empties the bit buffer first.
                if ((data = InputStream.ReadByte()) == -1) // eof encountered
                {
                    lastBlock = blockDone = true;
                    break;
                }
                window[j] = (byte)data;
                loop++;
                j = ((j + 1) & 32767);
            }
            // pendingBytes counts what was actually read, so a truncated stored block still
            // delivers its partial data before the stream ends.
            pendingBytes = loop;
            this.storedRemaining -= len;
            // A zero-length stored block finishes here with nothing pending, so the reader's loop
            // moves on to the next header.
            if (this.storedRemaining == 0)
                this.blockDone = true;
        }
    }

    /// <summary>
    /// Reads the 3-bit block header: bit 0 marks the last block and the next two bits give the
    /// type. Example: value 5 means last block, type 2 (dynamic tables). At end of input ReadBits
    /// returns -1, whose shifted type -1 falls through to Fail. Table references are cleared first
    /// so that no table from the previous block survives a failure.
    /// </summary>
    private bool ReadBlockHeader()
    {
        literalTable.Codes = null;
        distanceTable.Codes = null;
        int type = ReadBits(3);
        if ((type & 1) != 0) // last block
            lastBlock = true;
        type >>= 1;
        int a;
        if (type == 0) // uncompressed
        {
            huffmanBlock = false;
            // Stored blocks are byte-aligned: the partial byte is dropped, LEN and NLEN are read
            // through the bit buffer, which is cleared afterwards. NLEN is never compared with LEN.
            this.bitBuffer >>= this.bitCount & 7;
            this.bitCount -= this.bitCount & 7;
            if ((a = ReadBits(8)) == -1)
                return Fail();
            storedRemaining = (a & 0xff);
            if ((a = ReadBits(8)) == -1)
                return Fail();
            this.storedRemaining |= (a & 0xff) << 8;
            if ((a = ReadBits(8)) == -1)
                return Fail();
            int b = (a & 0xff);
            if ((a = ReadBits(8)) == -1)
                return Fail();
            b |= (a & 0xff) << 8;
            this.bitBuffer = 0;
            this.bitCount = 0;
        }
        else
        {
            if (type == 1) // compressed using fixed Huffman tables
            {
                this.huffmanBlock = true;
                UseFixedTables();
            }
            else
            {
                if (type == 2) // compressed using dynamics Huffman tables
                {
                    this.huffmanBlock = true;
                    if (!ReadDynamicTables())
                        return Fail();
                }
                else
                    return Fail();
            }
        }
        blockDone = false;
        return true;

        // Setting both flags makes every reader return -1 from now on.
        bool Fail()
        {
            blockDone = lastBlock = true;
            return false;
        }
    }

    /// <summary>
    /// Copies the shared static fixed tables' array reference and bit width into this instance's
    /// table fields. Because HuffmanTable is a struct, clearing literalTable.Codes later only
    /// clears this instance's field.
    /// </summary>
    private void UseFixedTables()
    {
        this.literalTable.Codes = fixedLiteralTable.Codes;
        this.literalTable.MaxBits = fixedLiteralTable.MaxBits;
        this.distanceTable.Codes = fixedDistanceTable.Codes;
        this.distanceTable.MaxBits = fixedDistanceTable.MaxBits;
    }

    /// <summary>
    /// Reads HLIT, HDIST and HCLEN, biased by 257, 1 and 4, then the code-length code lengths in
    /// codeLengthOrder. It builds a table from those and uses it to read the literal and distance
    /// lengths into codeLengths as one continuous sequence. Returns false on end of input, on
    /// oversized counts, or on a repeat that runs past the total.
    /// </summary>
    private bool ReadDynamicTables()
    {
        int[] codeLengthLengths = new int[19];
        // read lengths
        int numLiteralLengthCodes, numDistanceCodes, numCodeLengthCodes;
        int i, j, length;

        HuffmanTable codeLengthTable = default(HuffmanTable);
        if ((numLiteralLengthCodes = this.ReadBits(5)) == -1)
            return Fail();
        numLiteralLengthCodes += 257;
        if ((numDistanceCodes = this.ReadBits(5)) == -1)
            return Fail();
        numDistanceCodes++;
        if ((numCodeLengthCodes = this.ReadBits(4)) == -1)
            return Fail();
        numCodeLengthCodes += 4;
        if (numLiteralLengthCodes > 288 || numDistanceCodes > 30 || numCodeLengthCodes > 19)
            return Fail();

        // build the code length Huffman table
        for (i = 0; i < 19; i++)
            codeLengthLengths[i] = 0;
        // Code-length symbols that are not transmitted keep length 0 and so get no code.
        for (i = 0; i < numCodeLengthCodes; i++)
        {
            if ((codeLengthLengths[codeLengthOrder[i]] = this.ReadBits(3)) == -1)
                return Fail();
        }
        BuildTable(codeLengthLengths, 0, 19, ref codeLengthTable);

        // read literal and distance code length tables
        length = 0;
        i = 0;
        int val;
        while (i < numLiteralLengthCodes + numDistanceCodes)
        {
            if ((val = this.DecodeSymbol(codeLengthTable)) == -1)
                return Fail();

            // Symbol 16 repeats the previous length 3 to 6 times. Before any length is read, and
            // after a 17 or 18, the previous length is 0.
            if (val == 16)
            {
                if ((j = this.ReadBits(2)) == -1)
                    return Fail();
                j += 3;
                if (i + j > numLiteralLengthCodes + numDistanceCodes)
                    return Fail();
                for (; j > 0; --j, i++)
                    this.codeLengths[i] = length;
            }
            else if (val == 17)
            {
                // Symbol 17 writes 3 to 10 zero lengths.
                if ((j = this.ReadBits(3)) == -1)
                    return Fail();
                j += 3;
                if (i + j > numLiteralLengthCodes + numDistanceCodes)
                    return Fail();
                length = 0;
                for (; j > 0; --j, i++)
                    this.codeLengths[i] = 0;
            }
            else if (val == 18)
            {
                // Symbol 18 writes 11 to 138 zero lengths. Both zero runs reset the remembered
                // length, so a following 16 repeats zero.
                if ((j = this.ReadBits(7)) == -1)
                    return Fail();
                j += 11;
                if (i + j > numLiteralLengthCodes + numDistanceCodes)
                    return Fail();
                length = 0;
                for (; j > 0; --j, i++)
                    this.codeLengths[i] = 0;
            }
            else
                this.codeLengths[i++] = length = val;
        }

        // build the Huffman tables
        this.BuildTable(this.codeLengths, 0, numLiteralLengthCodes, ref this.literalTable);
        // Distance lengths start at offset numLiteralLengthCodes. The symbols in each table are
        // numbered from 0, relative to that table's own offset.
        this.BuildTable(this.codeLengths, numLiteralLengthCodes, numDistanceCodes, ref this.distanceTable);

        codeLengthTable.Codes = null;
        return true;

        bool Fail()
        {
            codeLengthTable.Codes = null;
            return false;
        }
    }

    /// <summary>
    /// Builds a single-level lookup table of 2^MaxBits entries, indexed by the next MaxBits input
    /// bits, least significant first. Codes are assigned canonically: lengths in ascending order,
    /// and symbols in index order within a length. Each code is bit-reversed because deflate packs
    /// Huffman codes from their top bit while bitBuffer yields low bits first. Each entry repeats
    /// every 2^len slots to cover all values of the unused higher bits. Example: lengths 2,1,3,3
    /// for symbols 0 to 3 give slots 0,2,4,6 symbol 1, slots 1,5 symbol 0, slot 3 symbol 2 and slot
    /// 7 symbol 3.
    /// </summary>
    private void BuildTable(int[] a, int b, int c, ref HuffmanTable d)
    {
        d.MaxBits = 0;
        for (int i = 0; i < c; ++i)
        {
            if (a[i + b] > d.MaxBits)
                d.MaxBits = a[i + b];
        }

        int numLengths = 1 << d.MaxBits;
        d.Codes = new HuffmanCode[numLengths];

        int j, len;
        int k, m;
        int l;
        // Slots left with Length8 0 mark bit patterns that have no code, and DecodeSymbol rejects
        // them. If every length is 0, MaxBits is 0 and the single slot is such an entry.
        for (j = 0; j < numLengths; j++)
        {
            d.Codes[j].Length8 = 0;
            d.Codes[j].Symbol = 0;
        }

        len = 1;
        m = 0;
        k = 2;
        while (len <= d.MaxBits)
        {
            for (int i = 0; i < c; i++)
            {
                if (a[i + b] == len)
                {
                    int reverse = 0; // reverse input bits into output
                    l = m;
                    for (int bit = 0; bit < len; bit++)
                    {
                        reverse = ((reverse << 1) | (l & 1));
                        l >>= 1;
                    }

                    for (j = reverse; j < numLengths; j += k)
                    {
                        d.Codes[j].Length8 = (ushort)len;
                        d.Codes[j].Symbol = (ushort)i;
                    }
                    ++m;
                }
            }
            ++len;
            // Moving to the next length doubles the next code and the fill stride, as canonical
            // Huffman coding requires.
            m <<= 1;
            k <<= 1;
        }
    }

    /// <summary>
    /// Tops the bit buffer up to MaxBits, a byte at a time, then looks up the low MaxBits bits. At
    /// end of input the missing high bits read as zero, and a symbol is still accepted if its own
    /// code length fits in the bits actually held, so a short final code decodes. Returns -1 when
    /// no bits are held, when the code is longer than the bits held, or when the slot is
    /// unassigned.
    /// </summary>
    private int DecodeSymbol(HuffmanTable a)
    {
        while (bitCount < a.MaxBits)
        {
            int c = this.InputStream.ReadByte();
            if (c == -1) // eof
                break;
            bitBuffer |= ((byte)c) << this.bitCount;
            this.bitCount += 8;
        }

        HuffmanCode b = a.Codes[bitBuffer & ((1 << a.MaxBits) - 1)];

        if (bitCount == 0 || bitCount < b.Length8 || b.Length8 == 0) // eof
            return -1;

        this.bitBuffer >>= (int)b.Length8;
        this.bitCount -= (int)b.Length8;

        return (int)(b.Symbol);
    }

    /// <summary>
    /// Returns the next a bits as an integer, with the first bit read in the lowest position.
    /// Example: with one buffered byte 0xB5, ReadBits(3) returns 5 and leaves the 5 bits 10110. At
    /// end of input it returns -1 and keeps the bits already buffered.
    /// </summary>
    private int ReadBits(int a)
    {
        while (this.bitCount < a)
        {
            int c = this.InputStream.ReadByte();
            if (c == -1) // EOF
                return -1;
            bitBuffer |= ((byte)c) << this.bitCount;
            this.bitCount += 8;
        }
        int b = bitBuffer & ((1 << a) - 1);
        this.bitBuffer >>= a;
        this.bitCount -= a;
        return b;
    }

    public override void Flush()
    {
    }

    public override long Seek(long a, SeekOrigin b)
    {
        return 0;
    }

    public override void SetLength(long a)
    {
    }

    /// <summary>
    /// Fills a from index b with up to c bytes from ReadByteWithDecoder and stops early at end of
    /// stream. Returns the count, which is 0 once the stream has ended or closed is set.
    /// </summary>
    public override int Read(byte[] a, int b, int c)
    {
        int loop = 0;
        if (!this.closed)
        {
            int value;
            while (loop < c)
            {
                if ((value = this.ReadByteWithDecoder()) == -1)
                    break;
                a[b + loop] = (byte)value;
                loop++;
            }
        }
        return loop;
    }

    public override void Write(byte[] a, int b, int c)
    {
    }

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

    /// <summary>
    /// One lookup-table slot: the code length in bits (0 for an unassigned slot) and the decoded
    /// symbol.
    /// </summary>
    public struct HuffmanCode
    {
        public ushort Length8;
        public ushort Symbol;
        public HuffmanCode(ushort a, ushort b)
        {
            this.Length8 = a;
            this.Symbol = b;
        }

        public bool Matches(HuffmanCode a)
        {
            if (this.Length8 == a.Length8 && this.Symbol == a.Symbol)
                return true;
            return false;
        }
    }

    /// <summary>
    /// A lookup table with the bit width MaxBits used to index it. When BuildTable builds it, Codes
    /// holds 2^MaxBits entries.
    /// </summary>
    public struct HuffmanTable
    {
        public HuffmanCode[] Codes;
        public int MaxBits;

        public HuffmanTable(HuffmanCode[] a, int b)
        {
            this.Codes = a;
            this.MaxBits = b;
        }
    }

    /// <summary>
    /// The extra bits to read after a length or distance symbol, and the base value they are added
    /// to.
    /// </summary>
    public struct LengthEntry
    {
        public int ExtraBits;
        public int BaseValue;
        public LengthEntry(int a, int b)
        {
            this.ExtraBits = a;
            this.BaseValue = b;
        }
    }
}
