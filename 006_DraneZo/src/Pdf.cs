/*
 * Decodes DEFLATE-compressed data block by block into a circular byte window, then drains that
 * window into a caller's output buffer. Alongside the decoder sit a rule that reports elements
 * whose named counterpart is missing, a converter between PolyIntent values and two string forms,
 * data holders, a font-collection reader and two operator handlers. In the decoder, Decompress
 * runs a resumable state machine over local copies of the bit buffer and window positions. It
 * stores those copies back before every return and hands compressed blocks to an InflateCodes
 * instance. Flush moves bytes from the window to stream.decg and feeds each emitted span to the
 * checksum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
/// <summary>
/// Keeps decoder state between calls, so decoding can pause when input runs out or output is full
/// and resume on the next call. State values are 0 block header, 1 stored-block length, 2
/// stored-byte copy, 3 dynamic-block counts, 4 code-length code lengths, 5 literal and distance
/// code lengths, 6 compressed data in Codes, 7 final drain, 8 finished and 9 data error.
/// </summary>
internal sealed class Inflater3 {
    private static int[] InflateMask;
    private static int[] CodeLengthOrder;

    internal int State;
    internal int StoredLength;
    /// <summary>
    /// Holds the low 14 bits of a dynamic block header. Bits 0-4 are added to 257 literal/length
    /// codes, bits 5-9 to 1 distance code and bits 10-13 to 4 code-length codes.
    /// </summary>
    internal int BlockHeader;
    internal int CodeIndex;
    /// <summary>
    /// Holds the code lengths read for a dynamic block. The array is reused across blocks when it
    /// is large enough and zeroed instead of reallocated.
    /// </summary>
    internal int[] CodeLengths;
    private int LastBlock;
    /// <summary>
    /// BitBuffer holds unconsumed input bits, lowest bit first, and BitCount says how many are
    /// valid. Both are current only between calls, because Decompress works on local copies.
    /// </summary>
    internal int BitCount;
    internal int BitBuffer;
    /// <summary>
    /// Entries are triples of ints, and the second and third of each triple are read as a bit count
    /// and a decoded value. The code-length table and the dynamic literal and distance tables all
    /// live here at different starting entries.
    /// </summary>
    internal int[] HuffmanTable;
    /// <summary>
    /// The window is circular: WindowReadPosition marks the next byte to hand out,
    /// WindowWritePosition the next free slot, and WindowEnd the window length.
    /// </summary>
    internal byte[] Window;
    internal int WindowEnd;
    internal int WindowReadPosition;
    internal int WindowWritePosition;
    internal object ChecksumSource;
    internal long Checksum;

    /// <summary>
    /// These one-element arrays act as out parameters for the tree builder. CodeBitsLimit carries
    /// the lookup width in and out, and TableBase carries the table's starting entry.
    /// </summary>
    internal int[] CodeBitsLimit = new int[1];
    internal int[] TableBase = new int[1];
    internal InflateCodes Codes = new InflateCodes();
    internal HuffmanTreeBuilder TreeBuilder = new HuffmanTreeBuilder();

    /// <summary>
    /// windowSize sets both the window length and WindowEnd. State is set to 0 before Reset, so
    /// Reset does not try to free Codes.
    /// </summary>
    internal Inflater3(CompressionStream stream, object checksumSource, int windowSize)
    {
        HuffmanTable = new int[4320];
        Window = new byte[windowSize];
        WindowEnd = windowSize;
        ChecksumSource = checksumSource;
        State = 0;
        Reset(stream, null);
    }

    /// <summary>
    /// Returns the decoder to expecting a block header and discards buffered bits and pending
    /// window bytes. When an array is passed, the running checksum is reported through checksum[0]
    /// before the checksum restarts.
    /// </summary>
    internal void Reset(CompressionStream stream, long[] checksum)
    {
        if (checksum != null)
        {
            checksum[0] = Checksum;
        }
        // Only state 6 has Codes set up, so only then is there something to free.
        if (State == 6)
        {
            Codes.Free(stream);
        }
        State = 0;
        BitCount = 0;
        BitBuffer = 0;
        WindowReadPosition = WindowWritePosition = 0;
        if (ChecksumSource != null)
        {
            // Restarts the checksum from an empty run and publishes it to stream.deco as well.
            stream.deco = Checksum = stream.decp.dyso(0L, null, 0, 0);
        }
    }

    /// <summary>
    /// Runs the state machine until input or output space runs out, the stream ends or an error
    /// occurs, then returns the last result code. The code is 1 once finished, -3 after bad data
    /// (with stream.deck set to a message) and -2 for an unknown state. Otherwise it is the value
    /// passed in, or the one produced by Flush or Codes.
    /// </summary>
    internal int Decompress(CompressionStream stream, int result)
    {
        // Locals mirror the stream and member fields. Every exit goes through SaveState, directly
        // or via SaveAndFlush, so no consumed input or written output is lost.
        int inputIndex = stream.decd;
        int available = stream.dece;
        int bitBuffer = BitBuffer;
        int bitCount = BitCount;
        int writePosition = WindowWritePosition;
        int space = FreeSpace();
        int value;

        // Gives the space writable without overtaking unread output. If write is behind read, one
        // slot stays empty so that full and empty differ: read 100 and write 50 give 49. Otherwise
        // the space runs to the window end: read 0, write 100 and end 32768 give 32668.
        int FreeSpace()
        {
            return writePosition < WindowReadPosition ? WindowReadPosition - writePosition - 1 : WindowEnd - writePosition;
        }

        void SaveState()
        {
            BitBuffer = bitBuffer;
            BitCount = bitCount;
            stream.dece = available;
            // decf grows by the bytes consumed since the call began, measured against decd before
            // decd is updated.
            stream.decf += inputIndex - stream.decd;
            stream.decd = inputIndex;
            WindowWritePosition = writePosition;
        }

        int SaveAndFlush()
        {
            SaveState();
            return Flush(stream, result);
        }

        // Appends one input byte above the bits already held. It returns false when no input is
        // left, and every caller turns that into an early return with state saved.
        bool PullByte()
        {
            if (available == 0)
            {
                return false;
            }
            // Consuming any input clears the incoming result, so a call that makes progress does
            // not report the caller's earlier code.
            result = 0;
            available--;
            bitBuffer |= (stream.decc[inputIndex++] & 255) << bitCount;
            bitCount += 8;
            return true;
        }

        while (true)
        {
            switch (State)
            {
                case 0:
                {
                    while (bitCount < 3)
                    {
                        if (!PullByte())
                        {
                            return SaveAndFlush();
                        }
                    }
                    // Bit 0 flags the final block, and bits 1-2 select stored (0), fixed (1),
                    // dynamic (2) or the invalid type 3.
                    value = bitBuffer & 7;
                    LastBlock = value & 1;
                    switch (value >> 1)
                    {
                        case 0:
                            bitBuffer >>= 3;
                            bitCount -= 3;
                            // Stored data starts on a byte boundary, so the leftover bits of the
                            // current byte are dropped. With 10 bits held, 3 go to the header and
                            // the remaining 7 are all discarded; with 11 held, 8 remain and 8 & 7
                            // discards none.
                            value = bitCount & 7;
                            bitBuffer >>= value;
                            bitCount -= value;
                            State = 1;
                            break;
                        case 1:
                        {
                            int[] literalBits = new int[1];
                            int[] distanceBits = new int[1];
                            int[][] literalTree = new int[1][];
                            int[][] distanceTree = new int[1][];
                            // The fixed-code tables come back from the builder through one-element
                            // arrays and are handed to Codes starting at index 0 of each.
                            HuffmanTreeBuilder.GetFixedTrees(literalBits, distanceBits, literalTree, distanceTree, stream);
                            Codes.Init(literalBits[0], distanceBits[0], literalTree[0], 0, distanceTree[0], 0, stream);
                            bitBuffer >>= 3;
                            bitCount -= 3;
                            State = 6;
                            break;
                        }
                        case 2:
                            bitBuffer >>= 3;
                            bitCount -= 3;
                            State = 3;
                            break;
                        case 3:
                            bitBuffer >>= 3;
                            bitCount -= 3;
                            State = 9;
                            stream.deck = StringDecoder2.GetString(1580256611);
                            result = -3;
                            return SaveAndFlush();
                    }
                    break;
                }
                case 1:
                {
                    while (bitCount < 32)
                    {
                        if (!PullByte())
                        {
                            return SaveAndFlush();
                        }
                    }
                    // The stored length and its one's complement fill 32 bits. A length of 5 must
                    // be followed by 0xFFFA, or the block is rejected.
                    if ((~bitBuffer >> 16 & 65535) != (bitBuffer & 65535))
                    {
                        State = 9;
                        stream.deck = StringDecoder2.GetString(1580256522);
                        result = -3;
                        return SaveAndFlush();
                    }
                    StoredLength = bitBuffer & 65535;
                    // Clearing the bit buffer lets state 2 copy stored bytes straight from the
                    // input array.
                    bitBuffer = bitCount = 0;
                    // A zero-length stored block skips the copy state. It goes to the next header,
                    // or to the final drain when it was the last block.
                    State = StoredLength != 0 ? 2 : LastBlock != 0 ? 7 : 0;
                    break;
                }
                case 2:
                {
                    if (available == 0)
                    {
                        return SaveAndFlush();
                    }
                    if (space == 0)
                    {
                        // When writing has reached the window end but the reader has moved on,
                        // writing wraps to the start to use the freed space.
                        if (writePosition == WindowEnd && WindowReadPosition != 0)
                        {
                            writePosition = 0;
                            space = FreeSpace();
                        }
                        // If the window is still full, it is drained to the output and the space
                        // recomputed, wrapping again if possible. The method returns only when no
                        // room can be made.
                        if (space == 0)
                        {
                            WindowWritePosition = writePosition;
                            result = Flush(stream, result);
                            writePosition = WindowWritePosition;
                            space = FreeSpace();
                            if (writePosition == WindowEnd && WindowReadPosition != 0)
                            {
                                writePosition = 0;
                                space = FreeSpace();
                            }
                            if (space == 0)
                            {
                                return SaveAndFlush();
                            }
                        }
                    }
                    result = 0;
                    // Copies as much of the block as input, window space and remaining length
                    // allow. With 1000 left, 300 available and 5000 free, it copies 300 and leaves
                    // 700 for later calls.
                    value = StoredLength;
                    if (value > available)
                    {
                        value = available;
                    }
                    if (value > space)
                    {
                        value = space;
                    }
                    Buffer.BlockCopy(stream.decc, inputIndex, Window, writePosition, value);
                    inputIndex += value;
                    available -= value;
                    writePosition += value;
                    space -= value;
                    StoredLength -= value;
                    if (StoredLength != 0)
                    {
                        break;
                    }
                    State = LastBlock != 0 ? 7 : 0;
                    break;
                }
                case 3:
                {
                    while (bitCount < 14)
                    {
                        if (!PullByte())
                        {
                            return SaveAndFlush();
                        }
                    }
                    BlockHeader = value = bitBuffer & 16383;
                    // A 5-bit count above 29 would exceed 286 literal/length or 30 distance codes,
                    // so the header is rejected.
                    if ((value & 31) > 29 || (value >> 5 & 31) > 29)
                    {
                        State = 9;
                        stream.deck = StringDecoder2.GetString(1580256551);
                        result = -3;
                        return SaveAndFlush();
                    }
                    // Gives the total number of lengths to read, (257 + bits 0-4) + (1 + bits
                    // 5-9); counts of 29 and 29 give 316.
                    value = 258 + (value & 31) + (value >> 5 & 31);
                    if (CodeLengths == null || CodeLengths.Length < value)
                    {
                        CodeLengths = new int[value];
                    }
                    else
                    {
                        for (int index = 0; index < value; index++)
                        {
                            CodeLengths[index] = 0;
                        }
                    }
                    bitBuffer >>= 14;
                    bitCount -= 14;
                    CodeIndex = 0;
                    State = 4;
                    break;
                }
                case 4:
                {
                    // Reads 4 + bits 10-13 three-bit lengths and stores them in the permuted order
                    // from CodeLengthOrder. CodeIndex survives a pause, so the loop resumes where
                    // input ran out.
                    while (CodeIndex < 4 + (BlockHeader >> 10))
                    {
                        while (bitCount < 3)
                        {
                            if (!PullByte())
                            {
                                return SaveAndFlush();
                            }
                        }
                        CodeLengths[CodeLengthOrder[CodeIndex++]] = bitBuffer & 7;
                        bitBuffer >>= 3;
                        bitCount -= 3;
                    }
                    // Lengths not sent among the 19 count as unused.
                    while (CodeIndex < 19)
                    {
                        CodeLengths[CodeLengthOrder[CodeIndex++]] = 0;
                    }
                    // The builder receives 7 as the table width. It may return a different width
                    // in CodeBitsLimit[0], together with the table start in TableBase[0].
                    CodeBitsLimit[0] = 7;
                    value = TreeBuilder.BuildLiteralTree(CodeLengths, CodeBitsLimit, TableBase, HuffmanTable, stream);
                    // Any non-zero builder result is returned. Only -3 moves to state 9; other
                    // codes leave State at 4, so the next call rebuilds the table.
                    if (value != 0)
                    {
                        result = value;
                        if (result == -3)
                        {
                            CodeLengths = null;
                            State = 9;
                        }
                        return SaveAndFlush();
                    }
                    CodeIndex = 0;
                    State = 5;
                    break;
                }
                case 5:
                {
                    while (true)
                    {
                        value = BlockHeader;
                        // The loop ends once every literal/length and distance length has been
                        // read.
                        if (CodeIndex >= 258 + (value & 31) + (value >> 5 & 31))
                        {
                            break;
                        }
                        value = CodeBitsLimit[0];
                        while (bitCount < value)
                        {
                            if (!PullByte())
                            {
                                return SaveAndFlush();
                            }
                        }
                        // Looks up the triple selected by the next CodeBitsLimit[0] bits. value
                        // becomes that entry's bit length and code its symbol.
                        value = HuffmanTable[(TableBase[0] + (bitBuffer & InflateMask[value])) * 3 + 1];
                        int code = HuffmanTable[(TableBase[0] + (bitBuffer & InflateMask[value])) * 3 + 2];
                        // Symbols 0-15 are lengths themselves and consume only their own bits.
                        if (code < 16)
                        {
                            bitBuffer >>= value;
                            bitCount -= value;
                            CodeLengths[CodeIndex++] = code;
                        }
                        else
                        {
                            // Symbol 16 repeats the previous length 3-6 times (2 extra bits), 17
                            // writes 3-10 zeros (3 extra bits) and 18 writes 11-138 zeros (7 extra
                            // bits). For example, 17 with extra bits of 5 writes 3 + 5 = 8 zeros.
                            int extraBits = code == 18 ? 7 : code - 14;
                            int repeat = code == 18 ? 11 : 3;
                            // The symbol and its extra bits must both be present before any bits
                            // are consumed, so a pause here rereads the symbol on the next call.
                            while (bitCount < value + extraBits)
                            {
                                if (!PullByte())
                                {
                                    return SaveAndFlush();
                                }
                            }
                            bitBuffer >>= value;
                            bitCount -= value;
                            repeat += bitBuffer & InflateMask[extraBits];
                            bitBuffer >>= extraBits;
                            bitCount -= extraBits;
                            int index = CodeIndex;
                            value = BlockHeader;
                            // A run past the announced total, or a 16 with no previous length, is
                            // a data error.
                            if (index + repeat > 258 + (value & 31) + (value >> 5 & 31) || code == 16 && index < 1)
                            {
                                CodeLengths = null;
                                State = 9;
                                stream.deck = StringDecoder2.GetString(1580256729);
                                result = -3;
                                return SaveAndFlush();
                            }
                            code = code == 16 ? CodeLengths[index - 1] : 0;
                            do
                            {
                                CodeLengths[index++] = code;
                            }
                            while (--repeat != 0);
                            CodeIndex = index;
                        }
                    }
                    // Initial table widths of 9 and 6 go in. The builder returns the actual widths
                    // and where each table starts inside HuffmanTable.
                    TableBase[0] = -1;
                    int[] literalBits = new int[] { 9 };
                    int[] distanceBits = new int[] { 6 };
                    int[] literalStart = new int[1];
                    int[] distanceStart = new int[1];
                    value = BlockHeader;
                    value = TreeBuilder.BuildDynamicTrees(257 + (value & 31), 1 + (value >> 5 & 31), CodeLengths, literalBits, distanceBits, literalStart, distanceStart, HuffmanTable, stream);
                    if (value != 0)
                    {
                        if (value == -3)
                        {
                            CodeLengths = null;
                            State = 9;
                        }
                        result = value;
                        return SaveAndFlush();
                    }
                    // Both dynamic tables are handed to Codes as offsets into the same
                    // HuffmanTable.
                    Codes.Init(literalBits[0], distanceBits[0], HuffmanTable, literalStart[0], HuffmanTable, distanceStart[0], stream);
                    State = 6;
                    break;
                }
                case 6:
                {
                    // Codes.Process reads and updates the member fields, so the locals are stored
                    // first and reloaded afterwards.
                    SaveState();
                    // Only a result of 1 continues to the next header or the final drain. Any
                    // other result is passed out after draining the window.
                    if ((result = Codes.Process(this, stream, result)) != 1)
                    {
                        return Flush(stream, result);
                    }
                    result = 0;
                    Codes.Free(stream);
                    inputIndex = stream.decd;
                    available = stream.dece;
                    bitBuffer = BitBuffer;
                    bitCount = BitCount;
                    writePosition = WindowWritePosition;
                    space = FreeSpace();
                    if (LastBlock == 0)
                    {
                        State = 0;
                        break;
                    }
                    State = 7;
                    break;
                }
                case 7:
                {
                    // In the final drain, the method returns until the window is fully emitted,
                    // then moves to state 8.
                    WindowWritePosition = writePosition;
                    result = Flush(stream, result);
                    writePosition = WindowWritePosition;
                    space = FreeSpace();
                    if (WindowReadPosition != WindowWritePosition)
                    {
                        return SaveAndFlush();
                    }
                    State = 8;
                    break;
                }
                // The finished and error states persist: later calls return 1 or -3 without
                // reading input.
                case 8:
                    result = 1;
                    return SaveAndFlush();
                case 9:
                    result = -3;
                    return SaveAndFlush();
                default:
                    result = -2;
                    return SaveAndFlush();
            }
        }
    }

    /// <summary>
    /// Reset also frees Codes when the state is 6. Afterwards Window and HuffmanTable are null, so
    /// the instance cannot decode again.
    /// </summary>
    internal void End(CompressionStream stream)
    {
        Reset(stream, null);
        Window = null;
        HuffmanTable = null;
    }

    /// <summary>
    /// Places count bytes at the window start and sets both positions to count. Flush therefore
    /// emits none of them, though they stay in the window. count must not exceed the window length.
    /// </summary>
    internal void PutInput(byte[] source, int offset, int count)
    {
        Buffer.BlockCopy(source, offset, Window, 0, count);
        WindowWritePosition = count;
        WindowReadPosition = count;
    }

    /// <summary>
    /// Returns 1 only while the decoder is waiting for a stored block's length field, and 0
    /// otherwise.
    /// </summary>
    internal int IsStoredBlock()
    {
        return State == 1 ? 1 : 0;
    }

    /// <summary>
    /// Copies pending window bytes to stream.decg at stream.dech, at most stream.deci of them, and
    /// updates the checksum over exactly those bytes. It runs in two passes when the pending span
    /// wraps. With end 100, read 90, write 20 and room for 50, it copies 10 bytes from 90-99, then
    /// 20 from 0-19, leaving room for 20.
    /// </summary>
    internal int Flush(CompressionStream stream, int result)
    {
        int outputIndex = stream.dech;
        int readPosition = WindowReadPosition;
        // When read is ahead of write, the pending bytes run to the window end first.
        int count = (readPosition <= WindowWritePosition ? WindowWritePosition : WindowEnd) - readPosition;
        if (count > stream.deci)
        {
            count = stream.deci;
        }
        // A result of -5 is replaced by 0 as soon as any byte moves.
        if (count != 0 && result == -5)
        {
            result = 0;
        }
        stream.deci -= count;
        stream.totalOut += count;
        if (ChecksumSource != null)
        {
            stream.deco = Checksum = stream.decp.dyso(Checksum, Window, readPosition, count);
        }
        Buffer.BlockCopy(Window, readPosition, stream.decg, outputIndex, count);
        outputIndex += count;
        readPosition += count;
        // Once reading reaches the end, it wraps to copy the part at the start. A writer also
        // parked at the end is moved to 0, so the already emitted window is not counted again.
        if (readPosition == WindowEnd)
        {
            readPosition = 0;
            if (WindowWritePosition == WindowEnd)
            {
                WindowWritePosition = 0;
            }
            count = WindowWritePosition - readPosition;
            if (count > stream.deci)
            {
                count = stream.deci;
            }
            if (count != 0 && result == -5)
            {
                result = 0;
            }
            stream.deci -= count;
            stream.totalOut += count;
            if (ChecksumSource != null)
            {
                stream.deco = Checksum = stream.decp.dyso(Checksum, Window, readPosition, count);
            }
            Buffer.BlockCopy(Window, readPosition, stream.decg, outputIndex, count);
            outputIndex += count;
            readPosition += count;
        }
        stream.dech = outputIndex;
        WindowReadPosition = readPosition;
        return result;
    }
}

internal sealed class ItemProvider6 : ProviderBase3, IRule {

    public ItemProvider6() : base(StringDecoder2.GetString(1580444937), StringDecoder2.GetString(1580444931)) {
        caxe(StringDecoder2.GetString(1580444964));
        SetTags(new string[] {
                StringDecoder2.GetString(1580442198),
                StringDecoder2.GetString(1580442218),
                StringDecoder2.GetString(1580442238),
                StringDecoder2.GetString(1580445142)});
    }

    /// <summary>
    /// For each container found by the selector, checks every document-wide element that carries
    /// the name attribute. The element is reported when the container has children of the child tag
    /// but none of them carries both the required attribute value and the same name. Elements come
    /// from the whole document, not from the container, so one element can be reported once per
    /// container.
    /// </summary>
    internal override System.Collections.Generic.IList<EncodingSource>
            GetChildren(Document8 document) {
        System.Collections.Generic.List<EncodingSource> results =
                new System.Collections.Generic.List<EncodingSource>();
        foreach (var container in document.QuerySelectorAll(
            StringDecoder2.GetString(1580445162)).Select(node => (DomElement) node)) {
            foreach (var element in document.epvq(StringDecoder2.GetString(1580442238)).Select(
            (Element6 node) => node as DomElement)) {
                if (element.HasAttribute(StringDecoder2.GetString(1580445051))) {
                    string expectedName = element.GetAttribute(StringDecoder2.GetString(1580445051));
                    var children = container.GetElementsByTagName(StringDecoder2.GetString(1580445142));
                    // A container without such children reports nothing, even when the name has no
                    // match.
                    if (children.Any()) {
                        if (!children.Where(child => child.GetAttribute(
                            StringDecoder2.GetString(1580445009)) == StringDecoder2.GetString(1580445034)).Any(
                            child => child.GetAttribute(
                            StringDecoder2.GetString(1580445051)) == expectedName)) {
                            results.Add(new EncodingSource(this, caxf(), new ContentWrapper2(element)));
                        }
                    }
                }
            }
        }
        return results;

    }

}

/// <summary>
/// Maps PolyIntent to two string forms and back. PolygonCloud uses the same key in both forms.
/// </summary>
internal sealed class PolyIntentConverter {

    /// <summary>
    /// Undefined yields null, and a value outside the three named ones throws
    /// NotSupportedException.
    /// </summary>
    public static string ToIntentString(DraneZo.Annotations.PolyIntent intent) {
        switch (intent) {
            case DraneZo.Annotations.PolyIntent.Undefined:
                return null;
            case DraneZo.Annotations.PolyIntent.PolyLineDimension:
                return StringDecoder2.GetString(1581208546);
            case DraneZo.Annotations.PolyIntent.PolygonDimension:
                return StringDecoder2.GetString(1581208458);
            case DraneZo.Annotations.PolyIntent.PolygonCloud:
                return StringDecoder2.GetString(1581208529);
            default:
            throw new System.NotSupportedException(
                    StringDecoder2.GetString(1581219492));
        }
    }

    /// <summary>
    /// Uses the same null and exception rules as ToIntentString, but returns the second form's
    /// keys.
    /// </summary>
    public static string ToIntentName(DraneZo.Annotations.PolyIntent intent) {
        switch (intent) {
            case DraneZo.Annotations.PolyIntent.Undefined: {
                return null;
            }
            case DraneZo.Annotations.PolyIntent.PolyLineDimension: {
                return StringDecoder2.GetString(1581208467);
            }
            case DraneZo.Annotations.PolyIntent.PolygonDimension: {
                return StringDecoder2.GetString(1581208506);
            }
            case DraneZo.Annotations.PolyIntent.PolygonCloud: {
                return StringDecoder2.GetString(1581208529);
            }
            default: {
                throw new System.NotSupportedException(
                    StringDecoder2.GetString(1581219492));
            }
        }
    }

    /// <summary>
    /// Checks against the same keys the two To methods return, so either form is accepted. Any
    /// other string yields Undefined.
    /// </summary>
    public static DraneZo.Annotations.PolyIntent ParseIntent(string value) {
        if (value == StringDecoder2.GetString(1581208529)) return
            DraneZo.Annotations.PolyIntent.PolygonCloud;
        if (value == StringDecoder2.GetString(1581208546) || value == StringDecoder2.GetString(1581208467)) return
            DraneZo.Annotations.PolyIntent.PolyLineDimension;
        if (value == StringDecoder2.GetString(1581208458) || value == StringDecoder2.GetString(1581208506)) return
            DraneZo.Annotations.PolyIntent.PolygonDimension;
        return DraneZo.Annotations.PolyIntent.Undefined;
    }
}

/// <summary>
/// Fields are readonly, but GetBytes and GetHash return the stored arrays themselves rather than
/// copies. Changes a caller makes to them are seen by every other user of the instance.
/// </summary>
internal sealed class PixelData : IBufferSource {
    private readonly byte[] data;
    private readonly byte[] hash;
    private readonly bool valid;
    private readonly HeaderInfo2 header;
    private readonly int index;
    public PixelData(byte[] data, byte[] hash, bool valid, HeaderInfo2 header, int index) {
        this.data = data;
        this.hash = hash;
        this.valid = valid;
        this.header = header;
        this.index = index;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public byte[] GetBytes() {
        return data;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public byte[] GetHash() {
        return hash;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsValid() {
        return valid;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public HeaderInfo2 GetHeader() {
        return header;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int GetIndex() {
        return index;
    }
}

/// <summary>
/// Holds fill, outline, fill rule, a parent link and a matrix. The setters store values without
/// checks, and SetContainer is the setter for the matrix.
/// </summary>
internal sealed class ItemListener : BaseOffset, IFontResources {
    private PenStyle2 fill;
    private ResourceHolderBase2 outline;
    private System.Drawing.Drawing2D.FillMode fillRule;
    private ItemListener parent;
    private TransformMatrix4 matrix;
    public ResourceHolderBase2 GetOutline() {
        return outline;
    }
    public void SetOutline(ResourceHolderBase2 value) {
        outline = value;
    }
    public PenStyle2 GetFill() {
        return fill;
    }
    public void SetFill(PenStyle2 value) {
        fill = value;
    }
    public System.Drawing.Drawing2D.FillMode GetFillRule() {
        return fillRule;
    }
    public void SetFillRule(System.Drawing.Drawing2D.FillMode value) {
        fillRule = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ItemListener GetParent() {
        return parent;
    }
    public void SetParent(ItemListener value) {
        parent = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public TransformMatrix4 Matrix() {
        return matrix;
    }
    public void SetContainer(TransformMatrix4 value) {
        matrix = value;
    }
    /// <summary>
    /// The context's entry call and ExitSsk bracket the base implementation, so whatever the base
    /// does runs between them. Keep that order when changing this method.
    /// </summary>
    public override void __n8434553e4cedd6c23429b2a2(Context4 context) {
        context.__ndfabf5684f0b686e72731600(this);
        base.__n8434553e4cedd6c23429b2a2(context);
        context.ExitSsk(this);
    }
}

internal sealed class FontArchive : IPartsProvider {
    private StreamSource2 source;
    public FontArchive(StreamSource2 source) {
        this.source = source;
    }
    public FontArchive(string path) {
        source = new FileStreamSource(path);
    }
    /// <summary>
    /// Reads a collection header: a 4-byte tag compared without case, a fixed-point value, a count,
    /// and that many 32-bit offsets. It then asks the loader for one font per offset. Fonts for
    /// which the loader returns null are skipped, so the array can be shorter than the count.
    /// </summary>
    public FontFile2[] GetParts() {
        System.Collections.Generic.List<FontFile2> fonts;

        try {
            fonts = new System.Collections.Generic.List<FontFile2>();
            using (BigEndianReader reader = new BigEndianReader(source)) {
                string tag = reader.ReadString(4, StringDecoder2.GetString(1580469705));
                if (string.Compare(tag, StringDecoder2.GetString(1580594577), true) == 0) {
                    reader.ReadFixed();
                    uint count = reader.ReadUInt32();
                    System.Collections.Generic.List<uint> offsets = new System.Collections.Generic.List<uint>();
                    uint i;
                    for (i = 0; i < count; i++) {
                        offsets.Add(reader.ReadUInt32());
                    }

                    int fontIndex;
                    for (fontIndex = 0; fontIndex < offsets.Count; fontIndex++) {
                        FontFile2 font;
                        // Each entry gets its own clone of the source and keeps its index and
                        // offset in the key. The returned FontFile2 carries that key together with
                        // the loaded family and style keys.
                        StreamSource2 stream = (StreamSource2) source.Clone();
                        stream.SetCachedLength(offsets[fontIndex]);
                        ResourceKey5 key = new SizedEntry(fontIndex, ResourceStrings.GetString3(), stream, offsets[fontIndex]);
                        CsprojLoader loader = new CsprojLoader();
                        font = loader.__ne53474fd0ba227c1a2f6bf25(key.GetSource());
                        if (font != null) {
                            fonts.Add(new FontFile2(font.GetFamilyKey(),
                                    font.GetStyleKey(), FontFormat.TrueType, key));
                        }
                    }
                } else {
                    // A tag that does not match ends the read with this exception instead of
                    // returning an empty array.
                    throw ExceptionHelper2.CreateException(typeof(yer), ErrorCodes.amws);
                }
            }
        } catch (InvalidOperationFailure) {
            throw;
        } catch (System.Exception inner) {
            throw new yer(StringDecoder2.GetString(1580579693), inner);
        }

        return fonts.ToArray();
    }
}

internal sealed class IndentProperty : ModelBase {
    public IndentProperty(string value, ReportElement element) {
        eqwd = value;
        target = element;
        isActive = true;
    }

    /// <summary>
    /// Derives eqwe from eqwd. eqwe starts as a fixed default and is replaced by eqwd as a rounded
    /// integer when it parses; ParseIntegerRounded returns int.MinValue when parsing fails. When
    /// eqwd equals one specific key, an attribute of target.frpd is parsed the same way and, if
    /// non-empty and parseable, takes precedence.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e() {
        eqwe = StringDecoder2.GetString(1580708995);
        if (ValueConverter5.ParseIntegerRounded(eqwd) != int.MinValue) {
            eqwe = System.Convert.ToString(
                ValueConverter5.ParseIntegerRounded(eqwd));
        }

        string attributeValue = string.Empty;
        if (eqwd.Equals(StringDecoder2.GetString(1580722336))) {
            attributeValue = MarkupLoader.GetAttributeValue(target.frpd, StringDecoder2.GetString(1580656004));
        }

        if (UtilityHelpers.HasLength(attributeValue) && ValueConverter5.ParseIntegerRounded(attributeValue) != int.MinValue) {
            eqwe = System.Convert.ToString(ValueConverter5.ParseIntegerRounded(attributeValue));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }
}

[System.Serializable]
internal sealed class BindingHandler : OperatorSet {
    public override string GetDisplayName() {
        return StringDecoder2.GetString(1580236078);
    }
    /// <summary>
    /// Reports a new SerializableFault through ProtocolMessage.SendError and returns true on every
    /// call.
    /// </summary>
    public override bool Process(ExecutionContext context) {
        ProtocolMessage.SendError(context, new SerializableFault());
        return true;
    }
}

[System.Serializable]
internal sealed class ChainHandler : ProviderRegistry4 {
    public override string GetDisplayName() {
        return StringDecoder2.GetString(1580250660);
    }
    /// <summary>
    /// Passes a new TextToken2 to the context and returns true on every call.
    /// </summary>
    public override bool Process(ExecutionContext context) {
        context.__n72e6ed4ee229fc2652542484(new TextToken2());
        return true;
    }
}
