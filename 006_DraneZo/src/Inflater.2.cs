/*
 * Decodes a zlib-wrapped DEFLATE stream, read from a ByteStreamReader, into caller-supplied
 * buffers as a resumable state machine. Inflate records the target buffer, offset and wanted
 * count, then calls DecodeStep repeatedly. Each step parses a header, a block header or one
 * symbol, and either writes bytes or switches state. A step returns false when the caller's space
 * is used up or the stream is finished, and the fields (state, bit buffer, pending copy length and
 * distance) carry the position into the next Inflate call. Every produced byte also goes through
 * OutputWindow, which serves back-references and the trailing checksum. The id-based
 * Get/Set/Invoke overrides expose the same fields and methods by number.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

internal sealed class Inflater : MemberAccessor
{
    /// <summary>
    /// Indexed by a length symbol minus 257; an extra-bit count of -1 marks a symbol that may not
    /// appear, and DecodeStep rejects it.
    /// </summary>
    public static ElementList3<int> LengthExtraBits;
    public static ElementList3<int> LengthBases;
    /// <summary>
    /// Indexed by the decoded distance symbol, with the same -1 convention for invalid symbols.
    /// </summary>
    public static ElementList3<int> DistanceExtraBits;
    public static ElementList3<int> DistanceBases;
    /// <summary>
    /// For the i-th 3-bit length read in a dynamic block header, gives which of the 19 code-length
    /// symbols that length belongs to.
    /// </summary>
    public static ElementList3<int> CodeLengthOrder;

    /// <summary>
    /// Shared by all instances; built on the first GetFixedLiteralTable call and reused afterwards.
    /// </summary>
    public static ConditionFactory FixedLiteralTable;

    /// <summary>
    /// Number of not-yet-consumed bits held in the low end of bitBuffer; input bytes are consumed
    /// least significant bit first.
    /// </summary>
    public int bitCount;

    public int bitBuffer;

    /// <summary>
    /// Current decoding stage; it persists between Inflate calls so decoding resumes where it
    /// stopped.
    /// </summary>
    public FontNameBase state;

    /// <summary>
    /// Taken from the first bit of each block header; it decides whether an end-of-block symbol
    /// leads to the checksum or to another block.
    /// </summary>
    public bool lastBlock;

    /// <summary>
    /// Tree for literal/length symbols; while a dynamic block header is being read it temporarily
    /// holds the code-length tree that ReadCodeLengths decodes with.
    /// </summary>
    public ConditionFactory literalTable;

    /// <summary>
    /// Null for fixed-code blocks, in which case distance codes are read as 5 raw bits instead of
    /// being decoded through a tree.
    /// </summary>
    public ConditionFactory distanceTable;

    public TreeBuilder huffmanBuilder;

    /// <summary>
    /// Bytes still to produce for the current back-reference or stored block; it survives across
    /// Inflate calls when the caller's buffer fills first.
    /// </summary>
    public int copyLength;

    public int copyDistance;

    /// <summary>
    /// Bytes the current Inflate call still wants; write helpers decrement it and most states stop
    /// once it reaches zero.
    /// </summary>
    public int pendingOutput;

    public ByteBuffer5 outputBuffer;

    public int outputOffset;

    public ByteStreamReader inputBits;

    /// <summary>
    /// Lengths for the 19 code-length symbols of a dynamic block header.
    /// </summary>
    public ElementList3<int> codeLengthTable;

    /// <summary>
    /// Every output byte is written here as well, so later back-references can copy from it.
    /// </summary>
    public OutputWindow window;

    /// <summary>
    /// All setup is delegated to the static Initialize.
    /// </summary>
    public Inflater(ByteStreamReader reader, Tolerance<bool> hasHeader, Tolerance<bool> computeChecksum)
    {
        Inflater.Initialize(this, reader, hasHeader, computeChecksum);
    }

    /// <summary>
    /// Puts the instance into its starting state: no pending copy, an empty bit buffer, the fixed
    /// literal table and no output target until Inflate supplies one.
    /// </summary>
    protected static void Initialize(Inflater inflater, ByteStreamReader reader, Tolerance<bool> hasHeader, Tolerance<bool> computeChecksum)
    {
        // An option without a value is replaced by an instance constructed with (true, true).
        Tolerance<bool> checksumOption = !computeChecksum.HasValue ? new Tolerance<bool>(true, true) : computeChecksum;
        Tolerance<bool> headerOption = !hasHeader.HasValue ? new Tolerance<bool>(true, true) : hasHeader;
        inflater.distanceTable = null;
        inflater.copyLength = 0;
        inflater.copyDistance = 0;
        inflater.lastBlock = false;
        inflater.huffmanBuilder = new TreeBuilder();
        inflater.literalTable = inflater.GetFixedLiteralTable();
        // When a header is expected, decoding begins by parsing the two header bytes; otherwise it
        // goes straight to the first block header.
        inflater.state = headerOption.Value ? FontNameBase.Header : FontNameBase.BlockHeader;
        inflater.inputBits = reader;
        inflater.bitBuffer = 0;
        inflater.bitCount = 0;
        inflater.pendingOutput = 0;
        inflater.outputBuffer = null;
        inflater.outputOffset = 0;
        inflater.codeLengthTable = new ElementList3<int>();
        // 19 slots match the code-length alphabet; the -1 placeholders are overwritten before any
        // dynamic header builds a tree from them.
        for (int i = 0; i < 19; i++)
        {
            inflater.codeLengthTable.Add(-1);
        }
        // The checksum option is handed to the window; when the window later reports no checksum,
        // the checksum state skips reading the trailer.
        inflater.window = new OutputWindow(checksumOption.Value);
    }

    /// <summary>
    /// Returns the cached fixed literal/length tree, building it from fixed code lengths on first
    /// use.
    /// </summary>
    public ConditionFactory GetFixedLiteralTable()
    {
        if (Inflater.FixedLiteralTable != null)
        {
            return Inflater.FixedLiteralTable;
        }

        ElementList3<int> lengths = new ElementList3<int>();

        // Fixed lengths for 288 symbols: 0–143 get 8 bits, 144–255 get 9, 256–279 get 7 and
        // 280–287 get 8; for example, symbol 200 gets 9.
        for (int i = 0; i < 288; i++)
        {
            int symbol = i;

            int value;
            if (symbol <= 143)
            {
                value = 8;
            }
            else if (symbol <= 255)
            {
                value = 9;
            }
            else if (symbol <= 279)
            {
                value = 7;
            }
            else
            {
                value = 8;
            }

            lengths.Add(value);
        }

        // Stored in the static field so later calls, including calls from other instances, skip
        // the build.
        Inflater.FixedLiteralTable = this.huffmanBuilder.BuildCanonicalTree(lengths, 0, 288, 10);
        return Inflater.FixedLiteralTable;
    }

    /// <summary>
    /// Returns the number of bytes actually written; for example, count 100 with the stream ending
    /// after 40 bytes leaves pendingOutput at 60 and returns 40.
    /// </summary>
    public int Inflate(ByteBuffer5 buffer, int offset, int count)
    {
        this.pendingOutput = count;
        this.outputOffset = offset;
        this.outputBuffer = buffer;

        // The loop body is empty because DecodeStep does all the work; a count of 0 runs no step
        // at all and returns 0.
        if (count > 0)
        {
            do
            {
            }
            while (this.DecodeStep());
        }

        return count - this.pendingOutput;
    }

    /// <summary>
    /// Returns the next count bits, least significant first, fetching whole bytes only as needed;
    /// for example, with 3 bits held and count 5, one byte is shifted in above them, giving 11
    /// bits, the low 5 are returned and 6 remain.
    /// </summary>
    public int ReadBits(int count)
    {
        while (this.bitCount < count)
        {
            this.bitBuffer |= this.inputBits.ReadByte() << this.bitCount;
            this.bitCount += 8;
        }

        // With count 0 the mask is 0, so the result is 0 and nothing is consumed.
        int result = this.bitBuffer & ((1 << count) - 1);
        this.bitCount -= count;
        this.bitBuffer >>= count;
        return result;
    }

    /// <summary>
    /// Returns one bit, loading a fresh byte only when the buffer is empty.
    /// </summary>
    public bool ReadBit()
    {
        if (this.bitCount == 0)
        {
            this.bitCount = 8;
            this.bitBuffer = this.inputBits.ReadByte();
        }

        bool result = (this.bitBuffer & 0x1) == 1;
        this.bitCount--;
        this.bitBuffer >>= 1;
        return result;
    }

    /// <summary>
    /// Reads count bits and places the first one read in the most significant position; for
    /// example, bits 1, 1, 0 with count 3 give 4 | 2 | 0 = 6.
    /// </summary>
    public int ReadReversedBits(int count)
    {
        if (count == 0)
        {
            return 0;
        }

        if (this.ReadBit())
        {
            return 1 << (count - 1) | this.ReadReversedBits(count - 1);
        }

        return this.ReadReversedBits(count - 1);
    }

    /// <summary>
    /// Drops any bits left over from a partly consumed byte so the next read starts on a byte
    /// boundary.
    /// </summary>
    public void ResetBitBuffer()
    {
        this.bitBuffer = 0;
        this.bitCount = 0;
    }

    /// <summary>
    /// Writes to the window first and then to the caller's buffer, then moves the output cursor;
    /// the caller must keep count within pendingOutput.
    /// </summary>
    public void CopyToOutput(ByteBuffer5 source, int offset, int count)
    {
        this.window.CopyToOutput(source, offset, count);
        this.outputBuffer.CopyFrom(this.outputOffset, source, offset, count);
        this.pendingOutput -= count;
        this.outputOffset += count;
    }

    /// <summary>
    /// Writes a single byte to both the window and the caller's buffer.
    /// </summary>
    public void WriteByte(int value)
    {
        this.window.WriteByte(value);
        this.outputBuffer.data[this.outputOffset] = (byte)value;
        this.pendingOutput--;
        this.outputOffset++;
    }

    /// <summary>
    /// Repeats the byte most recently written to the window, which is what a back-reference at
    /// distance 1 amounts to; for example, last byte 0x41 and count 4 write four 0x41 bytes.
    /// </summary>
    public void WriteRepeat(int count)
    {
        int lastByte = this.window.GetLastByte();

        for (int i = 0; i < count; i++)
        {
            this.WriteByte(lastByte);
        }
    }

    /// <summary>
    /// Copies length bytes starting distance bytes behind the window's write position; the Copy
    /// state caps length at distance so only bytes already in the window are read.
    /// </summary>
    public void CopyFromWindow(int distance, int length)
    {
        this.CopyToOutput(this.window.Buffer, this.window.Position - distance, length);
    }

    /// <summary>
    /// Walks the decoding tree until it reaches a leaf: kind 0 is a leaf holding the symbol, kind 1
    /// is a binary node and kind 2 is a lookup node.
    /// </summary>
    public int DecodeSymbol(ConditionFactory node)
    {
        int value;

        switch (node.Kind)
        {
            default:
                break;
            case 0:
                value = ((ConstantExpression)node).Value;
                return value;
            case 1:
                ConditionFactory x = ((AndExpression)node).Left;
                ConditionFactory y = ((AndExpression)node).Right;
                // A 1 bit selects the right child and a 0 bit the left.
                return this.DecodeSymbol(this.ReadBit() ? y : x);
            case 2:
                int bits = ((CompositeKey2)node).Position;
                ElementList3<object> extras = ((CompositeKey2)node).Extras;
                // Reads Position bits as an index into Extras and continues from the child stored
                // there.
                return this.DecodeSymbol((ConditionFactory)extras[this.ReadBits(bits)]);
        }

        // Any node of another kind yields symbol 0.
        return 0;
    }

    /// <summary>
    /// Fills lengths with count code lengths decoded through literalTable, which at this point must
    /// hold the code-length tree.
    /// </summary>
    public void ReadCodeLengths(ElementList3<int> lengths, int count)
    {
        int i = 0;
        int value;
        int previous = 0;
        while (i < count)
        {
            value = this.DecodeSymbol(this.literalTable);
            switch (value)
            {
                default:
                    break;
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    // Symbols 0–15 are literal lengths; the value is remembered so a later symbol
                    // 16 can repeat it.
                    previous = value;
                    lengths[i] = value;
                    i++;
                    continue;
                case 16:
                    {
                        // Symbol 16 repeats the previous length 3–6 times, and the run must not
                        // pass count; for example, previous 8 at i 10 with extra bits 2 fills
                        // indices 10 through 14.
                        int value1 = i + 3 + this.ReadBits(2);

                        if (value1 > count)
                        {
                            throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                        }

                        while (i < value1)
                        {
                            lengths[i] = previous;
                            i++;
                        }

                        continue;
                    }
                case 17:
                    {
                        // Symbol 17 marks 3–10 zero lengths by skipping, which relies on the
                        // caller having prefilled lengths with zeros; previous becomes 0 so a
                        // following 16 repeats zero.
                        i += 3 + this.ReadBits(3);
                        previous = 0;
                        if (i > count)
                        {
                            throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                        }

                        continue;
                    }
                case 18:
                    {
                        // Symbol 18 skips 11–138 zero lengths, with the same bound check against
                        // count.
                        i += 11 + this.ReadBits(7);
                        previous = 0;
                        if (i > count)
                        {
                            throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                        }

                        continue;
                    }
            }

            // Symbols above 18 reach this point and are rejected as malformed.
            throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
        }
    }

    /// <summary>
    /// Performs one stage of decoding and returns whether Inflate should keep looping.
    /// </summary>
    public bool DecodeStep()
    {
        switch (this.state.Kind)
        {
            default:
                break;
            case 0:
                int header = this.inputBits.ReadByte();
                // The low four bits of the first header byte give the compression method, and only
                // method 8 is accepted.
                int method = (header & 0xf);
                if (method != 8)
                {
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                }

                int flags = this.inputBits.ReadByte();
                // Bit 0x20 of the flags byte requests a preset dictionary, which is rejected below
                // with its own message.
                bool hasPresetDictionary = (flags & 32) != 0;

                // The two header bytes read as a big-endian 16-bit value must be a multiple of 31;
                // for example, 0x78 0x9C is 30876, which is 31 × 996.
                if (((header << 8) + flags) % 31 != 0)
                {
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                }

                if (hasPresetDictionary)
                {
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-843911027));
                }

                this.state = FontNameBase.BlockHeader;
                return true;
            case 1:
                // One bit marks the last block, then two bits select the block type: 0 stored, 1
                // fixed codes, 2 dynamic codes.
                this.lastBlock = this.ReadBit();
                int blockType = this.ReadBits(2);
                switch (blockType)
                {
                    default:
                        break;
                    case 0:
                        // The stored length and its ones' complement are read directly from the
                        // reader; for example, a length of 5 requires 65530.
                        this.copyLength = this.inputBits.ReadUInt16();
                        int complement = this.inputBits.ReadUInt16();
                        if (complement != (65535 - this.copyLength))
                        {
                            throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                        }

                        this.state = FontNameBase.Stored;
                        // The stored state runs at once so copying starts in this step; the bit
                        // buffer is cleared afterwards because the bits left in the partly used
                        // byte before the length fields are padding.
                        bool result = this.DecodeStep();
                        this.ResetBitBuffer();
                        return result;
                    case 1:
                        // Fixed-code blocks use the shared literal tree, and a null distance table
                        // makes distances be read as raw bits.
                        this.literalTable = this.GetFixedLiteralTable();
                        this.distanceTable = null;
                        this.state = FontNameBase.HuffmanData;
                        return true;
                    case 2:
                        // Literal/length count ranges 257–288, distance count 1–32 and code-length
                        // count 4–19.
                        int literalCount = this.ReadBits(5) + 257;
                        int distanceCount = this.ReadBits(5) + 1;
                        int codeLengthCount = this.ReadBits(4) + 4;

                        for (int i = 0; i < codeLengthCount; i++)
                        {
                            this.codeLengthTable[Inflater.CodeLengthOrder[i]] = this.ReadBits(3);
                        }

                        // Code-length symbols not transmitted get length 0.
                        for (int j = codeLengthCount; j < 19; j++)
                        {
                            this.codeLengthTable[Inflater.CodeLengthOrder[j]] = 0;
                        }

                        this.literalTable = this.huffmanBuilder.BuildCanonicalTree(this.codeLengthTable, 0, 19, 8);
                        // A single list covers both alphabets because repeat runs may cross from
                        // the literal part into the distance part.
                        ElementList3<int> lengths = new ElementList3<int>();
                        for (int k = 0; k < (literalCount + distanceCount); k++)
                        {
                            lengths.Add(0);
                        }

                        // This must run while literalTable still holds the code-length tree built
                        // just above; the next two lines then replace it.
                        this.ReadCodeLengths(lengths, literalCount + distanceCount);
                        // Distance lengths are the tail of the list, starting at literalCount.
                        this.distanceTable = this.huffmanBuilder.BuildCanonicalTree(lengths, literalCount, distanceCount, 16);
                        this.literalTable = this.huffmanBuilder.BuildCanonicalTree(lengths, 0, literalCount, 16);
                        this.state = FontNameBase.HuffmanData;

                        return true;
                }

                // Block type 3 falls out of the switch and is rejected.
                throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
            case 2:
                int symbol = this.DecodeSymbol(this.literalTable);
                // Symbols below 256 are literal bytes written directly.
                if (symbol < 256)
                {
                    this.WriteByte(symbol);
                    return this.pendingOutput > 0;
                }

                // Symbol 256 ends the block.
                if (symbol == 256)
                {
                    this.state = this.lastBlock ? FontNameBase.Checksum : FontNameBase.BlockHeader;
                    return true;
                }

                // Symbols above 256 are lengths; for example, symbol 265 becomes index 8 into the
                // length tables.
                symbol -= 257;
                int extraBits = Inflater.LengthExtraBits[symbol];
                if (extraBits == -1)
                {
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                }

                this.copyLength = Inflater.LengthBases[symbol] + this.ReadBits(extraBits);
                // Fixed-code distances are 5-bit codes read with the first bit as the most
                // significant.
                int distanceSymbol = this.distanceTable == null ? this.ReadReversedBits(5) : this.DecodeSymbol(this.distanceTable);
                extraBits = Inflater.DistanceExtraBits[distanceSymbol];
                if (extraBits == -1)
                {
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                }

                this.copyDistance = Inflater.DistanceBases[distanceSymbol] + this.ReadBits(extraBits);
                // A distance may not reach further back than the bytes the window holds.
                if (this.copyDistance > this.window.GetAvailable())
                {
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-844160755));
                }

                // Distance 1 becomes a run of the last byte; other distances are copied in chunks.
                this.state = this.copyDistance == 1 ? FontNameBase.Repeat : FontNameBase.Copy;
                return true;
            case 3:
                // Copies as much of the stored block as the caller has room for; the rest waits
                // for a later Inflate call.
                int storedCount = this.copyLength < this.pendingOutput ? this.copyLength : this.pendingOutput;
                ByteBuffer5 storedData = this.inputBits.ReadBuffer(storedCount);
                this.copyLength -= storedCount;
                this.CopyToOutput(storedData, 0, storedCount);
                if (this.copyLength == 0)
                {
                    this.state = this.lastBlock ? FontNameBase.Checksum : FontNameBase.BlockHeader;
                }

                return this.pendingOutput > 0;
            case 4:
                Adler32Checksum2 expected = this.window.GetChecksum();
                // With no checksum from the window, the trailer is not read at all.
                if (expected == null)
                {
                    this.state = FontNameBase.Done;
                    return true;
                }

                Adler32Checksum2 actual = Adler32Checksum2.ReadFrom(this.inputBits);

                if (!expected.IsSameChecksum(actual))
                {
                    // A mismatch between the computed checksum and the stream's trailer is
                    // reported with its own message.
                    throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-843911008));
                }

                this.state = FontNameBase.Done;
                return true;
            case 5:
                // Each chunk is capped at the distance so it only reads bytes already written; for
                // example, distance 3, length 8 and ample space copy chunks of 3, 3 and 2.
                while (this.copyLength > 0 && this.pendingOutput > 0)
                {
                    int limit = this.copyLength < this.copyDistance ? this.copyLength : this.copyDistance;
                    int copyCount = this.pendingOutput < limit ? this.pendingOutput : limit;
                    this.CopyFromWindow(this.copyDistance, copyCount);
                    this.copyLength -= copyCount;
                }

                // If the caller's space ran out mid-copy, the state stays on Copy and copyLength
                // carries the remainder.
                if (this.copyLength == 0)
                {
                    this.state = FontNameBase.HuffmanData;
                }

                return this.pendingOutput > 0;
            case 6:
                // Writes as much of the run as fits, keeping the rest for the next call in the
                // same way as Copy.
                int repeatCount = this.copyLength < this.pendingOutput ? this.copyLength : this.pendingOutput;
                this.WriteRepeat(repeatCount);
                this.copyLength -= repeatCount;
                if (this.copyLength == 0)
                {
                    this.state = FontNameBase.HuffmanData;
                }

                return this.pendingOutput > 0;
            case 7:
                // The finished state always returns false, so later Inflate calls produce 0 bytes.
                return false;
        }

        return false;
    }

    /// <summary>
    /// Sets one of six integer fields by id, truncating the double toward zero (3.9 becomes 3); the
    /// comparisons split the ids into two ranges before matching, and unmatched ids go to the base
    /// class.
    /// </summary>
    public override double SetNumberField(string name, int id, double number, bool flag)
    {
        int value = id;
        if (value <= 388680308)
        {
            if (value != 5393365)
            {
                if (value != 209783238)
                {
                    if (value == 388680308)
                    {
                        this.bitCount = (int)number;
                        return number;
                    }
                }
                else
                {
                    this.outputOffset = (int)number;
                    return number;
                }
            }
            else
            {
                this.copyLength = (int)number;
                return number;
            }
        }
        else
        {
            if (value != 1707675189)
            {
                if (value != 1114204006)
                {
                    if (value == 1092025094)
                    {
                        this.bitBuffer = (int)number;
                        return number;
                    }
                }
                else
                {
                    this.copyDistance = (int)number;
                    return number;
                }
            }
            else
            {
                this.pendingOutput = (int)number;
                return number;
            }
        }
        return base.SetNumberField(name, id, number, flag);
    }

    /// <summary>
    /// Sets a field by id; integer and bool fields go through ValueConverter2, reference fields are
    /// cast directly and throw InvalidCastException on a mismatched type, and the code-length list
    /// is unwrapped from an IAttributeMap2.
    /// </summary>
    public override object SetField(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 5393365:
                this.copyLength = ValueConverter2.ToInt32(value);
                return value;
            case 58524531:
                this.distanceTable = (ConditionFactory)value;
                return value;
            case 67859985:
                this.state = (FontNameBase)value;
                return value;
            case 127579341:
                this.codeLengthTable = (ElementList3<int>)ElementList3<object>.Unwrap<int>((IAttributeMap2)value);
                return value;
            case 209783238:
                this.outputOffset = ValueConverter2.ToInt32(value);
                return value;
            case 209784577:
                this.outputBuffer = (ByteBuffer5)value;
                return value;
            case 388680308:
                this.bitCount = ValueConverter2.ToInt32(value);
                return value;
            case 1384944624:
                this.window = (OutputWindow)value;
                return value;
            case 1042138122:
                this.inputBits = (ByteStreamReader)value;
                return value;
            case 1707675189:
                this.pendingOutput = ValueConverter2.ToInt32(value);
                return value;
            case 1114204006:
                this.copyDistance = ValueConverter2.ToInt32(value);
                return value;
            case 692852915:
                this.huffmanBuilder = (TreeBuilder)value;
                return value;
            case 722956077:
                this.literalTable = (ConditionFactory)value;
                return value;
            case 488637228:
                this.lastBlock = ValueConverter2.ToBoolean(value);
                return value;
            case 1092025094:
                this.bitBuffer = ValueConverter2.ToInt32(value);
                return value;
        }
        return base.SetField(name, id, value, flag);
    }

    /// <summary>
    /// Returns field values by id; each method id that InvokeMethod handles instead yields a
    /// PropertyAccessor bound to this instance and that id, giving a callable handle.
    /// </summary>
    public override object GetField(string name, int id, bool flag, bool flag2, bool flag3)
    {
        switch (id)
        {
            case 5393365:
                return this.copyLength;
            case 58524531:
                return this.distanceTable;
            case 67859985:
                return this.state;
            case 117638261:
                return new PropertyAccessor(this, StringTable5.Lookup(-843925894), 117638261);
            case 127579341:
                return this.codeLengthTable;
            case 209783238:
                return this.outputOffset;
            case 209784577:
                return this.outputBuffer;
            case 243225909:
                return new PropertyAccessor(this, StringTable5.Lookup(-843928217), 243225909);
            case 328837820:
                return new PropertyAccessor(this, StringTable5.Lookup(-843926531), 328837820);
            case 388680308:
                return this.bitCount;
            case 488637228:
                return this.lastBlock;
            case 588902871:
                return new PropertyAccessor(this, StringTable5.Lookup(-843922427), 588902871);
            case 627260031:
                return new PropertyAccessor(this, StringTable5.Lookup(-843922143), 627260031);
            case 633519755:
                return new PropertyAccessor(this, StringTable5.Lookup(-843921967), 633519755);
            case 961933062:
                return new PropertyAccessor(this, StringTable5.Lookup(-843921183), 961933062);
            case 1787083615:
                return new PropertyAccessor(this, StringTable5.Lookup(-843914926), 1787083615);
            case 2124851751:
                return new PropertyAccessor(this, StringTable5.Lookup(-843912806), 2124851751);
            case 2103468489:
                return new PropertyAccessor(this, StringTable5.Lookup(-843912848), 2103468489);
            case 922037898:
                return new PropertyAccessor(this, StringTable5.Lookup(-843919570), 922037898);
            case 1395946515:
                return new PropertyAccessor(this, StringTable5.Lookup(-843915782), 1395946515);
            case 666085479:
                return new PropertyAccessor(this, StringTable5.Lookup(-843921906), 666085479);
            case 1384944624:
                return this.window;
            case 1042138122:
                return this.inputBits;
            case 1707675189:
                return this.pendingOutput;
            case 1114204006:
                return this.copyDistance;
            case 692852915:
                return this.huffmanBuilder;
            case 722956077:
                return this.literalTable;
            case 1092025094:
                return this.bitBuffer;
        }

        return base.GetField(name, id, flag, flag2, flag3);
    }

    /// <summary>
    /// Reads the same six integer fields that SetNumberField writes, returned as doubles; other ids
    /// go to the base class.
    /// </summary>
    public override double GetNumberField(string name, int id, bool flag, bool flag2)
    {
        int value = id;
        if (value <= 388680308)
        {
            if (value != 5393365)
            {
                if (value != 209783238)
                {
                    if (value == 388680308)
                    {
                        return this.bitCount;
                    }
                }
                else
                {
                    return this.outputOffset;
                }
            }
            else
            {
                return this.copyLength;
            }
        }
        else
        {
            switch (value)
            {
                case 1707675189:
                    return this.pendingOutput;
                case 1114204006:
                    return this.copyDistance;
                case 1092025094:
                    return this.bitBuffer;
            }
        }
        return base.GetNumberField(name, id, flag, flag2);
    }

    /// <summary>
    /// Calls a method by id, converting arguments from the object array; methods without a result
    /// return null.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
    {
        switch (id)
        {
            case 633519755:
                return this.DecodeStep();
            case 627260031:
                this.WriteRepeat(ValueConverter2.ToInt32(args[0]));
                return null;
            case 117638261:
                this.ResetBitBuffer();
                return null;
            case 588902871:
                return this.ReadBit();
            case 328837820:
                return this.ReadBits(ValueConverter2.ToInt32(args[0]));
            case 243225909:
                return this.Inflate((ByteBuffer5)args[0], ValueConverter2.ToInt32(args[1]), ValueConverter2.ToInt32(args[2]));
            case 961933062:
                this.ReadCodeLengths((ElementList3<int>)ElementList3<object>.Unwrap<int>((IAttributeMap2)args[0]), ValueConverter2.ToInt32(args[1]));
                return null;
            case 1787083615:
                return this.DecodeSymbol((ConditionFactory)args[0]);
            case 2124851751:
                this.CopyFromWindow(ValueConverter2.ToInt32(args[0]), ValueConverter2.ToInt32(args[1]));
                return null;
            case 2103468489:
                this.WriteByte(ValueConverter2.ToInt32(args[0]));
                return null;
            case 922037898:
                this.CopyToOutput((ByteBuffer5)args[0], ValueConverter2.ToInt32(args[1]), ValueConverter2.ToInt32(args[2]));
                return null;
            case 1395946515:
                return this.ReadReversedBits(ValueConverter2.ToInt32(args[0]));
            case 666085479:
                return this.GetFixedLiteralTable();
        }
        return base.InvokeMethod(name, id, args);
    }

    /// <summary>
    /// Adds fifteen names of its own before the base class appends its names.
    /// </summary>
    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-845005642));
        names.Add(StringTable5.Lookup(-843925813));
        names.Add(StringTable5.Lookup(-844873387));
        names.Add(StringTable5.Lookup(-843927360));
        names.Add(StringTable5.Lookup(-844873421));
        names.Add(StringTable5.Lookup(-843913730));
        names.Add(StringTable5.Lookup(-844395206));
        names.Add(StringTable5.Lookup(-844398093));
        names.Add(StringTable5.Lookup(-843921461));
        names.Add(StringTable5.Lookup(-843926396));
        names.Add(StringTable5.Lookup(-843923442));
        names.Add(StringTable5.Lookup(-843925212));
        names.Add(StringTable5.Lookup(-844175404));
        names.Add(StringTable5.Lookup(-844179430));
        names.Add(StringTable5.Lookup(-843924290));
        base.ListProperties(names);
    }
}
