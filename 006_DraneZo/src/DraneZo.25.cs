/*
 * Reads a zlib-wrapped deflate stream one byte at a time. Inflater2 moves through the two header
 * bytes, an optional four-byte dictionary id, and the blocks handled by the Inflater it owns, then
 * reads a four-byte trailer checked against the value that decoder returns; its input and totals
 * all live on the shared CompressionStream5, and Initialize must run before Inflate, SetDictionary
 * or SeekSyncMarker. The file also holds a range table that maps and lists values through sorted
 * ranges, and an image Transformer that picks between candidate encodings and bisects a budget. It
 * ends with a chunk node with a typed copy helper, a lambda-to-member resolver, and a saver that
 * hands its writer to a section writer.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// Because mode records which header, dictionary-id or trailer byte is due next, Inflate can return
/// as soon as input runs out and carry on from the same byte on the next call.
/// </summary>
internal sealed class Inflater2
{
    /// <summary>
    /// Set by Initialize. Every stage reads from inputBuffer at inputOffset, decrements inputCount
    /// and increments totalIn for each byte it takes.
    /// </summary>
    internal CompressionStream5 stream;

    /// <summary>
    /// Kept from the Method stage so that the Flag stage can check the two header bytes together.
    /// </summary>
    internal int methodByte;

    /// <summary>
    /// The value inflater.Reset returns after the final block; the Check1 stage compares the
    /// trailer against it.
    /// </summary>
    internal uint computedChecksum;

    /// <summary>
    /// Builds four bytes with the most significant byte first. It is reused for the dictionary id
    /// and for the trailer.
    /// </summary>
    internal uint runningChecksum;

    private InflateMode mode;

    /// <summary>
    /// When false there is no header and no trailer: ResetState starts in Blocks, and Done follows
    /// the last block directly.
    /// </summary>
    private bool expectsHeader = true;

    /// <summary>
    /// Header and trailer errors set this to 5 and other errors set it to 0. SeekSyncMarker treats
    /// it as the count of marker bytes already matched, so 5 keeps its loop from running and it
    /// returns -3 without consuming input.
    /// </summary>
    internal int magicMatchCount;

    /// <summary>
    /// Holds a value from 8 to 15; the window is 1 &lt;&lt; WindowBits bytes.
    /// </summary>
    internal int WindowBits;

    internal Inflater inflater;

    public Inflater2()
    {
    }

    public Inflater2(bool expectsHeader)
    {
        this.expectsHeader = expectsHeader;
    }

    /// <summary>
    /// The four-byte pattern that SeekSyncMarker searches for, one byte at a time.
    /// </summary>
    private static readonly byte[] SyncMarker = new byte[] { 0, 0, 255, 255 };

    internal bool GetExpectsHeader()
    {
        return expectsHeader;
    }

    internal void SetExpectsHeader(bool value)
    {
        expectsHeader = value;
    }

    /// <summary>
    /// Zeroes totalIn and totalOut as well as the mode, which is why SeekSyncMarker saves both
    /// totals around this call.
    /// </summary>
    internal int ResetState()
    {
        stream.label = null;
        stream.totalOut = 0L;
        stream.totalIn = 0L;
        mode = GetExpectsHeader() ? InflateMode.Method : InflateMode.Blocks;
        inflater.Reset();
        return 0;
    }

    /// <summary>
    /// A second call finds inflater already null and only returns 0.
    /// </summary>
    internal int ReleaseDecoder()
    {
        if (inflater != null)
        {
            inflater.Free();
        }
        inflater = null;
        return 0;
    }

    /// <summary>
    /// The range is checked before any decoder is built; for example, windowBits 15 gives a
    /// 32768-byte window, while 16 throws after ReleaseDecoder.
    /// </summary>
    internal int Initialize(CompressionStream5 zStream, int windowBits)
    {
        stream = zStream;
        stream.label = null;
        inflater = null;
        if (windowBits < 8 || windowBits > 15)
        {
            ReleaseDecoder();
            throw new ValidationException("Invalid ZLIB data (window)");
        }
        WindowBits = windowBits;
        // The decoder is given this only when a zlib header is expected, and null for raw streams.
        inflater = new Inflater(zStream, GetExpectsHeader() ? this : null, 1 << windowBits);
        ResetState();
        return 0;
    }

    /// <summary>
    /// Returns 1 when finished, 0 after progress, -5 when no byte was consumed in this call, 2 when
    /// a dictionary is needed and -2 if Inflate is called again without one. Once the mode is Bad,
    /// the next pass through the loop throws.
    /// </summary>
    internal int Inflate(StreamHeader flush)
    {
        if (stream.inputBuffer == null)
        {
            throw new ValidationException(StringDecoder2.GetString(1580256324));
        }
        int result;
        // result starts at -5 and becomes ok (0) as soon as any byte is taken, so an empty-input
        // return reports -5 only when nothing was consumed.
        int ok = 0;
        result = -5;

        while (true)
        {
            switch (mode)
            {
                // Further calls keep returning 1 without touching the input.
                case InflateMode.Done:
                    return 1;

                case InflateMode.Bad:
                    throw new ValidationException(string.Format("Stream error. ({0})", stream.label));

                case InflateMode.Method:
                    {
                        if (stream.inputCount == 0)
                        {
                            return result;
                        }
                        result = ok;
                        stream.inputCount--;
                        stream.totalIn++;
                        // The low nibble must be 8, and the high nibble plus 8 is the window size
                        // in bits; for example, 0x78 gives method 8 and window 15, which passes
                        // only if WindowBits is 15.
                        methodByte = stream.inputBuffer[stream.inputOffset++];
                        if ((methodByte & 15) != 8)
                        {
                            mode = InflateMode.Bad;
                            stream.label = string.Format("Unknown compression method ({0})", methodByte);
                            magicMatchCount = 5;
                            break;
                        }
                        if ((methodByte >> 4) + 8 > WindowBits)
                        {
                            mode = InflateMode.Bad;
                            stream.label = string.Format("Invalid window size ({0})", (methodByte >> 4) + 8);
                            magicMatchCount = 5;
                            break;
                        }
                        mode = InflateMode.Flag;
                        break;
                    }

                case InflateMode.Flag:
                    {
                        if (stream.inputCount == 0)
                        {
                            return result;
                        }
                        result = ok;
                        stream.inputCount--;
                        stream.totalIn++;
                        int flags = stream.inputBuffer[stream.inputOffset++] & 255;
                        // Both header bytes read as a 16-bit number must be a multiple of 31; for
                        // example, 0x78 0x9C gives 30720 + 156 = 30876 = 31 × 996.
                        if (((methodByte << 8) + flags) % 31 != 0)
                        {
                            mode = InflateMode.Bad;
                            stream.label = "Incorrect header check";
                            magicMatchCount = 5;
                            break;
                        }
                        // Flag bit 0x20 means four dictionary-id bytes come before the blocks.
                        mode = ((flags & 32) == 0) ? InflateMode.Blocks : InflateMode.Dict4;
                        break;
                    }

                case InflateMode.Dict4:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    // Bytes 01 02 03 04 across Dict4 to Dict1 build 0x01020304. The mask keeps the
                    // shifted byte inside 32 bits.
                    runningChecksum = (uint)((stream.inputBuffer[stream.inputOffset++] << 24) & 4278190080L);
                    mode = InflateMode.Dict3;
                    break;

                case InflateMode.Dict3:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    runningChecksum += (uint)((stream.inputBuffer[stream.inputOffset++] << 16) & 16711680);
                    mode = InflateMode.Dict2;
                    break;

                case InflateMode.Dict2:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    runningChecksum += (uint)((stream.inputBuffer[stream.inputOffset++] << 8) & 65280);
                    mode = InflateMode.Dict1;
                    break;

                case InflateMode.Dict1:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    runningChecksum += (uint)(stream.inputBuffer[stream.inputOffset++] & 255);
                    // The id is handed over through stream.checksum, and the return value 2 tells
                    // the caller to call SetDictionary, which accepts only the Dict0 mode.
                    stream.checksum = runningChecksum;
                    mode = InflateMode.Dict0;
                    return 2;

                case InflateMode.Dict0:
                    // Reached only when Inflate runs again without a successful SetDictionary.
                    mode = InflateMode.Bad;
                    stream.label = "need dictionary";
                    magicMatchCount = 0;
                    return -2;

                case InflateMode.Blocks:
                    {
                        // The decoder gets the current result code. -3 marks the data bad, 0
                        // becomes ok, and any value other than 1 goes straight back to the caller
                        // because more input or output space is needed.
                        result = inflater.Inflate(result);
                        if (result == -3)
                        {
                            mode = InflateMode.Bad;
                            magicMatchCount = 0;
                            break;
                        }
                        if (result == 0)
                        {
                            result = ok;
                        }
                        if (result != 1)
                        {
                            return result;
                        }
                        result = ok;
                        // A result of 1 means the final block is done. Reset returns the checksum
                        // of the output, which the trailer must match.
                        computedChecksum = inflater.Reset();
                        if (!GetExpectsHeader())
                        {
                            mode = InflateMode.Done;
                            return 1;
                        }
                        mode = InflateMode.Check4;
                        break;
                    }

                case InflateMode.Check4:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    // The trailer is put together the same way as the dictionary id, most
                    // significant byte first.
                    runningChecksum = (uint)((stream.inputBuffer[stream.inputOffset++] << 24) & 4278190080L);
                    mode = InflateMode.Check3;
                    break;

                case InflateMode.Check3:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    runningChecksum += (uint)((stream.inputBuffer[stream.inputOffset++] << 16) & 16711680);
                    mode = InflateMode.Check2;
                    break;

                case InflateMode.Check2:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    runningChecksum += (uint)((stream.inputBuffer[stream.inputOffset++] << 8) & 65280);
                    mode = InflateMode.Check1;
                    break;

                case InflateMode.Check1:
                    if (stream.inputCount == 0)
                    {
                        return result;
                    }
                    result = ok;
                    stream.inputCount--;
                    stream.totalIn++;
                    runningChecksum += (uint)(stream.inputBuffer[stream.inputOffset++] & 255);
                    if (computedChecksum == runningChecksum)
                    {
                        mode = InflateMode.Done;
                        return 1;
                    }
                    // A mismatch leaves magicMatchCount at 5, so SeekSyncMarker cannot resync
                    // afterwards.
                    mode = InflateMode.Bad;
                    stream.label = "incorrect data check";
                    magicMatchCount = 5;
                    break;

                default:
                    throw new ValidationException("Stream error.");
            }
        }
    }

    /// <summary>
    /// A dictionary whose checksum (seed 1) differs from the header id returns -3 and leaves the
    /// mode at Dict0, so another dictionary can be tried.
    /// </summary>
    internal int SetDictionary(byte[] dictionary)
    {
        int num = 0;
        int num2 = dictionary.Length;
        if (mode != InflateMode.Dict0)
        {
            throw new ValidationException("Stream error.");
        }
        if (Adler32Checksum3.Update(1u, dictionary, 0, dictionary.Length) != stream.checksum)
        {
            return -3;
        }
        // Replaces stream.checksum with Update's result for empty input from seed 0.
        stream.checksum = Adler32Checksum3.Update(0u, null, 0, 0);
        // Only the last (1 << WindowBits) - 1 bytes fit. For example, with WindowBits 8, a
        // 300-byte dictionary loads 255 bytes starting at index 45.
        if (num2 >= 1 << WindowBits)
        {
            num2 = (1 << WindowBits) - 1;
            num = dictionary.Length - num2;
        }
        inflater.LoadWindow(dictionary, num, num2);
        mode = InflateMode.Blocks;
        return 0;
    }

    /// <summary>
    /// Returns 0 once the full marker is found, -3 while it is still missing, and -5 if there is no
    /// input at all. Because the match count is kept in magicMatchCount, a marker split across two
    /// buffers is still found.
    /// </summary>
    internal int SeekSyncMarker()
    {
        // The first call forces Bad and starts counting from zero. Later calls resume the earlier
        // count.
        if (mode != InflateMode.Bad)
        {
            mode = InflateMode.Bad;
            magicMatchCount = 0;
        }
        int num = stream.inputCount;
        if (num != 0)
        {
            int offset = stream.inputOffset;
            int num3 = magicMatchCount;
            while (num > 0 && num3 < 4)
            {
                if (stream.inputBuffer[offset] == SyncMarker[num3])
                {
                    num3++;
                }
                else if (stream.inputBuffer[offset] != 0)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = 4 - num3;
                }
                offset++;
                num--;
            }
            // Every scanned byte counts as consumed, matched or not.
            stream.totalIn += (long)(offset - stream.inputOffset);
            stream.inputOffset = offset;
            stream.inputCount = num;
            magicMatchCount = num3;
            if (num3 != 4)
            {
                return -3;
            }
            // The totals are saved because ResetState zeroes them. After the match, decoding
            // resumes in Blocks and skips the header.
            long totalIn = stream.totalIn;
            long totalOut = stream.totalOut;
            ResetState();
            stream.totalIn = totalIn;
            stream.totalOut = totalOut;
            mode = InflateMode.Blocks;
            return 0;
        }
        return -5;
    }

    /// <summary>
    /// Returns the decoder's IsStoredBlock result; the parameter is not read.
    /// </summary>
    internal int FinishBlock(CompressionStream5 z)
    {
        return inflater.IsStoredBlock();
    }

    /// <summary>
    /// The order follows the stream layout. In Dict4–Dict1 and Check4–Check1, the number is how
    /// many bytes of the four remain.
    /// </summary>
    private enum InflateMode
    {
        Method,
        Flag,
        Dict4,
        Dict3,
        Dict2,
        Dict1,
        Dict0,
        Blocks,
        Check4,
        Check3,
        Check2,
        Check1,
        Done,
        Bad
    }
}

/// <summary>
/// Reads a big-endian table: a count at offset 8, the number of ranges at 12, and from offset 16
/// one 12-byte record per range holding start, end and target. A value inside a range maps to the
/// target plus its distance from the start.
/// </summary>
internal sealed class RecordTable8 : RangeSequence
{

    private int rangeCount;

    protected RecordTable8(BigEndianTable table, ProtocolVersion version) : base(table, 12, version)
    {
        // Read once at construction. The accessors below assume the index is below this count.
        rangeCount = IntReader.ReadInt32Checked(12);
    }

    int GetRangeStart(int index)
    {
        return IntReader.ReadInt32Checked(16 + index * 12);
    }

    int GetRangeEnd(int index)
    {
        return IntReader.ReadInt32Checked(16 + index * 12 + 4);
    }

    int GetRangeTarget(int index)
    {
        return IntReader.ReadInt32Checked(16 + index * 12 + 8);
    }

    /// <summary>
    /// If no range holds the value, the search gives -1 and RecordTable7.akts is returned. For
    /// example, the range start 100, end 110, target 5 maps 104 to 5 + 104 - 100 = 9.
    /// </summary>
    public override int GetOffsetAt(int value)
    {
        int num = IntReader.BinarySearchInt32(16, 12, 20, 12, rangeCount, value);
        if (num == -1)
        {
            return RecordTable7.akts;
        }
        return GetRangeTarget(num) + value - GetRangeStart(num);
    }

    /// <summary>
    /// Read directly from the table, not worked out from the ranges.
    /// </summary>
    public override int GetCount()
    {
        return IntReader.ReadInt32Checked(8);
    }

    public override ICursor<int> CreateEnumerator()
    {
        return new RecordEnumerator(this);
    }

    internal sealed class RecordTableFactory : RangeSequence.ProviderFactoryBase
    {
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table)
        {
            return new RecordTable8(table, GetTargetObject());
        }
    }

    /// <summary>
    /// Yields every value from start to end, end included, for each range in order; for example,
    /// the ranges [3,5] and [9,9] give 3, 4, 5, 9. hasPending means current has not been handed out
    /// yet.
    /// </summary>
    private sealed class RecordEnumerator : ICursor<int>
    {
        public RecordEnumerator(RecordTable8 owner)
        {
            table = owner;
            if (table.rangeCount > 0)
            {
                current = table.GetRangeStart(rangeIndex);
                rangeEnd = table.GetRangeEnd(rangeIndex);
                hasPending = true;
            }
        }

        public bool MoveNext()
        {
            // MoveNext does not consume a pending value, so calling it twice in a row does not
            // skip anything.
            if (hasPending)
            {
                return true;
            }
            if (rangeIndex >= table.rangeCount)
            {
                return false;
            }
            if (current < rangeEnd)
            {
                current++;
                hasPending = true;
                return true;
            }
            // When current reaches rangeEnd, the enumerator moves on to the next range's start.
            // Running past the last range returns false.
            rangeIndex++;
            if (rangeIndex < table.rangeCount)
            {
                hasPending = true;
                current = table.GetRangeStart(rangeIndex);
                rangeEnd = table.GetRangeEnd(rangeIndex);
                return true;
            }
            return false;
        }

        public int GetCurrent()
        {
            // GetCurrent advances by itself when nothing is pending, so it can be used without
            // MoveNext. It throws once every range is used up.
            if (!hasPending && !MoveNext())
            {
                throw new System.InvalidOperationException("The enumeration is finished.");
            }
            hasPending = false;
            return current;
        }

        public void Reset()
        {
            throw new System.NotSupportedException("Collection was modified.");
        }

        private RecordTable8 table;

        private int rangeIndex;

        private int rangeEnd;

        private bool hasPending;

        private int current;
    }
}

internal sealed class StreamErrorMessages : ColorSpecifier
{
    protected override string GetColorPrefix()
    {
        return "stsz";
    }
}

/// <summary>
/// Subclasses provide the search steps; Encode and the private methods decide their order and
/// compare the candidate outputs.
/// </summary>
internal abstract class Transformer
{
    protected abstract bool __n1b29eddba66c140656fe45a1(Transformer.SearchContext context, int budget, bool alternate, ChunkedWriter output);

    protected abstract bool TryEvaluateAlternate(Transformer.SearchContext context, ChunkedWriter output);

    protected abstract double ComputeCost(Transformer.SearchContext context, int budget, ChunkedWriter output);

    protected abstract bool __n581affd8fba458cbf6981680(Transformer.SearchContext context, ChunkedWriter output);

    protected abstract bool TryEvaluateSwap(Transformer.SearchContext context, ChunkedWriter output);

    public static ChunkedWriter Encode(int width, int height, IIndexedValues source, int customHeadroom, bool hasAlphaLayer, ref int usedChannels, ContextModel context, ChunkedWriter[] dest)
    {
        // The encoder is chosen by whether the source gives an int table: LzEncoder when it does
        // not, SequenceEncoder when it does.
        Transformer.SearchContext searchContext = new Transformer.SearchContext(width, height, source, customHeadroom, hasAlphaLayer, usedChannels, context, dest);
        Transformer transformer;
        if (searchContext.ReferenceTable == null)
        {
            transformer = new LzEncoder();
        }
        else
        {
            transformer = new SequenceEncoder();
        }
        ChunkedWriter result = transformer.Evaluate(searchContext, out usedChannels);
        return result;
    }

    /// <summary>
    /// The base is 6 with an alpha layer and 8 without, plus r squared over 128; for example, r =
    /// 64 without alpha gives 8 + 32 = 40.
    /// </summary>
    protected int ComputeOverhead(int r, bool hasAlphaLayer)
    {
        bool flag = hasAlphaLayer;

        int num;
        if (flag)
        {
            num = 6;
        }
        else
        {
            num = 8;
        }
        int num2 = num;
        return num2 + r * r / 128;
    }

    /// <summary>
    /// Quality above 75 takes the cap directly. Lower bands scale limit by 256, 64 or 16 and are
    /// then capped at 1048456; for example, quality 60 with limit 4096 gives 1048576, which is
    /// capped, and quality 30 with limit 100 gives 6400.
    /// </summary>
    protected int ClampBudget(int quality, int limit)
    {
        int budget;
        if (quality > 75)
        {
            budget = 1048456;
        }
        else if (quality > 50)
        {
            budget = limit << 8;
        }
        else if (quality > 25)
        {
            budget = limit << 6;
        }
        else
        {
            budget = limit << 4;
        }
        if (budget <= 1048456)
        {
            return budget;
        }
        return 1048456;
    }

    protected int ClampLimit(int value)
    {
        if (value >= 4096)
        {
            return 4096;
        }
        return value;
    }

    /// <summary>
    /// value splits into a row (value / width) and a column. Columns up to 8 in rows below 8 and
    /// columns within 8 of the right edge in rows below 7 map through StaticTables.fmxk plus 1, and
    /// anything else becomes value + 120. For example, with width 100, 205 reads fmxk[35] and 5000
    /// gives 5120.
    /// </summary>
    protected int LookupCode(int width, int value)
    {
        int num = value / width;
        int num2 = value - num * width;
        if (num2 <= 8)
        {
            if (num < 8)
            {
                return StaticTables.fmxk[num * 16 + (8 - num2)] + 1;
            }
        }
        // A position near the right edge reads the next row's block of the table.
        if (num2 > width - 8 && num < 7)
        {
            return StaticTables.fmxk[(num + 1) * 16 + 8 + (width - num2)] + 1;
        }
        return value + 120;
    }

    /// <summary>
    /// The final remaining budget in the context is passed back through usedChannels.
    /// </summary>
    private ChunkedWriter Evaluate(Transformer.SearchContext context, out int usedChannels)
    {
        ChunkedWriter result;
        if (context.UsesAlternate)
        {
            result = EncodeAlternate(context);
        }
        else
        {
            result = EncodeBest(context);
        }
        usedChannels = context.GetRemaining();
        return result;
    }

    /// <summary>
    /// The alternate path uses only the first candidate, with a budget of 0 and no cost comparison.
    /// </summary>
    private ChunkedWriter EncodeAlternate(Transformer.SearchContext context)
    {
        ChunkedWriter output = context.Candidates[0];
        context.SetRemaining(0);

        if (!__n1b29eddba66c140656fe45a1(context, 0, true, output))
        {
            return null;
        }
        RemapCodes(context, output);
        return output;
    }

    /// <summary>
    /// Fills both candidates, scores each with a ColorHistogram built from the current budget, and
    /// keeps the cheaper one. On a tie the secondary wins.
    /// </summary>
    private ChunkedWriter EncodeBest(Transformer.SearchContext context)
    {
        ChunkedWriter primary = context.Candidates[0];
        ChunkedWriter secondary = context.Candidates[1];

        double primaryCost;
        double secondaryCost;
        int searched;
        if (!SearchBudget(context, primary, out searched))
        {
            return null;
        }

        ChunkedWriter result;
        // After a bisection the primary already holds the search output, so the other step runs
        // only when a non-zero budget was chosen.
        if (searched != 0)
        {
            if (context.GetRemaining() > 0 && !__n581affd8fba458cbf6981680(context, primary))
            {
                return null;
            }
        }
        else if (!__n1b29eddba66c140656fe45a1(context, context.GetRemaining(), false, primary))
        {
            return null;
        }
        if (!TryEvaluateAlternate(context, secondary))
        {
            return null;
        }

        ColorHistogram histogram = new ColorHistogram(context.GetRemaining());
        histogram.Build(primary, context.GetRemaining());
        primaryCost = histogram.ComputeTotalCost();
        histogram = new ColorHistogram(context.GetRemaining());
        histogram.Build(secondary, context.GetRemaining());
        secondaryCost = histogram.ComputeTotalCost();
        if (primaryCost < secondaryCost)
        {
            var trySwap = context.Quality >= 25;
            result = primary;
            if (trySwap)
            {
                // copy is the same object as secondary, so the secondary result is overwritten by
                // the primary's content before TryEvaluateSwap runs.
                ChunkedWriter copy = secondary;

                if (!copy.CopyFrom(primary))
                {
                    return null;
                }
                if (TryEvaluateSwap(context, copy))
                {
                    histogram.Build(copy, context.GetRemaining());
                    if (histogram.ComputeTotalCost() < primaryCost)
                    {
                        result = copy;
                    }
                }
            }
        }
        else
        {
            result = secondary;
        }
        RemapCodes(context, result);
        return result;
    }

    /// <summary>
    /// Each composite entry has its value replaced by the LookupCode result for the image width.
    /// </summary>
    private void RemapCodes(Transformer.SearchContext context, ChunkedWriter output)
    {
        ListCursor cursor = new ListCursor(output);
        while (cursor.TryMoveNext())
        {
            if (cursor.GetCurrent().IsComposite())
            {
                int num = cursor.GetCurrent().GetValue();
                int num2 = LookupCode(context.Width, num);
                cursor.GetCurrent().__n3efd207efa63bbee02d48757(num2);
            }
            cursor.Advance();
        }
    }

    /// <summary>
    /// Bisects a budget between low (0) and high (the context's remaining, or 0 at quality 25 or
    /// below). Each cost is raised by 0.05% per budget unit; for example, cost 1000 at budget 100
    /// becomes 1050. The cheaper end is stored in the context, and the other end moves to the
    /// midpoint until neither end changes.
    /// </summary>
    private bool SearchBudget(Transformer.SearchContext context, ChunkedWriter output, out int searched)
    {
        bool flag = true;
        bool flag2 = true;
        double num = 1.0000000150474662E+30;
        int num2 = 0;
        int num3 = ((context.Quality <= 25) ? 0 : context.GetRemaining());
        searched = 0;
        // With no room to search, the budget is forced to 0 and searched stays 0, so EncodeBest
        // runs the first step itself.
        if (num3 == 0)
        {
            context.SetRemaining(0);
            return true;
        }
        if (!__n1b29eddba66c140656fe45a1(context, num2, false, output))
        {
            return false;
        }
        do
        {
            num = ComputeCost(context, num2, output);
            num += num * (double)num2 * 0.0005;
            flag = false;
            double num4 = ComputeCost(context, num3, output);
            double num5 = num4 + num4 * (double)num3 * 0.0005;
            flag2 = false;
            if (num5 < num)
            {
                int num6 = num2;
                context.SetRemaining(num3);
                // For example, with low 0 and high 1, the midpoint is 0 again, so no flag is set
                // and the loop ends with remaining at 1.
                num2 = (num2 + num3) / 2;
                if (num2 != num6)
                {
                    flag = true;
                }
            }
            else
            {
                context.SetRemaining(num2);
                num3 = (num2 + num3) / 2;
                if (num3 != num2)
                {
                    flag2 = true;
                }
            }
        }
        while (flag | flag2);
        searched = 1;
        return true;
    }

    /// <summary>
    /// Apart from remaining, every field is fixed at construction; remaining carries the chosen
    /// budget between the search steps and back to Encode.
    /// </summary>
    protected sealed class SearchContext
    {
        public readonly int Width;

        public readonly int Height;

        public readonly int Area;

        public readonly IIndexedValues Source;

        public readonly int[] ReferenceTable;

        public readonly ContextModel Context;

        public readonly bool UsesAlternate;

        public readonly int Quality;

        public readonly ChunkedWriter[] Candidates;

        private int remaining;

        public SearchContext(int width, int height, IIndexedValues source, int customHeadroom, bool hasAlphaLayer, int usedChannels, ContextModel context, ChunkedWriter[] dest)
        {
            Width = width;
            Height = height;
            // The source is passed by ref and may be replaced, so Source is assigned after this
            // call.
            ReferenceTable = StreamHelper.GetInt32Array(ref source);
            Source = source;
            SetRemaining(usedChannels);
            UsesAlternate = hasAlphaLayer;
            Context = context;
            Candidates = dest;
            Quality = customHeadroom;
            Area = width * height;
        }

        public int GetRemaining()
        {
            return remaining;
        }

        public void SetRemaining(int value)
        {
            remaining = value;
        }
    }
}

/// <summary>
/// Holds a fixed-capacity TypedValue array together with a parent link and an offset.
/// </summary>
internal sealed class ChunkNode
{
    private System.Collections.Generic.IList<TypedValue> items;

    private ChunkNode parent;

    private int offset;

    public ChunkNode(int capacity)
    {
        SetItems(new TypedValue[capacity]);
    }

    internal ChunkNode GetParent()
    {
        return parent;
    }

    internal void SetParent(ChunkNode queue)
    {
        parent = queue;
    }

    internal System.Collections.Generic.IList<TypedValue> GetItems()
    {
        return items;
    }

    private void SetItems(System.Collections.Generic.IList<TypedValue> value)
    {
        items = value;
    }

    internal int GetOffset()
    {
        return offset;
    }

    internal void SetOffset(int value)
    {
        offset = value;
    }

    /// <summary>
    /// Two arrays use Array.Copy and two PackedList instances use PackedList.CopyRange. Any other
    /// pairing copies one element at a time from low to high indices.
    /// </summary>
    public static void CopyItems(System.Collections.Generic.IList<TypedValue> source, int sourceIndex, System.Collections.Generic.IList<TypedValue> destination, int destinationIndex, int length)
    {
        if (source is TypedValue[] sourceArray && destination is TypedValue[] destinationArray)
        {
            System.Array.Copy(sourceArray, sourceIndex, destinationArray, destinationIndex, length);
            return;
        }
        if (source is PackedList packedSource && destination is PackedList packedDestination)
        {
            PackedList.CopyRange(packedSource, sourceIndex, packedDestination, destinationIndex, length);
            return;
        }
        while (length-- > 0)
        {
            destination[destinationIndex++] = source[sourceIndex++];
        }
    }
}

internal static class PropertyNameResolver
{
    /// <summary>
    /// Accepts only a one-parameter lambda whose body is a member access on that parameter,
    /// optionally wrapped in a single Convert such as x =&gt; (object)x.Id. Anything else,
    /// including x =&gt; x.A.B or a member that is not a TMemberInfo, gives default.
    /// </summary>
    private static TMemberInfo GetMember<TMemberInfo>(System.Linq.Expressions.LambdaExpression lambda) where TMemberInfo : System.Reflection.MemberInfo
    {
        if (lambda.Parameters.Count != 1)
        {
            return default(TMemberInfo);
        }
        System.Linq.Expressions.Expression body = lambda.Body;
        System.Linq.Expressions.UnaryExpression unary;
        unary = (body as System.Linq.Expressions.UnaryExpression);
        if (unary != null)
        {
            if (unary.NodeType != System.Linq.Expressions.ExpressionType.Convert)
            {
                return default(TMemberInfo);
            }
            body = unary.Operand;
        }
        System.Linq.Expressions.MemberExpression memberExpression = body as System.Linq.Expressions.MemberExpression;
        if (memberExpression != null)
        {
            if (memberExpression.Expression != lambda.Parameters[0])
            {
                return default(TMemberInfo);
            }
            return memberExpression.Member as TMemberInfo;
        }
        return default(TMemberInfo);
    }
}

/// <summary>
/// Saving is done by a new SectionWriter2 that receives the writer, the host and the options. The
/// writer comes from either a path or a stream.
/// </summary>
internal sealed class PdfSaver : ISaveable, System.IDisposable
{
    public void Dispose()
    {
        this.writer.__nd7e435e8ab07035f6ae380b3();
    }

    private IStreamObject GetTrailer()
    {
        return this.GetOptions().Trailer();
    }

    public IAnnotationHost GetOptions()
    {
        return this.host;
    }

    public void Save(DraneZo.SaveOptions options)
    {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), ")es,'Ci+&?", new object[]
        {
            this,
            options
        });
    }

    public System.Threading.Tasks.Task __n4b35eb3cadff9ff8c9616fb0(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken)
    {
        return (System.Threading.Tasks.Task)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "\"DV[priviLix+&=", new object[]
        {
            this,
            options,
            cancellationToken
        });
    }

    public void SaveAs(DraneZo.SaveOptions options)
    {
        // The writer is given offset 0 from SeekOrigin.Begin before the section writer runs.
        this.writer.__n2136ea299f38cf5140485b43(0L, System.IO.SeekOrigin.Begin);
        ((ISaver)new SectionWriter2()).Save(this.writer, this.GetOptions(), options);
    }

    public System.Threading.Tasks.Task SaveCopyAsync(DraneZo.SaveOptions options, System.Threading.CancellationToken cancellationToken)
    {
        // Cancellation is checked before the writer is touched.
        cancellationToken.ThrowIfCancellationRequested();
        this.writer.__n2136ea299f38cf5140485b43(0L, System.IO.SeekOrigin.Begin);
        return ((ISaver)new SectionWriter2()).__n4b35eb3cadff9ff8c9616fb0(this.writer, this.GetOptions(), options, cancellationToken);
    }

    private PdfSaver(IAnnotationHost host)
    {
        // A host is required by both public constructors.
        if (host == null)
        {
            throw new System.ArgumentNullException("stream");
        }
        this.host = host;
    }

    public PdfSaver(string path, IAnnotationHost host) : this(host)
    {
        this.writer = PdfObjectFactory.CreateTextReader(path);
        this.writer.__nc5825a50a02961b3892fcc36().__n285e937651cea578f6066d61(true);
    }

    public PdfSaver(System.IO.Stream stream, IAnnotationHost host) : this(host)
    {
        this.writer = PdfObjectFactory.CreateStreamReader(stream);
        this.writer.__nc5825a50a02961b3892fcc36().__n285e937651cea578f6066d61(true);
    }

    private readonly IAnnotationHost host;

    private readonly IByteWriter writer;
}
