internal sealed partial class InflaterStream : System.IO.Stream, ImageDecoder.IByteSource {
    /// <summary>
    /// The compressed source. The header, block headers and stored bytes are read from it directly,
    /// and Huffman data comes through the bit buffer.
    /// </summary>
    protected System.IO.Stream input;
    private bool closed;
    private long position;
    private InflaterStream.InflaterState state;
    /// <summary>
    /// When set, ReadOneByte and PeekByte go through it instead of the window. NextByte never does,
    /// so it always returns raw inflated bytes.
    /// </summary>
    private ImageDecoder decoder;
    /// <summary>
    /// Index in the circular window of the next byte to return. Every advance masks with 32767 so
    /// the index wraps.
    /// </summary>
    private int windowPos;
    /// <summary>
    /// Inflated bytes at windowPos that have not been returned yet. Readers call FillWindow only
    /// while this is zero.
    /// </summary>
    private int available;
    /// <summary>
    /// Input bits not yet consumed, lowest bit first. bitCount says how many of them are valid.
    /// </summary>
    private int bitBuffer;
    private int bitCount;
    private InflaterStream.HuffmanTable literalTable;
    private InflaterStream.HuffmanTable distanceTable;
    private bool huffmanBlock;
    private int storedRemaining;
    /// <summary>
    /// When blockDone and lastBlock are both true, output has ended and every reader returns -1.
    /// </summary>
    private bool blockDone;
    private bool lastBlock;
    /// <summary>
    /// Bytes handed out so far. A back-reference that reaches farther back than this is rejected.
    /// </summary>
    private int totalOut;
    /// <summary>
    /// Maps the i-th 3-bit code-length length read in a dynamic header to its slot among the 19
    /// code-length symbols.
    /// </summary>
    private static int[] codeLengthOrder;
    /// <summary>
    /// lengthCodes is indexed by symbol minus 257 and distanceCodes by distance symbol. Each entry
    /// gives a base value and the number of extra bits to add to it.
    /// </summary>
    private static InflaterStream.LengthPair[] lengthCodes;
    private static InflaterStream.LengthPair[] distanceCodes;
    private static InflaterStream.HuffmanCode[] fixedLiteralCodes;
    private static InflaterStream.HuffmanCode[] fixedDistanceCodes;
    private static InflaterStream.HuffmanTable fixedLiteralTable;
    private static InflaterStream.HuffmanTable fixedDistanceTable;

    /// <summary>
    /// A predictor of 1 means no prediction, so bytes come straight from the inflater. Any other
    /// value puts an ImageDecoder in front, with this stream as its byte source.
    /// </summary>
    public InflaterStream(System.IO.Stream source, int predictor, int colors, int bitsPerComponent, int columns) : this(source) {
        decoder = predictor != 1 ? new ImageDecoder(this, predictor, colors, bitsPerComponent, columns) : null;
        literalTable.Nodes = null;
        distanceTable.Nodes = null;
    }

    public InflaterStream.HuffmanCode nullCode = new InflaterStream.HuffmanCode(0, 0);
    /// <summary>
    /// 32 KiB matches the largest deflate distance, so the window holds all the history a copy can
    /// reach. It also serves as the output buffer.
    /// </summary>
    private byte[] window = new byte[32768];
    /// <summary>
    /// 318 is 288 literal/length codes plus 30 distance codes, the largest counts a dynamic header
    /// can pass.
    /// </summary>
    private int[] codeLengths = new int[318];

    public InflaterStream(System.IO.Stream source) {
        input = source;
    }

    internal void SetInputState(InflaterStream.InflaterState value) {
        state = value;
    }

    /// <summary>
    /// Rewinds a seekable source and validates the two-byte zlib header. For 0x78 0x9C the method
    /// nibble is 8 and 0x789C = 30876 = 31 × 996, so the header passes. Any failure, including a
    /// set preset-dictionary flag, leaves blockDone and lastBlock true so reads return -1. Reading
    /// without Reset would parse the header bytes as block data.
    /// </summary>
    public void Reset() {
        windowPos = available = bitBuffer = bitCount = 0;
        huffmanBlock = false;
        blockDone = lastBlock = true;
        if (input.CanSeek)
            input.Seek(0L, System.IO.SeekOrigin.Begin);
        blockDone = lastBlock = true;
        // The bit buffer was just emptied, so the header bytes are read straight from the input.
        int cmf = input.ReadByte();
        int flags = input.ReadByte();
        if (cmf == -1 || flags == -1) return;
        if ((cmf & 15) != 8) return;
        if (((cmf << 8) + flags) % 31 != 0) return;
        if ((flags & 32) != 0) return;
        // Leaving blockDone true while lastBlock is false makes the first FillWindow read a block
        // header.
        lastBlock = false;
    }

    /// <summary>
    /// FillWindow can return without producing bytes, for example on an end-of-block symbol. It is
    /// therefore called in a loop until bytes appear or the last block is done.
    /// </summary>
    public int ReadOneByte() {
        if (decoder != null) {
            int value = decoder.ReadByte();
            return value;
        }
        while (available == 0) {
            if (blockDone && lastBlock)
                return -1;
            FillWindow();
        }
        byte b = window[windowPos];
        totalOut++;
        windowPos = windowPos + 1 & 32767;
        available--;
        return b;
    }

    /// <summary>
    /// Uses the same filling loop as ReadOneByte but leaves windowPos, available and totalOut
    /// unchanged, so the next read returns this same byte.
    /// </summary>
    public int PeekByte() {
        if (decoder != null)
            return decoder.PeekByte();
        while (available == 0) {
            if (blockDone && lastBlock)
                return -1;
            FillWindow();
        }
        return window[windowPos];
    }

    public int NextByte() {
        while (available == 0) {
            if (blockDone && lastBlock)
                return -1;
            FillWindow();
        }
        byte value = window[windowPos];
        totalOut++;
        windowPos = windowPos + 1 & 32767;
        available--;
        return value;
    }

    /// <summary>
    /// Each call decodes one unit at windowPos: a literal byte, one back-reference copy, or up to
    /// 32768 stored bytes. Callers invoke it only when available is zero, so writing from windowPos
    /// never overwrites unread bytes.
    /// </summary>
    private void FillWindow() {
        if (blockDone && !ReadBlockHeader())
            return;
        int extra, target, source, length;
        if (huffmanBlock) {
            int symbol;
            if ((symbol = DecodeSymbol(literalTable)) == -1) {
                Fail();
                return;
            }
            if (symbol < 256) {
                window[windowPos] = (byte)symbol;
                available = 1;
                return;
            }
            if (symbol == 256) {
                blockDone = true;
                available = 0;
                return;
            }
            symbol -= 257;
            extra = lengthCodes[symbol].ExtraBits;
            if (extra > 0) {
                if ((extra = ReadBits(extra)) == -1) {
                    Fail();
                    return;
                }
            }
            length = lengthCodes[symbol].BaseLength + extra;
            if ((symbol = DecodeSymbol(distanceTable)) == -1) {
                Fail();
                return;
            }
            extra = distanceCodes[symbol].ExtraBits;
            if (extra > 0) {
                if ((extra = ReadBits(extra)) == -1) {
                    Fail();
                    return;
                }
            }
            int i, distance;
            distance = distanceCodes[symbol].BaseLength + extra;
            // A distance beyond the bytes already produced would copy window slots that were never
            // written.
            if (totalOut < distance) {
                Fail();
                return;
            }
            target = windowPos;
            source = windowPos - distance & 32767;
            // Copying byte by byte lets the source catch up with bytes written earlier in this
            // same loop, so overlapping copies repeat a pattern. After 'a', distance 1 with length
            // 4 yields 'aaaa'.
            for (i = 0; i < length; i++) {
                window[target] = window[source];
                target = target + 1 & 32767;
                source = source + 1 & 32767;
            }
            available = length;
            return;
        }
        // Stored bytes come straight from the input because ReadStoredLength emptied the bit
        // buffer. A block up to 65535 bytes long is therefore delivered over several calls.
        length = storedRemaining < 32768 ? storedRemaining : 32768;
        int count = 0;
        target = windowPos;
        while (count < length) {
            int value;
            if ((value = input.ReadByte()) == -1) {
                // Truncated input ends the stream but keeps the bytes already copied.
                blockDone = lastBlock = true;
                break;
            }
            window[target] = (byte)value;
            count++;
            target = target + 1 & 32767;
        }
        available = count;
        storedRemaining -= length;
        if (storedRemaining == 0)
            blockDone = true;
    }

    /// <summary>
    /// Corrupt or truncated data ends the output instead of throwing, and later reads return -1.
    /// </summary>
    private void Fail() {
        blockDone = lastBlock = true;
        available = 0;
    }

    /// <summary>
    /// Reads three header bits, low bit first: bit 0 marks the final block and the next two give
    /// the type. A value of 5 (binary 101) is a final dynamic block. At end of input ReadBits gives
    /// -1; its low bit sets lastBlock, and -1 shifted right stays -1, which falls to the invalid
    /// branch.
    /// </summary>
    private bool ReadBlockHeader() {
        literalTable.Nodes = null;
        distanceTable.Nodes = null;
        int type = ReadBits(3);
        if ((type & 1) != 0)
            lastBlock = true;
        type >>= 1;
        bool valid;
        if (type == 0) {
            huffmanBlock = false;
            valid = ReadStoredLength();
        } else if (type == 1) {
            huffmanBlock = true;
            UseFixedTables();
            valid = true;
        } else if (type == 2) {
            huffmanBlock = true;
            valid = ReadDynamicTables();
        } else {
            valid = false;
        }
        if (!valid) {
            blockDone = lastBlock = true;
            return false;
        }
        blockDone = false;
        return true;
    }

    /// <summary>
    /// Reads the little-endian 16-bit length, then consumes the two complement bytes that follow
    /// it.
    /// </summary>
    private bool ReadStoredLength() {
        int b;
        // Stored data starts on a byte boundary, so the partial byte's bits are dropped; whole
        // bytes still buffered are read first.
        bitBuffer >>= bitCount & 7;
        bitCount -= bitCount & 7;
        if ((b = ReadBits(8)) == -1)
            return false;
        storedRemaining = b & 255;
        if ((b = ReadBits(8)) == -1)
            return false;
        storedRemaining |= (b & 255) << 8;
        if ((b = ReadBits(8)) == -1)
            return false;
        int complement = b & 255;
        if ((b = ReadBits(8)) == -1)
            return false;
        complement |= (b & 255) << 8;
        bitBuffer = 0;
        bitCount = 0;
        return true;
    }

    /// <summary>
    /// The shared static arrays are only read here. BuildTable always allocates fresh arrays, so
    /// these are never overwritten.
    /// </summary>
    private void UseFixedTables() {
        literalTable.Nodes = fixedLiteralTable.Nodes;
        literalTable.MaxBits = fixedLiteralTable.MaxBits;
        distanceTable.Nodes = fixedDistanceTable.Nodes;
        distanceTable.MaxBits = fixedDistanceTable.MaxBits;
    }

    /// <summary>
    /// Reads HLIT, HDIST and HCLEN, then the code-length code, then a single run-length coded
    /// sequence of lengths for both alphabets. For example, HLIT 29 gives 286 literal codes.
    /// Returns false on end of input or bad counts.
    /// </summary>
    private bool ReadDynamicTables() {
        int literalCount, distanceCount, lengthCount;
        int[] lengths = new int[19];
        int read;
        int i, repeat, previous, symbol;
        InflaterStream.HuffmanTable codeLengthTable = default;
        if ((read = ReadBits(5)) == -1)
            return false;
        literalCount = read;
        literalCount += 257;
        if ((read = ReadBits(5)) == -1)
            return false;
        distanceCount = read;
        distanceCount++;
        if ((read = ReadBits(4)) == -1)
            return false;
        lengthCount = read;
        lengthCount += 4;
        // Five bits cap literalCount at 288, but distanceCount can reach 32, which is above the 30
        // allowed.
        if (literalCount > 288 || (distanceCount > 30 || lengthCount > 19))
            return false;
        for (i = 0; i < 19; i++)
            lengths[i] = 0;
        for (i = 0; i < lengthCount; i++) {
            int value;
            lengths[codeLengthOrder[i]] = value = ReadBits(3);
            if (value == -1)
                return false;
        }
        BuildTable(lengths, 0, 19, ref codeLengthTable);
        previous = 0;
        repeat = 0;
        i = 0;
        while (i < literalCount + distanceCount) {
            if ((symbol = DecodeSymbol(codeLengthTable)) == -1)
                return false;
            // Symbol 16 repeats the previous length 3 to 6 times (2 extra bits plus 3). Symbols 17
            // and 18 write runs of 3 to 10 and 11 to 138 zeros. Each run is bounds-checked so it
            // cannot overrun codeLengths, and a run may cross from the literal lengths into the
            // distance lengths.
            if (symbol == 16) {
                if ((repeat = ReadBits(2)) == -1)
                    return false;
                repeat += 3;
                if (i + repeat > literalCount + distanceCount)
                    return false;
                while (repeat-- > 0)
                    codeLengths[i++] = previous;
            } else if (symbol == 17) {
                if ((repeat = ReadBits(3)) == -1)
                    return false;
                repeat += 3;
                if (i + repeat > literalCount + distanceCount)
                    return false;
                // Resetting previous means a 16 that follows repeats zero.
                previous = 0;
                while (repeat-- > 0)
                    codeLengths[i++] = 0;
            } else if (symbol == 18) {
                if ((repeat = ReadBits(7)) == -1)
                    return false;
                repeat += 11;
                if (i + repeat > literalCount + distanceCount)
                    return false;
                previous = 0;
                while (repeat-- > 0)
                    codeLengths[i++] = 0;
            } else {
                codeLengths[i++] = previous = symbol;
            }
        }
        // Splits the single sequence: the first literalCount entries build the literal/length
        // table and the remaining entries build the distance table.
        BuildTable(codeLengths, 0, literalCount, ref literalTable);
        BuildTable(codeLengths, literalCount, distanceCount, ref distanceTable);
        return true;
    }

    /// <summary>
    /// Builds a direct lookup of 2^MaxBits entries indexed by the next MaxBits input bits.
    /// Canonical codes are assigned by length, then by symbol. Each code is bit-reversed because
    /// bits arrive low first, and it is stored every 2^length slots so any trailing bits still
    /// match. Lengths A=1, B=2, C=2 give codes 0, 10 and 11: A fills slots 0 and 2, B (reversed to
    /// 01) fills slot 1, and C fills slot 3. Unfilled slots keep length 0.
    /// </summary>
    private void BuildTable(int[] lengths, int offset, int count, ref InflaterStream.HuffmanTable table) {
        table.MaxBits = 0;
        int i = 0;
        while (i < count) {
            if (lengths[i + offset] > table.MaxBits)
                table.MaxBits = lengths[i + offset];
            i++;
        }
        int index, bits, code, step, reversed, rest;
        int size = 1 << table.MaxBits;
        table.Nodes = new InflaterStream.HuffmanCode[size];
        bits = 1;
        code = 0;
        step = 2;
        while (bits <= table.MaxBits) {
            i = 0;
            while (i < count) {
                if (lengths[i + offset] == bits) {
                    reversed = 0;
                    rest = code;
                    index = 0;
                    while (index < bits) {
                        reversed = reversed << 1 | rest & 1;
                        rest >>= 1;
                        index++;
                    }
                    index = reversed;
                    while (index < size) {
                        table.Nodes[index].Length6 = (ushort)bits;
                        table.Nodes[index].Value = (ushort)i;
                        index += step;
                    }
                    code++;
                }
                i++;
            }
            bits++;
            // Canonical rule: the first code of the next length is one more than the previous
            // code, shifted left by one.
            code <<= 1;
            step <<= 1;
        }
    }

    /// <summary>
    /// Peeks MaxBits bits to index the table but consumes only the matched code's length. End of
    /// input is tolerated while topping up, because the last code may be shorter than MaxBits.
    /// Returns -1 when there are too few bits or the slot is empty.
    /// </summary>
    private int DecodeSymbol(InflaterStream.HuffmanTable table) {
        while (bitCount < table.MaxBits) {
            int next;
            if ((next = input.ReadByte()) == -1)
                break;
            bitBuffer |= next << bitCount;
            bitCount += 8;
        }
        InflaterStream.HuffmanCode entry = table.Nodes[bitBuffer & (1 << table.MaxBits) - 1];
        if (bitCount == 0 || bitCount < entry.Length6 || entry.Length6 == 0)
            return -1;
        bitBuffer >>= entry.Length6;
        bitCount -= entry.Length6;
        return entry.Value;
    }

    /// <summary>
    /// Returns count bits, low bit first. With bitBuffer 0b1101 and bitCount 4, ReadBits(3) returns
    /// 5 and leaves bitBuffer at 1 with bitCount 1. At end of input it returns -1 and consumes no
    /// bits.
    /// </summary>
    private int ReadBits(int count) {
        int value;
        while (bitCount < count) {
            int next;
            if ((next = input.ReadByte()) == -1)
                return -1;
            bitBuffer |= next << bitCount;
            bitCount += 8;
        }
        value = bitBuffer & (1 << count) - 1;
        bitBuffer >>= count;
        bitCount -= count;
        return value;
    }

    public override void Flush() { }
    public override long Seek(long offset, System.IO.SeekOrigin origin) => 0L;
    public override void SetLength(long value) { }

    /// <summary>
    /// Pulls bytes one at a time through ReadOneByte so the predictor decoder applies. Returns
    /// fewer than count at the end of the data, and 0 once closed.
    /// </summary>
    public override int Read(byte[] buffer, int offset, int count) {
        int read = 0;
        if (!closed) {
            for (int i = 0; i < count; i++) {
                int value = ReadOneByte();
                if (value == -1)
                    break;
                read++;
                buffer[offset + i] = (byte)value;
            }
        }
        return read;
    }

    public override void Write(byte[] buffer, int offset, int count) { }

    public override bool CanRead => true;
    public override bool CanSeek => false;
    public override bool CanWrite => false;
    public override long Length => 0L;
    public override long Position {
        get => 0L;
        set => position = value;
    }

    /// <summary>
    /// Length6 is the code length in bits, with 0 marking an unused slot. Value is the decoded
    /// symbol.
    /// </summary>
    public struct HuffmanCode {
        public ushort Length6;
        public ushort Value;

        public HuffmanCode(ushort length, ushort value) {
            Length6 = length;
            Value = value;
        }

        public bool IsSameAs(InflaterStream.HuffmanCode other) => Length6 != other.Length6 ? false : Value == other.Value;
    }

    public struct HuffmanTable {
        public InflaterStream.HuffmanCode[] Nodes;
        public int MaxBits;

        public HuffmanTable(InflaterStream.HuffmanCode[] nodes, int maxBits) {
            Nodes = nodes;
            MaxBits = maxBits;
        }
    }

    /// <summary>
    /// The decoded value is BaseLength plus ExtraBits bits read from the input.
    /// </summary>
    public struct LengthPair {
        public int ExtraBits;
        public int BaseLength;

        public LengthPair(int extraBits, int baseLength) {
            ExtraBits = extraBits;
            BaseLength = baseLength;
        }
    }
}
