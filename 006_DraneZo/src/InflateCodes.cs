/// <summary>
/// Decodes the literal/length and distance codes of a DEFLATE-style block into the stream's
/// circular byte array, as a state machine that can stop and resume. Initialize stores the two code
/// tables and resets State. Process copies the bit buffer, input position and write position into
/// locals and runs until it needs more input or output room, or reaches the block end or an error.
/// It then writes them back through SaveState or Flush, so the next call continues where it
/// stopped. Table entries are triples (kind, bits used, value) addressed by (base + index) * 3.
/// With enough input and room, Process hands work to DecodeFast, which returns leftover whole bytes
/// through ReturnUnused.
/// </summary>
internal sealed class InflateCodes
{
    /// <summary>
    /// Indexed by a bit count; the bit buffer ANDed with InflateMask[n] gives the lookup index or
    /// extra-bits value, so n must stay below the array's 24 entries.
    /// </summary>
    private static readonly int[] InflateMask = new int[] { cxz.cales, cxz.cases, cxz.cbcm, cxz.cbem, cxz.cbgp, cxz.cbwi, cxz.cbyj, cxz.cbzo, cxz.cceu, cxz.ccft, cxz.cchq, cxz.ccka, cxz.ccko, cxz.ccox, cxz.cdam, cxz.cdas, cxz.cdby, cxz.cdjw, cxz.cdnh, cxz.cdyx, cxz.cecb, cxz.cerz, cxz.cewo, cxz.cezx };

    /// <summary>
    /// Resume point: 0 start a code, 1 literal/length code, 2 length extra bits, 3 distance code, 4
    /// distance extra bits, 5 copy match, 6 write literal, 7 block end, 8 done, 9 error; it and the
    /// fields below persist between calls.
    /// </summary>
    internal int State;
    internal int MatchLength;
    internal int[] CurrentTable;
    internal int TableOffset;
    internal int CurrentBits;
    internal int Literal;
    internal int ExtraBits;
    internal int Distance;
    internal byte LiteralBits;
    internal byte DistanceBits;
    internal int[] LiteralCodes;
    internal int LiteralBase;
    internal int[] DistanceCodes;
    internal int DistanceBase;

    /// <summary>
    /// Must run before the first Process call for a block; it returns to State 0 and forgets any
    /// subtable reached earlier.
    /// </summary>
    internal void Initialize(int literalBits, int distanceBits, int[] literalCodes, int literalBase, int[] distanceCodes, int distanceBase)
    {
        State = 0;
        LiteralBits = (byte)literalBits;
        DistanceBits = (byte)distanceBits;
        LiteralCodes = literalCodes;
        LiteralBase = literalBase;
        DistanceCodes = distanceCodes;
        DistanceBase = distanceBase;
        CurrentTable = null;
    }

    private static int WindowSpace(InflateStream stream, int writeIndex)
    {
        // Room for writing before reaching stream.dmur or the wrap point stream.dmuq: with dmuq
        // 32768 and dmur 100, writeIndex 50 gives 49 (stopping one short of dmur) and writeIndex
        // 200 gives 32568.
        return writeIndex < stream.dmur ? stream.dmur - writeIndex - 1 : stream.dmuq - writeIndex;
    }

    private static void SaveState(InflateStream stream, InflateInputState input, int bitBuffer, int bitCount, int availableIn, int nextIn, int writeIndex)
    {
        stream.dmun = bitBuffer;
        stream.dmum = bitCount;
        input.foqo = availableIn;
        // foqp grows by the bytes consumed since foqn was last stored, so it must be updated
        // before foqn is overwritten.
        input.foqp += nextIn - input.foqn;
        input.foqn = nextIn;
        stream.dmus = writeIndex;
    }

    private static int Flush(InflateStream stream, InflateInputState input, int bitBuffer, int bitCount, int availableIn, int nextIn, int writeIndex, int result)
    {
        SaveState(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex);
        // Every exit of Process goes through here, so the locals are written back before
        // stream.dmvb runs and its result is returned.
        return stream.dmvb(result);
    }

    private static bool EnsureSpace(InflateStream stream, ref int writeIndex, ref int space, ref int result)
    {
        if (space != 0)
        {
            return true;
        }
        // With no room, first wrap to 0 if writing reached dmuq and dmur is not 0. Otherwise run
        // stream.dmvb, reload the write index from dmus and try the wrap again; false tells the
        // caller to save state and return.
        if (writeIndex == stream.dmuq && stream.dmur != 0)
        {
            writeIndex = 0;
            space = WindowSpace(stream, writeIndex);
        }
        if (space != 0)
        {
            return true;
        }
        stream.dmus = writeIndex;
        result = stream.dmvb(result);
        writeIndex = stream.dmus;
        space = WindowSpace(stream, writeIndex);
        if (writeIndex == stream.dmuq && stream.dmur != 0)
        {
            writeIndex = 0;
            space = WindowSpace(stream, writeIndex);
        }
        return space != 0;
    }

    internal int Process(InflateStream stream, int result)
    {
        InflateInputState input = stream.dmul;
        int nextIn = input.foqn;
        int availableIn = input.foqo;
        int bitBuffer = stream.dmun;
        int bitCount = stream.dmum;
        int writeIndex = stream.dmus;
        int space = WindowSpace(stream, writeIndex);
        int need;
        int tableIndex;
        int entry;
        int copyFrom;

        while (true)
        {
            switch (State)
            {
                case 0:
                    // DecodeFast checks neither availableIn while refilling nor space while
                    // copying, so it runs only with 258 bytes of room and 10 input bytes; state is
                    // saved before and reloaded after, since it works on the stream directly.
                    if (space >= 258 && availableIn >= 10)
                    {
                        SaveState(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex);
                        result = DecodeFast(LiteralBits, DistanceBits, LiteralCodes, LiteralBase, DistanceCodes, DistanceBase, stream, input);
                        nextIn = input.foqn;
                        availableIn = input.foqo;
                        bitBuffer = stream.dmun;
                        bitCount = stream.dmum;
                        writeIndex = stream.dmus;
                        space = WindowSpace(stream, writeIndex);
                        if (result != 0)
                        {
                            // 1 means the block-end code and -3 a bad code; 0 means it stopped for
                            // lack of room, and slow decoding continues with a fresh
                            // literal/length lookup.
                            State = result == 1 ? 7 : 9;
                            break;
                        }
                    }
                    CurrentBits = LiteralBits;
                    CurrentTable = LiteralCodes;
                    TableOffset = LiteralBase;
                    State = 1;
                    break;

                case 1:
                    need = CurrentBits;
                    // Refills one byte at a time; with no input left, State is unchanged so the
                    // same lookup repeats next call, and result becomes 0 once any byte is taken.
                    while (bitCount < need)
                    {
                        if (availableIn == 0)
                        {
                            return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                        }
                        result = 0;
                        availableIn--;
                        bitBuffer |= (input.foqm[nextIn++] & 0xff) << bitCount;
                        bitCount += 8;
                    }
                    tableIndex = (TableOffset + (bitBuffer & InflateMask[need])) * 3;
                    bitBuffer = BitOps.efeh(bitBuffer, CurrentTable[tableIndex + 1]);
                    bitCount -= CurrentTable[tableIndex + 1];
                    entry = CurrentTable[tableIndex];
                    // Kind 0 is a literal; flag 16 a length base with its extra-bit count in the
                    // low 4 bits; flag 64 clear a subtable link; flag 32 the block end; anything
                    // else is an invalid code.
                    if (entry == 0)
                    {
                        Literal = CurrentTable[tableIndex + 2];
                        State = 6;
                        break;
                    }
                    if ((entry & 16) != 0)
                    {
                        ExtraBits = entry & 15;
                        MatchLength = CurrentTable[tableIndex + 2];
                        State = 2;
                        break;
                    }
                    if ((entry & 64) == 0)
                    {
                        CurrentBits = entry;
                        // Subtable link: stay in State 1 and look up the next CurrentBits bits
                        // from this slot plus the entry's value.
                        TableOffset = tableIndex / 3 + CurrentTable[tableIndex + 2];
                        break;
                    }
                    if ((entry & 32) != 0)
                    {
                        State = 7;
                        break;
                    }
                    State = 9;
                    // Stores a StringTable5 entry in input.foqu; State 9 makes later calls return
                    // -3 as well.
                    input.foqu = StringTable5.Lookup(-845060239);
                    result = -3;
                    return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);

                case 2:
                    need = ExtraBits;
                    while (bitCount < need)
                    {
                        if (availableIn == 0)
                        {
                            return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                        }
                        result = 0;
                        availableIn--;
                        bitBuffer |= (input.foqm[nextIn++] & 0xff) << bitCount;
                        bitCount += 8;
                    }
                    MatchLength += bitBuffer & InflateMask[need];
                    bitBuffer >>= need;
                    bitCount -= need;
                    CurrentBits = DistanceBits;
                    CurrentTable = DistanceCodes;
                    TableOffset = DistanceBase;
                    State = 3;
                    break;

                case 3:
                    need = CurrentBits;
                    while (bitCount < need)
                    {
                        if (availableIn == 0)
                        {
                            return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                        }
                        result = 0;
                        availableIn--;
                        bitBuffer |= (input.foqm[nextIn++] & 0xff) << bitCount;
                        bitCount += 8;
                    }
                    tableIndex = (TableOffset + (bitBuffer & InflateMask[need])) * 3;
                    bitBuffer >>= CurrentTable[tableIndex + 1];
                    bitCount -= CurrentTable[tableIndex + 1];
                    entry = CurrentTable[tableIndex];
                    // Distance tables have no literal or block-end kinds, so only a base (flag 16)
                    // or a subtable link is accepted.
                    if ((entry & 16) != 0)
                    {
                        ExtraBits = entry & 15;
                        Distance = CurrentTable[tableIndex + 2];
                        State = 4;
                        break;
                    }
                    if ((entry & 64) == 0)
                    {
                        CurrentBits = entry;
                        TableOffset = tableIndex / 3 + CurrentTable[tableIndex + 2];
                        break;
                    }
                    State = 9;
                    input.foqu = StringTable5.Lookup(-845060321);
                    result = -3;
                    return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);

                case 4:
                    need = ExtraBits;
                    while (bitCount < need)
                    {
                        if (availableIn == 0)
                        {
                            return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                        }
                        result = 0;
                        availableIn--;
                        bitBuffer |= (input.foqm[nextIn++] & 0xff) << bitCount;
                        bitCount += 8;
                    }
                    Distance += bitBuffer & InflateMask[need];
                    bitBuffer >>= need;
                    bitCount -= need;
                    State = 5;
                    break;

                case 5:
                    // The copy source lies Distance bytes behind the write index in the circular
                    // array: writeIndex 5 with Distance 20 and dmuq 32768 gives 32753.
                    copyFrom = writeIndex - Distance;
                    while (copyFrom < 0)
                    {
                        copyFrom += stream.dmuq;
                    }
                    // Copying byte by byte lets overlapping matches repeat bytes just written; if
                    // room runs out, MatchLength keeps the remainder and State stays 5.
                    while (MatchLength != 0)
                    {
                        if (!EnsureSpace(stream, ref writeIndex, ref space, ref result))
                        {
                            return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                        }
                        stream.dmup[writeIndex++] = stream.dmup[copyFrom++];
                        space--;
                        if (copyFrom == stream.dmuq)
                        {
                            copyFrom = 0;
                        }
                        MatchLength--;
                    }
                    State = 0;
                    break;

                case 6:
                    if (!EnsureSpace(stream, ref writeIndex, ref space, ref result))
                    {
                        return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                    }
                    result = 0;
                    stream.dmup[writeIndex++] = (byte)Literal;
                    space--;
                    State = 0;
                    break;

                case 7:
                    // A whole byte still in the bit buffer was read past the block end, so it goes
                    // back to the input.
                    if (bitCount > 7)
                    {
                        bitCount -= 8;
                        availableIn++;
                        nextIn--;
                    }
                    stream.dmus = writeIndex;
                    result = stream.dmvb(result);
                    writeIndex = stream.dmus;
                    space = WindowSpace(stream, writeIndex);
                    // While stream.dmvb has not brought dmur to the write index, return and repeat
                    // State 7 next call.
                    if (stream.dmur != stream.dmus)
                    {
                        return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
                    }
                    State = 8;
                    break;

                case 8:
                    // Terminal states return the same code on every later call: 1 when done, -3
                    // after an error, -2 for an unknown State.
                    result = 1;
                    return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);

                case 9:
                    result = -3;
                    return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);

                default:
                    result = -2;
                    return Flush(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, result);
            }
        }
    }

    private static int ReturnUnused(InflateStream stream, InflateInputState input, int bitBuffer, int bitCount, int availableIn, int nextIn, int writeIndex, int result)
    {
        // Bytes taken this call are foqo minus availableIn, and up to bitCount/8 of them go back:
        // 12 taken with bitCount 19 returns 2 bytes and leaves 3 bits.
        int unused = input.foqo - availableIn;
        unused = bitCount >> 3 < unused ? bitCount >> 3 : unused;
        availableIn += unused;
        nextIn -= unused;
        bitCount -= unused << 3;
        stream.dmun = bitBuffer;
        stream.dmum = bitCount;
        input.foqo = availableIn;
        input.foqp += nextIn - input.foqn;
        input.foqn = nextIn;
        stream.dmus = writeIndex;
        return result;
    }

    internal static int DecodeFast(int literalBits, int distanceBits, int[] literalCodes, int literalBase, int[] distanceCodes, int distanceBase, InflateStream stream, InflateInputState input)
    {
        int nextIn = input.foqn;
        int availableIn = input.foqo;
        int bitBuffer = stream.dmun;
        int bitCount = stream.dmum;
        int writeIndex = stream.dmus;
        int space = writeIndex < stream.dmur ? stream.dmur - writeIndex - 1 : stream.dmuq - writeIndex;
        int literalMask = InflateMask[literalBits];
        int distanceMask = InflateMask[distanceBits];
        int[] table;
        int tableBase;
        int index;
        int tableIndex;
        int entry;
        int length;
        int distance;
        int copyFrom;
        int chunk;

        do
        {
            // Refilling to 20 bits here and 15 before the distance lookup reads without checking
            // availableIn, relying on the 10-byte entry condition.
            while (bitCount < 20)
            {
                availableIn--;
                bitBuffer |= (input.foqm[nextIn++] & 255) << bitCount;
                bitCount += 8;
            }

            index = bitBuffer & literalMask;
            table = literalCodes;
            tableBase = literalBase;
            tableIndex = (tableBase + index) * 3;
            entry = table[tableIndex];
            bitBuffer >>= table[tableIndex + 1];
            bitCount -= table[tableIndex + 1];
            // Follows subtable links: each step adds the link value and the next bits to index,
            // keeping the same table base.
            while (entry != 0 && (entry & 16) == 0 && (entry & 64) == 0)
            {
                index += table[tableIndex + 2];
                index += bitBuffer & InflateMask[entry];
                tableIndex = (tableBase + index) * 3;
                entry = table[tableIndex];
                bitBuffer >>= table[tableIndex + 1];
                bitCount -= table[tableIndex + 1];
            }

            if (entry == 0)
            {
                stream.dmup[writeIndex++] = (byte)table[tableIndex + 2];
                space--;
                continue;
            }

            // Neither literal nor length: flag 32 ends the block with result 1, anything else is
            // an invalid code with -3.
            if ((entry & 16) == 0)
            {
                if ((entry & 32) != 0)
                {
                    return ReturnUnused(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, 1);
                }
                input.foqu = StringTable5.Lookup(-845060239);
                return ReturnUnused(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, -3);
            }

            entry &= 15;
            length = table[tableIndex + 2] + (bitBuffer & InflateMask[entry]);
            bitBuffer >>= entry;
            bitCount -= entry;
            while (bitCount < 15)
            {
                availableIn--;
                bitBuffer |= (input.foqm[nextIn++] & 255) << bitCount;
                bitCount += 8;
            }

            index = bitBuffer & distanceMask;
            table = distanceCodes;
            tableBase = distanceBase;
            tableIndex = (tableBase + index) * 3;
            entry = table[tableIndex];
            bitBuffer >>= table[tableIndex + 1];
            bitCount -= table[tableIndex + 1];
            while ((entry & 16) == 0 && (entry & 64) == 0)
            {
                index += table[tableIndex + 2];
                index += bitBuffer & InflateMask[entry];
                tableIndex = (tableBase + index) * 3;
                entry = table[tableIndex];
                bitBuffer >>= table[tableIndex + 1];
                bitCount -= table[tableIndex + 1];
            }

            if ((entry & 16) == 0)
            {
                input.foqu = StringTable5.Lookup(-845060321);
                return ReturnUnused(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, -3);
            }

            entry &= 15;
            while (bitCount < entry)
            {
                availableIn--;
                bitBuffer |= (input.foqm[nextIn++] & 255) << bitCount;
                bitCount += 8;
            }
            distance = table[tableIndex + 2] + (bitBuffer & InflateMask[entry]);
            bitBuffer >>= entry;
            bitCount -= entry;
            // The whole match is charged to space up front; the loop then needs 258 bytes of room
            // again before another code.
            space -= length;

            // Without wrapping, the first two bytes are copied directly, byte by byte when the
            // distance is 1 so the repeated byte is picked up; length then drops by 2.
            if (writeIndex >= distance)
            {
                copyFrom = writeIndex - distance;
                if (writeIndex - copyFrom > 0 && 2 > writeIndex - copyFrom)
                {
                    stream.dmup[writeIndex++] = stream.dmup[copyFrom++];
                    stream.dmup[writeIndex++] = stream.dmup[copyFrom++];
                }
                else
                {
                    System.Array.Copy(stream.dmup, copyFrom, stream.dmup, writeIndex, 2);
                    writeIndex += 2;
                    copyFrom += 2;
                }
                length -= 2;
            }
            else
            {
                // The source is before index 0, so dmuq is added to move it to the array's end; a
                // longer match first copies that tail (chunk), then continues from 0.
                copyFrom = writeIndex - distance;
                do
                {
                    copyFrom += stream.dmuq;
                }
                while (copyFrom < 0);
                chunk = stream.dmuq - copyFrom;
                if (length > chunk)
                {
                    length -= chunk;
                    if (writeIndex - copyFrom > 0 && chunk > writeIndex - copyFrom)
                    {
                        do
                        {
                            stream.dmup[writeIndex++] = stream.dmup[copyFrom++];
                        }
                        while (--chunk != 0);
                    }
                    else
                    {
                        System.Array.Copy(stream.dmup, copyFrom, stream.dmup, writeIndex, chunk);
                        writeIndex += chunk;
                    }
                    copyFrom = 0;
                }
            }

            // Array.Copy acts as if the source were copied out first, so a source fewer than
            // length bytes behind is copied byte by byte: distance 1, length 4 at writeIndex 10
            // fills 10 to 13 with byte 9.
            if (writeIndex - copyFrom > 0 && length > writeIndex - copyFrom)
            {
                do
                {
                    stream.dmup[writeIndex++] = stream.dmup[copyFrom++];
                }
                while (--length != 0);
            }
            else
            {
                System.Array.Copy(stream.dmup, copyFrom, stream.dmup, writeIndex, length);
                writeIndex += length;
            }
        }
        while (space >= 258 && availableIn >= 10);

        return ReturnUnused(stream, input, bitBuffer, bitCount, availableIn, nextIn, writeIndex, 0);
    }
}
