/*
 * Decodes one DEFLATE block's Huffman-coded literals and length/distance pairs into bytes in the
 * decoder's circular window. Init stores the two code tables. Process is then called repeatedly as
 * a resumable state machine: its progress lives in mode and the per-code fields, while the bit
 * buffer, input position and window position are loaded into locals on entry and written back
 * before each return. When there is room for a longest match and enough input, Process hands off
 * to InflateFast. Every exit from Process goes through FlushWindow, which moves window bytes to
 * the output and supplies the return value.
 */
using System;
internal sealed class InflateCodes3
{
    /// <summary>
    /// Indexed by a bit count. ANDing the bit buffer with inflateMask[n] keeps the low n bits,
    /// which a table lookup or an extra-bits read then consumes.
    /// </summary>
    private static int[] inflateMask;

    /// <summary>
    /// Modes of Process: 0 starts a code, 1 reads a literal/length code, 2 reads length extra bits,
    /// 3 reads a distance code, 4 reads distance extra bits, 5 copies a match, 6 writes a literal,
    /// 7 ends the block, 8 is done and 9 is a data error. Any other value gives -2.
    /// </summary>
    private int mode;
    private int length;
    /// <summary>
    /// The table being walked and the entry offset within it, with needBits as the lookup width.
    /// All three change when a subtable link is followed, so a code split across calls resumes in
    /// the right table.
    /// </summary>
    private int[] tree;
    private int treeIndex;
    private int needBits;
    private int literal;
    /// <summary>
    /// Extra-bit count taken from the last length or distance entry, and read in mode 2 or mode 4.
    /// </summary>
    private int extraBits;
    private int distance;
    /// <summary>
    /// Lookup widths of the root literal/length table and the root distance table. The first lookup
    /// in each table uses these widths.
    /// </summary>
    private byte literalBits;
    private byte distanceBits;
    private int[] literalTree;
    private int literalTreeIndex;
    private int[] distanceTree;
    private int distanceTreeIndex;

    /// <summary>
    /// Prepares decoding of a new block: it resets the mode to 0 and stores both tables with their
    /// root widths.
    /// </summary>
    internal void Init(int lBits, int dBits, int[] lTree, int lTreeIndex, int[] dTree, int dTreeIndex, DeflateState2 state)
    {
        mode = 0;
        literalBits = (byte)lBits;
        distanceBits = (byte)dBits;
        literalTree = lTree;
        literalTreeIndex = lTreeIndex;
        distanceTree = dTree;
        distanceTreeIndex = dTreeIndex;
        tree = null;
    }

    /// <summary>
    /// Runs until input runs out, the window is full, the block ends or an error occurs. The
    /// incoming result is passed to FlushWindow when input runs out before any byte is read, so the
    /// caller's status survives a pause. Consuming a byte sets it to 0.
    /// </summary>
    internal int Process(CompressedBlockDecoder decoder, DeflateState2 state, int result)
    {
        int writePos, bitCount, inputPos;
        int bitBuffer = 0;
        bitCount = 0;
        inputPos = 0;
        inputPos = state.InputOffset;
        int availIn = state.AvailableIn;
        bitBuffer = decoder.BitAccumulator;
        bitCount = decoder.BitCount;
        writePos = decoder.WindowWritePos;
        // Free bytes that can be written contiguously. When the write position is behind the read
        // position, one byte is kept unused so that a full window never looks empty; otherwise the
        // free run reaches the end of the window. Example: size 32768, read 100, write 50 gives
        // 49; write 32000, read 100 gives 768.
        int space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;

        while (true)
        {
            switch (mode)
            {
                case 0:
                    // A match is at most 258 bytes, and 10 input bytes cover one code pair with
                    // its extra bits. So InflateFast can decode without checking space or input
                    // byte by byte.
                    if (space >= 258 && availIn >= 10)
                    {
                        // InflateFast reads and writes the decoder and state fields, so the locals
                        // are stored before the call and reloaded after it.
                        decoder.BitAccumulator = bitBuffer;
                        decoder.BitCount = bitCount;
                        state.AvailableIn = availIn;
                        state.TotalIn += inputPos - state.InputOffset;
                        state.InputOffset = inputPos;
                        decoder.WindowWritePos = writePos;
                        result = InflateFast(literalBits, distanceBits, literalTree, literalTreeIndex, distanceTree, distanceTreeIndex, decoder, state);
                        inputPos = state.InputOffset;
                        availIn = state.AvailableIn;
                        bitBuffer = decoder.BitAccumulator;
                        bitCount = decoder.BitCount;
                        writePos = decoder.WindowWritePos;
                        space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                        // A result of 1 (end of block) moves to mode 7 and any other nonzero
                        // result moves to mode 9. The break re-enters the loop in that mode.
                        if (result != 0)
                        {
                            mode = result == 1 ? 7 : 9;
                            break;
                        }
                    }
                    needBits = literalBits;
                    tree = literalTree;
                    treeIndex = literalTreeIndex;
                    mode = 1;
                    goto case 1;
                case 1:
                    int need = needBits;
                    // Adds whole input bytes above the bits already held until need bits are
                    // present. On empty input the locals are saved and the method returns, while
                    // mode and needBits stay set, so the next call repeats this lookup.
                    while (bitCount < need)
                    {
                        if (availIn != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.BitAccumulator = bitBuffer;
                            decoder.BitCount = bitCount;
                            state.AvailableIn = availIn;
                            state.TotalIn += inputPos - state.InputOffset;
                            state.InputOffset = inputPos;
                            decoder.WindowWritePos = writePos;
                            return decoder.FlushWindow(state, result);
                        }
                        availIn--;
                        bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                        bitCount += 8;
                    }

                    // Each table entry is three ints: operation, code bit length and value. The
                    // low need bits select the entry in the current table.
                    int index = (treeIndex + (bitBuffer & inflateMask[need])) * 3;

                    // Only the code's own bit length is dropped, which may be fewer than need
                    // bits. The remaining bits stay for the next code.
                    bitBuffer >>= tree[index + 1];
                    bitCount -= tree[index + 1];

                    int entry = tree[index];
                    // Operation 0 means the value is a literal byte, which mode 6 writes.
                    if (entry == 0)
                    {
                        literal = tree[index + 2];
                        mode = 6;
                        break;
                    }
                    // Bit 16 marks a base length, with the number of extra bits in the low four
                    // bits.
                    if ((entry & 16) != 0)
                    {
                        extraBits = entry & 15;
                        length = tree[index + 2];
                        mode = 2;
                        break;
                    }

                    // Without bit 64 the entry links to a subtable. The operation gives the new
                    // lookup width, and the value is an offset from this entry's number. Example:
                    // index 30 is entry 10, so a value of 40 gives treeIndex 50.
                    if ((entry & 64) == 0)
                    {
                        needBits = entry;
                        treeIndex = index / 3 + tree[index + 2];
                        break;
                    }
                    // Bit 32 marks the end-of-block code.
                    if ((entry & 32) != 0)
                    {
                        mode = 7;
                        break;
                    }

                    // Any other operation is an invalid code. Mode 9 makes later calls return -3
                    // as well.
                    mode = 9;
                    state.Message = "invalid literal/length code";
                    result = -3;
                    decoder.BitAccumulator = bitBuffer;
                    decoder.BitCount = bitCount;
                    state.AvailableIn = availIn;
                    state.TotalIn += inputPos - state.InputOffset;
                    state.InputOffset = inputPos;
                    decoder.WindowWritePos = writePos;
                    return decoder.FlushWindow(state, result);
                case 2:
                    need = extraBits;
                    while (bitCount < need)
                    {
                        if (availIn != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.BitAccumulator = bitBuffer;
                            decoder.BitCount = bitCount;
                            state.AvailableIn = availIn;
                            state.TotalIn += inputPos - state.InputOffset;
                            state.InputOffset = inputPos;
                            decoder.WindowWritePos = writePos;
                            return decoder.FlushWindow(state, result);
                        }
                        availIn--;
                        bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                        bitCount += 8;
                    }

                    // The extra bits are added to the base. Example: a base of 11 with one extra
                    // bit equal to 1 gives length 12.
                    length += bitBuffer & inflateMask[need];
                    bitBuffer >>= need;
                    bitCount -= need;

                    // A length is always followed by a distance, so decoding switches to the
                    // distance table at its root width.
                    needBits = distanceBits;
                    tree = distanceTree;
                    treeIndex = distanceTreeIndex;
                    mode = 3;
                    goto case 3;
                case 3:
                    need = needBits;
                    while (bitCount < need)
                    {
                        if (availIn != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.BitAccumulator = bitBuffer;
                            decoder.BitCount = bitCount;
                            state.AvailableIn = availIn;
                            state.TotalIn += inputPos - state.InputOffset;
                            state.InputOffset = inputPos;
                            decoder.WindowWritePos = writePos;
                            return decoder.FlushWindow(state, result);
                        }
                        availIn--;
                        bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                        bitCount += 8;
                    }

                    index = (treeIndex + (bitBuffer & inflateMask[need])) * 3;

                    bitBuffer >>= tree[index + 1];
                    bitCount -= tree[index + 1];

                    entry = tree[index];

                    // Distance entries have no literal or end-of-block case, only a base distance,
                    // a subtable link or an error.
                    if ((entry & 16) != 0)
                    {
                        extraBits = entry & 15;
                        distance = tree[index + 2];
                        mode = 4;
                        break;
                    }
                    if ((entry & 64) == 0)
                    {
                        needBits = entry;
                        treeIndex = index / 3 + tree[index + 2];
                        break;
                    }

                    mode = 9;
                    state.Message = "invalid distance code";

                    result = -3;
                    decoder.BitAccumulator = bitBuffer;
                    decoder.BitCount = bitCount;
                    state.AvailableIn = availIn;
                    state.TotalIn += inputPos - state.InputOffset;
                    state.InputOffset = inputPos;
                    decoder.WindowWritePos = writePos;
                    return decoder.FlushWindow(state, result);
                case 4:
                    need = extraBits;
                    while (bitCount < need)
                    {
                        if (availIn != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.BitAccumulator = bitBuffer;
                            decoder.BitCount = bitCount;
                            state.AvailableIn = availIn;
                            state.TotalIn += inputPos - state.InputOffset;
                            state.InputOffset = inputPos;
                            decoder.WindowWritePos = writePos;
                            return decoder.FlushWindow(state, result);
                        }
                        availIn--;
                        bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                        bitCount += 8;
                    }

                    distance += bitBuffer & inflateMask[need];
                    bitBuffer >>= need;
                    bitCount -= need;

                    mode = 5;
                    goto case 5;
                case 5:
                    // The match source is distance bytes behind the write position, wrapped around
                    // the circular window. Example: write position 10, distance 30 and size 32768
                    // give 32748.
                    int copyFrom = writePos - distance;
                    while (copyFrom < 0)
                    {
                        copyFrom += decoder.WindowSize;
                    }
                    // The match is copied one byte at a time, so a source that overlaps the bytes
                    // just written repeats them. Example: distance 1 with length 4 writes the
                    // previous byte four times.
                    for (; length != 0;)
                    {
                        if (space == 0)
                        {
                            // At the window end, writing wraps to 0 only if the reader has moved
                            // off 0. Otherwise the write position would equal the read position
                            // and the window would look empty.
                            if (writePos == decoder.WindowSize && decoder.WindowReadPos != 0)
                            {
                                writePos = 0;
                                space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                            }
                            if (space == 0)
                            {
                                // FlushWindow delivers output and may move the read position, so
                                // the write position and free space are read again.
                                decoder.WindowWritePos = writePos;
                                result = decoder.FlushWindow(state, result);
                                writePos = decoder.WindowWritePos;
                                space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                                if (writePos == decoder.WindowSize && decoder.WindowReadPos != 0)
                                {
                                    writePos = 0;
                                    space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                                }
                                // Still no room, so the method pauses. On resume the source is
                                // recomputed from distance, and the remaining length is kept in
                                // its field, so the copy continues where it stopped.
                                if (space == 0)
                                {
                                    decoder.BitAccumulator = bitBuffer;
                                    decoder.BitCount = bitCount;
                                    state.AvailableIn = availIn;
                                    state.TotalIn += inputPos - state.InputOffset;
                                    state.InputOffset = inputPos;
                                    decoder.WindowWritePos = writePos;
                                    return decoder.FlushWindow(state, result);
                                }
                            }
                        }

                        decoder.Window[writePos++] = decoder.Window[copyFrom++];
                        space--;

                        if (copyFrom == decoder.WindowSize)
                        {
                            copyFrom = 0;
                        }

                        length--;
                    }

                    // Mode 0 starts the next code once the match is fully copied.
                    mode = 0;
                    break;
                case 6:
                    // This makes room for one literal using the same wrap-and-flush steps as the
                    // match copy.
                    if (space == 0)
                    {
                        if (writePos == decoder.WindowSize && decoder.WindowReadPos != 0)
                        {
                            writePos = 0;
                            space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                        }
                        if (space == 0)
                        {
                            decoder.WindowWritePos = writePos;
                            result = decoder.FlushWindow(state, result);
                            writePos = decoder.WindowWritePos;
                            space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                            if (writePos == decoder.WindowSize && decoder.WindowReadPos != 0)
                            {
                                writePos = 0;
                                space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                            }
                            if (space == 0)
                            {
                                decoder.BitAccumulator = bitBuffer;
                                decoder.BitCount = bitCount;
                                state.AvailableIn = availIn;
                                state.TotalIn += inputPos - state.InputOffset;
                                state.InputOffset = inputPos;
                                decoder.WindowWritePos = writePos;
                                return decoder.FlushWindow(state, result);
                            }
                        }
                    }
                    // A byte is about to be produced, so the status becomes 0.
                    result = 0;

                    decoder.Window[writePos++] = (byte)literal;
                    space--;

                    mode = 0;
                    break;
                case 7:
                    // More than 7 buffered bits means a whole byte was read beyond the
                    // end-of-block code. That byte is handed back to the input so the caller reads
                    // it again.
                    if (bitCount > 7)
                    {
                        bitCount -= 8;
                        availIn++;
                        inputPos--;
                    }

                    decoder.WindowWritePos = writePos;
                    result = decoder.FlushWindow(state, result);
                    writePos = decoder.WindowWritePos;
                    space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;
                    // If the flush did not deliver the whole window, the method returns still in
                    // mode 7, so the next call flushes again.
                    if (decoder.WindowReadPos != decoder.WindowWritePos)
                    {
                        decoder.BitAccumulator = bitBuffer;
                        decoder.BitCount = bitCount;
                        state.AvailableIn = availIn;
                        state.TotalIn += inputPos - state.InputOffset;
                        state.InputOffset = inputPos;
                        decoder.WindowWritePos = writePos;
                        return decoder.FlushWindow(state, result);
                    }
                    mode = 8;
                    goto case 8;
                case 8:
                    // Result 1 reports that the block is finished.
                    result = 1;
                    decoder.BitAccumulator = bitBuffer;
                    decoder.BitCount = bitCount;
                    state.AvailableIn = availIn;
                    state.TotalIn += inputPos - state.InputOffset;
                    state.InputOffset = inputPos;
                    decoder.WindowWritePos = writePos;
                    return decoder.FlushWindow(state, result);
                case 9:
                    // Each call after an error returns -3 again, without reading more input.
                    result = -3;
                    decoder.BitAccumulator = bitBuffer;
                    decoder.BitCount = bitCount;
                    state.AvailableIn = availIn;
                    state.TotalIn += inputPos - state.InputOffset;
                    state.InputOffset = inputPos;
                    decoder.WindowWritePos = writePos;
                    return decoder.FlushWindow(state, result);
                default:
                    result = -2;
                    decoder.BitAccumulator = bitBuffer;
                    decoder.BitCount = bitCount;
                    state.AvailableIn = availIn;
                    state.TotalIn += inputPos - state.InputOffset;
                    state.InputOffset = inputPos;
                    decoder.WindowWritePos = writePos;
                    return decoder.FlushWindow(state, result);
            }
        }
    }

    internal void Reset(DeflateState2 state)
    {
    }

    /// <summary>
    /// Decodes codes straight into the window for as long as 258 bytes of space and 10 input bytes
    /// remain; the check runs after each code. That margin is why the input reads here are
    /// unchecked. It returns 0 when the margin runs out, 1 at end of block and -3 on a bad code.
    /// Before each return it writes the locals back and hands unused whole bytes back to the input.
    /// </summary>
    internal int InflateFast(int lBits, int dBits, int[] lTree, int lTreeIndex, int[] dTree, int dTreeIndex, CompressedBlockDecoder decoder, DeflateState2 state)
    {
        int bitCount, copyLength, writePos, entry, copyFrom, bitBuffer, availIn;
        int inputPos = state.InputOffset;
        availIn = state.AvailableIn;
        bitBuffer = decoder.BitAccumulator;
        bitCount = decoder.BitCount;
        writePos = decoder.WindowWritePos;
        int tableOffset;
        int[] table;
        int index;
        int space = writePos < decoder.WindowReadPos ? decoder.WindowReadPos - writePos - 1 : decoder.WindowSize - writePos;

        int tableBase, copyDistance;
        // Masks for the root widths of the two tables, used for the first lookup of each code.
        int literalMask = inflateMask[lBits];
        int distanceMask = inflateMask[dBits];
        do
        {
            // Twenty bits cover a literal/length code of up to 15 bits plus up to 5 extra bits.
            while (bitCount < 20)
            {
                availIn--;
                bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                bitCount += 8;
            }

            index = bitBuffer & literalMask;
            table = lTree;
            tableBase = lTreeIndex;
            tableOffset = (tableBase + index) * 3;

            // A literal in the root table is written at once, and the loop moves to the next code.
            if ((entry = table[tableOffset]) == 0)
            {
                bitBuffer >>= table[tableOffset + 1];
                bitCount -= table[tableOffset + 1];

                decoder.Window[writePos++] = (byte)table[tableOffset + 2];
                space--;
            }
            else
            {
                do
                {
                    bitBuffer >>= table[tableOffset + 1];
                    bitCount -= table[tableOffset + 1];

                    // A length entry: its base plus extra bits gives the match length.
                    if ((entry & 16) != 0)
                    {
                        entry &= 15;
                        copyLength = table[tableOffset + 2] + (bitBuffer & inflateMask[entry]);

                        bitBuffer >>= entry;
                        bitCount -= entry;

                        // Fifteen bits cover the longest distance code.
                        for (; bitCount < 15;)
                        {
                            availIn--;
                            bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                            bitCount += 8;
                        }

                        index = bitBuffer & distanceMask;
                        table = dTree;
                        tableBase = dTreeIndex;
                        tableOffset = (tableBase + index) * 3;
                        entry = table[tableOffset];

                        do
                        {
                            bitBuffer >>= table[tableOffset + 1];
                            bitCount -= table[tableOffset + 1];

                            if ((entry & 16) != 0)
                            {
                                entry &= 15;

                                // Tops up the bits only as far as the distance's extra-bit count.
                                for (; bitCount < entry;)
                                {
                                    availIn--;
                                    bitBuffer |= (state.InputBuffer[inputPos++] & 0xFF) << bitCount;
                                    bitCount += 8;
                                }

                                copyDistance = table[tableOffset + 2] + (bitBuffer & inflateMask[entry]);

                                bitBuffer >>= entry;
                                bitCount -= entry;

                                // The whole match is counted against space before copying. The
                                // 258-byte margin keeps space from going below zero.
                                space -= copyLength;

                                // The source lies before the write position without wrapping, so
                                // the first two bytes are copied here. A match is at least three
                                // bytes long. Distance 1 is copied byte by byte because the second
                                // byte comes from the first one just written.
                                if (writePos >= copyDistance)
                                {
                                    copyFrom = writePos - copyDistance;
                                    if (writePos - copyFrom > 0 && 2 > writePos - copyFrom)
                                    {
                                        decoder.Window[writePos++] = decoder.Window[copyFrom++];
                                        decoder.Window[writePos++] = decoder.Window[copyFrom++];
                                        copyLength -= 2;
                                    }
                                    else
                                    {
                                        Buffer.BlockCopy(decoder.Window, copyFrom, decoder.Window, writePos, 2);
                                        writePos += 2;
                                        copyFrom += 2;
                                        copyLength -= 2;
                                    }
                                }
                                else
                                {
                                    // The source wrapped past the window start. entry becomes the
                                    // number of bytes up to the window end. A longer match copies
                                    // that tail first and then continues from index 0.
                                    copyFrom = writePos - copyDistance;

                                    do
                                    {
                                        copyFrom += decoder.WindowSize;
                                    }
                                    while (copyFrom < 0);

                                    entry = decoder.WindowSize - copyFrom;
                                    if (copyLength > entry)
                                    {
                                        copyLength -= entry;
                                        if (writePos - copyFrom > 0 && entry > writePos - copyFrom)
                                        {
                                            do
                                            {
                                                decoder.Window[writePos++] = decoder.Window[copyFrom++];
                                            }
                                            while (--entry != 0);
                                        }
                                        else
                                        {
                                            Buffer.BlockCopy(decoder.Window, copyFrom, decoder.Window, writePos, entry);
                                            writePos += entry;
                                            copyFrom += entry;
                                            entry = 0;
                                        }
                                        copyFrom = 0;
                                    }
                                }

                                // When the source starts fewer than copyLength bytes behind the
                                // write position, the copy goes byte by byte so that the repeated
                                // pattern carries forward. BlockCopy would copy the source as it
                                // was before the write. Example: "abc" at distance 3 with length 7
                                // gives "abcabca".
                                if (writePos - copyFrom > 0 && copyLength > writePos - copyFrom)
                                {
                                    do
                                    {
                                        decoder.Window[writePos++] = decoder.Window[copyFrom++];
                                    }
                                    while (--copyLength != 0);
                                }
                                else
                                {
                                    Buffer.BlockCopy(decoder.Window, copyFrom, decoder.Window, writePos, copyLength);
                                    writePos += copyLength;
                                    copyFrom += copyLength;
                                    copyLength = 0;
                                }

                                break;
                            }
                            // Follows a distance subtable link. index is shifted by the entry
                            // value plus the next operation-count bits.
                            if ((entry & 64) == 0)
                            {
                                index += table[tableOffset + 2];
                                index += bitBuffer & inflateMask[entry];
                                tableOffset = (tableBase + index) * 3;
                                entry = table[tableOffset];
                            }
                            else
                            {
                                // An invalid distance code, which returns -3 after the usual
                                // give-back of unused bytes.
                                state.Message = "invalid distance code";
                                // Whole buffered bytes are handed back to the input, but never
                                // more than this call consumed.
                                copyLength = state.AvailableIn - availIn;
                                copyLength = (bitCount >> 3) < copyLength ? bitCount >> 3 : copyLength;
                                availIn += copyLength;
                                inputPos -= copyLength;
                                bitCount -= copyLength << 3;
                                decoder.BitAccumulator = bitBuffer;
                                decoder.BitCount = bitCount;
                                state.AvailableIn = availIn;
                                state.TotalIn += inputPos - state.InputOffset;
                                state.InputOffset = inputPos;
                                decoder.WindowWritePos = writePos;

                                return -3;
                            }

                            continue;
                        }
                        while (true);
                    }
                    else
                    {
                        // A literal/length subtable link. A literal found in the subtable is
                        // written, and that ends this code.
                        if ((entry & 64) == 0)
                        {
                            index += table[tableOffset + 2];
                            index += bitBuffer & inflateMask[entry];
                            tableOffset = (tableBase + index) * 3;
                            if ((entry = table[tableOffset]) == 0)
                            {
                                bitBuffer >>= table[tableOffset + 1];
                                bitCount -= table[tableOffset + 1];

                                decoder.Window[writePos++] = (byte)table[tableOffset + 2];
                                space--;
                                break;
                            }
                            continue;
                        }

                        // End-of-block code: the state is saved and 1 is returned, so Process
                        // moves to mode 7.
                        if ((entry & 32) != 0)
                        {
                            copyLength = state.AvailableIn - availIn;
                            copyLength = (bitCount >> 3) < copyLength ? bitCount >> 3 : copyLength;
                            availIn += copyLength;
                            inputPos -= copyLength;
                            bitCount -= copyLength << 3;
                            decoder.BitAccumulator = bitBuffer;
                            decoder.BitCount = bitCount;
                            state.AvailableIn = availIn;
                            state.TotalIn += inputPos - state.InputOffset;
                            state.InputOffset = inputPos;
                            decoder.WindowWritePos = writePos;

                            return 1;
                        }

                        // Neither a literal, a length, a link nor end of block, so the code is
                        // invalid.
                        state.Message = "invalid literal/length code";
                        copyLength = state.AvailableIn - availIn;
                        copyLength = (bitCount >> 3) < copyLength ? bitCount >> 3 : copyLength;
                        availIn += copyLength;
                        inputPos -= copyLength;
                        bitCount -= copyLength << 3;
                        decoder.BitAccumulator = bitBuffer;
                        decoder.BitCount = bitCount;
                        state.AvailableIn = availIn;
                        state.TotalIn += inputPos - state.InputOffset;
                        state.InputOffset = inputPos;
                        decoder.WindowWritePos = writePos;

                        return -3;
                    }

                    break;
                }
                while (true);
            }
        }
        while (space >= 258 && availIn >= 10);

        // Example: with 21 bits buffered after reading 5 bytes, 2 bytes are given back and 5 bits
        // remain.
        copyLength = state.AvailableIn - availIn;
        copyLength = (bitCount >> 3) < copyLength ? bitCount >> 3 : copyLength;
        availIn += copyLength;
        inputPos -= copyLength;
        bitCount -= copyLength << 3;

        decoder.BitAccumulator = bitBuffer;
        decoder.BitCount = bitCount;
        state.AvailableIn = availIn;
        state.TotalIn += inputPos - state.InputOffset;
        state.InputOffset = inputPos;
        decoder.WindowWritePos = writePos;

        return 0;
    }
}
