/*
 * Inflates a zlib-wrapped DEFLATE stream one byte at a time and exposes it as a read-only Stream.
 * ReadZlibHeader resets the decoder and checks the two-byte header. Read then pulls bytes through
 * ReadDecodedByte, which uses a WindowFilter when a predictor other than 1 was given and otherwise
 * uses ReadNextByte. Output is made on demand: ReadNextByte hands out pending bytes from a 32 KB
 * ring window, and when none are left DecodeNext reads a block header if one is due, then produces
 * one literal, one match copy or one stored chunk. ReadBits and DecodeSymbol share the
 * bitBuffer/bitCount pair and read bits least-significant first. Huffman codes are looked up in
 * flat tables built by BuildTable or taken from the static fixed tables. Decoding failures set
 * needBlockHeader and finalBlock, after which reads return -1.
 */
using System.IO;

namespace Compression
{
    internal class InflateStream : System.IO.Stream
    {
        /// <summary>
        /// One slot of a flat Huffman lookup table. CodeLength is how many input bits the matched
        /// code uses and Value is the decoded symbol. A CodeLength of 0 marks a slot that no code
        /// reaches, and DecodeSymbol reports such a slot as -1.
        /// </summary>
        public struct HuffmanEntry
        {
            public ushort CodeLength;
            public ushort Value;

            public HuffmanEntry(ushort codeLength, ushort value)
            {
                CodeLength = codeLength;
                Value = value;
            }
        }

        /// <summary>
        /// Order in which a dynamic block lists the 3-bit lengths of the code-length alphabet.
        /// ReadDynamicTables stores the i-th length it reads at index CodeLengthOrder[i], so the
        /// first value belongs to symbol 16, and symbols past the transmitted count keep length 0.
        /// </summary>
        private static int[] CodeLengthOrder;

        /// <summary>
        /// Indexed by literal/length symbol minus 257. A match length is BaseValue plus ExtraBits
        /// further input bits. Example: symbol 266 is index 9, which holds (1, 13), so one extra
        /// bit gives a length of 13 or 14.
        /// </summary>
        private static CodeBase[] LengthCodes;

        /// <summary>
        /// Indexed directly by the decoded distance symbol. The distance is BaseValue plus
        /// ExtraBits input bits; for example symbol 4 holds (1, 5), which gives 5 or 6 bytes back.
        /// </summary>
        private static CodeBase[] DistanceCodes;

        /// <summary>
        /// Prebuilt lookup for block type 1, in the same layout BuildTable produces. The slot index
        /// is the next 9 input bits in read order, and a 7- or 8-bit code fills every slot that
        /// shares its low bits.
        /// </summary>
        private static HuffmanEntry[] FixedLiteralEntries;

        /// <summary>
        /// Fixed 5-bit distance lookup. Its slots with CodeLength 0 make DecodeSymbol return -1 if
        /// the input selects them.
        /// </summary>
        private static HuffmanEntry[] FixedDistanceEntries;

        /// <summary>
        /// Pairs the fixed entry arrays with their lookup widths. UseFixedTables copies these
        /// fields into the per-instance tables.
        /// </summary>
        private static HuffmanTable FixedLiteralTable;

        private static HuffmanTable FixedDistanceTable;

        /// <summary>
        /// Compressed input. Every header bit, Huffman code and stored byte is taken from it with
        /// single ReadByte calls, so its position always tracks the decoder.
        /// </summary>
        protected Stream BaseStream;

        /// <summary>
        /// While true, Read returns 0 without touching the decoder.
        /// </summary>
        private bool readDisabled;

        private InflateMode mode;

        /// <summary>
        /// Non-null only when a predictor other than 1 was given. ReadDecodedByte then returns the
        /// filter's result instead of the raw inflated byte.
        /// </summary>
        private WindowFilter filter;

        /// <summary>
        /// Ring index into window. It is both the next byte ReadNextByte hands out and the place
        /// where DecodeNext writes new output; these are the same because decoding only runs once
        /// pendingCount is 0.
        /// </summary>
        private int windowPosition;

        /// <summary>
        /// Count of decoded bytes from windowPosition onward that have not yet been returned. When
        /// it reaches 0, ReadNextByte calls DecodeNext again.
        /// </summary>
        private int pendingCount;

        /// <summary>
        /// Input bits not yet consumed, with the next bit in bit 0. Each new byte is ORed in above
        /// the bits already held.
        /// </summary>
        private int bitBuffer;

        /// <summary>
        /// Number of valid low bits in bitBuffer.
        /// </summary>
        private int bitCount;

        /// <summary>
        /// 32768-byte history ring, wrapped with the mask 32767. It holds the pending output and
        /// also the earlier output that match copies read from.
        /// </summary>
        private byte[] window;

        /// <summary>
        /// Receives a dynamic block's literal and distance code lengths as one run. The 318 slots
        /// cover the largest counts ReadDynamicTables accepts, 288 + 30.
        /// </summary>
        private int[] codeLengths;

        /// <summary>
        /// Literal/length table for the current block. It points at the fixed table for type 1, is
        /// rebuilt for each type 2 block, and is cleared at each block header.
        /// </summary>
        private HuffmanTable literalTable;

        private HuffmanTable distanceTable;

        /// <summary>
        /// True for Huffman-coded blocks (types 1 and 2). False for stored blocks, which DecodeNext
        /// copies straight from BaseStream.
        /// </summary>
        private bool compressedBlock;

        /// <summary>
        /// Bytes of the current stored block still to be copied, starting from the block's 16-bit
        /// length.
        /// </summary>
        private int storedRemaining;

        /// <summary>
        /// True when the next DecodeNext must begin by reading a block header. It is set after an
        /// end-of-block symbol, after a stored block is used up, and on any failure.
        /// </summary>
        private bool needBlockHeader;

        /// <summary>
        /// Set by a header's final-block bit and also on any failure. Together with needBlockHeader
        /// it marks the end of data, so ReadNextByte returns -1.
        /// </summary>
        private bool finalBlock;

        /// <summary>
        /// Adds a WindowFilter on top of the plain decoder unless predictor is 1. The filter
        /// receives this instance together with colors, bitsPerComponent and columns.
        /// </summary>
        public InflateStream(System.IO.Stream stream, int predictor, int colors, int bitsPerComponent, int columns)
            : this(stream)
        {
            if (predictor != 1)
            {
                filter = new WindowFilter(this, predictor, colors, bitsPerComponent, columns);
            }
            else
            {
                filter = null;
            }
            literalTable.Entries = null;
            distanceTable.Entries = null;
        }

        /// <summary>
        /// Flat lookup table. Entries has 1 &lt;&lt; MaxBits slots indexed by the next MaxBits
        /// input bits, so one array access decodes any code up to MaxBits long.
        /// </summary>
        public struct HuffmanTable
        {
            public HuffmanEntry[] Entries;

            public int MaxBits;

            public HuffmanTable(HuffmanEntry[] entries, int maxBits)
            {
                Entries = entries;
                MaxBits = maxBits;
            }
        }

        /// <summary>
        /// Base value and extra-bit count for one length or distance symbol.
        /// </summary>
        public struct CodeBase
        {
            public int ExtraBits;

            public int BaseValue;

            public CodeBase(int extraBits, int baseValue)
            {
                ExtraBits = extraBits;
                BaseValue = baseValue;
            }
        }

        internal enum InflateMode
        {
            Disabled,
            Enabled
        }

        public HuffmanEntry EmptyEntry = new HuffmanEntry(0, 0);

        /// <summary>
        /// Allocates only the window and the code-length buffer. The decoding flags keep their
        /// default values until ReadZlibHeader sets them.
        /// </summary>
        public InflateStream(System.IO.Stream stream)
        {
            BaseStream = stream;
            window = new byte[32768];
            codeLengths = new int[318];
        }

        internal InflateMode Mode
        {
            set
            {
                mode = value;
            }
        }

        /// <summary>
        /// Resets all decoding state, then checks the two-byte zlib header. finalBlock is cleared
        /// only when every check passes. Otherwise needBlockHeader and finalBlock both stay true,
        /// and every later read returns -1 at once.
        /// </summary>
        public void ReadZlibHeader()
        {
            windowPosition = 0;
            pendingCount = 0;
            bitBuffer = 0;
            bitCount = 0;
            compressedBlock = false;
            needBlockHeader = true;
            finalBlock = true;
            // Seeking to 0 lets a reused stream restart at its header. A non-seekable stream is
            // read from its current position.
            if (BaseStream.CanSeek)
            {
                BaseStream.Seek(0L, System.IO.SeekOrigin.Begin);
            }
            this.finalBlock = (this.needBlockHeader = true);
            int first = BaseStream.ReadByte();
            int second = BaseStream.ReadByte();
            if (first == -1)
            {
                return;
            }
            if (second == -1)
            {
                return;
            }
            // The low four bits of the first byte must be compression method 8.
            if ((first & 15) != 8)
            {
                return;
            }
            // Read as a big-endian 16-bit number, the two bytes must be a multiple of 31. For
            // example, 0x78 0x9C gives 30876, which is 31 × 996.
            if (((first << 8) + second) % 31 != 0)
            {
                return;
            }
            // Bit 5 of the second byte flags a preset dictionary, and a header with it set is
            // rejected.
            if ((second & 32) != 0)
            {
                return;
            }
            finalBlock = false;
        }

        /// <summary>
        /// Byte source used by Read. It goes through the filter when one exists and otherwise works
        /// exactly like ReadNextByte. It returns -1 at end of data.
        /// </summary>
        public int ReadDecodedByte()
        {
            try
            {
                if (filter != null)
                {
                    return filter.method_0();
                }
                while (pendingCount == 0)
                {
                    if (needBlockHeader && finalBlock)
                    {
                        return -1;
                    }
                    DecodeNext();
                }
                int result = window[windowPosition];
                windowPosition = (windowPosition + 1 & 32767);
                pendingCount--;
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the next inflated byte, or -1 once a header is due and the last block has ended
        /// or decoding has failed. It loops because one DecodeNext call can produce no bytes, for
        /// example at an end-of-block symbol or a zero-length stored block.
        /// </summary>
        public int ReadNextByte()
        {
            while (pendingCount == 0)
            {
                if (needBlockHeader && finalBlock)
                {
                    return -1;
                }
                DecodeNext();
            }
            int result = window[windowPosition];
            // The mask wraps the ring, so the byte after position 32767 is read from position 0.
            windowPosition = (windowPosition + 1 & 32767);
            pendingCount--;
            return result;
        }

        /// <summary>
        /// Produces the next run of output starting at windowPosition and sets pendingCount to its
        /// size. The run is one byte for a literal, length bytes for a match, up to 32768 bytes for
        /// a stored chunk, or 0 at end of block or on failure.
        /// </summary>
        private void DecodeNext()
        {
            // A failed header has already set both end flags, so there is nothing more to do.
            if (needBlockHeader && !ReadBlockHeader())
            {
                return;
            }
            if (compressedBlock)
            {
                int symbol = DecodeSymbol(literalTable);
                if (symbol != -1)
                {
                    // The literal is placed at windowPosition, exactly where ReadNextByte reads
                    // next.
                    if (symbol < 256)
                    {
                        window[windowPosition] = (byte)symbol;
                        pendingCount = 1;
                        return;
                    }
                    // End of block gives no output; the next call reads a new header.
                    if (symbol == 256)
                    {
                        needBlockHeader = true;
                        pendingCount = 0;
                        return;
                    }
                    // Symbols from 257 upward are match lengths, turned into LengthCodes indexes.
                    symbol -= 257;
                    int extra = LengthCodes[symbol].ExtraBits;
                    // The assignment replaces the extra-bit count with the value of those bits. A
                    // value of -1 means the input ran out.
                    if (extra > 0 && (extra = ReadBits(extra)) == -1)
                    {
                        finalBlock = (this.needBlockHeader = true);
                        pendingCount = 0;
                        return;
                    }
                    int length = LengthCodes[symbol].BaseValue + extra;
                    symbol = DecodeSymbol(distanceTable);
                    if (symbol != -1)
                    {
                        extra = DistanceCodes[symbol].ExtraBits;
                        if (extra > 0 && (extra = ReadBits(extra)) == -1)
                        {
                            finalBlock = (this.needBlockHeader = true);
                            pendingCount = 0;
                            return;
                        }
                        int distance = DistanceCodes[symbol].BaseValue + extra;
                        // The copy goes byte by byte so that overlapping copies work: with
                        // distance 1 and length 5, the previous byte is repeated five times. Both
                        // indexes wrap with the 32767 mask.
                        int target = windowPosition;
                        int source = windowPosition - distance & 32767;
                        for (int i = 0; i < length; i++)
                        {
                            window[target] = window[source];
                            target = (target + 1 & 32767);
                            source = (source + 1 & 32767);
                        }
                        pendingCount = length;
                        return;
                    }
                }
                // Reached when a literal/length or distance symbol fails to decode, which ends
                // decoding.
                finalBlock = (this.needBlockHeader = true);
                pendingCount = 0;
                return;
            }
            // Stored block: at most one window's worth is copied per call. A 40000-byte block is
            // served as 32768 bytes and then 7232 bytes.
            int toRead = (storedRemaining < 32768) ? storedRemaining : 32768;
            int readCount = 0;
            int position = windowPosition;
            while (readCount < toRead)
            {
                int value = BaseStream.ReadByte();
                if (value == -1)
                {
                    // Truncated input ends decoding, but bytes already copied in this pass are
                    // still handed out through pendingCount.
                    finalBlock = (this.needBlockHeader = true);
                    break;
                }
                window[position] = (byte)(value & 255);
                readCount++;
                position = (position + 1 & 32767);
            }
            pendingCount = readCount;
            storedRemaining -= toRead;
            // A zero-length stored block ends here straight away, with toRead 0 and no output, and
            // the next call reads a header.
            if (storedRemaining == 0)
            {
                needBlockHeader = true;
            }
        }

        /// <summary>
        /// Reads the 3-bit block header, with bit 0 as the final flag and bits 1–2 as the type, and
        /// prepares the block. It returns false and sets both end flags on truncated input, type 3,
        /// or bad dynamic tables.
        /// </summary>
        private bool ReadBlockHeader()
        {
            literalTable.Entries = null;
            distanceTable.Entries = null;
            // Example: header bits with value 5 have the final bit set, and 5 >> 1 = 2 selects a
            // dynamic block.
            int header = ReadBits(3);
            if ((header & 1) != 0)
            {
                finalBlock = true;
            }
            // The final-block flag is only ever set here, never cleared, so it stays true for the
            // rest of the stream.
            header >>= 1;
            bool ok;
            if (header == 0)
            {
                compressedBlock = false;
                // Stored data starts on a byte boundary, so the leftover bits of the partly used
                // byte are dropped. After this bitCount is a multiple of 8, so each ReadBits(8)
                // below returns one whole input byte.
                bitBuffer >>= bitCount & 7;
                bitCount -= bitCount & 7;
                int value;
                ok = (value = ReadBits(8)) != -1;
                if (ok)
                {
                    // The stored length is little-endian: the low byte comes first.
                    storedRemaining = (value & 255);
                    ok = (value = ReadBits(8)) != -1;
                }
                if (ok)
                {
                    storedRemaining |= (value & 255) << 8;
                    ok = (value = ReadBits(8)) != -1;
                }
                // The following two bytes, a one's-complement copy of the length, are read so that
                // the input moves past them.
                int complement = 0;
                if (ok)
                {
                    complement = value & 255;
                    ok = (value = ReadBits(8)) != -1;
                }
                if (ok)
                {
                    complement |= (value & 255) << 8;
                    // The bit buffer is emptied because DecodeNext reads stored bytes straight
                    // from BaseStream and bypasses the buffer.
                    bitBuffer = 0;
                    bitCount = 0;
                }
            }
            else if (header == 1)
            {
                compressedBlock = true;
                UseFixedTables();
                ok = true;
            }
            else if (header == 2)
            {
                compressedBlock = true;
                ok = ReadDynamicTables();
            }
            else
            {
                ok = false;
            }
            if (ok)
            {
                needBlockHeader = false;
                return true;
            }
            finalBlock = (this.needBlockHeader = true);
            return false;
        }

        /// <summary>
        /// Points the instance tables at the shared static arrays. BuildTable assigns a fresh
        /// Entries array rather than filling the old one, so the static arrays are not written
        /// through these fields.
        /// </summary>
        private void UseFixedTables()
        {
            literalTable.Entries = FixedLiteralTable.Entries;
            literalTable.MaxBits = FixedLiteralTable.MaxBits;
            distanceTable.Entries = FixedDistanceTable.Entries;
            distanceTable.MaxBits = FixedDistanceTable.MaxBits;
        }

        /// <summary>
        /// Reads a dynamic block's code description: three counts, the code-length code, then the
        /// literal and distance lengths, from which literalTable and distanceTable are built. It
        /// returns false on truncated input, counts out of range, an undecodable code, or a repeat
        /// that runs past the end.
        /// </summary>
        private bool ReadDynamicTables()
        {
            int[] lengths = new int[19];
            HuffmanTable codeTable = default(HuffmanTable);
            codeTable.Entries = null;
            int literalCount;
            if ((literalCount = ReadBits(5)) == -1)
            {
                return false;
            }
            // For example, a 5-bit value of 29 gives 286 literal/length codes. The distance count
            // adds 1 and the code-length count adds 4.
            literalCount += 257;
            int distanceCount;
            if ((distanceCount = ReadBits(5)) == -1)
            {
                return false;
            }
            distanceCount++;
            int codeLengthCount;
            if ((codeLengthCount = ReadBits(4)) == -1)
            {
                return false;
            }
            codeLengthCount += 4;
            if (literalCount > 288 || distanceCount > 30 || codeLengthCount > 19)
            {
                codeTable.Entries = null;
                return false;
            }
            for (int i = 0; i < 19; i++)
            {
                lengths[i] = 0;
            }
            for (int i = 0; i < codeLengthCount; i++)
            {
                if ((lengths[CodeLengthOrder[i]] = ReadBits(3)) == -1)
                {
                    return false;
                }
            }
            // Builds the table for the 19-symbol code-length alphabet, which decodes the run of
            // lengths below.
            BuildTable(lengths, 0, 19, ref codeTable);
            int previous = 0;
            int repeat = 0;
            int index = 0;
            // Literal and distance lengths form one sequence, so a repeat can run from the last
            // literal lengths into the first distance lengths. The two are split at literalCount
            // afterwards.
            int total = literalCount + distanceCount;
            while (index < total)
            {
                int symbol;
                if ((symbol = DecodeSymbol(codeTable)) == -1)
                {
                    return false;
                }
                // Symbol 16 repeats the previous length 3 to 6 times, using 2 extra bits. At the
                // start of the run the previous length is 0.
                if (symbol == 16)
                {
                    if ((repeat = ReadBits(2)) == -1)
                    {
                        return false;
                    }
                    repeat += 3;
                    // This check keeps every write below total, and therefore inside codeLengths.
                    if (index + repeat > total)
                    {
                        return false;
                    }
                    while (repeat > 0)
                    {
                        codeLengths[index++] = previous;
                        repeat--;
                    }
                }
                else if (symbol == 17)
                {
                    if ((repeat = ReadBits(3)) == -1)
                    {
                        return false;
                    }
                    repeat += 3;
                    if (index + repeat > total)
                    {
                        return false;
                    }
                    previous = 0;
                    while (repeat > 0)
                    {
                        codeLengths[index++] = 0;
                        repeat--;
                    }
                }
                else if (symbol == 18)
                {
                    if ((repeat = ReadBits(7)) == -1)
                    {
                        return false;
                    }
                    repeat += 11;
                    if (index + repeat > total)
                    {
                        return false;
                    }
                    previous = 0;
                    while (repeat > 0)
                    {
                        codeLengths[index++] = 0;
                        repeat--;
                    }
                }
                else
                {
                    // Symbols 0 to 15 are code lengths written directly, and each becomes the
                    // value a following 16 repeats.
                    codeLengths[index++] = (previous = symbol);
                }
            }
            // Both tables read from the shared codeLengths buffer, so they must be built before
            // the next dynamic block overwrites it.
            BuildTable(codeLengths, 0, literalCount, ref literalTable);
            BuildTable(codeLengths, literalCount, distanceCount, ref distanceTable);
            codeTable.Entries = null;
            return true;
        }

        /// <summary>
        /// Builds a canonical Huffman lookup. Codes are assigned by increasing length, and within
        /// one length by symbol index, and each code is stored bit-reversed because input bits
        /// arrive least-significant first. Example: lengths {2,1,3,3} for symbols 0–3 give symbol 1
        /// code 0 (slots 0,2,4,6), symbol 0 code 10 (slots 1,5), symbol 2 code 110 (slot 3), and
        /// symbol 3 code 111 (slot 7).
        /// </summary>
        private void BuildTable(int[] lengths, int offset, int count, ref HuffmanTable table)
        {
            table.MaxBits = 0;
            for (int i = 0; i < count; i++)
            {
                if (lengths[i + offset] > table.MaxBits)
                {
                    table.MaxBits = lengths[i + offset];
                }
            }
            // When all lengths are 0, MaxBits is 0 and the table has a single empty slot, so every
            // lookup fails.
            int size = 1 << table.MaxBits;
            table.Entries = new HuffmanEntry[size];
            for (int i = 0; i < size; i++)
            {
                table.Entries[i].CodeLength = 0;
                table.Entries[i].Value = 0;
            }
            int bits = 1;
            int code = 0;
            int step = 2;
            while (bits <= table.MaxBits)
            {
                for (int i = 0; i < count; i++)
                {
                    if (lengths[i + offset] == bits)
                    {
                        // Reverses the low bits bits of code; for example, code 6 (110) with 3
                        // bits becomes 011, which is 3.
                        int reversed = 0;
                        int remaining = code;
                        for (int k = 0; k < bits; k++)
                        {
                            reversed = (reversed << 1 | (remaining & 1));
                            remaining >>= 1;
                        }
                        // Fills every slot whose low bits equal the reversed code; step is 1 <<
                        // bits, so the higher, unused index bits take every possible value.
                        for (int k = reversed; k < size; k += step)
                        {
                            table.Entries[k].CodeLength = (ushort)bits;
                            table.Entries[k].Value = (ushort)i;
                        }
                        code++;
                    }
                }
                bits++;
                // The first code of the next length is the code after the last one used, doubled.
                code <<= 1;
                step <<= 1;
            }
        }

        /// <summary>
        /// Looks up the next MaxBits bits but consumes only the matched code's CodeLength bits. It
        /// returns -1 when no bits are left, when the slot is empty, or when the code is longer
        /// than the bits available.
        /// </summary>
        private int DecodeSymbol(HuffmanTable table)
        {
            // At end of input the loop stops instead of failing, so a short final code can still
            // decode when fewer than MaxBits bits remain. The missing high bits read as 0.
            while (bitCount < table.MaxBits)
            {
                int value;
                if ((value = BaseStream.ReadByte()) == -1)
                {
                    break;
                }
                bitBuffer |= (value & 255) << bitCount;
                bitCount += 8;
            }
            HuffmanEntry entry = table.Entries[bitBuffer & (1 << table.MaxBits) - 1];
            if (bitCount == 0 || bitCount < (int)entry.CodeLength || entry.CodeLength == 0)
            {
                return -1;
            }
            bitBuffer >>= (int)entry.CodeLength;
            bitCount -= (int)entry.CodeLength;
            return (int)entry.Value;
        }

        /// <summary>
        /// Returns the next count bits, least-significant first. Example: with an empty buffer and
        /// next byte 0xB5, ReadBits(3) returns 5 and leaves 0x16 as 5 buffered bits.
        /// </summary>
        private int ReadBits(int count)
        {
            while (bitCount < count)
            {
                int value;
                if ((value = BaseStream.ReadByte()) == -1)
                {
                    // Returns -1 without consuming anything; the bits already gathered stay in the
                    // buffer.
                    return -1;
                }
                bitBuffer |= (value & 255) << bitCount;
                bitCount += 8;
            }
            int result = bitBuffer & (1 << count) - 1;
            bitBuffer >>= count;
            bitCount -= count;
            return result;
        }

        /// <summary>
        /// Does nothing, because the stream has no write side.
        /// </summary>
        public override void Flush()
        {
        }

        /// <summary>
        /// Returns 0 and leaves the position unchanged.
        /// </summary>
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return 0L;
        }

        public override void SetLength(long value)
        {
        }

        /// <summary>
        /// Copies decoded bytes until count is reached or ReadDecodedByte returns -1. It returns
        /// how many bytes were stored, which is 0 at end of data or while readDisabled is set.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = 0;
            if (!this.readDisabled)
            {
                for (int i = 0; i < count; i++)
                {
                    int value = ReadDecodedByte();
                    if (value == -1)
                    {
                        break;
                    }
                    read++;
                    buffer[offset + i] = (byte)value;
                }
            }
            return read;
        }

        /// <summary>
        /// Does nothing; CanWrite is false.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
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

        /// <summary>
        /// Length and Position always report 0, and setting Position has no effect.
        /// </summary>
        public override long Length
        {
            get { return 0L; }
        }

        public override long Position
        {
            get
            {
                return 0L;
            }
            set
            {
            }
        }

        /// <summary>
        /// Fills the static tables once, before first use.
        /// </summary>
        static InflateStream()
        {
            CodeLengthOrder = new int[]
            {
                16,
                17,
                18,
                0,
                8,
                7,
                9,
                6,
                10,
                5,
                11,
                4,
                12,
                3,
                13,
                2,
                14,
                1,
                15
            };
            // There are 31 entries, for symbols 257 to 287. The last three all give a length of
            // 258 with no extra bits, so symbols 286 and 287 decode the same as 285.
            LengthCodes = new CodeBase[]
            {
                new CodeBase(0, 3),
                new CodeBase(0, 4),
                new CodeBase(0, 5),
                new CodeBase(0, 6),
                new CodeBase(0, 7),
                new CodeBase(0, 8),
                new CodeBase(0, 9),
                new CodeBase(0, 10),
                new CodeBase(1, 11),
                new CodeBase(1, 13),
                new CodeBase(1, 15),
                new CodeBase(1, 17),
                new CodeBase(2, 19),
                new CodeBase(2, 23),
                new CodeBase(2, 27),
                new CodeBase(2, 31),
                new CodeBase(3, 35),
                new CodeBase(3, 43),
                new CodeBase(3, 51),
                new CodeBase(3, 59),
                new CodeBase(4, 67),
                new CodeBase(4, 83),
                new CodeBase(4, 99),
                new CodeBase(4, 115),
                new CodeBase(5, 131),
                new CodeBase(5, 163),
                new CodeBase(5, 195),
                new CodeBase(5, 227),
                new CodeBase(0, 258),
                new CodeBase(0, 258),
                new CodeBase(0, 258)
            };
            // There are 30 entries, for distance symbols 0 to 29. The largest distance is 24577
            // plus 13 extra bits, which is 32768, the size of the window.
            DistanceCodes = new CodeBase[]
            {
                new CodeBase(0, 1),
                new CodeBase(0, 2),
                new CodeBase(0, 3),
                new CodeBase(0, 4),
                new CodeBase(1, 5),
                new CodeBase(1, 7),
                new CodeBase(2, 9),
                new CodeBase(2, 13),
                new CodeBase(3, 17),
                new CodeBase(3, 25),
                new CodeBase(4, 33),
                new CodeBase(4, 49),
                new CodeBase(5, 65),
                new CodeBase(5, 97),
                new CodeBase(6, 129),
                new CodeBase(6, 193),
                new CodeBase(7, 257),
                new CodeBase(7, 385),
                new CodeBase(8, 513),
                new CodeBase(8, 769),
                new CodeBase(9, 1025),
                new CodeBase(9, 1537),
                new CodeBase(10, 2049),
                new CodeBase(10, 3073),
                new CodeBase(11, 4097),
                new CodeBase(11, 6145),
                new CodeBase(12, 8193),
                new CodeBase(12, 12289),
                new CodeBase(13, 16385),
                new CodeBase(13, 24577)
            };
            // Listed in slot order, with the slot index taken from the next 9 input bits as read.
            // Slot 0 holds the 7-bit code for symbol 256, whose seven zero bits match no matter
            // what the two higher index bits are.
            FixedLiteralEntries = new HuffmanEntry[]
            {
                new HuffmanEntry(7, 256),
                new HuffmanEntry(8, 80),
                new HuffmanEntry(8, 16),
                new HuffmanEntry(8, 280),
                new HuffmanEntry(7, 272),
                new HuffmanEntry(8, 112),
                new HuffmanEntry(8, 48),
                new HuffmanEntry(9, 192),
                new HuffmanEntry(7, 264),
                new HuffmanEntry(8, 96),
                new HuffmanEntry(8, 32),
                new HuffmanEntry(9, 160),
                new HuffmanEntry(8, 0),
                new HuffmanEntry(8, 128),
                new HuffmanEntry(8, 64),
                new HuffmanEntry(9, 224),
                new HuffmanEntry(7, 260),
                new HuffmanEntry(8, 88),
                new HuffmanEntry(8, 24),
                new HuffmanEntry(9, 144),
                new HuffmanEntry(7, 276),
                new HuffmanEntry(8, 120),
                new HuffmanEntry(8, 56),
                new HuffmanEntry(9, 208),
                new HuffmanEntry(7, 268),
                new HuffmanEntry(8, 104),
                new HuffmanEntry(8, 40),
                new HuffmanEntry(9, 176),
                new HuffmanEntry(8, 8),
                new HuffmanEntry(8, 136),
                new HuffmanEntry(8, 72),
                new HuffmanEntry(9, 240),
                new HuffmanEntry(7, 258),
                new HuffmanEntry(8, 84),
                new HuffmanEntry(8, 20),
                new HuffmanEntry(8, 284),
                new HuffmanEntry(7, 274),
                new HuffmanEntry(8, 116),
                new HuffmanEntry(8, 52),
                new HuffmanEntry(9, 200),
                new HuffmanEntry(7, 266),
                new HuffmanEntry(8, 100),
                new HuffmanEntry(8, 36),
                new HuffmanEntry(9, 168),
                new HuffmanEntry(8, 4),
                new HuffmanEntry(8, 132),
                new HuffmanEntry(8, 68),
                new HuffmanEntry(9, 232),
                new HuffmanEntry(7, 262),
                new HuffmanEntry(8, 92),
                new HuffmanEntry(8, 28),
                new HuffmanEntry(9, 152),
                new HuffmanEntry(7, 278),
                new HuffmanEntry(8, 124),
                new HuffmanEntry(8, 60),
                new HuffmanEntry(9, 216),
                new HuffmanEntry(7, 270),
                new HuffmanEntry(8, 108),
                new HuffmanEntry(8, 44),
                new HuffmanEntry(9, 184),
                new HuffmanEntry(8, 12),
                new HuffmanEntry(8, 140),
                new HuffmanEntry(8, 76),
                new HuffmanEntry(9, 248),
                new HuffmanEntry(7, 257),
                new HuffmanEntry(8, 82),
                new HuffmanEntry(8, 18),
                new HuffmanEntry(8, 282),
                new HuffmanEntry(7, 273),
                new HuffmanEntry(8, 114),
                new HuffmanEntry(8, 50),
                new HuffmanEntry(9, 196),
                new HuffmanEntry(7, 265),
                new HuffmanEntry(8, 98),
                new HuffmanEntry(8, 34),
                new HuffmanEntry(9, 164),
                new HuffmanEntry(8, 2),
                new HuffmanEntry(8, 130),
                new HuffmanEntry(8, 66),
                new HuffmanEntry(9, 228),
                new HuffmanEntry(7, 261),
                new HuffmanEntry(8, 90),
                new HuffmanEntry(8, 26),
                new HuffmanEntry(9, 148),
                new HuffmanEntry(7, 277),
                new HuffmanEntry(8, 122),
                new HuffmanEntry(8, 58),
                new HuffmanEntry(9, 212),
                new HuffmanEntry(7, 269),
                new HuffmanEntry(8, 106),
                new HuffmanEntry(8, 42),
                new HuffmanEntry(9, 180),
                new HuffmanEntry(8, 10),
                new HuffmanEntry(8, 138),
                new HuffmanEntry(8, 74),
                new HuffmanEntry(9, 244),
                new HuffmanEntry(7, 259),
                new HuffmanEntry(8, 86),
                new HuffmanEntry(8, 22),
                new HuffmanEntry(8, 286),
                new HuffmanEntry(7, 275),
                new HuffmanEntry(8, 118),
                new HuffmanEntry(8, 54),
                new HuffmanEntry(9, 204),
                new HuffmanEntry(7, 267),
                new HuffmanEntry(8, 102),
                new HuffmanEntry(8, 38),
                new HuffmanEntry(9, 172),
                new HuffmanEntry(8, 6),
                new HuffmanEntry(8, 134),
                new HuffmanEntry(8, 70),
                new HuffmanEntry(9, 236),
                new HuffmanEntry(7, 263),
                new HuffmanEntry(8, 94),
                new HuffmanEntry(8, 30),
                new HuffmanEntry(9, 156),
                new HuffmanEntry(7, 279),
                new HuffmanEntry(8, 126),
                new HuffmanEntry(8, 62),
                new HuffmanEntry(9, 220),
                new HuffmanEntry(7, 271),
                new HuffmanEntry(8, 110),
                new HuffmanEntry(8, 46),
                new HuffmanEntry(9, 188),
                new HuffmanEntry(8, 14),
                new HuffmanEntry(8, 142),
                new HuffmanEntry(8, 78),
                new HuffmanEntry(9, 252),
                new HuffmanEntry(7, 256),
                new HuffmanEntry(8, 81),
                new HuffmanEntry(8, 17),
                new HuffmanEntry(8, 281),
                new HuffmanEntry(7, 272),
                new HuffmanEntry(8, 113),
                new HuffmanEntry(8, 49),
                new HuffmanEntry(9, 194),
                new HuffmanEntry(7, 264),
                new HuffmanEntry(8, 97),
                new HuffmanEntry(8, 33),
                new HuffmanEntry(9, 162),
                new HuffmanEntry(8, 1),
                new HuffmanEntry(8, 129),
                new HuffmanEntry(8, 65),
                new HuffmanEntry(9, 226),
                new HuffmanEntry(7, 260),
                new HuffmanEntry(8, 89),
                new HuffmanEntry(8, 25),
                new HuffmanEntry(9, 146),
                new HuffmanEntry(7, 276),
                new HuffmanEntry(8, 121),
                new HuffmanEntry(8, 57),
                new HuffmanEntry(9, 210),
                new HuffmanEntry(7, 268),
                new HuffmanEntry(8, 105),
                new HuffmanEntry(8, 41),
                new HuffmanEntry(9, 178),
                new HuffmanEntry(8, 9),
                new HuffmanEntry(8, 137),
                new HuffmanEntry(8, 73),
                new HuffmanEntry(9, 242),
                new HuffmanEntry(7, 258),
                new HuffmanEntry(8, 85),
                new HuffmanEntry(8, 21),
                new HuffmanEntry(8, 285),
                new HuffmanEntry(7, 274),
                new HuffmanEntry(8, 117),
                new HuffmanEntry(8, 53),
                new HuffmanEntry(9, 202),
                new HuffmanEntry(7, 266),
                new HuffmanEntry(8, 101),
                new HuffmanEntry(8, 37),
                new HuffmanEntry(9, 170),
                new HuffmanEntry(8, 5),
                new HuffmanEntry(8, 133),
                new HuffmanEntry(8, 69),
                new HuffmanEntry(9, 234),
                new HuffmanEntry(7, 262),
                new HuffmanEntry(8, 93),
                new HuffmanEntry(8, 29),
                new HuffmanEntry(9, 154),
                new HuffmanEntry(7, 278),
                new HuffmanEntry(8, 125),
                new HuffmanEntry(8, 61),
                new HuffmanEntry(9, 218),
                new HuffmanEntry(7, 270),
                new HuffmanEntry(8, 109),
                new HuffmanEntry(8, 45),
                new HuffmanEntry(9, 186),
                new HuffmanEntry(8, 13),
                new HuffmanEntry(8, 141),
                new HuffmanEntry(8, 77),
                new HuffmanEntry(9, 250),
                new HuffmanEntry(7, 257),
                new HuffmanEntry(8, 83),
                new HuffmanEntry(8, 19),
                new HuffmanEntry(8, 283),
                new HuffmanEntry(7, 273),
                new HuffmanEntry(8, 115),
                new HuffmanEntry(8, 51),
                new HuffmanEntry(9, 198),
                new HuffmanEntry(7, 265),
                new HuffmanEntry(8, 99),
                new HuffmanEntry(8, 35),
                new HuffmanEntry(9, 166),
                new HuffmanEntry(8, 3),
                new HuffmanEntry(8, 131),
                new HuffmanEntry(8, 67),
                new HuffmanEntry(9, 230),
                new HuffmanEntry(7, 261),
                new HuffmanEntry(8, 91),
                new HuffmanEntry(8, 27),
                new HuffmanEntry(9, 150),
                new HuffmanEntry(7, 277),
                new HuffmanEntry(8, 123),
                new HuffmanEntry(8, 59),
                new HuffmanEntry(9, 214),
                new HuffmanEntry(7, 269),
                new HuffmanEntry(8, 107),
                new HuffmanEntry(8, 43),
                new HuffmanEntry(9, 182),
                new HuffmanEntry(8, 11),
                new HuffmanEntry(8, 139),
                new HuffmanEntry(8, 75),
                new HuffmanEntry(9, 246),
                new HuffmanEntry(7, 259),
                new HuffmanEntry(8, 87),
                new HuffmanEntry(8, 23),
                new HuffmanEntry(8, 287),
                new HuffmanEntry(7, 275),
                new HuffmanEntry(8, 119),
                new HuffmanEntry(8, 55),
                new HuffmanEntry(9, 206),
                new HuffmanEntry(7, 267),
                new HuffmanEntry(8, 103),
                new HuffmanEntry(8, 39),
                new HuffmanEntry(9, 174),
                new HuffmanEntry(8, 7),
                new HuffmanEntry(8, 135),
                new HuffmanEntry(8, 71),
                new HuffmanEntry(9, 238),
                new HuffmanEntry(7, 263),
                new HuffmanEntry(8, 95),
                new HuffmanEntry(8, 31),
                new HuffmanEntry(9, 158),
                new HuffmanEntry(7, 279),
                new HuffmanEntry(8, 127),
                new HuffmanEntry(8, 63),
                new HuffmanEntry(9, 222),
                new HuffmanEntry(7, 271),
                new HuffmanEntry(8, 111),
                new HuffmanEntry(8, 47),
                new HuffmanEntry(9, 190),
                new HuffmanEntry(8, 15),
                new HuffmanEntry(8, 143),
                new HuffmanEntry(8, 79),
                new HuffmanEntry(9, 254),
                new HuffmanEntry(7, 256),
                new HuffmanEntry(8, 80),
                new HuffmanEntry(8, 16),
                new HuffmanEntry(8, 280),
                new HuffmanEntry(7, 272),
                new HuffmanEntry(8, 112),
                new HuffmanEntry(8, 48),
                new HuffmanEntry(9, 193),
                new HuffmanEntry(7, 264),
                new HuffmanEntry(8, 96),
                new HuffmanEntry(8, 32),
                new HuffmanEntry(9, 161),
                new HuffmanEntry(8, 0),
                new HuffmanEntry(8, 128),
                new HuffmanEntry(8, 64),
                new HuffmanEntry(9, 225),
                new HuffmanEntry(7, 260),
                new HuffmanEntry(8, 88),
                new HuffmanEntry(8, 24),
                new HuffmanEntry(9, 145),
                new HuffmanEntry(7, 276),
                new HuffmanEntry(8, 120),
                new HuffmanEntry(8, 56),
                new HuffmanEntry(9, 209),
                new HuffmanEntry(7, 268),
                new HuffmanEntry(8, 104),
                new HuffmanEntry(8, 40),
                new HuffmanEntry(9, 177),
                new HuffmanEntry(8, 8),
                new HuffmanEntry(8, 136),
                new HuffmanEntry(8, 72),
                new HuffmanEntry(9, 241),
                new HuffmanEntry(7, 258),
                new HuffmanEntry(8, 84),
                new HuffmanEntry(8, 20),
                new HuffmanEntry(8, 284),
                new HuffmanEntry(7, 274),
                new HuffmanEntry(8, 116),
                new HuffmanEntry(8, 52),
                new HuffmanEntry(9, 201),
                new HuffmanEntry(7, 266),
                new HuffmanEntry(8, 100),
                new HuffmanEntry(8, 36),
                new HuffmanEntry(9, 169),
                new HuffmanEntry(8, 4),
                new HuffmanEntry(8, 132),
                new HuffmanEntry(8, 68),
                new HuffmanEntry(9, 233),
                new HuffmanEntry(7, 262),
                new HuffmanEntry(8, 92),
                new HuffmanEntry(8, 28),
                new HuffmanEntry(9, 153),
                new HuffmanEntry(7, 278),
                new HuffmanEntry(8, 124),
                new HuffmanEntry(8, 60),
                new HuffmanEntry(9, 217),
                new HuffmanEntry(7, 270),
                new HuffmanEntry(8, 108),
                new HuffmanEntry(8, 44),
                new HuffmanEntry(9, 185),
                new HuffmanEntry(8, 12),
                new HuffmanEntry(8, 140),
                new HuffmanEntry(8, 76),
                new HuffmanEntry(9, 249),
                new HuffmanEntry(7, 257),
                new HuffmanEntry(8, 82),
                new HuffmanEntry(8, 18),
                new HuffmanEntry(8, 282),
                new HuffmanEntry(7, 273),
                new HuffmanEntry(8, 114),
                new HuffmanEntry(8, 50),
                new HuffmanEntry(9, 197),
                new HuffmanEntry(7, 265),
                new HuffmanEntry(8, 98),
                new HuffmanEntry(8, 34),
                new HuffmanEntry(9, 165),
                new HuffmanEntry(8, 2),
                new HuffmanEntry(8, 130),
                new HuffmanEntry(8, 66),
                new HuffmanEntry(9, 229),
                new HuffmanEntry(7, 261),
                new HuffmanEntry(8, 90),
                new HuffmanEntry(8, 26),
                new HuffmanEntry(9, 149),
                new HuffmanEntry(7, 277),
                new HuffmanEntry(8, 122),
                new HuffmanEntry(8, 58),
                new HuffmanEntry(9, 213),
                new HuffmanEntry(7, 269),
                new HuffmanEntry(8, 106),
                new HuffmanEntry(8, 42),
                new HuffmanEntry(9, 181),
                new HuffmanEntry(8, 10),
                new HuffmanEntry(8, 138),
                new HuffmanEntry(8, 74),
                new HuffmanEntry(9, 245),
                new HuffmanEntry(7, 259),
                new HuffmanEntry(8, 86),
                new HuffmanEntry(8, 22),
                new HuffmanEntry(8, 286),
                new HuffmanEntry(7, 275),
                new HuffmanEntry(8, 118),
                new HuffmanEntry(8, 54),
                new HuffmanEntry(9, 205),
                new HuffmanEntry(7, 267),
                new HuffmanEntry(8, 102),
                new HuffmanEntry(8, 38),
                new HuffmanEntry(9, 173),
                new HuffmanEntry(8, 6),
                new HuffmanEntry(8, 134),
                new HuffmanEntry(8, 70),
                new HuffmanEntry(9, 237),
                new HuffmanEntry(7, 263),
                new HuffmanEntry(8, 94),
                new HuffmanEntry(8, 30),
                new HuffmanEntry(9, 157),
                new HuffmanEntry(7, 279),
                new HuffmanEntry(8, 126),
                new HuffmanEntry(8, 62),
                new HuffmanEntry(9, 221),
                new HuffmanEntry(7, 271),
                new HuffmanEntry(8, 110),
                new HuffmanEntry(8, 46),
                new HuffmanEntry(9, 189),
                new HuffmanEntry(8, 14),
                new HuffmanEntry(8, 142),
                new HuffmanEntry(8, 78),
                new HuffmanEntry(9, 253),
                new HuffmanEntry(7, 256),
                new HuffmanEntry(8, 81),
                new HuffmanEntry(8, 17),
                new HuffmanEntry(8, 281),
                new HuffmanEntry(7, 272),
                new HuffmanEntry(8, 113),
                new HuffmanEntry(8, 49),
                new HuffmanEntry(9, 195),
                new HuffmanEntry(7, 264),
                new HuffmanEntry(8, 97),
                new HuffmanEntry(8, 33),
                new HuffmanEntry(9, 163),
                new HuffmanEntry(8, 1),
                new HuffmanEntry(8, 129),
                new HuffmanEntry(8, 65),
                new HuffmanEntry(9, 227),
                new HuffmanEntry(7, 260),
                new HuffmanEntry(8, 89),
                new HuffmanEntry(8, 25),
                new HuffmanEntry(9, 147),
                new HuffmanEntry(7, 276),
                new HuffmanEntry(8, 121),
                new HuffmanEntry(8, 57),
                new HuffmanEntry(9, 211),
                new HuffmanEntry(7, 268),
                new HuffmanEntry(8, 105),
                new HuffmanEntry(8, 41),
                new HuffmanEntry(9, 179),
                new HuffmanEntry(8, 9),
                new HuffmanEntry(8, 137),
                new HuffmanEntry(8, 73),
                new HuffmanEntry(9, 243),
                new HuffmanEntry(7, 258),
                new HuffmanEntry(8, 85),
                new HuffmanEntry(8, 21),
                new HuffmanEntry(8, 285),
                new HuffmanEntry(7, 274),
                new HuffmanEntry(8, 117),
                new HuffmanEntry(8, 53),
                new HuffmanEntry(9, 203),
                new HuffmanEntry(7, 266),
                new HuffmanEntry(8, 101),
                new HuffmanEntry(8, 37),
                new HuffmanEntry(9, 171),
                new HuffmanEntry(8, 5),
                new HuffmanEntry(8, 133),
                new HuffmanEntry(8, 69),
                new HuffmanEntry(9, 235),
                new HuffmanEntry(7, 262),
                new HuffmanEntry(8, 93),
                new HuffmanEntry(8, 29),
                new HuffmanEntry(9, 155),
                new HuffmanEntry(7, 278),
                new HuffmanEntry(8, 125),
                new HuffmanEntry(8, 61),
                new HuffmanEntry(9, 219),
                new HuffmanEntry(7, 270),
                new HuffmanEntry(8, 109),
                new HuffmanEntry(8, 45),
                new HuffmanEntry(9, 187),
                new HuffmanEntry(8, 13),
                new HuffmanEntry(8, 141),
                new HuffmanEntry(8, 77),
                new HuffmanEntry(9, 251),
                new HuffmanEntry(7, 257),
                new HuffmanEntry(8, 83),
                new HuffmanEntry(8, 19),
                new HuffmanEntry(8, 283),
                new HuffmanEntry(7, 273),
                new HuffmanEntry(8, 115),
                new HuffmanEntry(8, 51),
                new HuffmanEntry(9, 199),
                new HuffmanEntry(7, 265),
                new HuffmanEntry(8, 99),
                new HuffmanEntry(8, 35),
                new HuffmanEntry(9, 167),
                new HuffmanEntry(8, 3),
                new HuffmanEntry(8, 131),
                new HuffmanEntry(8, 67),
                new HuffmanEntry(9, 231),
                new HuffmanEntry(7, 261),
                new HuffmanEntry(8, 91),
                new HuffmanEntry(8, 27),
                new HuffmanEntry(9, 151),
                new HuffmanEntry(7, 277),
                new HuffmanEntry(8, 123),
                new HuffmanEntry(8, 59),
                new HuffmanEntry(9, 215),
                new HuffmanEntry(7, 269),
                new HuffmanEntry(8, 107),
                new HuffmanEntry(8, 43),
                new HuffmanEntry(9, 183),
                new HuffmanEntry(8, 11),
                new HuffmanEntry(8, 139),
                new HuffmanEntry(8, 75),
                new HuffmanEntry(9, 247),
                new HuffmanEntry(7, 259),
                new HuffmanEntry(8, 87),
                new HuffmanEntry(8, 23),
                new HuffmanEntry(8, 287),
                new HuffmanEntry(7, 275),
                new HuffmanEntry(8, 119),
                new HuffmanEntry(8, 55),
                new HuffmanEntry(9, 207),
                new HuffmanEntry(7, 267),
                new HuffmanEntry(8, 103),
                new HuffmanEntry(8, 39),
                new HuffmanEntry(9, 175),
                new HuffmanEntry(8, 7),
                new HuffmanEntry(8, 135),
                new HuffmanEntry(8, 71),
                new HuffmanEntry(9, 239),
                new HuffmanEntry(7, 263),
                new HuffmanEntry(8, 95),
                new HuffmanEntry(8, 31),
                new HuffmanEntry(9, 159),
                new HuffmanEntry(7, 279),
                new HuffmanEntry(8, 127),
                new HuffmanEntry(8, 63),
                new HuffmanEntry(9, 223),
                new HuffmanEntry(7, 271),
                new HuffmanEntry(8, 111),
                new HuffmanEntry(8, 47),
                new HuffmanEntry(9, 191),
                new HuffmanEntry(8, 15),
                new HuffmanEntry(8, 143),
                new HuffmanEntry(8, 79),
                new HuffmanEntry(9, 255)
            };
            FixedDistanceEntries = new HuffmanEntry[]
            {
                new HuffmanEntry(5, 0),
                new HuffmanEntry(5, 16),
                new HuffmanEntry(5, 8),
                new HuffmanEntry(5, 24),
                new HuffmanEntry(5, 4),
                new HuffmanEntry(5, 20),
                new HuffmanEntry(5, 12),
                new HuffmanEntry(5, 28),
                new HuffmanEntry(5, 2),
                new HuffmanEntry(5, 18),
                new HuffmanEntry(5, 10),
                new HuffmanEntry(5, 26),
                new HuffmanEntry(5, 6),
                new HuffmanEntry(5, 22),
                new HuffmanEntry(5, 14),
                new HuffmanEntry(0, 0),
                new HuffmanEntry(5, 1),
                new HuffmanEntry(5, 17),
                new HuffmanEntry(5, 9),
                new HuffmanEntry(5, 25),
                new HuffmanEntry(5, 5),
                new HuffmanEntry(5, 21),
                new HuffmanEntry(5, 13),
                new HuffmanEntry(5, 29),
                new HuffmanEntry(5, 3),
                new HuffmanEntry(5, 19),
                new HuffmanEntry(5, 11),
                new HuffmanEntry(5, 27),
                new HuffmanEntry(5, 7),
                new HuffmanEntry(5, 23),
                new HuffmanEntry(5, 15),
                new HuffmanEntry(0, 0)
            };
            // MaxBits must match the array lengths, 1 << 9 and 1 << 5 slots, because DecodeSymbol
            // masks its index with (1 << MaxBits) - 1.
            FixedLiteralTable = new HuffmanTable(FixedLiteralEntries, 9);
            FixedDistanceTable = new HuffmanTable(FixedDistanceEntries, 5);
        }
    }
}
