/*
 * Decodes the Huffman-coded literal/length and distance symbols of one DEFLATE block into the
 * circular output window of an InflateBlocks object. Init stores the two lookup tables and their
 * root bit widths. Inflate then runs a state machine whose mode, pending length, distance and
 * table position survive between calls, so it can stop whenever input or window space runs out and
 * resume on the next call. With enough room on both sides it hands work to InflateFast, a tighter
 * loop without per-byte bounds checks. Both methods copy the codec and block cursors into locals
 * and write them back before every return.
 */
using System;

internal sealed partial class InflateCodes2
{
    /// <summary>
    /// States follow the order a length/distance pair passes through: Start, Len, LenExt, Dist,
    /// DistExt, Copy. Lit writes one literal, Wash and End finish the block, and BadCode repeats -3
    /// on every later call.
    /// </summary>
    private const int Start = 0;
    private const int Len = 1;
    private const int LenExt = 2;
    private const int Dist = 3;
    private const int DistExt = 4;
    private const int Copy = 5;
    private const int Lit = 6;
    private const int Wash = 7;
    private const int End = 8;
    private const int BadCode = 9;

    /// <summary>
    /// Indexed by a bit count and ANDed with the bit buffer to take that many low bits.
    /// </summary>
    private static int[] inflateMask;

    /// <summary>
    /// Persists across Inflate calls, so a call that ran out of input resumes mid-symbol in the
    /// same state.
    /// </summary>
    private int mode;
    /// <summary>
    /// Match length: a base from the table plus its extra bits, counted down while Copy writes
    /// bytes.
    /// </summary>
    private int length;
    /// <summary>
    /// Table being walked, its current base entry and the bit width of the next lookup; a sub-table
    /// link updates treeIndex and need without changing mode.
    /// </summary>
    private int[] tree;
    private int treeIndex;
    private int need;
    private int literal;
    private int extraBits;
    private int distance;
    /// <summary>
    /// Root lookup widths for the literal/length and distance tables, passed to InflateFast and
    /// used as the first need of each walk.
    /// </summary>
    private byte literalBits;
    private byte distanceBits;
    private int[] literalTree;
    private int literalTreeIndex;
    private int[] distanceTree;
    private int distanceTreeIndex;

    internal void Init(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, ZlibCodec codec)
    {
        // Starting in Start makes the first step either take the fast path or set tree from the
        // literal table.
        mode = Start;
        literalBits = (byte)bl;
        distanceBits = (byte)bd;
        literalTree = tl;
        literalTreeIndex = tlIndex;
        distanceTree = td;
        distanceTreeIndex = tdIndex;
        tree = null;
    }

    internal int Inflate(InflateBlocks blocks, ZlibCodec codec, int result)
    {
        int entry;
        int tableIndex;
        int needBits;
        int from;
        // These are working copies of the input cursor, bit buffer and window cursor. Every return
        // path writes them back so that the next call resumes from the same point.
        int input = codec.inputOffset;
        int available = codec.availableInput;
        int bits = blocks.bitBuffer;
        int bitCount = blocks.bitCount;
        int write = blocks.writeIndex;
        // Free window bytes. When write is behind readIndex, the gap stops one byte short so write
        // never catches up with read; otherwise the space runs to the window end. With end 32768:
        // readIndex 100 and write 50 give 49, while readIndex 100 and write 30000 give 2768.
        int space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;

        while (true)
        {
            switch (mode)
            {
                case Start:
                    // 258 is the longest DEFLATE match, so InflateFast can write a whole match
                    // without checking space. InflateFast also reads input without testing for its
                    // end, so it is only entered with this margin.
                    if (space >= 258 && available >= 10)
                    {
                        // InflateFast reads the cursors from codec and blocks, so the local copies
                        // are published before the call and reloaded after it.
                        blocks.bitBuffer = bits;
                        blocks.bitCount = bitCount;
                        codec.availableInput = available;
                        codec.totalInput += input - codec.inputOffset;
                        codec.inputOffset = input;
                        blocks.writeIndex = write;
                        result = InflateFast(literalBits, distanceBits, literalTree, literalTreeIndex, distanceTree, distanceTreeIndex, blocks, codec);
                        input = codec.inputOffset;
                        available = codec.availableInput;
                        bits = blocks.bitBuffer;
                        bitCount = blocks.bitCount;
                        write = blocks.writeIndex;
                        space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                        // From InflateFast, 1 means the end-of-block code was decoded and any
                        // other nonzero value is a data error.
                        if (result != 0)
                        {
                            mode = result == 1 ? Wash : BadCode;
                            break;
                        }
                    }
                    // When the fast path was skipped or returned 0, a root lookup in the
                    // literal/length table is set up.
                    need = literalBits;
                    tree = literalTree;
                    treeIndex = literalTreeIndex;
                    mode = Len;
                    break;

                case Len:
                    needBits = need;
                    // Whole bytes enter the bit buffer low bits first until the lookup width is
                    // present. With no input left, the state is saved and the call returns, so the
                    // next call re-enters this same mode. result becomes 0 once any byte is
                    // consumed.
                    while (bitCount < needBits)
                    {
                        if (available == 0)
                        {
                            blocks.bitBuffer = bits;
                            blocks.bitCount = bitCount;
                            codec.availableInput = available;
                            codec.totalInput += input - codec.inputOffset;
                            codec.inputOffset = input;
                            blocks.writeIndex = write;
                            return blocks.Flush(codec, result);
                        }
                        result = 0;
                        available--;
                        bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    // Each table entry is three ints: an operation code, the number of bits the
                    // code used, and a value. The index is (base + low needBits of the buffer) ×
                    // 3; for example, base 0 with low bits 5 selects ints 15, 16 and 17.
                    tableIndex = (treeIndex + (bits & inflateMask[needBits])) * 3;
                    // Only the bits this code actually used are dropped, which can be fewer than
                    // needBits.
                    bits >>= tree[tableIndex + 1];
                    bitCount -= tree[tableIndex + 1];
                    entry = tree[tableIndex];

                    // Operation 0 means the value is a literal byte.
                    if (entry == 0)
                    {
                        literal = tree[tableIndex + 2];
                        mode = Lit;
                        break;
                    }
                    // Bit 16 marks a length base, and its low four bits give the number of extra
                    // bits that follow.
                    if ((entry & 16) != 0)
                    {
                        extraBits = entry & 15;
                        length = tree[tableIndex + 2];
                        mode = LenExt;
                        break;
                    }
                    // With bit 64 clear, the entry links to a sub-table: the operation code
                    // becomes the next lookup width, and the value is an offset added to this
                    // entry's position.
                    if ((entry & 64) == 0)
                    {
                        need = entry;
                        treeIndex = tableIndex / 3 + tree[tableIndex + 2];
                        break;
                    }
                    // Bits 64 and 32 together mark the end of the block.
                    if ((entry & 32) != 0)
                    {
                        mode = Wash;
                        break;
                    }
                    // Any other entry is an invalid code: the mode becomes BadCode and -3 is
                    // returned after the cursors are saved.
                    mode = BadCode;
                    codec.message = StringTable5.Lookup(-845060239);
                    result = -3;
                    blocks.bitBuffer = bits;
                    blocks.bitCount = bitCount;
                    codec.availableInput = available;
                    codec.totalInput += input - codec.inputOffset;
                    codec.inputOffset = input;
                    blocks.writeIndex = write;
                    return blocks.Flush(codec, result);

                case LenExt:
                    // Same refill as in Len, here for the extra bits of the length.
                    needBits = extraBits;
                    while (bitCount < needBits)
                    {
                        if (available == 0)
                        {
                            blocks.bitBuffer = bits;
                            blocks.bitCount = bitCount;
                            codec.availableInput = available;
                            codec.totalInput += input - codec.inputOffset;
                            codec.inputOffset = input;
                            blocks.writeIndex = write;
                            return blocks.Flush(codec, result);
                        }
                        result = 0;
                        available--;
                        bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    // Example: length base 11 with 1 extra bit and a buffer low bit of 1 gives
                    // length 12.
                    length += bits & inflateMask[needBits];
                    bits >>= needBits;
                    bitCount -= needBits;

                    // Moves to the distance table for the match offset.
                    need = distanceBits;
                    tree = distanceTree;
                    treeIndex = distanceTreeIndex;
                    mode = Dist;
                    break;

                case Dist:
                    needBits = need;
                    while (bitCount < needBits)
                    {
                        if (available == 0)
                        {
                            blocks.bitBuffer = bits;
                            blocks.bitCount = bitCount;
                            codec.availableInput = available;
                            codec.totalInput += input - codec.inputOffset;
                            codec.inputOffset = input;
                            blocks.writeIndex = write;
                            return blocks.Flush(codec, result);
                        }
                        result = 0;
                        available--;
                        bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    tableIndex = (treeIndex + (bits & inflateMask[needBits])) * 3;
                    bits >>= tree[tableIndex + 1];
                    bitCount -= tree[tableIndex + 1];
                    entry = tree[tableIndex];

                    // Distance entries have no literal or end-of-block meaning; only a base with
                    // extras or a sub-table link is accepted, and anything else is a data error.
                    if ((entry & 16) != 0)
                    {
                        extraBits = entry & 15;
                        distance = tree[tableIndex + 2];
                        mode = DistExt;
                        break;
                    }
                    if ((entry & 64) == 0)
                    {
                        need = entry;
                        treeIndex = tableIndex / 3 + tree[tableIndex + 2];
                        break;
                    }
                    mode = BadCode;
                    codec.message = StringTable5.Lookup(-845060321);
                    result = -3;
                    blocks.bitBuffer = bits;
                    blocks.bitCount = bitCount;
                    codec.availableInput = available;
                    codec.totalInput += input - codec.inputOffset;
                    codec.inputOffset = input;
                    blocks.writeIndex = write;
                    return blocks.Flush(codec, result);

                case DistExt:
                    needBits = extraBits;
                    while (bitCount < needBits)
                    {
                        if (available == 0)
                        {
                            blocks.bitBuffer = bits;
                            blocks.bitCount = bitCount;
                            codec.availableInput = available;
                            codec.totalInput += input - codec.inputOffset;
                            codec.inputOffset = input;
                            blocks.writeIndex = write;
                            return blocks.Flush(codec, result);
                        }
                        result = 0;
                        available--;
                        bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    // Example: distance base 5 with 1 extra bit set gives a match 6 bytes back.
                    distance += bits & inflateMask[needBits];
                    bits >>= needBits;
                    bitCount -= needBits;
                    mode = Copy;
                    break;

                case Copy:
                    // The source sits distance bytes behind write in the circular window. For
                    // example, write 3, distance 10 and end 32768 give from = 32761.
                    from = write - distance;
                    while (from < 0)
                    {
                        from += blocks.end;
                    }
                    while (length != 0)
                    {
                        // When space runs out, write first wraps to 0 if the reader has left 0,
                        // then the window is flushed to free space, then the wrap is tried again.
                        // If the window is still full, the state is saved and the call returns
                        // with length still pending, so Copy resumes on the next call.
                        if (space == 0)
                        {
                            if (write == blocks.end && blocks.readIndex != 0)
                            {
                                write = 0;
                                space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                            }
                            if (space == 0)
                            {
                                blocks.writeIndex = write;
                                result = blocks.Flush(codec, result);
                                write = blocks.writeIndex;
                                space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                                if (write == blocks.end && blocks.readIndex != 0)
                                {
                                    write = 0;
                                    space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                                }
                                if (space == 0)
                                {
                                    blocks.bitBuffer = bits;
                                    blocks.bitCount = bitCount;
                                    codec.availableInput = available;
                                    codec.totalInput += input - codec.inputOffset;
                                    codec.inputOffset = input;
                                    blocks.writeIndex = write;
                                    return blocks.Flush(codec, result);
                                }
                            }
                        }

                        // The byte-by-byte copy lets a match overlap its own output. For example,
                        // distance 1 and length 4 repeat one byte four times.
                        blocks.window[write++] = blocks.window[from++];
                        space--;
                        // The source wraps on its own, apart from write.
                        if (from == blocks.end)
                        {
                            from = 0;
                        }
                        length--;
                    }
                    mode = Start;
                    break;

                case Lit:
                    // Uses the same wrap, flush and return sequence as Copy before writing the
                    // single literal byte.
                    if (space == 0)
                    {
                        if (write == blocks.end && blocks.readIndex != 0)
                        {
                            write = 0;
                            space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                        }
                        if (space == 0)
                        {
                            blocks.writeIndex = write;
                            result = blocks.Flush(codec, result);
                            write = blocks.writeIndex;
                            space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                            if (write == blocks.end && blocks.readIndex != 0)
                            {
                                write = 0;
                                space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;
                            }
                            if (space == 0)
                            {
                                blocks.bitBuffer = bits;
                                blocks.bitCount = bitCount;
                                codec.availableInput = available;
                                codec.totalInput += input - codec.inputOffset;
                                codec.inputOffset = input;
                                blocks.writeIndex = write;
                                return blocks.Flush(codec, result);
                            }
                        }
                    }
                    result = 0;
                    blocks.window[write++] = (byte)literal;
                    space--;
                    mode = Start;
                    break;

                case Wash:
                    // More than 7 buffered bits means a whole byte was read past the end-of-block
                    // code, so it is handed back to the input for whatever follows this block.
                    if (bitCount > 7)
                    {
                        bitCount -= 8;
                        available++;
                        input--;
                    }

                    blocks.writeIndex = write;
                    result = blocks.Flush(codec, result);
                    write = blocks.writeIndex;
                    space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;

                    // If flushed output is still pending, the call returns and Wash runs again on
                    // the next call before End is reached.
                    if (blocks.readIndex != blocks.writeIndex)
                    {
                        blocks.bitBuffer = bits;
                        blocks.bitCount = bitCount;
                        codec.availableInput = available;
                        codec.totalInput += input - codec.inputOffset;
                        codec.inputOffset = input;
                        blocks.writeIndex = write;
                        return blocks.Flush(codec, result);
                    }
                    mode = End;
                    break;

                case End:
                    // End keeps returning 1 on every later call.
                    result = 1;
                    blocks.bitBuffer = bits;
                    blocks.bitCount = bitCount;
                    codec.availableInput = available;
                    codec.totalInput += input - codec.inputOffset;
                    codec.inputOffset = input;
                    blocks.writeIndex = write;
                    return blocks.Flush(codec, result);

                case BadCode:
                    result = -3;
                    blocks.bitBuffer = bits;
                    blocks.bitCount = bitCount;
                    codec.availableInput = available;
                    codec.totalInput += input - codec.inputOffset;
                    codec.inputOffset = input;
                    blocks.writeIndex = write;
                    return blocks.Flush(codec, result);

                default:
                    // An unknown mode yields -2.
                    result = -2;
                    blocks.bitBuffer = bits;
                    blocks.bitCount = bitCount;
                    codec.availableInput = available;
                    codec.totalInput += input - codec.inputOffset;
                    codec.inputOffset = input;
                    blocks.writeIndex = write;
                    return blocks.Flush(codec, result);
            }
        }
    }

    internal void Free(ZlibCodec codec)
    {
    }

    internal int InflateFast(int bl, int bd, int[] tl, int tlIndex, int[] td, int tdIndex, InflateBlocks blocks, ZlibCodec codec)
    {
        int code;
        int[] table;
        int tableBase;
        int entryIndex;
        int entry;
        int count;
        int distanceValue;
        int source;

        int input = codec.inputOffset;
        int available = codec.availableInput;
        int bits = blocks.bitBuffer;
        int bitCount = blocks.bitCount;
        int write = blocks.writeIndex;
        int space = write < blocks.readIndex ? blocks.readIndex - write - 1 : blocks.end - write;

        // Root-table masks are computed once for the whole loop.
        int literalMask = inflateMask[bl];
        int distanceMask = inflateMask[bd];

        do
        {
            // Tops the buffer up to at least 20 bits without checking available; the caller's
            // 10-byte minimum keeps this in range.
            while (bitCount < 20)
            {
                available--;
                bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                bitCount += 8;
            }

            code = bits & literalMask;
            table = tl;
            tableBase = tlIndex;
            entryIndex = (tableBase + code) * 3;
            // A literal found directly in the root table consumes its bits and is written straight
            // to the window.
            if ((entry = table[entryIndex]) == 0)
            {
                bits >>= table[entryIndex + 1];
                bitCount -= table[entryIndex + 1];
                blocks.window[write++] = (byte)table[entryIndex + 2];
                space--;
                continue;
            }

            // Walks sub-tables until a length, a literal or an end or error code is reached.
            while (true)
            {
                bits >>= table[entryIndex + 1];
                bitCount -= table[entryIndex + 1];

                if ((entry & 16) != 0)
                {
                    entry &= 15;
                    // count is the length base plus its extra bits.
                    count = table[entryIndex + 2] + (bits & inflateMask[entry]);
                    bits >>= entry;
                    bitCount -= entry;

                    // Guarantees at least 15 bits for the distance lookup.
                    while (bitCount < 15)
                    {
                        available--;
                        bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    code = bits & distanceMask;
                    table = td;
                    tableBase = tdIndex;
                    entryIndex = (tableBase + code) * 3;
                    entry = table[entryIndex];

                    while (true)
                    {
                        bits >>= table[entryIndex + 1];
                        bitCount -= table[entryIndex + 1];

                        if ((entry & 16) != 0)
                        {
                            entry &= 15;
                            // A distance's extra bits may exceed what is left in the buffer, so
                            // the buffer is refilled to at least that count.
                            while (bitCount < entry)
                            {
                                available--;
                                bits |= (codec.inputBuffer[input++] & 0xff) << bitCount;
                                bitCount += 8;
                            }

                            distanceValue = table[entryIndex + 2] + (bits & inflateMask[entry]);
                            bits >>= entry;
                            bitCount -= entry;

                            // space is reduced by the whole match up front; the loop's 258-byte
                            // condition ensures the match fits.
                            space -= count;
                            // No wrap is needed. Buffer.BlockCopy copies as if through a
                            // temporary, so it cannot repeat a byte; at distance 1 the first two
                            // bytes are therefore copied one at a time, and otherwise a single
                            // 2-byte BlockCopy is used.
                            if (write >= distanceValue)
                            {
                                source = write - distanceValue;
                                if (write - source > 0 && 2 > write - source)
                                {
                                    blocks.window[write++] = blocks.window[source++];
                                    blocks.window[write++] = blocks.window[source++];
                                    count -= 2;
                                }
                                else
                                {
                                    Buffer.BlockCopy(blocks.window, source, blocks.window, write, 2);
                                    write += 2;
                                    source += 2;
                                    count -= 2;
                                }
                            }
                            else
                            {
                                // The source falls before index 0, so it is wrapped by adding the
                                // window size.
                                source = write - distanceValue;
                                do
                                {
                                    source += blocks.end;
                                }
                                while (source < 0);

                                // entry now counts the bytes from source to the window end. If the
                                // match is longer, that tail is copied first and copying continues
                                // from index 0.
                                entry = blocks.end - source;
                                if (count > entry)
                                {
                                    count -= entry;
                                    if (write - source > 0 && entry > write - source)
                                    {
                                        do
                                        {
                                            blocks.window[write++] = blocks.window[source++];
                                        }
                                        while (--entry != 0);
                                    }
                                    else
                                    {
                                        Buffer.BlockCopy(blocks.window, source, blocks.window, write, entry);
                                        write += entry;
                                        source += entry;
                                        entry = 0;
                                    }
                                    source = 0;
                                }
                            }

                            // The remainder is copied byte by byte when it overlaps its own output
                            // (count greater than the distance), and by one BlockCopy otherwise.
                            // For example, distance 3 and count 7 turn abc into abcabca.
                            if (write - source > 0 && count > write - source)
                            {
                                do
                                {
                                    blocks.window[write++] = blocks.window[source++];
                                }
                                while (--count != 0);
                            }
                            else
                            {
                                Buffer.BlockCopy(blocks.window, source, blocks.window, write, count);
                                write += count;
                                source += count;
                                count = 0;
                            }
                            break;
                        }

                        // Bit 64 in a distance entry is invalid.
                        if ((entry & 64) != 0)
                        {
                            codec.message = StringTable5.Lookup(-845060321);
                            // Unused whole bytes in the bit buffer are handed back to the input:
                            // at most bitCount / 8, and never more than this call consumed. For
                            // example, 19 buffered bits with 5 bytes read gives back 2 bytes and
                            // leaves 3 bits.
                            count = codec.availableInput - available;
                            count = bitCount >> 3 < count ? bitCount >> 3 : count;
                            available += count;
                            input -= count;
                            bitCount -= count << 3;
                            blocks.bitBuffer = bits;
                            blocks.bitCount = bitCount;
                            codec.availableInput = available;
                            codec.totalInput += input - codec.inputOffset;
                            codec.inputOffset = input;
                            blocks.writeIndex = write;
                            return -3;
                        }

                        // A distance sub-table link adds the link offset and the next-level bits
                        // to code, which matches the slow path's treeIndex update.
                        code += table[entryIndex + 2];
                        code += bits & inflateMask[entry];
                        entryIndex = (tableBase + code) * 3;
                        entry = table[entryIndex];
                    }
                    break;
                }

                // With bit 64 set, bit 32 distinguishes end of block, which returns 1, from an
                // invalid code, which returns -3.
                if ((entry & 64) != 0)
                {
                    if ((entry & 32) != 0)
                    {
                        count = codec.availableInput - available;
                        count = bitCount >> 3 < count ? bitCount >> 3 : count;
                        available += count;
                        input -= count;
                        bitCount -= count << 3;
                        blocks.bitBuffer = bits;
                        blocks.bitCount = bitCount;
                        codec.availableInput = available;
                        codec.totalInput += input - codec.inputOffset;
                        codec.inputOffset = input;
                        blocks.writeIndex = write;
                        return 1;
                    }

                    codec.message = StringTable5.Lookup(-845060239);
                    count = codec.availableInput - available;
                    count = bitCount >> 3 < count ? bitCount >> 3 : count;
                    available += count;
                    input -= count;
                    bitCount -= count << 3;
                    blocks.bitBuffer = bits;
                    blocks.bitCount = bitCount;
                    codec.availableInput = available;
                    codec.totalInput += input - codec.inputOffset;
                    codec.inputOffset = input;
                    blocks.writeIndex = write;
                    return -3;
                }

                // Follows a literal/length sub-table link. A literal found there is written
                // immediately and ends this symbol.
                code += table[entryIndex + 2];
                code += bits & inflateMask[entry];
                entryIndex = (tableBase + code) * 3;
                if ((entry = table[entryIndex]) == 0)
                {
                    bits >>= table[entryIndex + 1];
                    bitCount -= table[entryIndex + 1];
                    blocks.window[write++] = (byte)table[entryIndex + 2];
                    space--;
                    break;
                }
            }
        }
        while (space >= 258 && available >= 10);

        // Unused whole bytes are handed back as on the error paths, and 0 tells Inflate to
        // continue in Start.
        count = codec.availableInput - available;
        count = bitCount >> 3 < count ? bitCount >> 3 : count;
        available += count;
        input -= count;
        bitCount -= count << 3;
        blocks.bitBuffer = bits;
        blocks.bitCount = bitCount;
        codec.availableInput = available;
        codec.totalInput += input - codec.inputOffset;
        codec.inputOffset = input;
        blocks.writeIndex = write;
        return 0;
    }
}
