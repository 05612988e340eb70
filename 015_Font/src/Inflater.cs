/// <summary>
/// Decodes the literal, length and distance codes of one compressed block from ZlibStream input
/// into the circular output window of a DecodeContext, as a resumable state machine. Initialize
/// stores the root literal/length and distance tables and their index widths, and Decode is then
/// called repeatedly. When input runs out or the window fills, Decode stores its local cursors back
/// into the stream and context and returns through pz.Flush, while the state fields let the next
/// call resume in the middle of a code. While enough window space and input remain, Decode hands
/// control to DecodeFast, which decodes whole codes without per-byte checks.
/// </summary>
internal sealed class Inflater
{
    /// <summary>
    /// Current step of Decode: 0 start or fast path, 1 read a literal/length code, 2 its extra
    /// bits, 3 read a distance code, 4 its extra bits, 5 copy a match, 6 write a literal, 7 drain
    /// output at end of block, 8 done, 9 data error; any other value yields -2.
    /// </summary>
    internal int stateIndex;
    /// <summary>
    /// Bytes of the current match still to copy: set from the length base in state 1, increased by
    /// extra bits in state 2 and counted down in state 5.
    /// </summary>
    internal int pendingCopy;
    /// <summary>
    /// Table walked for the current code; entry i is the three ints at i*3: an operation value, the
    /// number of bits the code uses, and a literal, base value or subtable offset.
    /// </summary>
    internal int[] codeTable;
    /// <summary>
    /// Entry index where the current table or subtable starts inside codeTable.
    /// </summary>
    internal int tableOffset;
    /// <summary>
    /// Number of input bits used to index the current table: literalBits or distanceBits for a root
    /// table, or the link entry's operation value for a subtable.
    /// </summary>
    internal int tableBits;
    /// <summary>
    /// Literal decoded in state 1 and written to the window in state 6.
    /// </summary>
    internal int literalValue;
    /// <summary>
    /// Extra bits to read after a length or distance code, taken from the low four bits of the
    /// entry's operation value.
    /// </summary>
    internal int extraBits;
    /// <summary>
    /// Distance back from the write position: the base from state 3 plus the extra bits from state
    /// 4, used in state 5 to find the copy source.
    /// </summary>
    internal int distanceBase;
    /// <summary>
    /// Index widths of the root literal/length and distance tables, also passed to DecodeFast to
    /// build its masks.
    /// </summary>
    internal byte literalBits;
    internal byte distanceBits;
    /// <summary>
    /// Root tables and their starting entries are kept so that each new code starts again at the
    /// top after a subtable walk.
    /// </summary>
    internal int[] literalTable;
    internal int literalTableOffset;
    internal int[] distanceTable;
    internal int distanceTableOffset;

    /// <summary>
    /// Prepares a new block: resets to state 0 and stores the root tables; codeTable is cleared and
    /// only chosen again when state 0 selects the literal table.
    /// </summary>
    internal void Initialize(
        int bits, int dbits,
        int[] hufts, int htoffset,
        int[] dhufts, int dhtoffset)
    {
        stateIndex = 0;
        literalBits = (byte)bits;
        distanceBits = (byte)dbits;
        literalTable = hufts;
        literalTableOffset = htoffset;
        distanceTable = dhufts;
        distanceTableOffset = dhtoffset;
        codeTable = null;
    }

    /// <summary>
    /// Runs the state machine until it needs more input or window space, finishes the block or
    /// meets bad data. r is the status handed to pz.Flush; it becomes 0 once any input byte is
    /// consumed, so a call that makes no progress passes the caller's value through.
    /// </summary>
    internal int Decode(DecodeContext pz, int r)
    {
        ZlibStream z = pz.Codec;
        // Local cursors: p next input index, n input bytes left, b bit buffer filled from the low
        // end, k valid bits in b, q window write index. All are stored back before every return.
        int p = z.NextIn;
        int n = z.AvailIn;
        int b = pz.BitBuffer;
        int k = pz.BitCount;
        int q = pz.WriteIndex;
        // m is the writable space: if the writer is behind the reader, one byte is kept free so q
        // never reaches ReadIndex; otherwise space runs to End. Example: End 100 and ReadIndex 40
        // give m 29 for q 10 and m 40 for q 60.
        int m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
        int j;
        int tindex;
        int e;
        int f;
        while (true)
        {
            switch (stateIndex)
            {
                case 0:
                    // 258 bytes covers the longest match a length code can produce, and 10 input
                    // bytes is the margin DecodeFast relies on when it reads bytes without
                    // checking n.
                    if (m >= 258 && n >= 10)
                    {
                        // Locals are stored first because DecodeFast reads and updates the shared
                        // stream and context. TotalIn grows by the bytes consumed since NextIn was
                        // last stored, so it must be updated before NextIn is overwritten.
                        pz.BitBuffer = b;
                        pz.BitCount = k;
                        z.AvailIn = n;
                        z.TotalIn += p - z.NextIn;
                        z.NextIn = p;
                        pz.WriteIndex = q;
                        r = DecodeFast(literalBits, distanceBits, literalTable, literalTableOffset, distanceTable, distanceTableOffset, pz, z);
                        p = z.NextIn; n = z.AvailIn;
                        b = pz.BitBuffer; k = pz.BitCount;
                        q = pz.WriteIndex;
                        m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                        // 1 from DecodeFast means end of block and leads to the drain state; any
                        // other nonzero result is a data error. The break leaves only the switch,
                        // so the loop dispatches the new state at once.
                        if (r != 0)
                        {
                            stateIndex = (r == 1 ? 7 : 9);
                            break;
                        }
                    }

                    // Whether or not the fast path ran, the next code is read from the root
                    // literal/length table.
                    tableBits = literalBits;
                    codeTable = literalTable;
                    tableOffset = literalTableOffset;
                    stateIndex = 1;
                    break;

                case 1:
                    j = tableBits;
                    // Adds whole input bytes above the bits already in b until the index width is
                    // available. With no input left it saves everything and returns, so the next
                    // call re-enters this state.
                    while (k < j)
                    {
                        if (n != 0)
                        {
                            r = 0;
                        }
                        else
                        {
                            pz.BitBuffer = b;
                            pz.BitCount = k;
                            z.AvailIn = n;
                            z.TotalIn += p - z.NextIn;
                            z.NextIn = p;
                            pz.WriteIndex = q;
                            return pz.Flush(r);
                        }

                        n--;
                        b |= (z.InputBuffer[p++] & 0xff) << k;
                        k += 8;
                    }

                    // The table is indexed with the low tableBits bits, but only the bits the
                    // matched code really uses (the entry's second int) are dropped; the rest stay
                    // in b for the next code.
                    tindex = (tableOffset + (b & InflateTables.InflateMask[j])) * 3;

                    b >>= codeTable[tindex + 1];
                    k -= codeTable[tindex + 1];

                    e = codeTable[tindex];
                    // Operation 0 is a literal; bit 16 marks a length base with e&15 extra bits; a
                    // clear bit 64 links to a subtable indexed by e more bits; bit 32 ends the
                    // block; anything else is an invalid code.
                    if (e == 0)
                    {
                        literalValue = codeTable[tindex + 2];
                        stateIndex = 6;
                        break;
                    }

                    if ((e & 16) != 0)
                    {
                        extraBits = e & 0xf;
                        pendingCopy = codeTable[tindex + 2];
                        stateIndex = 2;
                        break;
                    }

                    // Subtable link: the state stays 1 and walks the subtable, whose start is this
                    // entry's index plus its third int.
                    if ((e & 64) == 0)
                    {
                        tableBits = e;
                        tableOffset = tindex / 3 + codeTable[tindex + 2];
                        break;
                    }

                    if ((e & 32) != 0)
                    {
                        stateIndex = 7;
                        break;
                    }

                    // Recording the error state makes later calls keep returning -3.
                    stateIndex = 9;
                    z.Message = StringDecoder.GetString(1905174074);
                    r = -3;

                    pz.BitBuffer = b;
                    pz.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    pz.WriteIndex = q;
                    return pz.Flush(r);

                case 2:
                    j = extraBits;
                    while (k < j)
                    {
                        if (n != 0)
                        {
                            r = 0;
                        }
                        else
                        {
                            pz.BitBuffer = b;
                            pz.BitCount = k;
                            z.AvailIn = n;
                            z.TotalIn += p - z.NextIn;
                            z.NextIn = p;
                            pz.WriteIndex = q;
                            return pz.Flush(r);
                        }

                        n--;
                        b |= (z.InputBuffer[p++] & 0xff) << k;
                        k += 8;
                    }

                    // Extra bits are added to the length base; for example a base of 11 with extra
                    // bits value 1 gives a 12-byte match.
                    pendingCopy += b & InflateTables.InflateMask[j];
                    b >>= j;
                    k -= j;

                    // The length is complete, so decoding moves to the distance root table.
                    tableBits = distanceBits;
                    codeTable = distanceTable;
                    tableOffset = distanceTableOffset;
                    stateIndex = 3;
                    break;

                case 3:
                    j = tableBits;
                    while (k < j)
                    {
                        if (n != 0)
                        {
                            r = 0;
                        }
                        else
                        {
                            pz.BitBuffer = b;
                            pz.BitCount = k;
                            z.AvailIn = n;
                            z.TotalIn += p - z.NextIn;
                            z.NextIn = p;
                            pz.WriteIndex = q;
                            return pz.Flush(r);
                        }

                        n--;
                        b |= (z.InputBuffer[p++] & 0xff) << k;
                        k += 8;
                    }

                    tindex = (tableOffset + (b & InflateTables.InflateMask[j])) * 3;
                    b >>= codeTable[tindex + 1];
                    k -= codeTable[tindex + 1];

                    e = codeTable[tindex];
                    // In the distance table only a base with extra bits (bit 16) or a subtable
                    // link is valid; a literal or end-of-block operation here is a data error.
                    if ((e & 16) != 0)
                    {
                        extraBits = e & 0xf;
                        distanceBase = codeTable[tindex + 2];
                        stateIndex = 4;
                        break;
                    }

                    if ((e & 64) == 0)
                    {
                        tableBits = e;
                        tableOffset = tindex / 3 + codeTable[tindex + 2];
                        break;
                    }

                    stateIndex = 9;
                    z.Message = StringDecoder.GetString(1905174104);
                    r = -3;

                    pz.BitBuffer = b;
                    pz.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    pz.WriteIndex = q;
                    return pz.Flush(r);

                case 4:
                    j = extraBits;
                    while (k < j)
                    {
                        if (n != 0)
                        {
                            r = 0;
                        }
                        else
                        {
                            pz.BitBuffer = b;
                            pz.BitCount = k;
                            z.AvailIn = n;
                            z.TotalIn += p - z.NextIn;
                            z.NextIn = p;
                            pz.WriteIndex = q;
                            return pz.Flush(r);
                        }

                        n--;
                        b |= (z.InputBuffer[p++] & 0xff) << k;
                        k += 8;
                    }

                    distanceBase += b & InflateTables.InflateMask[j];
                    b >>= j;
                    k -= j;

                    stateIndex = 5;
                    break;

                case 5:
                    // f is the copy source; a distance reaching before the window start wraps
                    // around from End. Example: End 32768, q 5 and distance 10 give f 32763.
                    f = q - distanceBase;
                    while (f < 0)
                        f += pz.End;
                    while (pendingCopy != 0)
                    {
                        // Out of space: q first wraps to 0 if it sits at End and the reader has
                        // moved on, otherwise output is flushed to free room. If still full, state
                        // is saved and the call returns, and the remaining pendingCopy bytes are
                        // copied on the next call.
                        if (m == 0)
                        {
                            if (q == pz.End && pz.ReadIndex != 0)
                            {
                                q = 0; m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                            }

                            if (m == 0)
                            {
                                pz.WriteIndex = q;
                                r = pz.Flush(r);
                                q = pz.WriteIndex;
                                m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                                if (q == pz.End && pz.ReadIndex != 0)
                                {
                                    q = 0; m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                                }

                                if (m == 0)
                                {
                                    pz.BitBuffer = b;
                                    pz.BitCount = k;
                                    z.AvailIn = n;
                                    z.TotalIn += p - z.NextIn;
                                    z.NextIn = p;
                                    pz.WriteIndex = q;
                                    return pz.Flush(r);
                                }
                            }
                        }

                        // Copying byte by byte lets an overlapping match repeat recent output:
                        // distance 1 and length 4 write the previous byte four times. Only f wraps
                        // here; q is bounded by m.
                        pz.Window[q++] = pz.Window[f++];
                        m--;

                        if (f == pz.End)
                            f = 0;
                        pendingCopy--;
                    }

                    stateIndex = 0;
                    break;

                case 6:
                    // Same space handling as the copy state, for one literal byte.
                    if (m == 0)
                    {
                        if (q == pz.End && pz.ReadIndex != 0)
                        {
                            q = 0; m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                        }

                        if (m == 0)
                        {
                            pz.WriteIndex = q;
                            r = pz.Flush(r);
                            q = pz.WriteIndex;
                            m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                            if (q == pz.End && pz.ReadIndex != 0)
                            {
                                q = 0; m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                            }

                            if (m == 0)
                            {
                                pz.BitBuffer = b;
                                pz.BitCount = k;
                                z.AvailIn = n;
                                z.TotalIn += p - z.NextIn;
                                z.NextIn = p;
                                pz.WriteIndex = q;
                                return pz.Flush(r);
                            }
                        }
                    }

                    // Writing a byte counts as progress, so the status passed to Flush becomes 0.
                    r = 0;
                    pz.Window[q++] = (byte)literalValue;
                    m--;

                    stateIndex = 0;
                    break;

                case 7:
                    // At end of block a whole unused byte may remain in the bit buffer; it is
                    // handed back to the input so the next reader starts at it.
                    if (k > 7)
                    {
                        k -= 8;
                        n++;
                        p--;
                    }

                    pz.WriteIndex = q;
                    r = pz.Flush(r);
                    q = pz.WriteIndex;
                    m = q < pz.ReadIndex ? pz.ReadIndex - q - 1 : pz.End - q;
                    // The end state is reached only after all buffered output has been flushed;
                    // otherwise the call returns and this state runs again next time.
                    if (pz.ReadIndex != pz.WriteIndex)
                    {
                        pz.BitBuffer = b;
                        pz.BitCount = k;
                        z.AvailIn = n;
                        z.TotalIn += p - z.NextIn;
                        z.NextIn = p;
                        pz.WriteIndex = q;
                        return pz.Flush(r);
                    }

                    stateIndex = 8;
                    break;

                // Staying in this state makes every later call report 1 again.
                case 8:
                    r = 1;
                    pz.BitBuffer = b;
                    pz.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    pz.WriteIndex = q;
                    return pz.Flush(r);

                // Error state entered from a bad code or a failed fast path; it keeps returning
                // -3.
                case 9:
                    r = -3;
                    pz.BitBuffer = b;
                    pz.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    pz.WriteIndex = q;
                    return pz.Flush(r);

                // A state value outside 0 to 9 yields -2.
                default:
                    r = -2;
                    pz.BitBuffer = b;
                    pz.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    pz.WriteIndex = q;
                    return pz.Flush(r);
            }
        }
    }

    /// <summary>
    /// Decodes codes in a tight loop while at least 258 window bytes and 10 input bytes remain,
    /// reading bytes without checking n and writing without checking m, relying on those margins,
    /// which are checked again after each code. It returns 0 when the margins run out, 1 at end of
    /// block and -3 on an invalid code, storing its cursors back into s and z each time. bl and bd
    /// are the root index widths, tl and td the tables, and tl_index and td_index their starting
    /// entries.
    /// </summary>
    internal int DecodeFast(
        int bl, int bd,
        int[] tl, int tl_index,
        int[] td, int td_index,
        DecodeContext s,
        ZlibStream z)
    {
        int t;
        int[] tp;
        int tp_index;
        int index;
        int e;
        int c;
        int d;
        int r;

        int p = z.NextIn;
        int n = z.AvailIn;

        int b = s.BitBuffer;
        int k = s.BitCount;
        int q = s.WriteIndex;

        int m = q < s.ReadIndex ? s.ReadIndex - q - 1 : s.End - q;
        // Masks for the low bl and bd bits that index the root tables.
        int ml = InflateTables.InflateMask[bl];
        int md = InflateTables.InflateMask[bd];

        do
        {
            // 20 bits are loaded so that a length code and its extra bits can both be taken
            // without another refill.
            while (k < 20)
            {
                n--;
                b |= (z.InputBuffer[p++] & 0xff) << k;
                k += 8;
            }

            t = b & ml;
            tp = tl;
            tp_index = tl_index;
            index = (tp_index + t) * 3;

            // A literal found directly in the root table is written at once; continue in a
            // do-while jumps to the margin check.
            if ((e = tp[index]) == 0)
            {
                b >>= tp[index + 1];
                k -= tp[index + 1];
                s.Window[q++] = (byte)tp[index + 2];
                m--;
                continue;
            }

            while (true)
            {
                b >>= tp[index + 1];
                k -= tp[index + 1];

                if ((e & 16) != 0)
                {
                    e &= 15;
                    // c is the match length: the entry's base plus e extra bits.
                    c = tp[index + 2] + (b & InflateTables.InflateMask[e]);

                    b >>= e;
                    k -= e;

                    // The distance code gets its own refill to 15 bits; its extra bits are
                    // refilled separately below because there may be more of them.
                    while (k < 15)
                    {
                        n--;
                        b |= (z.InputBuffer[p++] & 0xff) << k;
                        k += 8;
                    }

                    t = b & md;
                    tp = td;
                    tp_index = td_index;
                    index = (tp_index + t) * 3;
                    e = tp[index];

                    while (true)
                    {
                        b >>= tp[index + 1];
                        k -= tp[index + 1];

                        if ((e & 16) != 0)
                        {
                            e &= 15;

                            while (k < e)
                            {
                                n--;
                                b |= (z.InputBuffer[p++] & 0xff) << k;
                                k += 8;
                            }

                            d = tp[index + 2] + (b & InflateTables.InflateMask[e]);

                            b >>= e;
                            k -= e;

                            // Space for the whole match is reserved at once, since the copy below
                            // never checks m.
                            m -= c;

                            // q >= d means the source lies before q without wrapping. The first
                            // two bytes are copied here, as every deflate match is at least 3
                            // bytes; with distance 1 they are copied singly because Array.Copy on
                            // overlapping ranges would not repeat the byte.
                            if (q >= d)
                            {
                                r = q - d;

                                if (q - r > 0 && 2 > (q - r))
                                {
                                    s.Window[q++] = s.Window[r++];
                                    s.Window[q++] = s.Window[r++];
                                    c -= 2;
                                }
                                else
                                {
                                    System.Array.Copy(s.Window, r, s.Window, q, 2);
                                    q += 2;
                                    r += 2;
                                    c -= 2;
                                }
                            }
                            else
                            {
                                // The source wraps behind the window start: r moves up by End, and
                                // e is the number of bytes before End. A longer match copies those
                                // e bytes first and then continues from index 0. Example: End
                                // 32768, q 10, d 20, c 15 give r 32758 and e 10; ten bytes come
                                // from the tail, then five from index 0.
                                r = q - d;
                                do
                                {
                                    r += s.End;
                                } while (r < 0);

                                e = s.End - r;

                                if (c > e)
                                {
                                    c -= e;
                                    if (q - r > 0 && e > (q - r))
                                    {
                                        do
                                        {
                                            s.Window[q++] = s.Window[r++];
                                        } while (--e != 0);
                                    }
                                    else
                                    {
                                        System.Array.Copy(s.Window, r, s.Window, q, e);
                                        q += e;
                                        r += e;
                                        e = 0;
                                    }

                                    r = 0;
                                }
                            }

                            // The remaining bytes are copied singly when the source is closer
                            // behind q than the count, so the repeating pattern is reproduced
                            // (distance 1 copies the byte just written each step); otherwise a
                            // single block copy is enough.
                            if (q - r > 0 && c > (q - r))
                            {
                                do
                                {
                                    s.Window[q++] = s.Window[r++];
                                } while (--c != 0);
                            }
                            else
                            {
                                System.Array.Copy(s.Window, r, s.Window, q, c);
                                q += c;
                                r += c;
                                c = 0;
                            }

                            break;
                        }
                        else if ((e & 64) == 0)
                        {
                            // Distance subtable link: t moves by the entry's offset plus e more
                            // input bits, relative to the root table start.
                            t += tp[index + 2];
                            t += b & InflateTables.InflateMask[e];
                            index = (tp_index + t) * 3;
                            e = tp[index];
                        }
                        else
                        {
                            z.Message = StringDecoder.GetString(1905174104);

                            c = z.AvailIn - n;
                            c = (k >> 3) < c ? k >> 3 : c;
                            n += c;
                            p -= c;
                            k -= c << 3;

                            s.BitBuffer = b;
                            s.BitCount = k;
                            z.AvailIn = n;
                            z.TotalIn += p - z.NextIn;
                            z.NextIn = p;
                            s.WriteIndex = q;

                            return -3;
                        }
                    }

                    break;
                }

                // Length subtable link, handled like the distance one; a literal found in the
                // subtable is written and ends this code.
                if ((e & 64) == 0)
                {
                    t += tp[index + 2];
                    t += b & InflateTables.InflateMask[e];
                    index = (tp_index + t) * 3;

                    if ((e = tp[index]) == 0)
                    {
                        b >>= tp[index + 1];
                        k -= tp[index + 1];

                        s.Window[q++] = (byte)tp[index + 2];
                        m--;
                        break;
                    }
                }
                else if ((e & 32) != 0)
                {
                    // End of block: the unused whole bytes in b are given back to the input before
                    // returning 1.
                    c = z.AvailIn - n;
                    c = (k >> 3) < c ? k >> 3 : c;
                    n += c;
                    p -= c;
                    k -= c << 3;

                    s.BitBuffer = b;
                    s.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    s.WriteIndex = q;

                    return 1;
                }
                else
                {
                    z.Message = StringDecoder.GetString(1905174074);

                    c = z.AvailIn - n;
                    c = (k >> 3) < c ? k >> 3 : c;
                    n += c;
                    p -= c;
                    k -= c << 3;

                    s.BitBuffer = b;
                    s.BitCount = k;
                    z.AvailIn = n;
                    z.TotalIn += p - z.NextIn;
                    z.NextIn = p;
                    s.WriteIndex = q;

                    return -3;
                }
            }
        } while (m >= 258 && n >= 10);

        // c is the bytes consumed in this call, capped at the whole bytes still in b; those bytes
        // are returned to the input so their bits are read again by Decode or the next block.
        c = z.AvailIn - n;
        c = (k >> 3) < c ? k >> 3 : c;
        n += c;
        p -= c;
        k -= c << 3;

        s.BitBuffer = b;
        s.BitCount = k;
        z.AvailIn = n;
        z.TotalIn += p - z.NextIn;
        z.NextIn = p;
        s.WriteIndex = q;

        return 0;
    }
}
