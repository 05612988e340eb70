/*
 * A resumable decoder for deflate-compressed blocks that writes into a circular window and copies
 * that window out to the caller's output buffer, together with several smaller pieces. The pieces
 * are a base for visitor nodes with empty handlers, float and colour formatting helpers, and a
 * parser for text that starts with a fixed prefix. A layout builder walks rows of elements, links
 * each open group to the matching element of the next row, and closes groups on splits or
 * overlaps. A document type holds segments and lets a renderer visit their shapes. The decoder
 * keeps all progress in fields, so a caller can feed input and drain output over many calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

/// <summary>
/// A state machine over deflate blocks. Decompress copies the bit buffer, input position and window
/// write position into locals, works until input, output space or the block runs out, and always
/// calls SaveState before it returns so that the next call resumes exactly where this one stopped.
/// The return value comes from FlushWindow, which moves decoded bytes to the output.
/// </summary>
internal sealed class CompressedBlockDecoder
{
    /// <summary>
    /// Indexed by a bit count n, so that bits &amp; BitMasks[n] keeps the low n bits of the
    /// accumulator.
    /// </summary>
    private static int[] BitMasks;
    /// <summary>
    /// Gives, for each position 0 to 18 in the stream, the slot in CodeLengths that receives that
    /// code-length code length.
    /// </summary>
    private static int[] CodeLengthOrder;
    /// <summary>
    /// 0 block header, 1 stored length, 2 stored copy, 3 dynamic header, 4 code-length code
    /// lengths, 5 literal/distance lengths, 6 Huffman data, 7 final flush, 8 done, 9 error; any
    /// other value makes Decompress return -2.
    /// </summary>
    internal int State;
    internal int StoredLength;
    /// <summary>
    /// The 14 raw header bits of a dynamic block: bits 0-4 and 5-9 size the literal and distance
    /// tables, and bits 10-13 give the count of code-length codes minus 4.
    /// </summary>
    internal int TableHeader;
    /// <summary>
    /// Survives across calls, so a partly read list of lengths in state 4 or 5 picks up at the same
    /// entry.
    /// </summary>
    internal int CodeLengthIndex;
    internal int[] CodeLengths;
    /// <summary>
    /// Bit 0 of the block header; when set, the end of the block leads to state 7 rather than back
    /// to state 0.
    /// </summary>
    private int LastBlock;
    internal int BitCount;
    /// <summary>
    /// Input bits arrive least significant first: each new byte is ORed in above the BitCount bits
    /// already held.
    /// </summary>
    internal int BitAccumulator;
    /// <summary>
    /// Entries are triples: index*3+1 holds the bit count to consume and index*3+2 holds the
    /// decoded value. Both the code-length tree and the dynamic literal and distance trees are
    /// built into this one array.
    /// </summary>
    internal int[] HuffmanTable;
    /// <summary>
    /// Circular buffer of decoded bytes. Bytes between WindowReadPos and WindowWritePos are decoded
    /// but not yet copied out.
    /// </summary>
    internal byte[] Window;
    internal int WindowSize;
    internal int WindowReadPos;
    internal int WindowWritePos;
    internal object Checksummer;
    internal long CheckValue;
    /// <summary>
    /// One-element arrays act as by-reference slots for the tree builder. State 4 sets TableBits[0]
    /// to 7 before BuildBitTree, and state 5 reads TableBits[0] and TableOffset[0] afterwards to
    /// index HuffmanTable.
    /// </summary>
    internal int[] TableBits = new int[1];
    internal int[] TableOffset = new int[1];
    internal InflateCodes3 HuffmanDecoder = new InflateCodes3();
    internal HuffmanTreeBuilder2 TreeBuilder = new HuffmanTreeBuilder2();

    internal CompressedBlockDecoder(DeflateState2 state, object checksummer, int windowSize)
    {
        // 4320 ints hold 1440 triples.
        HuffmanTable = new int[4320];
        Window = new byte[windowSize];
        WindowSize = windowSize;
        Checksummer = checksummer;
        // State must be 0 before Reset runs, so that Reset does not reset the Huffman decoder of a
        // block that never started.
        State = 0;
        Reset(state, null);
    }

    /// <summary>
    /// Returns the decoder to the block-header state with an empty bit buffer and an empty window.
    /// If check is given, the running check value is written to check[0] before it is cleared. When
    /// a checksummer exists, the check value is restarted from state.Crc.euyh(0L, null, 0, 0), and
    /// state.Checksum receives the same value.
    /// </summary>
    internal void Reset(DeflateState2 state, long[] check)
    {
        if (check != null) {
            check[0] = CheckValue;
        }
        // Only in state 6 does the Huffman decoder hold a block in progress.
        if (State == 6) {
            HuffmanDecoder.Reset(state);
        }
        State = 0;
        BitCount = 0;
        BitAccumulator = 0;
        WindowReadPos = WindowWritePos = 0;
        if (Checksummer != null) {
            state.Checksum = CheckValue = state.Crc.euyh(0L, null, 0, 0);
        }
    }

    /// <summary>
    /// Writes the working locals back into the fields and into the shared stream state. TotalIn
    /// grows by the distance inputOffset moved past state.InputOffset, so bytes consumed in this
    /// call are counted once.
    /// </summary>
    private void SaveState(DeflateState2 state, int bits, int bitCount, int available, int inputOffset, int writePos)
    {
        BitAccumulator = bits;
        BitCount = bitCount;
        state.AvailableIn = available;
        state.TotalIn += inputOffset - state.InputOffset;
        state.InputOffset = inputOffset;
        WindowWritePos = writePos;
    }

    /// <summary>
    /// The result passed in is returned unchanged unless progress is made. Every consumed input
    /// byte sets it to 0, and the states set 1 at the end of the stream, -3 on bad data, or pass on
    /// a builder or decoder code. Input and output must be set in state before the call.
    /// </summary>
    internal int Decompress(DeflateState2 state, int result)
    {
        int bitCount;
        int bits;
        int inputOffset = state.InputOffset;
        int temp;
        int writePos;
        int available = state.AvailableIn;
        bits = BitAccumulator;
        bitCount = BitCount;
        writePos = WindowWritePos;
        // Free bytes that can be written contiguously. With the write position behind the read
        // position, one byte is kept empty so that equal positions always mean an empty window.
        // For example, write 100 and read 200 give 99; write 100 and read 0 on a window of 32768
        // give 32668.
        int space = writePos < WindowReadPos ? WindowReadPos - writePos - 1 : WindowSize - writePos;
        while (true) {
            switch (State) {
                case 0: {
                        // The header is three bits: bit 0 is the final-block flag and bits 1-2 the
                        // block type.
                        while (bitCount < 3) {
                            if (available == 0) {
                                SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                return FlushWindow(state, result);
                            }
                            result = 0;
                            available--;
                            bits |= (state.InputBuffer[inputOffset++] & 255) << bitCount;
                            bitCount += 8;
                        }
                        temp = bits & 7;
                        LastBlock = temp & 1;
                        switch (temp >> 1) {
                            case 0:
                                // Stored block: after the 3 header bits, the remaining bits of the
                                // current byte are dropped, so the length fields start on a byte
                                // boundary. With bitCount 7, three bits go first, and the
                                // remaining 4 are dropped.
                                bits >>= 3;
                                bitCount -= 3;
                                temp = bitCount & 7;
                                bits >>= temp;
                                bitCount -= temp;
                                State = 1;
                                break;
                            // Fixed-code block: the builder supplies fixed trees and lookup widths
                            // through the one-element arrays, and decoding goes straight to state
                            // 6.
                            case 1: {
                                    int[] literalBits = new int[1];
                                    int[] distanceBits = new int[1];
                                    int[][] literalTree = new int[1][];
                                    int[][] distanceTree = new int[1][];
                                    HuffmanTreeBuilder2.GetFixedTrees(literalBits, distanceBits, literalTree, distanceTree, state);
                                    HuffmanDecoder.Init(literalBits[0], distanceBits[0], literalTree[0], 0, distanceTree[0], 0, state);
                                    bits >>= 3;
                                    bitCount -= 3;
                                    State = 6;
                                    break;
                                }
                            case 2:
                                bits >>= 3;
                                bitCount -= 3;
                                State = 3;
                                break;
                            // Block type 3 is rejected, and the decoder stays in error state 9.
                            case 3:
                                bits >>= 3;
                                bitCount -= 3;
                                State = 9;
                                state.dncy = StringDecoder2.GetString(1580256611);
                                result = -3;
                                SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                return FlushWindow(state, result);
                        }
                        break;
                    }
                case 1: {
                        while (bitCount < 32) {
                            if (available == 0) {
                                SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                return FlushWindow(state, result);
                            }
                            result = 0;
                            available--;
                            bits |= (state.InputBuffer[inputOffset++] & 255) << bitCount;
                            bitCount += 8;
                        }
                        // The 16-bit length must equal the complement of the next 16 bits. For
                        // example, length 5 comes with 0xFFFA, and (~bits >> 16) & 0xFFFF gives 5
                        // again.
                        if ((~bits >> 16 & 65535) != (bits & 65535)) {
                            State = 9;
                            state.dncy = StringDecoder2.GetString(1580256522);
                            result = -3;
                            SaveState(state, bits, bitCount, available, inputOffset, writePos);
                            return FlushWindow(state, result);
                        }
                        StoredLength = bits & 65535;
                        // All 32 buffered bits were the two length fields, so the buffer is
                        // emptied; the stored bytes are then read straight from the input.
                        bits = bitCount = 0;
                        // A zero-length stored block copies nothing and ends at once.
                        State = StoredLength != 0 ? 2 : LastBlock != 0 ? 7 : 0;
                        break;
                    }
                case 2: {
                        if (available == 0) {
                            SaveState(state, bits, bitCount, available, inputOffset, writePos);
                            return FlushWindow(state, result);
                        }
                        // The window is full up to its end. When the reader has moved on, writing
                        // wraps to 0. Failing that, the window is flushed to the output to free
                        // space, and the decoder returns only if even that frees nothing.
                        if (space == 0) {
                            if (writePos == WindowSize && WindowReadPos != 0) {
                                writePos = 0;
                                space = writePos < WindowReadPos ? WindowReadPos - writePos - 1 : WindowSize - writePos;
                            }
                            if (space == 0) {
                                WindowWritePos = writePos;
                                result = FlushWindow(state, result);
                                writePos = WindowWritePos;
                                space = writePos < WindowReadPos ? WindowReadPos - writePos - 1 : WindowSize - writePos;
                                if (writePos == WindowSize && WindowReadPos != 0) {
                                    writePos = 0;
                                    space = writePos < WindowReadPos ? WindowReadPos - writePos - 1 : WindowSize - writePos;
                                }
                                if (space == 0) {
                                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                    return FlushWindow(state, result);
                                }
                            }
                        }
                        result = 0;
                        // Copies as many bytes as the block still needs, limited by both the
                        // available input and the contiguous window space. A long block therefore
                        // loops through this state several times.
                        temp = StoredLength;
                        if (temp > available) {
                            temp = available;
                        }
                        if (temp > space) {
                            temp = space;
                        }
                        Buffer.BlockCopy(state.InputBuffer, inputOffset, Window, writePos, temp);
                        inputOffset += temp;
                        available -= temp;
                        writePos += temp;
                        space -= temp;
                        StoredLength -= temp;
                        if (StoredLength != 0) {
                            break;
                        }
                        State = LastBlock != 0 ? 7 : 0;
                        break;
                    }
                case 3: {
                        while (bitCount < 14) {
                            if (available == 0) {
                                SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                return FlushWindow(state, result);
                            }
                            result = 0;
                            available--;
                            bits |= (state.InputBuffer[inputOffset++] & 255) << bitCount;
                            bitCount += 8;
                        }
                        TableHeader = temp = bits & 16383;
                        // Each 5-bit count above 29 is rejected.
                        if ((temp & 31) > 29 || (temp >> 5 & 31) > 29) {
                            State = 9;
                            state.dncy = StringDecoder2.GetString(1580256551);
                            result = -3;
                            SaveState(state, bits, bitCount, available, inputOffset, writePos);
                            return FlushWindow(state, result);
                        }
                        // Total lengths to read: (257 + literal count) + (1 + distance count).
                        // With both fields at 29, that gives 316.
                        temp = 258 + (temp & 31) + (temp >> 5 & 31);
                        // The array is reused when it is large enough, but it has to be zeroed,
                        // because later stages read every entry up to temp.
                        if (CodeLengths == null || CodeLengths.Length < temp) {
                            CodeLengths = new int[temp];
                        }
                        else {
                            for (int i = 0; i < temp; i++) {
                                CodeLengths[i] = 0;
                            }
                        }
                        bits >>= 14;
                        bitCount -= 14;
                        CodeLengthIndex = 0;
                        State = 4;
                        break;
                    }
                case 4: {
                        // Reads 4 + the 4-bit count of 3-bit lengths; the other entries of the 19
                        // are set to 0.
                        while (CodeLengthIndex < 4 + (TableHeader >> 10)) {
                            while (bitCount < 3) {
                                if (available == 0) {
                                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                    return FlushWindow(state, result);
                                }
                                result = 0;
                                available--;
                                bits |= (state.InputBuffer[inputOffset++] & 255) << bitCount;
                                bitCount += 8;
                            }
                            CodeLengths[CodeLengthOrder[CodeLengthIndex++]] = bits & 7;
                            bits >>= 3;
                            bitCount -= 3;
                        }
                        while (CodeLengthIndex < 19) {
                            CodeLengths[CodeLengthOrder[CodeLengthIndex++]] = 0;
                        }
                        // The requested lookup width for the code-length tree.
                        TableBits[0] = 7;
                        temp = TreeBuilder.BuildBitTree(CodeLengths, TableBits, TableOffset, HuffmanTable, state);
                        // Any non-zero code from the builder stops decoding. Only -3 also drops
                        // CodeLengths and moves to error state 9; other codes leave the state as
                        // it is.
                        if (temp != 0) {
                            result = temp;
                            if (result == -3) {
                                CodeLengths = null;
                                State = 9;
                            }
                            SaveState(state, bits, bitCount, available, inputOffset, writePos);
                            return FlushWindow(state, result);
                        }
                        CodeLengthIndex = 0;
                        State = 5;
                        break;
                    }
                case 5: {
                        while (true) {
                            temp = TableHeader;
                            if (CodeLengthIndex >= 258 + (temp & 31) + (temp >> 5 & 31)) {
                                break;
                            }
                            temp = TableBits[0];
                            while (bitCount < temp) {
                                if (available == 0) {
                                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                    return FlushWindow(state, result);
                                }
                                result = 0;
                                available--;
                                bits |= (state.InputBuffer[inputOffset++] & 255) << bitCount;
                                bitCount += 8;
                            }
                            // Looks up the entry for the next TableBits[0] bits: the first value
                            // is how many bits the code really uses, and the second value is the
                            // decoded symbol.
                            temp = HuffmanTable[(TableOffset[0] + (bits & BitMasks[temp])) * 3 + 1];
                            int code = HuffmanTable[(TableOffset[0] + (bits & BitMasks[temp])) * 3 + 2];
                            // Symbols 0-15 are literal lengths. 16 repeats the previous length 3-6
                            // times with 2 extra bits; 17 writes zeros 3-10 times with 3 extra
                            // bits; 18 writes zeros 11-138 times with 7 extra bits. For example,
                            // symbol 18 with extra bits 127 gives 138 zeros.
                            if (code < 16) {
                                bits >>= temp;
                                bitCount -= temp;
                                CodeLengths[CodeLengthIndex++] = code;
                            }
                            else {
                                int extraBits = code == 18 ? 7 : code - 14;
                                int repeat = code == 18 ? 11 : 3;
                                // The code and its extra bits are gathered together before any
                                // bits are consumed, so a return for more input leaves the code to
                                // be decoded again on the next call.
                                while (bitCount < temp + extraBits) {
                                    if (available == 0) {
                                        SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                        return FlushWindow(state, result);
                                    }
                                    result = 0;
                                    available--;
                                    bits |= (state.InputBuffer[inputOffset++] & 255) << bitCount;
                                    bitCount += 8;
                                }
                                bits >>= temp;
                                bitCount -= temp;
                                repeat += bits & BitMasks[extraBits];
                                bits >>= extraBits;
                                bitCount -= extraBits;
                                int index = CodeLengthIndex;
                                temp = TableHeader;
                                // A repeat may not run past the total count, and symbol 16 needs a
                                // previous length to copy.
                                if (index + repeat > 258 + (temp & 31) + (temp >> 5 & 31) || code == 16 && index < 1) {
                                    CodeLengths = null;
                                    State = 9;
                                    state.dncy = StringDecoder2.GetString(1580256729);
                                    result = -3;
                                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                                    return FlushWindow(state, result);
                                }
                                code = code == 16 ? CodeLengths[index - 1] : 0;
                                do {
                                    CodeLengths[index++] = code;
                                    repeat--;
                                } while (repeat != 0);
                                CodeLengthIndex = index;
                            }
                        }
                        TableOffset[0] = -1;
                        int[] literalBits = new int[1];
                        int[] distanceBits = new int[1];
                        int[] literalStart = new int[1];
                        int[] distanceStart = new int[1];
                        literalBits[0] = 9;
                        distanceBits[0] = 6;
                        temp = TableHeader;
                        // The first 257 + n lengths build the literal/length tree and the rest
                        // build the distance tree, with starting lookup widths of 9 and 6. Both
                        // trees go into HuffmanTable at the start offsets that are returned.
                        temp = TreeBuilder.BuildDynamicTrees(257 + (temp & 31), 1 + (temp >> 5 & 31), CodeLengths, literalBits, distanceBits, literalStart, distanceStart, HuffmanTable, state);
                        if (temp != 0) {
                            if (temp == -3) {
                                CodeLengths = null;
                                State = 9;
                            }
                            result = temp;
                            SaveState(state, bits, bitCount, available, inputOffset, writePos);
                            return FlushWindow(state, result);
                        }
                        HuffmanDecoder.Init(literalBits[0], distanceBits[0], HuffmanTable, literalStart[0], HuffmanTable, distanceStart[0], state);
                        State = 6;
                        break;
                    }
                case 6: {
                        // Process works on the fields rather than on these locals, and it takes
                        // this decoder as an argument, so the locals must be saved first and
                        // reloaded after.
                        SaveState(state, bits, bitCount, available, inputOffset, writePos);
                        // A return of 1 means that the block ended; any other code goes to the
                        // caller, and the state stays at 6 so that the next call continues the
                        // block.
                        if ((result = HuffmanDecoder.Process(this, state, result)) != 1) {
                            return FlushWindow(state, result);
                        }
                        result = 0;
                        HuffmanDecoder.Reset(state);
                        inputOffset = state.InputOffset;
                        available = state.AvailableIn;
                        bits = BitAccumulator;
                        bitCount = BitCount;
                        writePos = WindowWritePos;
                        space = writePos < WindowReadPos ? WindowReadPos - writePos - 1 : WindowSize - writePos;
                        State = LastBlock != 0 ? 7 : 0;
                        break;
                    }
                case 7: {
                        // After the final block, the window must be fully drained. If output space
                        // runs out, the decoder stays in state 7 and finishes on a later call.
                        WindowWritePos = writePos;
                        result = FlushWindow(state, result);
                        writePos = WindowWritePos;
                        space = writePos < WindowReadPos ? WindowReadPos - writePos - 1 : WindowSize - writePos;
                        if (WindowReadPos != WindowWritePos) {
                            SaveState(state, bits, bitCount, available, inputOffset, writePos);
                            return FlushWindow(state, result);
                        }
                        State = 8;
                        break;
                    }
                case 8:
                    result = 1;
                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                    return FlushWindow(state, result);
                case 9:
                    result = -3;
                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                    return FlushWindow(state, result);
                default:
                    result = -2;
                    SaveState(state, bits, bitCount, available, inputOffset, writePos);
                    return FlushWindow(state, result);
            }
        }
    }

    /// <summary>
    /// Resets the decoder and then drops the window and the tables.
    /// </summary>
    internal void Free(DeflateState2 state)
    {
        Reset(state, null);
        Window = null;
        HuffmanTable = null;
    }

    /// <summary>
    /// Preloads history. Read and write positions both move to count, so these bytes can be
    /// referenced but are never copied to the output.
    /// </summary>
    internal void SetWindow(byte[] source, int offset, int count)
    {
        Buffer.BlockCopy(source, offset, Window, 0, count);
        WindowReadPos = count;
        WindowWritePos = count;
    }

    internal int IsInStoredHeader()
    {
        return State == 1 ? 1 : 0;
    }

    /// <summary>
    /// Copies pending bytes from the window to the output, at most AvailableOut of them, in up to
    /// two runs when the data wraps past the window end. For example, with a window of 32768, read
    /// position 32000, write position 500 and 1000 bytes of space, 768 bytes are copied and then
    /// 232 from the start. A result of -5 becomes 0 whenever any byte is copied. The check value is
    /// updated over exactly the bytes copied.
    /// </summary>
    internal int FlushWindow(DeflateState2 state, int result)
    {
        int outputOffset = state.OutputOffset;
        int readPos = WindowReadPos;
        int count = (readPos <= WindowWritePos ? WindowWritePos : WindowSize) - readPos;
        if (count > state.AvailableOut) {
            count = state.AvailableOut;
        }
        if (count != 0 && result == -5) {
            result = 0;
        }
        state.AvailableOut -= count;
        state.TotalOut += count;
        if (Checksummer != null) {
            state.Checksum = CheckValue = state.Crc.euyh(CheckValue, Window, readPos, count);
        }
        Buffer.BlockCopy(Window, readPos, state.OutputBuffer, outputOffset, count);
        outputOffset += count;
        readPos += count;
        if (readPos == WindowSize) {
            readPos = 0;
            // A writer that stopped at the end of the window wraps together with the reader, so
            // the second run sees what is pending from the start.
            if (WindowWritePos == WindowSize) {
                WindowWritePos = 0;
            }
            count = WindowWritePos - readPos;
            if (count > state.AvailableOut) {
                count = state.AvailableOut;
            }
            if (count != 0 && result == -5) {
                result = 0;
            }
            state.AvailableOut -= count;
            state.TotalOut += count;
            if (Checksummer != null) {
                state.Checksum = CheckValue = state.Crc.euyh(CheckValue, Window, readPos, count);
            }
            Buffer.BlockCopy(Window, readPos, state.OutputBuffer, outputOffset, count);
            outputOffset += count;
            readPos += count;
        }
        state.OutputOffset = outputOffset;
        WindowReadPos = readPos;
        return result;
    }
}

/// <summary>
/// Base for visitor nodes: it stores the owner in bfjb, and its two handlers do nothing, so
/// subclasses override only the callbacks they need.
/// </summary>
internal abstract class VisitorBaseNode : ScriptValue, IVisitor9
{
    public VisitorBaseNode(object owner, ScriptValue parent) : base(parent)
    {
        bfjb = owner;
    }

    public override void HandleNode(NamedEntity node)
    {
    }

    public override void HandleEntry(string name, Operand operand)
    {
    }
}

internal sealed class NumberFormat2
{
    /// <summary>
    /// Scales by 100 and truncates toward zero, using invariant digits: 1.25f gives "125" and
    /// -0.019f gives "-1".
    /// </summary>
    internal static string ToHundredthsString(float value)
    {
        return ((int)(value * 100f)).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Scales points by 12700 and truncates, so 2.5f gives "31750".
    /// </summary>
    internal static string ToEmuString(float value)
    {
        return ((int)(value * 12700f)).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Fills a format string with the red, green and blue bytes of the colour; the alpha byte is
    /// not used.
    /// </summary>
    internal static string ToRgbString(Color color)
    {
        return string.Format(StringDecoder2.GetString(1580718446), color.R, color.G, color.B);
    }
}

internal sealed class PrefixedValueParser : LocalizedParser
{
    /// <summary>
    /// The prefix test uses a culture-sensitive comparison, and the same prefix is the key under
    /// which the parser registers itself.
    /// </summary>
    public override bool CanParse(string text)
    {
        return text.StartsWith(StringDecoder2.GetString(1579450509), StringComparison.CurrentCulture);
    }

    /// <summary>
    /// Always returns null. The parsed value reaches callers only through the Context calls, and
    /// the text after the first closing brace is handed on to be parsed further.
    /// </summary>
    public override ParseResult Parse(string text)
    {
        // Assumes that an 8-character prefix comes before the value.
        string body = text.Substring(8);
        bool flag = false;
        // The marker counts only within the 9-character prefix, not in the value or the text after
        // it. When it is found, the prefix is taken as 9 characters and flag is passed on.
        if (text.IndexOf(StringDecoder2.GetString(1580707054), StringComparison.Ordinal) is >= 0 and < 9)
        {
            body = text.Substring(9);
            flag = true;
        }

        ParseResult result;
        // The value runs to the first '}' of the body. The whole slice is trimmed and then split
        // on commas, so each part keeps its own inner spaces: " 12.5, 4 }" gives "12.5" and " 4".
        int end = body.IndexOf('}');
        string[] array = body.Substring(0, end).Trim().Split(',', StringSplitOptions.None);
        array = LayoutUtils.RemoveEmptyStrings(array);

        // One or two parts are accepted, but only the first is parsed, using float.Parse with the
        // current culture.
        if (array.Length is >= 1 and <= 2)
        {
            float value = float.Parse(array[0]);
            result = Context.__n468c28b534fb0a8c55070b79(value, Context.__n9a1a2dd3d51afcc0699f6963(), flag);
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1579450499));
        }

        Context.__n67206bf16080d96ac3d76d42(LayoutUtils.WrapInList(result));
        // The result is always passed on as a one-item list, and it is also added to a further
        // list when either Context flag is set.
        if (Context.__n74ef283e775b4655a4fe4aef() || Context.__n983b5229357656f700594fe6())
        {
            Context.__nd1f6d890bc1cddfa42c1ca1d().Add(result);
        }
        __n323eae652a9aad5cdad4f7da(LayoutUtils.TrimAfterMarker(text.Substring(text.IndexOf('}') + 1)));
        return null;
    }

    internal override void __n4deed728285d7e8fddd012cd(System.Collections.Generic.Dictionary<string, LocalizedParser> parsers)
    {
        // Dictionary.Add throws if another parser already registered the same prefix.
        parsers.Add(StringDecoder2.GetString(1579450509), this);
    }
}

/// <summary>
/// Builds all its results inside the constructor. Each row of source is compared with the open
/// groups: a group that matches one element takes it as a pending move, and a group that matches
/// several, or cannot attach, is closed. After each row, pending moves are applied, new groups join
/// the open list, and closed groups are turned into line layouts in results.
/// </summary>
internal sealed class LayoutBuilder3
{
    /// <summary>
    /// Index of the current row in source; it starts at -1 so that the first NextItem call reads
    /// row 0.
    /// </summary>
    private int position;

    private RegionLayout newGroups;

    private RegionLayout closedItems;

    private RegionLayout openGroups;

    /// <summary>
    /// Pending links from an open group's cursor to the single element of the current row that
    /// continues it. The dictionary is recreated for each row in SplitGroup.
    /// </summary>
    private Dictionary<GridCursor, GridCursor> moves;

    private RegionLayout source;

    private RegionLayout results;

    internal LayoutBuilder3(RegionLayout layout)
    {
        if (layout == null)
        {
            throw new ArgumentException();
        }

        newGroups = new RegionLayout();
        openGroups = new RegionLayout();
        closedItems = new RegionLayout();
        source = layout;
        results = new RegionLayout();
        position = -1;
        ResolveLayout();
    }

    /// <summary>
    /// Runs once per row and once more after the last row. On that extra pass, NextItem returns
    /// null, so all open groups are moved to closedItems and clustered before the loop stops.
    /// </summary>
    internal void ResolveLayout()
    {
        bool flag;
        do
        {
            flag = true;
            SlotTracker tracker = NextItem();
            if (tracker == null)
            {
                closedItems.AppendAll(openGroups);
                openGroups.cbsu();
                flag = false;
            }
            else
            {
                SplitGroup(tracker);
                CollectUnassigned(tracker);
            }

            // This order matters: overlapping new groups are closed first, then pending moves
            // extend their groups, then new groups join the open list, and finally closed groups
            // become results.
            ProcessPending();
            ApplyMoves();
            MergeBuckets();
            ClusterSmallGroups();
        }
        while (flag);
        source.__n12f226ec02a7cff107bd1c05();
        results.__n12f226ec02a7cff107bd1c05();
    }

    /// <summary>
    /// Advances position even past the end, so calling it again after the last row keeps returning
    /// null.
    /// </summary>
    internal SlotTracker NextItem()
    {
        SlotTracker tracker = null;
        position++;
        if (position < source.cbtj())
        {
            tracker = new SlotTracker(source[position]);
        }
        return tracker;
    }

    /// <summary>
    /// For each open group, the unclaimed elements of the row that lie below it are found. No match
    /// leaves the group untouched. One attachable match becomes a pending move. Any other case
    /// closes the group and starts a new group for each match. Matched columns are marked, so a
    /// later group in the loop cannot claim them.
    /// </summary>
    internal void SplitGroup(SlotTracker tracker)
    {
        moves = new Dictionary<GridCursor, GridCursor>();
        foreach (GridCursor cursor in openGroups)
        {
            SortedItems candidates = FindCandidates(cursor, tracker);
            if (candidates.IsEmpty())
            {
                continue;
            }

            if (candidates.ItemCount() == 1 && CanAttach(cursor, candidates))
            {
                moves.Add(cursor, candidates[0]);
                RegisterGroupEdges(tracker, candidates);
                continue;
            }

            closedItems.__nd6f7ae8947d1241514759a3e(cursor.GetCurrent());
            cursor.ClearCurrent();
            foreach (GridCursor candidate in candidates)
            {
                newGroups.__nd6f7ae8947d1241514759a3e(new DrawingGroup(candidate));
            }

            RegisterGroupEdges(tracker, candidates);
        }

        FinishSplit();
    }

    /// <summary>
    /// When the layout engine's alignment or mode is non-zero, it always attaches. Otherwise,
    /// attaching is refused if the Y of the group's last member lies strictly inside a candidate's
    /// vertical span: Y 50 against Top 40 and Bottom 60 refuses.
    /// </summary>
    private static bool CanAttach(GridCursor cursor, SortedItems items)
    {
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        if (settings.GetAlignment() != 0 || settings.GetMode() != 0)
        {
            return true;
        }

        DrawingGroup group = (DrawingGroup)cursor.GetCurrent();
        GridCursor last = group[group.Count() - 1];
        foreach (GridCursor item in items)
        {
            if (item.GetCurrent().GetBounds2().Top < last.GetCurrent().GetLocation().Y && last.GetCurrent().GetLocation().Y < item.GetCurrent().GetBounds2().Bottom)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Pending moves that overlap other open groups are closed together with those groups, and
    /// moves that overlap closed items are closed as well. If the next row is vertically related to
    /// this one, moves that overlap it are closed too.
    /// </summary>
    internal void FinishSplit()
    {
        SortedItems overlaps = CollectOverlaps(openGroups, true);
        overlaps.TryAdd(CollectOverlaps(closedItems, false));
        CommitGroup(overlaps);
        if (position + 1 < source.cbtj() && LayoutMath.AreVerticallyRelated(source[position], source[position + 1]))
        {
            overlaps = CollectOverlaps(source[position + 1], false);
            CommitGroup(overlaps);
        }
    }

    internal static void RegisterGroupEdges(SlotTracker tracker, SortedItems items)
    {
        if (items == null)
        {
            return;
        }

        foreach (GridCursor item in items)
        {
            tracker.Mark(item.GetColumnIndex());
        }
    }

    /// <summary>
    /// Horizontal overlap is tested against the whole group in either direction, but the vertical
    /// test uses only the group's last member. A row element qualifies if it starts at or below
    /// that member's Y, or at any height when clipping to bounds is off.
    /// </summary>
    internal static SortedItems FindCandidates(GridCursor cursor, SlotTracker tracker)
    {
        if (cursor == null)
        {
            return null;
        }

        PathNode2 reference = cursor.GetCurrent();
        if (cursor.GetCurrent() is DrawingGroup group)
        {
            reference = group[group.Count() - 1].GetCurrent();
            if (reference is ScriptedAtom atom)
            {
                ScriptLinker.AdjustScriptOffsets(atom);
            }
        }

        SortedItems candidates = new SortedItems();
        for (int i = 0; i < tracker.GetOwner().egpu(); i++)
        {
            if (tracker.IsMarked(i))
            {
                continue;
            }

            GridCursor other = tracker.GetOwner().egpm(i);
            if (LayoutMath.IsMostlyHorizontallyOverlapping(cursor.GetCurrent(), other.GetCurrent()) || LayoutMath.IsMostlyHorizontallyOverlapping(other.GetCurrent(), cursor.GetCurrent()))
            {
                if (reference.GetLocation().Y <= other.GetCurrent().GetBounds2().Top || !TextMeasureContext.GetCurrent().GetLayoutEngine().GetClipToBounds())
                {
                    candidates.Append(other);
                }
            }
        }

        return candidates;
    }

    /// <summary>
    /// Each row element not claimed by a group starts a group of its own.
    /// </summary>
    internal void CollectUnassigned(SlotTracker tracker)
    {
        if (tracker == null)
        {
            return;
        }

        for (int i = 0; i < tracker.GetOwner().egpu(); i++)
        {
            if (!tracker.IsMarked(i))
            {
                DrawingGroup group = new DrawingGroup(tracker.GetOwner().egpm(i));
                newGroups.__nd6f7ae8947d1241514759a3e(group);
            }
        }
    }

    internal void ProcessPending()
    {
        SortedItems overlaps = CollectOverlaps(newGroups, true);
        CommitGroup(overlaps);
    }

    /// <summary>
    /// Each pending target is appended to its group. A group whose location changes as a result is
    /// taken out of its cursor and added back to openGroups afterwards as a moved group; the other
    /// groups stay reachable through their cursors.
    /// </summary>
    internal void ApplyMoves()
    {
        if (moves == null)
        {
            return;
        }

        RegionLayout moved = new RegionLayout();
        foreach (GridCursor key in moves.Keys)
        {
            DrawingGroup group = (DrawingGroup)key.GetCurrent();
            PointF pointF = group.GetLocation();
            group.Add(moves[key]);
            if (!(pointF != group.GetLocation()))
            {
                continue;
            }

            moved.__nd6f7ae8947d1241514759a3e(group);
            key.ClearCurrent();
        }

        moves.Clear();
        openGroups.__n12f226ec02a7cff107bd1c05();
        if (moved.cbtn() != 0)
        {
            openGroups.AppendAll(moved);
        }
    }

    internal void MergeBuckets()
    {
        openGroups.AppendAll(newGroups);
        newGroups.cbsu();
    }

    /// <summary>
    /// Only closed DrawingGroups that pass IsGroupValid produce results; other closed items are not
    /// added to results here. Each such group is simplified into lines, and a line of exactly two
    /// elements with an opacity below 0.2 is added as its separate elements rather than as one
    /// line.
    /// </summary>
    internal void ClusterSmallGroups()
    {
        foreach (GridCursor item in closedItems)
        {
            DrawingGroup group = item.GetCurrent() as DrawingGroup;
            if (group == null)
            {
                continue;
            }

            if (IsGroupValid(group))
            {
                TextLineLayout3 line = new TextLineLayout3();
                foreach (GridCursor member in group)
                {
                    line.AddElement(member.GetCurrent());
                }

                foreach (GridCursor member in group)
                {
                    member.ClearCurrent();
                }

                foreach (TextLineLayout3 simplified in LineSimplifier.Simplify(line))
                {
                    if (simplified.cbtj() == 2 && simplified.GetOpacity() < 0.2f)
                    {
                        foreach (GridCursor element in simplified)
                        {
                            results.__nd6f7ae8947d1241514759a3e(element.GetCurrent());
                        }

                        continue;
                    }

                    results.__nd6f7ae8947d1241514759a3e(simplified);
                }
            }
        }

        closedItems.cbsu();
    }

    internal bool IsGroupValid(DrawingGroup group)
    {
        return LayoutMath.IsTall(group);
    }

    /// <summary>
    /// For each pending move, the bounds of the group and its target are joined. An empty union
    /// adds both cursors directly. Otherwise, the move's key is added for every other item that
    /// overlaps the union, and that item is added too when includeOthers is set. With no moves, an
    /// empty set comes back.
    /// </summary>
    internal SortedItems CollectOverlaps(IEnumerable<GridCursor> items, bool includeOthers)
    {
        SortedItems overlaps = new SortedItems();
        if (moves == null)
        {
            return overlaps;
        }

        foreach (GridCursor key in moves.Keys)
        {
            if (overlaps.Contains(key))
            {
                continue;
            }

            GridCursor target = moves[key];
            RectangleF rect = RectangleF.Union(key.GetCurrent().GetBounds2(), target.GetCurrent().GetBounds2());
            if (rect.IsEmpty)
            {
                overlaps.Append(key);
                overlaps.Append(target);
                continue;
            }

            foreach (GridCursor item in items)
            {
                if (!(item == key) && !overlaps.Contains(item) && Overlaps(rect, item.GetCurrent()))
                {
                    if (includeOthers)
                    {
                        overlaps.Append(item);
                    }

                    overlaps.Append(key);
                }
            }
        }

        return overlaps;
    }

    /// <summary>
    /// Closes every given item: the node goes to closedItems and the cursor is cleared. A pending
    /// move among them is cancelled, and its target starts a new group instead. The items come from
    /// CollectOverlaps, which returns an empty set when moves is null, so the moves lookup is not
    /// reached in that case.
    /// </summary>
    internal void CommitGroup(SortedItems items)
    {
        if (items == null)
        {
            return;
        }

        RegionLayout groups = new RegionLayout();
        RegionLayout elements = new RegionLayout();
        foreach (GridCursor item in items)
        {
            if (moves.ContainsKey(item))
            {
                DrawingGroup group = new DrawingGroup(moves[item]);
                groups.__nd6f7ae8947d1241514759a3e(group);
                moves.Remove(item);
            }

            elements.__nd6f7ae8947d1241514759a3e(item.GetCurrent());
            item.ClearCurrent();
        }

        newGroups.AppendAll(groups);
        closedItems.AppendAll(elements);
    }

    /// <summary>
    /// A null node never overlaps. Otherwise, the node overlaps unless the separation test holds in
    /// both argument orders.
    /// </summary>
    internal static bool Overlaps(RectangleF rect, PathNode2 node)
    {
        if (node != null)
        {
            return !LayoutMath.IsHorizontallySeparatedRect(node.GetBounds2(), rect) || !LayoutMath.IsHorizontallySeparatedRect(rect, node.GetBounds2());
        }

        return false;
    }

    /// <summary>
    /// Results are complete once the constructor returns.
    /// </summary>
    internal RegionLayout TakeResults()
    {
        return results;
    }
}

internal sealed class MarkdownDocument
{
    private readonly List<ItemRegistry3> segments;

    internal MarkdownDocument()
    {
        segments = new List<ItemRegistry3>();
    }

    /// <summary>
    /// Reverses DoubleComparer, so larger values sort first.
    /// </summary>
    private static IComparer<double> reverseDoubleComparer = ReversedComparer<double>.Wrap(new DoubleComparer());

    internal List<ItemRegistry3> GetSegments()
    {
        return segments;
    }

    internal void AddSegment(ItemRegistry3 segment)
    {
        GetSegments().Add(segment);
    }

    /// <summary>
    /// Gathers, from reset segments only, the anchors whose index is below 1, and hands them to the
    /// detector in one list. Each anchor is cast to IScaleSettings, which throws
    /// InvalidCastException if an anchor does not implement it.
    /// </summary>
    internal void CollectSegmentEntries(IHeadingDetector detector)
    {
        List<IScaleSettings> list = new List<IScaleSettings>();
        foreach (ItemRegistry3 item in GetSegments())
        {
            if (item.IsReset())
            {
                foreach (OutlineItem anchor in item.GetAnchors())
                {
                    if (anchor.GetIndex() < 1)
                    {
                        list.Add((IScaleSettings)anchor);
                    }
                }
            }
        }

        detector.__nb441aeb2e00679c2ccd8af56(list);
    }

    /// <summary>
    /// Segments are numbered from 1 in list order, and each shape is appended through its own
    /// ToString after a separator string.
    /// </summary>
    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        int number = 1;
        foreach (ItemRegistry3 item in GetSegments())
        {
            StringBuilder stringBuilder2 = stringBuilder.Append(StringDecoder2.GetString(1580931729));
            string label = StringDecoder2.GetString(1580205573);
            int current = number++;
            stringBuilder2.Append(label + current.ToString()).Append(StringDecoder2.GetString(1580931760));
            foreach (DrawingShape shape in item.GetItems())
            {
                stringBuilder.Append(StringDecoder2.GetString(1580950865));
                stringBuilder.Append(shape);
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Same as a nested foreach: each segment's enumerator is disposed in finally, even if a shape
    /// throws while being rendered.
    /// </summary>
    public void VisitAll(IMarkdownRenderer renderer)
    {
        List<DrawingShape>.Enumerator itemEnumerator = default;
        List<DrawingShape>.Enumerator enumerator = default;
        foreach (ItemRegistry3 item in GetSegments())
        {
            enumerator = item.GetItems().GetEnumerator();
            itemEnumerator = enumerator;
            try
            {
                while (itemEnumerator.MoveNext())
                {
                    itemEnumerator.Current.__n8434553e4cedd6c23429b2a2(renderer);
                }
            }
            finally
            {
                ((IDisposable)itemEnumerator).Dispose();
            }
        }
    }

    internal sealed class DoubleComparer : IComparer<double>
    {
        /// <summary>
        /// Orders ascending. Because NaN fails both comparisons, it compares equal to every value.
        /// </summary>
        public int Compare(double x, double y)
        {
            if (x > y)
            {
                return 1;
            }

            if (x < y)
            {
                return -1;
            }

            return 0;
        }
    }
}
