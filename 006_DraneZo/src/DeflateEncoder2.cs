/// <summary>
/// Encodes a pixel block as a token stream written with five prefix codes per histogram group.
/// EncodeBlock runs the transform to get tokens and a cache size, counts the tokens into one
/// histogram, and ComputeCodeLengths builds length-limited codes for the five alphabets.
/// WriteRunLengths describes each table, either as a short list of one or two symbols or, through
/// WriteComplexCode, as run-length tokens coded with a second 19-symbol code. Each table is trimmed
/// after it is described. WriteTokens then writes every token with its group's tables. Trimming
/// must come after the description, because the description reads the lengths that trimming clears.
/// </summary>
internal static class DeflateEncoder2
{
    /// <summary>
    /// Clears every code length and code when the table uses at most one symbol, so that symbol, or
    /// none, costs zero bits in the token stream. With two or more used symbols it returns at the
    /// second one found and changes nothing.
    /// </summary>
    public static void TrimSingleSymbolTable(CodeLengthEncoder table)
    {
        int used = 0;
        int i;
        for (i = 0; i < table.GetSymbolCount(); i++)
        {
            if (table.GetCodeLengths()[i] != 0)
            {
                used++;
                if (used > 1)
                {
                    return;
                }
            }
        }
        // Reached only when zero or one length was nonzero.
        i = 0;
        while (i < table.GetSymbolCount())
        {
            table.GetCodeLengths()[i] = 0;
            table.GetCodes()[i] = 0;
            i++;
        }
    }

    public static void EncodeBlock(int[] pixels, ContextModel model, ChunkedWriter[] chunks, int width, int height, int quality, BitWriter3 output)
    {
        CodeLengthEncoder[] tables;
        int maxSymbols = 0;
        BytePair2[] tokens = null;
        tables = new CodeLengthEncoder[5];
        MathHelpers.Fill<CodeLengthEncoder>(tables, null, true);
        int cacheBits = 0;
        // The transform returns cacheBits by ref, and that value is passed to the single histogram
        // built next.
        ChunkedWriter stream = Transformer.Run(width, height, new PixelSource(pixels), quality, false, ref cacheBits, model, chunks);
        NodeBuffer histograms = new NodeBuffer(1, cacheBits);
        histograms.GetNodes()[0].FeedPixels(stream);
        ComputeCodeLengths(histograms, tables);
        output.WriteBits(0, 1);
        for (int i = 0; i < 5; i++)
        {
            CodeLengthEncoder table = tables[i];
            // maxSymbols ends as the largest of the five table sizes, which sizes the token buffer
            // shared by every WriteComplexCode call.
            if (maxSymbols < table.GetSymbolCount())
            {
                maxSymbols = table.GetSymbolCount();
            }
        }
        tokens = new BytePair2[maxSymbols];
        MathHelpers.Fill<BytePair2>(tokens, new BytePair2());
        // The 57 nodes are three per symbol of the 19-symbol code-length alphabet, the same
        // three-per-symbol sizing that ComputeCodeLengths uses.
        var nodes = new HuffmanNode[0x39];
        for (int i = 0; i < 5; i++)
        {
            CodeLengthEncoder table = tables[i];
            WriteRunLengths(nodes, tokens, table, output);
            TrimSingleSymbolTable(table);
        }
        // Histogram bits 0 and a single index 0 put the whole image in group 0, so every token
        // uses tables 0 to 4.
        WriteTokens(width, 0, stream, new short[1], tables, output);
    }

    public static bool ComputeCodeLengths(NodeBuffer histograms, CodeLengthEncoder[] tables)
    {
        int maxCount = 0;
        for (int i = 0; i < histograms.GetCount(); i++)
        {
            ColorHistogram histogram = histograms.GetNodes()[i];
            int offset = 5 * i;
            for (int j = 0; j < 5; j++)
            {
                // Alphabet sizes are CountSlots of the histogram level for table 0, 40 for table
                // 4, and 256 for tables 1 to 3.
                int count = (((j == 4) ? 0x28 : ((j == 0) ? ColorHistogram.CountSlots(histogram.get_Level()) : 0x100)));
                tables[offset + j].SetSymbolCount(count);
            }
        }
        int index = 0;
        while (index < (5 * histograms.GetCount()))
        {
            int count = tables[index].GetSymbolCount();
            tables[index].SetCodes(new short[count]);
            tables[index].SetCodeLengths(new byte[count]);
            if (maxCount < count)
            {
                maxCount = count;
            }
            index++;
        }
        // One scratch buffer and a node pool of three times maxCount are shared by every Encode
        // call. For example, a largest table of 256 symbols gets 768 nodes.
        byte[] buffer = new byte[maxCount];
        var nodes = new HuffmanNode[3 * maxCount];
        MathHelpers.Fill<HuffmanNode>(nodes, new HuffmanNode(), false);
        for (int i = 0; i < histograms.GetCount(); i++)
        {
            int offset = 5 * i;
            ColorHistogram histogram = histograms.GetNodes()[i];
            // Code lengths for the five alphabets are capped at 15 bits.
            HuffmanNode.Encode(histogram.get_LumaCounts(), 0x0f, buffer, nodes, tables[offset]);
            HuffmanNode.Encode(histogram.get_ValueCounts(), 0x0f, buffer, nodes, tables[offset + 1]);
            HuffmanNode.Encode(histogram.get_SatCounts(), 0x0f, buffer, nodes, tables[offset + 2]);
            HuffmanNode.Encode(histogram.get_HueCounts(), 0x0f, buffer, nodes, tables[offset + 3]);
            HuffmanNode.Encode(histogram.get_ChromaCounts(), 0x0f, buffer, nodes, tables[offset + 4]);
        }
        // Always returns true.
        return true;
    }

    public static void WriteRunLengths(HuffmanNode[] nodes, BytePair2[] tokens, CodeLengthEncoder table, BitWriter3 output)
    {
        // count stops growing at 3, so 3 means three or more used symbols. symbols keeps the first
        // two used indices.
        int count = 0;
        int[] symbols = new int[2];
        for (int i = 0; i < table.GetSymbolCount(); i++)
        {
            if ((table.GetCodeLengths()[i] != 0) && (count < 3))
            {
                if (count < 2)
                {
                    symbols[count] = i;
                }
                count++;
            }
        }
        if (count == 0)
        {
            output.WriteBits(1, 4);
        }
        else if ((count <= 2) && ((symbols[0] < 0x100) && (symbols[1] < 0x100)))
        {
            // This is the simple form for one or two symbols below 256; with one symbol,
            // symbols[1] is still 0 and passes the check. After the flag and count bit, a first
            // symbol of 0 or 1 takes a 1-bit slot and a larger one 8 bits, and a second symbol
            // always takes 8. For example, symbols 0x41 and 0x80 cost 3 + 8 + 8 = 19 bits.
            output.WriteBits(1, 1);
            output.WriteBits(count - 1, 1);
            if (symbols[0] <= 1)
            {
                output.WriteBits(0, 1);
                output.WriteBits(symbols[0], 1);
            }
            else
            {
                output.WriteBits(1, 1);
                output.WriteBits(symbols[0], 8);
            }
            if (count == 2)
            {
                output.WriteBits(symbols[1], 8);
            }
        }
        else
        {
            // Three or more symbols, or a symbol at 256 or above, need the full length
            // description.
            WriteComplexCode(nodes, tokens, table, output);
        }
    }

    public static void WriteTokens(int width, int bits, ChunkedWriter stream, short[] histogramIndices, CodeLengthEncoder[] tables, BitWriter3 output)
    {
        TypedValue token;
        // With bits 0 there is one tile and mask is 0, so tileX and tileY stay 0 and the group
        // never changes from histogramIndices[0].
        int tilesPerRow = (bits != 0) ? BitPairTables.AlignUp(width, bits) : 1;
        // For bits above 0 the mask clears the low bits. For example, bits 2 gives ...11111100,
        // which maps x 5 to tile start 4.
        int mask = (bits == 0) ? 0 : -(1 << bits);
        int x = 0;
        int y = 0;
        int tileX = x & mask;
        int tileY = y & mask;
        int index = histogramIndices[0];
        int offset = 5 * index;
        var cursor = new ListCursor(stream);
        while (cursor.TryMoveNext())
        {
            token = cursor.GetCurrent();
            if ((tileX != (x & mask)) || (tileY != (y & mask)))
            {
                tileX = x & mask;
                tileY = y & mask;
                // The group index is looked up row by row per tile, using tilesPerRow from
                // AlignUp.
                index = histogramIndices[((y >> bits) * tilesPerRow) + (x >> bits)];
                offset = 5 * index;
            }
            if (token.IsLong())
            {
                // The four bytes go to tables 0 to 3 in byte order 1, 2, 0, 3: byte 1 to table 0,
                // byte 2 to table 1, byte 0 to table 2 and byte 3 to table 3.
                int[] order = new int[4] { 1, 2, 0, 3 };
                int k = 0;
                while (k < 4)
                {
                    int symbol = token.GetByteAt(order[k]);
                    WriteSymbol(tables[offset + k], symbol, output);
                    k++;
                }
            }
            else if (token.IsSimple())
            {
                int cacheIndex = token.AsInt();
                // Cache hits share table 0 with the other tokens, at 280 plus the cache index.
                // That places them after literal symbols 0 to 255 and the length codes from 256.
                int symbol = 280 + cacheIndex;
                WriteSymbol(tables[offset], symbol, output);
            }
            else
            {
                int distance = token.ToInt();
                BitPairTables.DecodeIndexWithLevel(token.GetFlags(), out int code, out int extraBitCount, out int extraBits);
                // For a copy, the length from GetFlags becomes symbol 256 plus its code in table
                // 0, written together with its extra bits. The distance from ToInt uses table 4
                // and is followed by its own extra bits.
                WriteSymbolWithExtraBits(tables[offset], 0x100 + code, extraBits, extraBitCount, output);
                BitPairTables.DecodeIndexWithLevel(distance, out code, out extraBitCount, out extraBits);
                WriteSymbol(tables[offset + 4], code, output);
                output.WriteBits(extraBits, extraBitCount);
            }
            // x advances by GetFlags for every token, the same value used as the copy length. The
            // loop wraps across several rows: for example, width 10, x 8 and an advance of 25 give
            // x 3 and y increased by 3.
            x += token.GetFlags();
            while (x >= width)
            {
                x -= width;
                y++;
            }
            cursor.Advance();
        }
    }

    /// <summary>
    /// Rounds Log2 up unless value equals its lowest set bit, value &amp; ~(value - 1), which holds
    /// for powers of two. For example, 8 returns Log2(8) and 9 returns Log2(9) + 1.
    /// </summary>
    private static int CeilLog2(int value)
    {
        int log = MathHelpers.Log2(value);
        if (value == (value & ~(value - 1)))
        {
            return log;
        }
        return log + 1;
    }

    private static void WriteComplexCode(HuffmanNode[] nodes, BytePair2[] tokens, CodeLengthEncoder table, BitWriter3 output)
    {
        // The 19-entry arrays back a local code for the code-length alphabet. Of its codes, 16, 17
        // and 18 carry 2, 3 and 7 extra bits.
        byte[] bytes = new byte[0x13];
        short[] shorts = new short[0x13];
        byte[] codeLengths = bytes;
        short[] codes = shorts;
        int symbolCount = table.GetSymbolCount();
        var lengthTable = new CodeLengthEncoder();
        lengthTable.SetSymbolCount(0x13);
        lengthTable.SetCodeLengths(codeLengths);
        lengthTable.SetCodes(codes);
        // A zero bit marks the complex form, against the leading one bit of the simple form in
        // WriteRunLengths.
        output.WriteBits(0, 1);
        // Encode turns the table's lengths into (code, extra) tokens and returns how many it made.
        // Their codes are counted to build a code capped at 7 bits, so every length fits the 3-bit
        // fields of WriteCodeLengthCodes.
        int tokenCount = table.Encode(tokens, symbolCount);
        var counts = new long[0x13];
        byte[] scratch = new byte[0x13];
        for (int i = 0; i < tokenCount; i++)
        {
            counts[tokens[i].GetFirst()]++;
        }
        HuffmanNode.Encode(counts, 7, scratch, nodes, lengthTable);
        WriteCodeLengthCodes(codeLengths, output);
        // Trimming happens before the trailing cost is measured, so a single-symbol length code
        // counts zero bits per token.
        TrimSingleSymbolTable(lengthTable);
        int trailingBits = 0;
        int usedTokens = tokenCount;
        // Walks back over the trailing tokens with code 0, 17 or 18, adding each one's code length
        // plus 3 or 7 extra bits, and stops at the first other code.
        for (int j = tokenCount; j-- > 0;)
        {
            int code = tokens[j].GetFirst();
            if (((code == 0) || (code == 0x11)) || (code == 0x12))
            {
                usedTokens--;
                trailingBits += codeLengths[code];
                if (code == 0x11)
                {
                    trailingBits += 3;
                }
                else if (code == 0x12)
                {
                    trailingBits += 7;
                }
            }
            else
            {
                break;
            }
        }
        int trim = 0;
        // Dropping the tail pays only when it costs more than 12 bits and more than one token is
        // left. For example, usedTokens 10 gives CeilLog2(9) = 4 and pairCount 2, so 3 + 4 = 7
        // header bits state the value 8.
        if ((usedTokens > 1) && (trailingBits > 12))
        {
            trim = 1;
        }
        int writeCount = (trim != 0) ? usedTokens : tokenCount;
        output.WriteBits(trim, 1);
        if (trim != 0)
        {
            int bitCount = CeilLog2(usedTokens - 1);
            int pairCount = (bitCount == 0) ? 1 : ((bitCount + 1) / 2);
            output.WriteBits(pairCount - 1, 3);
            output.WriteBits(usedTokens - 2, pairCount * 2);
        }
        WriteCodeLengthSymbols(tokens, writeCount, lengthTable, output);
    }

    private static void WriteCodeLengthCodes(byte[] codeLengths, BitWriter3 output)
    {
        // Trailing zero lengths in CodeLengthOrder order are dropped, but at least 4 entries are
        // kept. The kept count is written as count minus 4 in 4 bits, so 6 kept entries write 2.
        int count = 0x13;
        while (count > 4)
        {
            if (codeLengths[StaticTables.CodeLengthOrder[count - 1]] != 0)
            {
                break;
            }
            count--;
        }
        output.WriteBits(count - 4, 4);
        for (int i = 0; i < count; i++)
        {
            output.WriteBits(codeLengths[StaticTables.CodeLengthOrder[i]], 3);
        }
    }

    private static void WriteCodeLengthSymbols(BytePair2[] tokens, int count, CodeLengthEncoder table, BitWriter3 output)
    {
        for (int i = 0; i < count; i++)
        {
            int code = tokens[i].GetFirst();
            int extra = tokens[i].GetSecond();
            // Each token writes its code and then the extra bits of repeat codes 16, 17 and 18;
            // codes below 16 add none.
            output.WriteBits(table.GetCodes()[code], table.GetCodeLengths()[code]);
            switch (code)
            {
                case 0x10:
                    output.WriteBits(extra, 2);
                    break;

                case 0x11:
                    output.WriteBits(extra, 3);
                    break;

                case 0x12:
                    output.WriteBits(extra, 7);
                    break;
            }
        }
    }

    private static void WriteSymbol(CodeLengthEncoder table, int symbol, BitWriter3 output)
    {
        // A symbol in a trimmed table has length 0 and code 0.
        int length = table.GetCodeLengths()[symbol];
        int code = table.GetCodes()[symbol];
        output.WriteBits(code, length);
    }

    private static void WriteSymbolWithExtraBits(CodeLengthEncoder table, int symbol, int extraBits, int extraBitCount, BitWriter3 output)
    {
        int length = table.GetCodeLengths()[symbol];
        int code = table.GetCodes()[symbol];
        // The code fills the low length bits and the extra bits are shifted above it, so one call
        // writes both. For example, length 3 with 2 extra bits writes 5 bits.
        output.WriteBits((extraBits << length) | code, length + extraBitCount);
    }
}
