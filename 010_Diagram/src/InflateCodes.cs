/*
 * Decodes the Huffman-coded literal/length and distance symbols of one compressed block into the
 * decoder's circular output window. Process is a resumable state machine. Its mode, partial
 * length, distance and table position live in fields, so it can stop whenever input runs out or
 * the window fills and pick up again on the next call. Its locals mirror the codec's input
 * position and the decoder's bit buffer and write position, and are written back before every
 * return. When there are at least 258 bytes of window space and 10 input bytes it hands off to
 * ProcessFast, which decodes without per-byte checks and returns near those limits.
 */
using System;

internal sealed class InflateCodes
{
    internal InflateCodes()
    {
    }

    /// <summary>
    /// Bit masks indexed by bit count: entry n keeps the low n bits, so bits &amp; InflateMask[9]
    /// takes the next 9 bits of the buffer; counts above 16 are out of range.
    /// </summary>
    private static readonly int[] InflateMask = {
		0x00000000, 
		0x00000001, 
		0x00000003, 
		0x00000007, 
		0x0000000F, 
		0x0000001F, 
		0x0000003F, 
		0x0000007F, 
		0x000000FF, 
		0x000001FF, 
		0x000003FF, 
		0x000007FF, 
		0x00000FFF, 
		0x00001FFF, 
		0x00003FFF, 
		0x00007FFF, 
		0x0000FFFF
	};

    /// <summary>
    /// State of Process: 0 picks fast or slow decoding, 1 decodes a literal/length code, 2 reads
    /// length extra bits, 3 decodes a distance code, 4 reads distance extra bits, 5 copies the
    /// match, 6 stores a literal, 7 drains output at block end, 8 reports block end and 9 reports
    /// bad data; any other value yields -2.
    /// </summary>
    internal int mode;

    /// <summary>
    /// Match length still to copy; it is built in modes 1 and 2 and counted down in mode 5, so a
    /// copy cut short by a full window resumes with the remainder.
    /// </summary>
    internal int length;

    /// <summary>
    /// Table being searched by modes 1 and 3; it is set when a lookup starts.
    /// </summary>
    internal int[] tree;

    /// <summary>
    /// Base entry, in 3-int units, of the current table or subtable; following a subtable link
    /// moves it.
    /// </summary>
    internal int treeIndex;

    /// <summary>
    /// Number of bits to index with on the next lookup; it starts at the root width and becomes the
    /// subtable width after a link.
    /// </summary>
    internal int need;

    /// <summary>
    /// Byte value decoded in mode 1 and written in mode 6.
    /// </summary>
    internal int literal;

    /// <summary>
    /// Count of extra bits to read in mode 2 or 4, taken from the low 4 bits of a base entry.
    /// </summary>
    internal int getBits;

    /// <summary>
    /// Match distance back from the write position, made from a base plus extra bits.
    /// </summary>
    internal int distance;

    /// <summary>
    /// Index widths of the root literal/length and distance tables, used as InflateMask indexes.
    /// </summary>
    internal byte litBits;

    internal byte distBits;

    /// <summary>
    /// Tables are flat int arrays of 3-int entries: operation flags, number of code bits to drop,
    /// and a value that is a literal, a base or a subtable offset.
    /// </summary>
    internal int[] litTree;

    internal int litTreeIndex;

    internal int[] distTree;

    internal int distTreeIndex;

    /// <summary>
    /// Resets the machine to mode 0 for a new block with the given root tables and widths; tree is
    /// cleared because it is only set when a lookup starts.
    /// </summary>
    internal void Init(
   int literalBits,
   int distanceBits,
   int[] literalTree,
   int literalTreeIndex,
   int[] distanceTree,
   int distanceTreeIndex)
    {
        mode = 0;
        litBits = (byte)literalBits;
        distBits = (byte)distanceBits;
        litTree = literalTree;
        litTreeIndex = literalTreeIndex;
        distTree = distanceTree;
        distTreeIndex = distanceTreeIndex;
        tree = null;
    }

    /// <summary>
    /// Runs until it must wait for input or window space, reaches the block end, or finds bad data.
    /// It returns decoder.Flush of 1 for block end, -3 for bad codes, -2 for an unknown mode, or
    /// the current result when input runs out; that result is the caller's value unless a byte was
    /// read.
    /// </summary>
    internal int Process(InflateDecoder decoder, int result)
    {
        ZlibCodec codec;
        int writePos, bitCount, inputOffset, bits, available, space;
        int bitsNeeded = 0;
        int tableIndex = 0;
        int entry = 0;
        int copyFrom = 0;
        // Local copies of stream and decoder state; every exit path stores them back so the next
        // call continues exactly where this one stopped.
        codec = decoder.stream;
        inputOffset = codec.InputOffset;
        available = codec.InputAvailable;
        bits = decoder.bitBuffer;
        bitCount = decoder.bitCount;
        // decoder.readPos is used here as the position where output is written in the window.
        writePos = decoder.readPos;
        // Free space up to the next limit. When writing behind windowEnd, one byte is kept free so
        // a full window is not taken for an empty one; otherwise space runs to the end of the
        // buffer. Example: windowSize 32768, windowEnd 100 and writePos 40 give 59; writePos 32000
        // gives 768.
        space = writePos < decoder.windowEnd
         ? decoder.windowEnd - writePos - 1
         : decoder.windowSize - writePos;
        while (true)
        {
            switch (mode)
            {
                case 0:
                    // With room for a 258-byte match and 10 input bytes, the fast decoder can
                    // refill bits and copy without checking limits.
                    if (space >= 258 && available >= 10)
                    {
                        // ProcessFast reads and updates state through decoder and codec, so locals
                        // are stored first. TotalIn must grow by the bytes consumed before
                        // InputOffset is overwritten, because the difference is taken from the old
                        // offset.
                        decoder.bitBuffer = bits;
                        decoder.bitCount = bitCount;
                        codec.InputAvailable = available;
                        codec.TotalIn += (inputOffset) - (codec.InputOffset);
                        codec.InputOffset = inputOffset;
                        decoder.readPos = writePos;
                        result = ProcessFast(litBits, distBits, litTree, litTreeIndex, distTree, distTreeIndex, decoder, codec);
                        // Reload the locals from what ProcessFast left behind.
                        inputOffset = codec.InputOffset;
                        available = codec.InputAvailable;
                        bits = decoder.bitBuffer;
                        bitCount = decoder.bitCount;
                        writePos = decoder.readPos;
                        space = writePos < decoder.windowEnd
                         ? decoder.windowEnd - writePos - 1
                         : decoder.windowSize - writePos;
                        if (result != 0)
                        {
                            // A fast result of 1 means block end (mode 7); any other nonzero value
                            // means bad data (mode 9).
                            mode = result == 1
                             ? 7
                             : 9;
                            continue;
                        }
                    }

                    // Start a literal/length lookup in the root table.
                    need = litBits;
                    tree = litTree;
                    treeIndex = litTreeIndex;
                    mode = 1;
                    continue;

                case 1:
                    bitsNeeded = need;
                    // Top up the bit buffer one byte at a time until need bits are held. With no
                    // input left, the state is stored and the call returns; the next call
                    // re-enters this mode with the same need and table.
                    for (; bitCount < bitsNeeded; bitCount += 8)
                    {
                        if (available != 0)
                        {
                            // A byte is available, so the call will report 0 instead of the
                            // incoming result.
                            result = 0;
                        }
                        else
                        {
                            decoder.bitBuffer = bits;
                            decoder.bitCount = bitCount;
                            codec.InputAvailable = available;
                            codec.TotalIn += (inputOffset) - (codec.InputOffset);
                            codec.InputOffset = inputOffset;
                            decoder.readPos = writePos;
                            return decoder.Flush(result);
                        }

                        available--;
                        // New bytes go above the bits already held, least significant first.
                        bits |= (codec.InputBuffer[inputOffset++] & 0xFF) << bitCount;
                    }

                    // Entries are 3 ints wide. Example: treeIndex 0, need 9 and next 9 bits 0x105
                    // give tableIndex 261 * 3 = 783.
                    tableIndex = (treeIndex + (bits & InflateMask[bitsNeeded])) * 3;
                    // Drop only the bits the code actually used, which can be fewer than were used
                    // to index.
                    bits = EncodingHelper.UnsignedShiftRight(bits, tree[tableIndex + 1]);
                    bitCount -= tree[tableIndex + 1];
                    entry = tree[tableIndex];
                    // Operation 0 is a literal byte.
                    if (entry == 0)
                    {
                        literal = tree[tableIndex + 2];
                        mode = 6;
                        continue;
                    }

                    // Flag 0x10 marks a length base; its low 4 bits give the number of extra bits.
                    if ((entry & 0x10) != 0)
                    {
                        getBits = entry & 0xF;
                        length = tree[tableIndex + 2];
                        mode = 2;
                        continue;
                    }

                    // Without 0x40 the entry links to a subtable. need becomes the subtable's
                    // width, the new base is this entry's position plus its value, and mode 1
                    // looks up again.
                    if ((entry & 0x40) == 0)
                    {
                        need = entry;
                        treeIndex = tableIndex / 3 + tree[tableIndex + 2];
                        continue;
                    }

                    // 0x40 together with 0x20 ends the block.
                    if ((entry & 0x20) != 0)
                    {
                        mode = 7;
                        continue;
                    }

                    // 0x40 without 0x20 is an invalid code; a string from the table is stored in
                    // codec.Filename and the machine stays in mode 9.
                    mode = 9;
                    codec.Filename = StringTable.GetString2(-231377001);
                    result = -3;
                    decoder.bitBuffer = bits;
                    decoder.bitCount = bitCount;
                    codec.InputAvailable = available;
                    codec.TotalIn += (inputOffset) - (codec.InputOffset);
                    codec.InputOffset = inputOffset;
                    decoder.readPos = writePos;
                    return decoder.Flush(result);

                case 2:
                    bitsNeeded = getBits;
                    for (; bitCount < bitsNeeded; bitCount += 8)
                    {
                        if (available != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.bitBuffer = bits;
                            decoder.bitCount = bitCount;
                            codec.InputAvailable = available;
                            codec.TotalIn += (inputOffset) - (codec.InputOffset);
                            codec.InputOffset = inputOffset;
                            decoder.readPos = writePos;
                            return decoder.Flush(result);
                        }

                        available--;
                        bits |= (codec.InputBuffer[inputOffset++] & 0xFF) << bitCount;
                    }

                    // The length is the base plus the extra bits, read low bits first. Example:
                    // base 11 with 1 extra bit of value 1 gives 12.
                    length += bits & InflateMask[bitsNeeded];
                    bits >>= bitsNeeded;
                    bitCount -= bitsNeeded;
                    // Prepare the distance lookup in the root distance table.
                    need = distBits;
                    tree = distTree;
                    treeIndex = distTreeIndex;
                    mode = 3;
                    continue;

                case 3:
                    bitsNeeded = need;
                    for (; bitCount < bitsNeeded; bitCount += 8)
                    {
                        if (available != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.bitBuffer = bits;
                            decoder.bitCount = bitCount;
                            codec.InputAvailable = available;
                            codec.TotalIn += (inputOffset) - (codec.InputOffset);
                            codec.InputOffset = inputOffset;
                            decoder.readPos = writePos;
                            return decoder.Flush(result);
                        }

                        available--;
                        bits |= (codec.InputBuffer[inputOffset++] & 0xFF) << bitCount;
                    }

                    // Same lookup as mode 1, but here any entry that is neither a base nor a link
                    // is treated as an error.
                    tableIndex = (treeIndex + (bits & InflateMask[bitsNeeded])) * 3;
                    bits >>= tree[tableIndex + 1];
                    bitCount -= tree[tableIndex + 1];
                    entry = tree[tableIndex];
                    if ((entry & 0x10) != 0)
                    {
                        getBits = entry & 0xF;
                        distance = tree[tableIndex + 2];
                        mode = 4;
                        continue;
                    }

                    if ((entry & 0x40) == 0)
                    {
                        need = entry;
                        treeIndex = tableIndex / 3 + tree[tableIndex + 2];
                        continue;
                    }

                    mode = 9;
                    codec.Filename = StringTable.GetString2(-231377295);
                    result = -3;
                    decoder.bitBuffer = bits;
                    decoder.bitCount = bitCount;
                    codec.InputAvailable = available;
                    codec.TotalIn += (inputOffset) - (codec.InputOffset);
                    codec.InputOffset = inputOffset;
                    decoder.readPos = writePos;
                    return decoder.Flush(result);

                case 4:
                    bitsNeeded = getBits;
                    for (; bitCount < bitsNeeded; bitCount += 8)
                    {
                        if (available != 0)
                        {
                            result = 0;
                        }
                        else
                        {
                            decoder.bitBuffer = bits;
                            decoder.bitCount = bitCount;
                            codec.InputAvailable = available;
                            codec.TotalIn += (inputOffset) - (codec.InputOffset);
                            codec.InputOffset = inputOffset;
                            decoder.readPos = writePos;
                            return decoder.Flush(result);
                        }

                        available--;
                        bits |= (codec.InputBuffer[inputOffset++] & 0xFF) << bitCount;
                    }

                    // Example: base 5 with 1 extra bit of value 1 gives distance 6.
                    distance += bits & InflateMask[bitsNeeded];
                    bits >>= bitsNeeded;
                    bitCount -= bitsNeeded;
                    mode = 5;
                    continue;

                case 5:
                    // The source is distance bytes back, wrapped to the end of the circular
                    // window. It is recomputed on every entry, which still holds after a partial
                    // copy because writePos and the source advance together.
                    copyFrom = writePos - distance;
                    while (copyFrom < 0)
                    {
                        copyFrom += decoder.windowSize;
                    }

                    while (length != 0)
                    {
                        // Out of space: first wrap writePos to 0 if it reached the buffer end and
                        // windowEnd is not 0. Otherwise flush output and recompute. If there is
                        // still no room, the state is saved and the call returns, with length
                        // holding what remains.
                        if (space == 0)
                        {
                            if (writePos == decoder.windowSize && decoder.windowEnd != 0)
                            {
                                writePos = 0;
                                space = writePos < decoder.windowEnd
                                 ? decoder.windowEnd - writePos - 1
                                 : decoder.windowSize - writePos;
                            }

                            if (space == 0)
                            {
                                decoder.readPos = writePos;
                                result = decoder.Flush(result);
                                writePos = decoder.readPos;
                                space = writePos < decoder.windowEnd
                                 ? decoder.windowEnd - writePos - 1
                                 : decoder.windowSize - writePos;
                                if (writePos == decoder.windowSize && decoder.windowEnd != 0)
                                {
                                    writePos = 0;
                                    space = writePos < decoder.windowEnd
                                     ? decoder.windowEnd - writePos - 1
                                     : decoder.windowSize - writePos;
                                }

                                if (space == 0)
                                {
                                    decoder.bitBuffer = bits;
                                    decoder.bitCount = bitCount;
                                    codec.InputAvailable = available;
                                    codec.TotalIn += (inputOffset) - (codec.InputOffset);
                                    codec.InputOffset = inputOffset;
                                    decoder.readPos = writePos;
                                    return decoder.Flush(result);
                                }
                            }
                        }

                        // Copy byte by byte so overlapping matches repeat just-written bytes;
                        // distance 1 with length 5 repeats one byte five times.
                        decoder.window[writePos++] = decoder.window[copyFrom++];
                        space--;
                        if (copyFrom == decoder.windowSize)
                        {
                            copyFrom = 0;
                        }

                        length--;
                    }

                    mode = 0;
                    continue;

                case 6:
                    // Same space handling as mode 5 before writing the single byte.
                    if (space == 0)
                    {
                        if (writePos == decoder.windowSize && decoder.windowEnd != 0)
                        {
                            writePos = 0;
                            space = writePos < decoder.windowEnd
                             ? decoder.windowEnd - writePos - 1
                             : decoder.windowSize - writePos;
                        }

                        if (space == 0)
                        {
                            decoder.readPos = writePos;
                            result = decoder.Flush(result);
                            writePos = decoder.readPos;
                            space = writePos < decoder.windowEnd
                             ? decoder.windowEnd - writePos - 1
                             : decoder.windowSize - writePos;
                            if (writePos == decoder.windowSize && decoder.windowEnd != 0)
                            {
                                writePos = 0;
                                space = writePos < decoder.windowEnd
                                 ? decoder.windowEnd - writePos - 1
                                 : decoder.windowSize - writePos;
                            }

                            if (space == 0)
                            {
                                decoder.bitBuffer = bits;
                                decoder.bitCount = bitCount;
                                codec.InputAvailable = available;
                                codec.TotalIn += (inputOffset) - (codec.InputOffset);
                                codec.InputOffset = inputOffset;
                                decoder.readPos = writePos;
                                return decoder.Flush(result);
                            }
                        }
                    }

                    result = 0;
                    decoder.window[writePos++] = (byte)literal;
                    space--;
                    mode = 0;
                    continue;

                case 7:
                    // Lookahead reads whole bytes, so more than 7 buffered bits means one byte was
                    // fetched past the block end; it is handed back. Example: bitCount 11 becomes
                    // 3 and inputOffset steps back one.
                    if (bitCount > 7)
                    {
                        bitCount -= 8;
                        available++;
                        inputOffset--;
                    }

                    decoder.readPos = writePos;
                    result = decoder.Flush(result);
                    writePos = decoder.readPos;
                    space = writePos < decoder.windowEnd
                     ? decoder.windowEnd - writePos - 1
                     : decoder.windowSize - writePos;
                    // Output is still pending after the flush; return now and finish mode 7 on a
                    // later call.
                    if (decoder.windowEnd != decoder.readPos)
                    {
                        decoder.bitBuffer = bits;
                        decoder.bitCount = bitCount;
                        codec.InputAvailable = available;
                        codec.TotalIn += (inputOffset) - (codec.InputOffset);
                        codec.InputOffset = inputOffset;
                        decoder.readPos = writePos;
                        return decoder.Flush(result);
                    }

                    mode = 8;
                    continue;

                // Reports block end with result 1; mode stays 8, so further calls report the same.
                case 8:
                    result = 1;
                    decoder.bitBuffer = bits;
                    decoder.bitCount = bitCount;
                    codec.InputAvailable = available;
                    codec.TotalIn += (inputOffset) - (codec.InputOffset);
                    codec.InputOffset = inputOffset;
                    decoder.readPos = writePos;
                    return decoder.Flush(result);

                // Mode 9 stays set and reports -3 on each call.
                case 9:
                    result = -3;
                    decoder.bitBuffer = bits;
                    decoder.bitCount = bitCount;
                    codec.InputAvailable = available;
                    codec.TotalIn += (inputOffset) - (codec.InputOffset);
                    codec.InputOffset = inputOffset;
                    decoder.readPos = writePos;
                    return decoder.Flush(result);

                default:
                    result = -2;
                    decoder.bitBuffer = bits;
                    decoder.bitCount = bitCount;
                    codec.InputAvailable = available;
                    codec.TotalIn += (inputOffset) - (codec.InputOffset);
                    codec.InputOffset = inputOffset;
                    decoder.readPos = writePos;
                    return decoder.Flush(result);
            }
        }
    }

    /// <summary>
    /// Decodes straight from the input without availability checks, relying on the caller's
    /// guarantee of 258 bytes of space and 10 input bytes, and loops while both still hold. It
    /// returns 0 when it stops near those limits, 1 at block end and -3 on an invalid code. On
    /// every return it gives back unused whole bytes and stores the position and bit state in codec
    /// and decoder.
    /// </summary>
    internal static int ProcessFast(
   int literalBits,
   int distanceBits,
   int[] literalTree,
   int literalTreeIndex,
   int[] distanceTree,
   int distanceTreeIndex,
   InflateDecoder decoder,
   ZlibCodec codec)
    {
        int bitCount, length, writePos, entry, copyFrom, bits, available;
        int inputOffset = codec.InputOffset;
        available = codec.InputAvailable;
        bits = decoder.bitBuffer;
        bitCount = decoder.bitCount;
        writePos = decoder.readPos;
        int tableIndex;
        int[] table;
        int index;
        int space = writePos < decoder.windowEnd
         ? decoder.windowEnd - writePos - 1
         : decoder.windowSize - writePos;
        int tableBase, dist;
        int giveBack;
        // Root masks are computed once for the whole loop.
        int literalMask = InflateMask[literalBits];
        int distanceMask = InflateMask[distanceBits];
        do
        {
            // Twenty bits cover a literal/length code plus its extra bits in one refill; available
            // is decremented here without checks.
            while (bitCount < 20)
            {
                available--;
                bits |= (codec.InputBuffer[inputOffset++] & 0xff) << bitCount;
                bitCount += 8;
            }

            index = bits & literalMask;
            table = literalTree;
            tableBase = literalTreeIndex;
            tableIndex = (tableBase + index) * 3;
            // Common case: the root entry is a literal, so it is written directly.
            if ((entry = table[tableIndex]) == 0)
            {
                bits >>= table[tableIndex + 1];
                bitCount -= table[tableIndex + 1];
                decoder.window[writePos++] = (byte)table[tableIndex + 2];
                space--;
            }
            else
            {
                // Follows entries until a literal is written, a match is copied or the block ends;
                // each pass first drops the current entry's bits.
                while (true)
                {
                    bits >>= table[tableIndex + 1];
                    bitCount -= table[tableIndex + 1];
                    if ((entry & 16) != 0)
                    {
                        entry &= 15;
                        length = table[tableIndex + 2] + (bits & InflateMask[entry]);
                        bits >>= entry;
                        bitCount -= entry;
                        // Refill to at least 15 bits before the distance lookup.
                        for (; bitCount < 15; bitCount += 8)
                        {
                            available--;
                            bits |= (codec.InputBuffer[inputOffset++] & 0xff) << bitCount;
                        }

                        index = bits & distanceMask;
                        table = distanceTree;
                        tableBase = distanceTreeIndex;
                        tableIndex = (tableBase + index) * 3;
                        entry = table[tableIndex];
                        // Distance walk: a 16 entry is a base, a 64 entry is invalid, and anything
                        // else links to a subtable indexed by the entry's width.
                        while (true)
                        {
                            bits >>= table[tableIndex + 1];
                            bitCount -= table[tableIndex + 1];
                            if ((entry & 16) != 0)
                            {
                                break;
                            }

                            if ((entry & 64) != 0)
                            {
                                // Before returning -3, whole bytes left in the buffer go back to
                                // the input, as at the end of the method.
                                codec.Filename = StringTable.GetString2(-231377295);
                                giveBack = codec.InputAvailable - available;
                                giveBack = bitCount >> 3 < giveBack
                                 ? bitCount >> 3
                                 : giveBack;
                                available += giveBack;
                                inputOffset -= giveBack;
                                bitCount -= giveBack << 3;
                                decoder.bitBuffer = bits;
                                decoder.bitCount = bitCount;
                                codec.InputAvailable = available;
                                codec.TotalIn += (inputOffset) - (codec.InputOffset);
                                codec.InputOffset = inputOffset;
                                decoder.readPos = writePos;
                                return -3;
                            }

                            // The subtable index is relative to tableBase: add the link offset,
                            // then the next entry-width bits.
                            index += table[tableIndex + 2];
                            index += bits & InflateMask[entry];
                            tableIndex = (tableBase + index) * 3;
                            entry = table[tableIndex];
                        }

                        entry &= 15;
                        // Distance extra bits may need another refill.
                        for (; bitCount < entry; bitCount += 8)
                        {
                            available--;
                            bits |= (codec.InputBuffer[inputOffset++] & 0xff) << bitCount;
                        }

                        dist = table[tableIndex + 2] + (bits & InflateMask[entry]);
                        bits >>= entry;
                        bitCount -= entry;
                        // Space is charged for the whole match before copying.
                        space -= length;
                        // The source lies behind writePos in the same linear run. Two bytes are
                        // copied first; distance 1 uses single assignments because source and
                        // destination overlap.
                        if (writePos >= dist)
                        {
                            copyFrom = writePos - dist;
                            if (writePos - copyFrom > 0 && 2 > writePos - copyFrom)
                            {
                                decoder.window[writePos++] = decoder.window[copyFrom++];
                                decoder.window[writePos++] = decoder.window[copyFrom++];
                                length -= 2;
                            }
                            else
                            {
                                // Array.Copy within one array acts as if copied through a
                                // temporary, so it is only used here when the two bytes do not
                                // overlap, e.g. distance 2 or more.
                                System.Array.Copy(decoder.window, copyFrom, decoder.window, writePos, 2);
                                writePos += 2;
                                copyFrom += 2;
                                length -= 2;
                            }
                        }
                        else
                        {
                            // The source falls before the window start, so it moves to the
                            // buffer's end. Example: windowSize 32768, writePos 10 and dist 20
                            // give copyFrom 32758, and entry becomes 10 bytes up to the buffer
                            // end.
                            copyFrom = writePos - dist;
                            do
                            {
                                copyFrom += decoder.windowSize;
                            }
                            while (copyFrom < 0);

                            entry = decoder.windowSize - copyFrom;
                            // If the match runs past the buffer end, the tail piece is copied
                            // first and copying continues from position 0; length 15 then copies
                            // 10 and then 5.
                            if (length > entry)
                            {
                                length -= entry;
                                if (writePos - copyFrom > 0 && entry > writePos - copyFrom)
                                {
                                    do
                                    {
                                        decoder.window[writePos++] = decoder.window[copyFrom++];
                                    }
                                    while (--entry != 0);
                                }
                                else
                                {
                                    System.Array.Copy(decoder.window, copyFrom, decoder.window, writePos, entry);
                                    writePos += entry;
                                    copyFrom += entry;
                                    entry = 0;
                                }

                                copyFrom = 0;
                            }
                        }

                        // Copy the rest byte by byte when it overlaps its source, i.e. when length
                        // exceeds the gap, so repeated patterns come out right; otherwise use
                        // Array.Copy. Example: distance 3 and length 8 copy the last 3 bytes over
                        // and over.
                        if (writePos - copyFrom > 0 && length > writePos - copyFrom)
                        {
                            do
                            {
                                decoder.window[writePos++] = decoder.window[copyFrom++];
                            }
                            while (--length != 0);
                        }
                        else
                        {
                            System.Array.Copy(decoder.window, copyFrom, decoder.window, writePos, length);
                            writePos += length;
                            copyFrom += length;
                            length = 0;
                        }

                        break;
                    }

                    // A literal/length entry with 0x40 is block end when 0x20 is also set, and
                    // invalid otherwise.
                    if ((entry & 64) != 0)
                    {
                        if ((entry & 32) != 0)
                        {
                            // Same give-back of unread whole bytes as at the end of the method.
                            giveBack = codec.InputAvailable - available;
                            giveBack = bitCount >> 3 < giveBack
                               ? bitCount >> 3
                               : giveBack;
                            available += giveBack;
                            inputOffset -= giveBack;
                            bitCount -= giveBack << 3;
                            decoder.bitBuffer = bits;
                            decoder.bitCount = bitCount;
                            codec.InputAvailable = available;
                            codec.TotalIn += (inputOffset) - (codec.InputOffset);
                            codec.InputOffset = inputOffset;
                            decoder.readPos = writePos;
                            return 1;
                        }

                        codec.Filename = StringTable.GetString2(-231377001);
                        giveBack = codec.InputAvailable - available;
                        giveBack = bitCount >> 3 < giveBack
                         ? bitCount >> 3
                         : giveBack;
                        available += giveBack;
                        inputOffset -= giveBack;
                        bitCount -= giveBack << 3;
                        decoder.bitBuffer = bits;
                        decoder.bitCount = bitCount;
                        codec.InputAvailable = available;
                        codec.TotalIn += (inputOffset) - (codec.InputOffset);
                        codec.InputOffset = inputOffset;
                        decoder.readPos = writePos;
                        return -3;
                    }

                    // Link to a literal/length subtable. A literal found there is written at once;
                    // otherwise the loop drops its bits and checks it.
                    index += table[tableIndex + 2];
                    index += bits & InflateMask[entry];
                    tableIndex = (tableBase + index) * 3;
                    entry = table[tableIndex];
                    if (entry == 0)
                    {
                        bits >>= table[tableIndex + 1];
                        bitCount -= table[tableIndex + 1];
                        decoder.window[writePos++] = (byte)table[tableIndex + 2];
                        space--;
                        break;
                    }
                }
            }
        }
        while (space >= 258 && available >= 10);
        // Unused whole bytes in the bit buffer go back to the input, but no more than were read in
        // this call. Example: bitCount 19 returns 2 bytes and leaves 3 bits, if at least 2 bytes
        // were read.
        giveBack = codec.InputAvailable - available;
        giveBack = bitCount >> 3 < giveBack
         ? bitCount >> 3
         : giveBack;
        available += giveBack;
        inputOffset -= giveBack;
        bitCount -= giveBack << 3;
        decoder.bitBuffer = bits;
        decoder.bitCount = bitCount;
        codec.InputAvailable = available;
        codec.TotalIn += (inputOffset) - (codec.InputOffset);
        codec.InputOffset = inputOffset;
        decoder.readPos = writePos;
        return 0;
    }
}
