/*
 * Builds a one-bit region by placing symbol bitmaps along strips, reading each placement either
 * through Huffman tables or through the reader's inflater, depending on GetKind(). OnInitialized
 * must run first: it parses the header flags, the Huffman table choices when they apply, and the
 * refinement offsets. It then gathers the symbols and code tables from the referenced records and
 * prepares the symbol-id decoder. The BitGrid override passes all of that stored state to the
 * static RenderLayout, which does the actual placement. TableSet carries the chosen tables between
 * the two stages and is only built for Huffman input.
 */
using System;
using System.Collections.Generic;
internal sealed class ChunkReader : BoundedRecord
{
    /// <summary>
    /// Holds the eight Huffman tables RenderLayout reads from, plus an optional per-symbol table
    /// that ReadSymbolCodeLengths builds.
    /// </summary>
    internal sealed class TableSet
    {
        /// <summary>
        /// Stays null unless ReadSymbolCodeLengths finds at least one nonzero prefix length; while
        /// it is null, symbol ids are read as raw codeLength-bit numbers.
        /// </summary>
        internal HuffmanCodeTable fallbackTable = null;
        internal HuffmanCodeTable firstTable;
        internal HuffmanCodeTable secondTable;
        internal HuffmanCodeTable thirdTable;
        internal HuffmanCodeTable fourthTable;
        internal HuffmanCodeTable fifthTable;
        internal HuffmanCodeTable sixthTable;
        internal HuffmanCodeTable seventhTable;
        internal HuffmanCodeTable eighthTable;
        /// <summary>
        /// Sets defaults that equal the zero choice of every selection field except the first four
        /// signed-value slots, which default to SignedStepTable. ReadTableSelection then overwrites
        /// every slot.
        /// </summary>
        public TableSet() {
            firstTable = HuffmanCodeTable.LengthSymbolTable;
            secondTable = HuffmanCodeTable.ChunkBitsTable;
            thirdTable = HuffmanCodeTable.SmallRunTable;
            fourthTable = HuffmanCodeTable.SignedStepTable;
            fifthTable = HuffmanCodeTable.SignedStepTable;
            // Chained assignment, so the sixth and seventh slots share the fourth slot's table
            // until ReadTableSelection replaces them.
            sixthTable = seventhTable = fourthTable;
            eighthTable = HuffmanCodeTable.FixedBaseTable;
        }

        internal HuffmanCodeTable GetSecondTable() {
            return secondTable;
        }

        internal HuffmanCodeTable GetFirstTable() {
            return firstTable;
        }

        internal HuffmanCodeTable GetThirdTable() {
            return thirdTable;
        }

        internal HuffmanCodeTable GetFourthTable() {
            return fourthTable;
        }

        internal HuffmanCodeTable GetFifthTable() {
            return fifthTable;
        }

        internal HuffmanCodeTable GetSixthTable() {
            return sixthTable;
        }

        internal HuffmanCodeTable GetSeventhTable() {
            return seventhTable;
        }

        internal HuffmanCodeTable GetEighthTable() {
            return eighthTable;
        }

        internal HuffmanCodeTable GetFallbackTable() {
            return fallbackTable;
        }
    }

    /// <summary>
    /// Packed 2-bit selector fields, one per table slot; only ReadTableSelection sets it.
    /// </summary>
    private int tableSelection;
    /// <summary>
    /// Two signed refinement offsets each for x and y, filled only when refinement is on with
    /// template 0; otherwise null is passed on to the region decoder.
    /// </summary>
    private sbyte[] refinementAtX;
    private sbyte[] refinementAtY;
    /// <summary>
    /// Passed to RenderLayout as its instanceCount, the number of symbol placements to make.
    /// </summary>
    private int headerSize;
    private int stripSizeLog;
    private bool fillOnes;
    private bool transposed;
    private bool useRefinement;
    private int refinementTemplate;
    private int symbolCodeLength;
    private int symbolCount;
    private BitGrid[] symbols;
    private Corner referenceCorner;
    private BlendMode4 blendMode;
    private int separationOffset;
    private TableSet tables;
    /// <summary>
    /// Code-table records from the referenced indices. GetChildValue presumably draws its custom
    /// tables from these; its code is not shown here.
    /// </summary>
    private List<RecordReaderBase> codeTableReaders = new List<RecordReaderBase>();
    internal ChunkReader(RecordReaderBase.HeaderParser parser)
        : base(parser) { }
    protected override void OnInitialized() {
        base.OnInitialized();
        Reader.EnsureNotAtEnd();
        // Each flag below is a bit field cut from avcs by shift and mask, so the bit positions
        // have to match the stream layout.
        avcs = (short)Reader.ReadBits(2);
        stripSizeLog = avcs >> 2 & 3;
        fillOnes = (avcs >> 9 & 1) != 0;
        transposed = (avcs >> 6 & 1) != 0;
        useRefinement = (avcs >> 1 & 1) != 0;
        refinementTemplate = avcs >> 15 & 1;
        referenceCorner = (Corner)(avcs >> 4 & 3);
        blendMode = (BlendMode4)(avcs >> 7 & 3);
        // Five-bit signed value: bit 4 is the sign, and OR-ing -16 sign-extends it. For example,
        // 29 (11101b) becomes -3.
        separationOffset = avcs >> 10 & 31;
        if ((separationOffset & 16) != 0) {
            separationOffset |= -16;
        }
        // Table selections come before the refinement offsets in the stream, so this order of
        // reads is required.
        if (GetKind() == RecordReaderBase.ReadKind.Huffman) {
            ReadTableSelection();
        }
        // The four bytes are interleaved as x0, y0, x1, y1 and cast to sbyte, so each offset
        // ranges from -128 to 127.
        if (useRefinement && refinementTemplate == 0) {
            byte[] atBytes = Reader.ReadBytes(4);
            refinementAtX = new sbyte[2];
            refinementAtY = new sbyte[2];
            int offset = 0;
            for (int index = 0; index < 2; index++) {
                refinementAtX[index] = (sbyte)atBytes[offset++];
                refinementAtY[index] = (sbyte)atBytes[offset++];
            }
        }
        headerSize = Reader.ReadBits(4);
        GetKind();
        // symbolCount is the sum of the item counts of every referenced CodedBlockDecoder, in
        // index order. Code tables are collected separately, and records of any other type are
        // ignored.
        symbolCount = 0;
        List<CodedBlockDecoder> decoders = new List<CodedBlockDecoder>();
        for (int position = 0; position < GetIndices().Length; position++) {
            int recordIndex = GetIndices()[position];
            RecordReaderBase record = Reader.FindRecord(recordIndex);
            if (record is CodedBlockDecoder) {
                symbolCount += (record as CodedBlockDecoder).GetItemCount();
                decoders.Add((CodedBlockDecoder)record);
            }
            else
                if (record is CodeTableReader) {
                codeTableReaders.Add(record);
            }
        }
        // Finds the smallest n with 2^n >= symbolCount. For example, 5 symbols gives n = 3 (1, 2
        // and 4 are all below 5), while 0 or 1 symbol gives n = 0.
        symbolCodeLength = 0;
        while (1 << symbolCodeLength < symbolCount) {
            symbolCodeLength++;
        }
        // Flattens the symbols so an id counts through the first decoder's items, then the next
        // decoder's, and so on.
        symbols = new BitGrid[symbolCount];
        int symbolIndex = 0;
        foreach (CodedBlockDecoder decoder in decoders) {
            for (int index = 0; index < decoder.GetItemCount(); index++) {
                symbols[symbolIndex++] = decoder.GetBlock(index);
            }
        }
        // Huffman input reads a per-symbol code-length table here. The other path instead sizes
        // the reader's bit state to symbolCodeLength and calls aowl on the inflater.
        if (GetKind() == RecordReaderBase.ReadKind.Huffman) {
            ReadSymbolCodeLengths();
        }
        else {
            Reader.ResetWithBitSize(symbolCodeLength);
            Reader.GetInflater().aowl();
        }
        // Called only when refinement is on, using the template that RenderLayout will also pass
        // to the generic region decoder.
        if (useRefinement) {
            Reader.SetHighBuffer(refinementTemplate, null);
        }
    }

    /// <summary>
    /// GetLeft() supplies the width, GetTop() the height and GetHeaderSize() the instance count.
    /// </summary>
    protected override BitGrid __nd47fc4320eac9d58ccbed47d() {
        return RenderLayout(Reader, GetLeft(), GetTop(), GetKind(), GetHeaderSize(), stripSizeLog, fillOnes, useRefinement, transposed, referenceCorner, symbolCodeLength, symbols, symbols.Length, blendMode, separationOffset, refinementTemplate, refinementAtX, refinementAtY, tables);
    }

    /// <summary>
    /// Each strip starts with a strip-offset delta and a first-position delta. Placements within
    /// the strip then follow until the position read signals the end of the strip. instanceCount is
    /// checked only before a new strip begins.
    /// </summary>
    internal static BitGrid RenderLayout(RecordReader3 reader, int width, int height, RecordReaderBase.ReadKind kind, int instanceCount, int stripSizeLog, bool fillOnes, bool useRefinement, bool transposed, Corner corner, int codeLength, BitGrid[] symbols, int symbolCount, BlendMode4 blendMode, int separationOffset, int refinementTemplate, sbyte[] atX, sbyte[] atY, TableSet tables) {
        int currentS;
        int t;
        int y;
        int refineFlag;
        BitGrid symbol;
        int code;
        uint symbolId;
        int stripT;
        int delta;
        int x;
        BitGrid region = new BitGrid(width, height);
        // stripSizeLog is two bits, so a strip is 1, 2, 4 or 8 units deep.
        int stripSize = 1 << stripSizeLog;
        stripT = 0;
        // Starts with every bit set when the flag asks for it, so symbols are then blended onto
        // ones rather than zeros.
        if (fillOnes) {
            region.FillOnes();
        }
        if (kind == RecordReaderBase.ReadKind.Huffman) {
            reader.GetHeader().cfus(tables.GetThirdTable(), out stripT);
        }
        else {
            reader.GetInflater().aowj(ref stripT, reader.OutputD);
        }
        // Initial strip offset is negated and scaled. For example, a read value of 2 with
        // stripSize 4 gives stripT = -8, and the first strip delta is added on top of that.
        stripT *= -stripSize;
        int instance = 0;
        int firstS = 0;
        currentS = 0;
        int deltaS = 0;
        while (instance < instanceCount) {
            delta = 0;
            if (kind == RecordReaderBase.ReadKind.Huffman) {
                reader.GetHeader().cfus(tables.GetThirdTable(), out delta);
            }
            else {
                reader.GetInflater().aowj(ref delta, reader.OutputD);
            }
            // Strip deltas are in strip units. With stripSize 4, delta 3 moves stripT from -8 to
            // 4.
            stripT += delta * stripSize;
            if (kind == RecordReaderBase.ReadKind.Huffman) {
                reader.GetHeader().cfus(tables.GetFirstTable(), out deltaS);
            }
            else {
                reader.GetInflater().aowj(ref deltaS, reader.gdey);
            }
            // firstS accumulates across strips, so each strip's first position is relative to the
            // previous strip's first position, not to zero.
            firstS += deltaS;
            currentS = firstS;
            while (true) {
                // Single-unit strips carry no in-strip offset. Otherwise Huffman input reads
                // stripSizeLog raw bits, for example 2 bits (0 to 3) when strips are 4 deep.
                if (stripSize == 1) {
                    delta = 0;
                }
                else {
                    if (kind == RecordReaderBase.ReadKind.Huffman) {
                        delta = (int)reader.GetHeader().cfut(stripSizeLog);
                    }
                    else {
                        reader.GetInflater().aowj(ref delta, reader.Window);
                    }
                }
                t = stripT + delta;
                symbolId = 0;
                // A symbol id comes from the fallback table when one was built, or else as
                // codeLength raw bits. The inflater path uses aowk with the same width.
                if (kind == RecordReaderBase.ReadKind.Huffman) {
                    if (tables.GetFallbackTable() != null) {
                        reader.GetHeader().cfus(tables.GetFallbackTable(), out code);
                        symbolId = (uint)code;
                    }
                    else {
                        symbolId = reader.GetHeader().cfut(codeLength);
                    }
                }
                else {
                    symbolId = reader.GetInflater().aowk((uint)codeLength, reader.BitBuffer);
                }
                // Ids at or above symbolCount throw, so the array indexing below stays in range;
                // for example, with 5 symbols and 3 bits, ids 5 to 7 are rejected.
                if (symbolId >= symbolCount) {
                    throw new Exception(StringDecoder2.GetString(1581141686));
                }
                refineFlag = 0;
                symbol = null;
                if (useRefinement) {
                    if (kind == RecordReaderBase.ReadKind.Huffman) {
                        refineFlag = (int)reader.GetHeader().cfut(1);
                    }
                    else {
                        reader.GetInflater().aowj(ref refineFlag, reader.OutputC);
                    }
                }
                // A refined symbol is decoded as a new bitmap using the stored symbol as its
                // reference; otherwise the stored bitmap is placed as-is.
                if (refineFlag != 0) {
                    int refineWidth = 0;
                    int refineHeight = 0;
                    int refineX = 0;
                    int refineY = 0;
                    if (kind == RecordReaderBase.ReadKind.Huffman) {
                        reader.GetHeader().cfus(tables.GetFourthTable(), out refineWidth);
                        reader.GetHeader().cfus(tables.GetFifthTable(), out refineHeight);
                        reader.GetHeader().cfus(tables.GetSixthTable(), out refineX);
                        reader.GetHeader().cfus(tables.GetSeventhTable(), out refineY);
                        int refineSize;
                        reader.GetHeader().cfus(tables.GetEighthTable(), out refineSize);
                        // In Huffman mode the refinement data follows the four size and offset
                        // values and the refinement size; this call and the next run before the
                        // generic region decode.
                        reader.GetHeader().cfuq();
                        reader.GetInflater().aowl();
                    }
                    else {
                        reader.GetInflater().aowj(ref refineWidth, reader.HeadTable);
                        reader.GetInflater().aowj(ref refineHeight, reader.PrevTable);
                        reader.GetInflater().aowj(ref refineX, reader.OutputA);
                        reader.GetInflater().aowj(ref refineY, reader.OutputB);
                    }
                    // Subtracting 1 from a non-positive size delta makes C# truncating division
                    // round down. For example, -3 gives -4/2 = -2, 3 gives 1, and 0 gives -1/2 =
                    // 0.
                    int offsetX = (refineWidth > 0 ? refineWidth : refineWidth - 1) / 2 + refineX;
                    int offsetY = (refineHeight > 0 ? refineHeight : refineHeight - 1) / 2 + refineY;
                    // The refined size is the reference size plus the decoded deltas, so a 10x8
                    // symbol with deltas 2 and -1 becomes 12x7.
                    symbol = GenericRegionDecoder.DecodeGenericRegion(reader, refineWidth + symbols[(int)symbolId].GetWidth(), refineHeight + symbols[(int)symbolId].GetHeight(), refinementTemplate, symbols[(int)symbolId], offsetX, offsetY, false, atX, atY);
                }
                else {
                    symbol = symbols[(int)symbolId];
                }
                x = t;
                y = currentS;
                // When transposed, t is the column and currentS runs down the strip. The right
                // corners treat t as the right edge, and the left corners treat it as the left
                // edge.
                if (transposed) {
                    switch (corner) {
                        case Corner.BottomLeft:
                            x = t;
                            y = currentS;
                            break;

                        case Corner.TopLeft:
                            x = t;
                            y = currentS;
                            break;

                        // For example, t = 20 and width 5 put the symbol at x = 16, so its last
                        // column is 20.
                        case Corner.BottomRight:
                            x = t - symbol.GetWidth() + 1;
                            y = currentS;
                            break;

                        case Corner.TopRight:
                            x = t - symbol.GetWidth() + 1;
                            y = currentS;
                            break;

                        default:
                            throw new Exception(string.Format(StringDecoder2.GetString(1581140318), corner));
                    }
                    // Moves to the symbol's last row; the next deltaS and separationOffset are
                    // added after it.
                    currentS += symbol.GetHeight() - 1;
                }
                else {
                    // When not transposed, currentS runs across the strip. The bottom corners
                    // treat t as the bottom row, and the top corners treat it as the top row.
                    switch (corner) {
                        case Corner.BottomLeft:
                            x = currentS;
                            y = t - symbol.GetHeight() + 1;
                            break;

                        case Corner.TopLeft:
                            x = currentS;
                            y = t;
                            break;

                        case Corner.BottomRight:
                            x = currentS;
                            y = t - symbol.GetHeight() + 1;
                            break;

                        case Corner.TopRight:
                            x = currentS;
                            y = t;
                            break;

                        default:
                            throw new Exception(string.Format(StringDecoder2.GetString(1581140318), corner));
                    }
                    // For example, currentS 10 and width 5 give 14. With deltaS 2 and
                    // separationOffset 1, the next symbol starts at 17.
                    currentS += symbol.GetWidth() - 1;
                }
                // The placed bitmap is merged into the region with the header's blend mode;
                // coordinates may be negative or past the edge.
                region.Combine(symbol, x, y, blendMode);
                instance++;
                // A false result from either read ends the current strip, and control returns to
                // the outer loop for the next strip.
                if (kind == RecordReaderBase.ReadKind.Huffman) {
                    if (!reader.GetHeader().cfus(tables.GetSecondTable(), out deltaS)) {
                        break;
                    }
                }
                else {
                    if (!reader.GetInflater().aowj(ref deltaS, reader.DistanceCodes)) {
                        break;
                    }
                }
                currentS += deltaS + separationOffset;
            }
        }
        return region;
    }

    /// <summary>
    /// Each 2-bit field picks a built-in table or, with value 3, the next custom table. childIndex
    /// advances only on custom picks, so custom tables are consumed in field order from the first
    /// slot to the eighth.
    /// </summary>
    private void ReadTableSelection() {
        tableSelection = Reader.ReadBits(2);
        int childIndex = 0;
        tables = new TableSet();
        // The first field accepts only 0, 1 or 3; the value 2 throws.
        switch (tableSelection & 3) {
            case 0:
                tables.firstTable = HuffmanCodeTable.LengthSymbolTable;
                break;

            case 1:
                tables.firstTable = HuffmanCodeTable.DistanceSymbolTable;
                break;

            case 3:
                tables.firstTable = GetChildValue(childIndex++);
                break;

            default:
                throw new Exception(StringDecoder2.GetString(1581140341));
        }
        // The second and third fields accept all four values.
        switch (tableSelection >> 2 & 3) {
            case 0:
                tables.secondTable = HuffmanCodeTable.ChunkBitsTable;
                break;

            case 1:
                tables.secondTable = HuffmanCodeTable.ChunkBitsWideTable;
                break;

            case 2:
                tables.secondTable = HuffmanCodeTable.ChunkExtraTable;
                break;

            case 3:
                tables.secondTable = GetChildValue(childIndex++);
                break;
        }
        switch (tableSelection >> 4 & 3) {
            case 0:
                tables.thirdTable = HuffmanCodeTable.SmallRunTable;
                break;

            case 1:
                tables.thirdTable = HuffmanCodeTable.RunTable;
                break;

            case 2:
                tables.thirdTable = HuffmanCodeTable.RunWideTable;
                break;

            case 3:
                tables.thirdTable = GetChildValue(childIndex++);
                break;
        }
        // Fields four to seven all reject the value 2 with an exception.
        switch (tableSelection >> 6 & 3) {
            case 0:
                tables.fourthTable = HuffmanCodeTable.SignedDeltaTable;
                break;

            case 1:
                tables.fourthTable = HuffmanCodeTable.SignedStepTable;
                break;

            case 2:
                throw new Exception(StringDecoder2.GetString(1581140241));

            case 3:
                tables.fourthTable = GetChildValue(childIndex++);
                break;
        }
        switch (tableSelection >> 8 & 3) {
            case 0:
                tables.fifthTable = HuffmanCodeTable.SignedDeltaTable;
                break;

            case 1:
                tables.fifthTable = HuffmanCodeTable.SignedStepTable;
                break;

            case 2:
                throw new Exception(StringDecoder2.GetString(1581140273));

            case 3:
                tables.fifthTable = GetChildValue(childIndex++);
                break;
        }
        switch (tableSelection >> 10 & 3) {
            case 0:
                tables.sixthTable = HuffmanCodeTable.SignedDeltaTable;
                break;

            case 1:
                tables.sixthTable = HuffmanCodeTable.SignedStepTable;
                break;

            case 2:
                throw new Exception(StringDecoder2.GetString(1581140433));

            case 3:
                tables.sixthTable = GetChildValue(childIndex++);
                break;
        }
        switch (tableSelection >> 12 & 3) {
            case 0:
                tables.seventhTable = HuffmanCodeTable.SignedDeltaTable;
                break;

            case 1:
                tables.seventhTable = HuffmanCodeTable.SignedStepTable;
                break;

            case 2:
                throw new Exception(StringDecoder2.GetString(1581140465));

            case 3:
                tables.seventhTable = GetChildValue(childIndex++);
                break;
        }
        // The eighth slot uses a single bit: 0 picks FixedBaseTable and 1 picks a custom table.
        if ((tableSelection >> 14 & 1) == 0) {
            tables.eighthTable = HuffmanCodeTable.FixedBaseTable;
        }
        else {
            tables.eighthTable = GetChildValue(childIndex++);
        }
    }

    /// <summary>
    /// Builds a prefix-code table for the code lengths, then uses it to read one length per symbol,
    /// with run codes allowed. The resulting lengths form the fallback table that RenderLayout then
    /// uses for symbol ids.
    /// </summary>
    private void ReadSymbolCodeLengths() {
        uint[] prefixLengths = new uint[36];
        Reader.GetHeader().cfuq();
        int index;
        // Thirty-five 4-bit prefix lengths are read, so each length ranges from 0 to 15.
        for (index = 0; index < 35; index++) {
            prefixLengths[index] = Reader.GetHeader().cfut(4);
        }
        List<HuffmanCodeTable.CodeEntry> entries = new List<HuffmanCodeTable.CodeEntry>();
        // Entries 0 to 31 decode to a literal length equal to their index. Entries 32 to 34 carry
        // extra bits and base values whose 0x100 or 0x200 bit marks a run.
        for (index = 0; index < 35; index++) {
            int extraBits = 0;
            int value = index;
            switch (index) {
                case 32:
                    extraBits = 2;
                    value = 0x103;
                    break;

                case 33:
                    extraBits = 3;
                    value = 0x203;
                    break;

                case 34:
                    extraBits = 7;
                    value = 0x20B;
                    break;
            }
            // A zero prefix length leaves the entry out of the length table entirely.
            if (prefixLengths[index] > 0U) {
                entries.Add(new HuffmanCodeTable.CodeEntry(value, prefixLengths[index], extraBits, 0U));
            }
        }
        // With no entries, fallbackTable stays null and the trailing cfuq is skipped.
        if (entries.Count == 0) {
            return;
        }
        HuffmanCodeTable lengthTable = new HuffmanCodeTable(entries);
        lengthTable.RebuildCodes();
        HuffmanCodeTable.CodeEntry[] symbolEntries = new HuffmanCodeTable.CodeEntry[symbolCount];
        uint[] codeLengths = new uint[symbolCount];
        // index advances inside each branch, since a run code fills several slots at once.
        for (index = 0; index < symbolCount;) {
            int code;
            Reader.GetHeader().cfus(lengthTable, out code);
            // 0x100 repeats the previous length; the low byte of the code is the repeat count.
            if ((code & 0x100) != 0) {
                // A repeat needs a previous length, so it throws at index 0, and it also throws
                // when the run would pass symbolCount.
                if (index == 0 || (code & 0xFF) > symbolCount - index) {
                    throw new Exception("Symbol code length run exceeds the symbol count.");
                }
                for (int repeat = 0; repeat < (code & 0xFF); repeat++) {
                    codeLengths[index] = codeLengths[index - 1];
                    index++;
                }
            }
            else {
                // 0x200 writes a run of zero lengths, using the same low-byte count and bound
                // check.
                if ((code & 0x200) != 0) {
                    if ((code & 0xFF) > symbolCount - index) {
                        throw new Exception("Symbol code length run exceeds the symbol count.");
                    }
                    for (int repeat = 0; repeat < (code & 0xFF); repeat++) {
                        codeLengths[index] = 0U;
                        index++;
                    }
                }
                else {
                    codeLengths[index++] = (uint)code;
                }
            }
        }
        // One entry per symbol, with the symbol's index as its value, so decoded codes are symbol
        // ids directly.
        for (index = 0; index < symbolCount; index++) {
            symbolEntries[index] = new HuffmanCodeTable.CodeEntry(index, codeLengths[index], 0, 0U);
        }
        tables.fallbackTable = new HuffmanCodeTable(symbolEntries);
        tables.fallbackTable.RebuildCodes();
        Reader.GetHeader().cfuq();
    }

    /// <summary>
    /// RenderLayout receives this value as its instance count.
    /// </summary>
    internal int GetHeaderSize() {
        return headerSize;
    }
}
