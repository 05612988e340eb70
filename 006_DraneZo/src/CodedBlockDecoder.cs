/*
 * Decodes a symbol dictionary record into an array of bit grids that later records can import.
 * OnInitialized reads a flags word, optional template coefficient pairs and two counts. It then
 * copies in the exported blocks of every referenced dictionary, so new blocks are indexed after
 * them. New blocks are decoded in groups of equal height, with Huffman tables or arithmetic
 * contexts depending on GetKind. Alternating run lengths then choose which blocks are exported,
 * and afterwards the blocks array holds only those, exposed through GetBlock and GetItemCount.
 */
using System;

internal sealed class CodedBlockDecoder : RecordReaderBase
{
    private int template;
    private int refinementTemplate;
    private bool refinementAggregation;
    private bool contextUsed;
    private int itemCount;
    private int extraCount;
    private int deltaWidthSelection;
    private int deltaHeightSelection;
    private int bitmapSizeSelection;
    private int aggregateSelection;
    private HuffmanCodeTable deltaHeightTable;
    private HuffmanCodeTable deltaWidthTable;
    private HuffmanCodeTable bitmapSizeTable;
    private HuffmanCodeTable aggregateTable;
    /// <summary>
    /// Set from outside through SetFirstBuffer; a later dictionary with the context-reuse flag
    /// passes the first buffer of its last referenced dictionary to the generic context setup, and
    /// the second buffer to the refinement setup.
    /// </summary>
    private RangeDecoder.ContextBuffer firstBuffer;
    private RangeDecoder.ContextBuffer secondBuffer;
    /// <summary>
    /// Holds imported blocks first and new blocks after them while decoding; at the end of
    /// OnInitialized it is replaced by the exported subset.
    /// </summary>
    private BitGrid[] blocks;
    /// <summary>
    /// Two refinement coefficient pairs, read only when the refinement template is 0 and refinement
    /// aggregation is on; otherwise they stay null and null is passed to the region decoders.
    /// </summary>
    private sbyte[] leftValues;
    private sbyte[] rightValues;
    /// <summary>
    /// Up to four coefficient pairs for the generic template: template 0 fills all four entries,
    /// any other template fills only the first.
    /// </summary>
    private sbyte[] coefficientsA = new sbyte[4];
    private sbyte[] coefficientsB = new sbyte[4];

    internal CodedBlockDecoder(RecordReaderBase.HeaderParser header) : base(header)
    {
    }

    public RangeDecoder.ContextBuffer GetFirstBuffer()
    {
        return firstBuffer;
    }

    public void SetFirstBuffer(RangeDecoder.ContextBuffer buffer)
    {
        firstBuffer = buffer;
    }

    public RangeDecoder.ContextBuffer GetSecondBuffer()
    {
        return secondBuffer;
    }

    public void SetSecondBuffer(RangeDecoder.ContextBuffer buffer)
    {
        secondBuffer = buffer;
    }

    /// <summary>
    /// The index is one-based: GetCoefficientA(1) returns the first stored value, and an index of 0
    /// falls outside the array.
    /// </summary>
    internal int GetCoefficientA(int index)
    {
        return coefficientsA[index - 1];
    }

    internal int GetCoefficientB(int index)
    {
        return coefficientsB[index - 1];
    }

    /// <summary>
    /// One-based like the coefficient getters; when no refinement pairs were read the array is null
    /// and this throws.
    /// </summary>
    internal int GetLeftValue(int index)
    {
        return leftValues[index - 1];
    }

    internal int GetRightValue(int index)
    {
        return rightValues[index - 1];
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        int childIndex = 0;
        CodedBlockDecoder previous = null;
        // The flags are read as two bytes from a byte-aligned position before any other field.
        Reader.AlignToByte();
        Flags = (short)Reader.ReadInteger(2);
        // Bits 10–11 give the generic template, bit 12 the refinement template, bit 1 refinement
        // aggregation, bit 8 context reuse, bits 2–3 and 4–5 the height and width table selectors,
        // and bits 6 and 7 the bitmap-size and aggregate table selectors.
        template = Flags >> 10 & 3;
        refinementTemplate = Flags >> 12 & 1;
        refinementAggregation = (Flags >> 1 & 1) != 0;
        contextUsed = (Flags >> 8 & 1) != 0;
        deltaWidthSelection = Flags >> 4 & 3;
        deltaHeightSelection = Flags >> 2 & 3;
        bitmapSizeSelection = Flags >> 6 & 1;
        aggregateSelection = Flags >> 7 & 1;
        // The default kind selects Huffman decoding; any other kind uses the arithmetic decoder.
        bool huffman = GetKind() == default;

        if (!huffman)
        {
            // Template 0 stores four signed byte pairs (8 bytes), other templates one pair (2
            // bytes); bytes alternate A, B, so data [a0, b0, a1, b1] gives A = a0, a1 and B = b0,
            // b1.
            int count = 8;
            if (template != 0)
            {
                count = 2;
            }
            byte[] data = new byte[count];
            Reader.ReadBytes(data, count);
            for (int i = 0; i < count / 2; i++)
            {
                coefficientsA[i] = (sbyte)data[i * 2];
                coefficientsB[i] = (sbyte)data[i * 2 + 1];
            }
        }

        // Four bytes are stored alternately as left and right values, giving two of each.
        if (refinementTemplate == 0 && refinementAggregation)
        {
            byte[] data = Reader.ReadBytes(4);
            int position = 0;
            leftValues = new sbyte[2];
            rightValues = new sbyte[2];
            for (int i = 0; i < 2; i++)
            {
                leftValues[i] = (sbyte)data[position++];
                rightValues[i] = (sbyte)data[position++];
            }
        }

        // Counts are read as signed 32-bit values, so a negative result rejects the record.
        itemCount = Reader.ReadInteger(4);
        if (itemCount < 0)
        {
            throw new CorruptDataException(StringDecoder2.GetString(1581141537));
        }
        extraCount = Reader.ReadInteger(4);
        if (extraCount < 0)
        {
            throw new CorruptDataException("Invalid symbol dictionary.");
        }

        // Summing imported counts can wrap past int.MaxValue; the negative check catches that
        // wrap, and the long comparison below catches overflow once the new count is added.
        int importedCount = 0;
        for (int i = 0; i < GetIndices().Length; i++)
        {
            RecordReaderBase segment = Reader.GetSegment(GetIndices()[i]);
            if (segment is CodedBlockDecoder dictionary)
            {
                importedCount += dictionary.GetItemCount();
                if (importedCount < 0)
                {
                    throw new CorruptDataException("Invalid symbol dictionary.");
                }
            }
        }
        if ((long)importedCount + GetExtraCount() > int.MaxValue)
        {
            throw new CorruptDataException("Invalid symbol dictionary.");
        }

        // symbolIdBits is the smallest n with 2^n at least the total block count: 5 blocks step
        // capacity through 1, 2, 4, 8 and give n = 3, while 0 or 1 blocks give 0 bits.
        int symbolIdBits = 0;
        long capacity = 1;
        while (capacity < importedCount + GetExtraCount())
        {
            capacity <<= 1;
            symbolIdBits++;
        }

        // Imported blocks take the first slots in reference order; previous ends up as the last
        // referenced dictionary, whose context buffers may be reused.
        blocks = new BitGrid[importedCount + GetExtraCount()];
        int blockIndex = 0;
        for (int i = 0; i < GetIndices().Length; i++)
        {
            RecordReaderBase segment = Reader.GetSegment(GetIndices()[i]);
            if (segment is CodedBlockDecoder dictionary)
            {
                previous = dictionary;
                for (int j = 0; j < dictionary.GetItemCount(); j++)
                {
                    blocks[blockIndex++] = dictionary.GetBlock(j);
                }
            }
        }

        if (huffman)
        {
            // Custom tables come from child values in a fixed order, height, width, bitmap size,
            // aggregate, and childIndex advances only for selectors that ask for one; height and
            // width selectors 2 and 3 both take a custom table.
            if (deltaHeightSelection == 0)
            {
                deltaHeightTable = HuffmanCodeTable.DistanceCodeTable;
            }
            else if (deltaHeightSelection == 1)
            {
                deltaHeightTable = HuffmanCodeTable.DynamicDistanceTable;
            }
            else
            {
                deltaHeightTable = GetChildValue(childIndex++);
            }
            if (deltaWidthSelection == 0)
            {
                deltaWidthTable = HuffmanCodeTable.FixedLiteralTable;
            }
            else if (deltaWidthSelection == 1)
            {
                deltaWidthTable = HuffmanCodeTable.DynamicLiteralTable;
            }
            else
            {
                deltaWidthTable = GetChildValue(childIndex++);
            }
            if (bitmapSizeSelection == 0)
            {
                bitmapSizeTable = HuffmanCodeTable.FixedBaseTable;
            }
            else
            {
                bitmapSizeTable = GetChildValue(childIndex++);
            }
            if (aggregateSelection == 0)
            {
                aggregateTable = HuffmanCodeTable.FixedBaseTable;
            }
            else
            {
                aggregateTable = GetChildValue(childIndex++);
            }
            Reader.GetHuffmanDecoder().SkipToByteBoundary();
        }
        else
        {
            // Reusing contexts needs a referenced dictionary; with none, the contexts are set up
            // from null.
            if (contextUsed && previous != null)
            {
                Reader.InitGenericContext(template, previous.GetFirstBuffer());
            }
            else
            {
                Reader.InitGenericContext(template, null);
            }
            // The symbol-ID context is sized by symbolIdBits, and the arithmetic decoder is
            // initialised after the generic and symbol-ID contexts are set up.
            Reader.InitSymbolIdContext(symbolIdBits);
            Reader.GetArithmeticDecoder().Initialize();
        }

        if (refinementAggregation)
        {
            if (contextUsed && previous != null)
            {
                Reader.InitRefinementContext(refinementTemplate, previous.GetSecondBuffer());
            }
            else
            {
                Reader.InitRefinementContext(refinementTemplate, null);
            }
        }

        // Widths are kept only for Huffman without refinement, where each group's blocks are
        // decoded together as one collective bitmap and cut apart afterwards.
        uint[] widths = null;
        if (huffman && !refinementAggregation)
        {
            widths = new uint[GetExtraCount()];
        }

        uint height = 0u;
        int decoded = 0;
        uint width = 0u;
        uint totalWidth = 0u;
        int deltaHeight = 0;
        int deltaWidth = 0;
        int bitmapSize = 0;
        // Each pass decodes one height group: a height delta, then width deltas until the width
        // decoder reports the end of the group.
        while (decoded < GetExtraCount())
        {
            if (huffman)
            {
                Reader.GetHuffmanDecoder().DecodeValue(deltaHeightTable, out deltaHeight);
            }
            else
            {
                Reader.GetArithmeticDecoder().DecodeDistance(ref deltaHeight, Reader.DeltaHeightContext);
                // A negative delta must leave the height at least 1: height 3 with delta -2 gives
                // 1, while -3 is rejected.
                if (deltaHeight < 0 && -deltaHeight >= (long)height)
                {
                    throw new Exception(StringDecoder2.GetString(1581141702) + deltaHeight.ToString() + StringDecoder2.GetString(1580704161));
                }
            }
            height += (uint)deltaHeight;
            // Width is relative within a group, so it restarts at 0; firstIndex records where this
            // group's blocks begin for the collective split.
            width = 0u;
            totalWidth = 0u;
            int instances = 0;
            int firstIndex = decoded;

            while (true)
            {
                if (huffman)
                {
                    // A false return ends the group rather than signalling an error.
                    if (!Reader.GetHuffmanDecoder().DecodeValue(deltaWidthTable, out deltaWidth))
                    {
                        break;
                    }
                }
                else
                {
                    if (!Reader.GetArithmeticDecoder().DecodeDistance(ref deltaWidth, Reader.DeltaWidthContext))
                    {
                        break;
                    }
                    if (deltaWidth < 0 && -deltaWidth >= (long)width)
                    {
                        throw new Exception(StringDecoder2.GetString(1581141641) + deltaWidth.ToString() + StringDecoder2.GetString(1580704161));
                    }
                }
                width += (uint)deltaWidth;
                // Stops a stream that declares more blocks than extraCount from writing past the
                // array.
                if (decoded >= GetExtraCount())
                {
                    throw new CorruptDataException("Invalid symbol dictionary.");
                }

                if (huffman && !refinementAggregation)
                {
                    widths[decoded] = width;
                    totalWidth += width;
                }
                else if (refinementAggregation)
                {
                    if (huffman)
                    {
                        if (!Reader.GetHuffmanDecoder().DecodeValue(aggregateTable, out instances))
                        {
                            break;
                        }
                    }
                    else if (!Reader.GetArithmeticDecoder().DecodeDistance(ref instances, Reader.AggregateContext))
                    {
                        break;
                    }

                    // An instance count of 1 refines one existing block, chosen by symbol ID and
                    // shifted by the decoded dx and dy; other counts build the block from several
                    // placed blocks through RenderLayout.
                    if (instances == 1)
                    {
                        int refinementDx = 0;
                        int refinementDy = 0;
                        if (huffman)
                        {
                            // In Huffman mode the symbol ID is a plain symbolIdBits-wide field;
                            // the refinement is then decoded after aligning to a byte and
                            // initialising the arithmetic decoder.
                            uint symbolId = (uint)Reader.GetHuffmanDecoder().ReadBits(symbolIdBits);
                            Reader.GetHuffmanDecoder().DecodeValue(HuffmanCodeTable.SignedStepTable, out refinementDx);
                            Reader.GetHuffmanDecoder().DecodeValue(HuffmanCodeTable.SignedStepTable, out refinementDy);
                            Reader.GetHuffmanDecoder().DecodeValue(HuffmanCodeTable.FixedBaseTable, out bitmapSize);
                            Reader.GetHuffmanDecoder().SkipToByteBoundary();
                            Reader.GetArithmeticDecoder().Initialize();
                            // The ID may name any block already in the array, imported or new, and
                            // must fall inside it.
                            if (symbolId >= (uint)blocks.Length)
                            {
                                throw new CorruptDataException("Invalid symbol dictionary.");
                            }
                            blocks[importedCount + decoded] = GenericRegionDecoder.DecodeGenericRegion(Reader, (int)width, (int)height, refinementTemplate, blocks[(int)symbolId], refinementDx, refinementDy, false, leftValues, rightValues);
                        }
                        else
                        {
                            uint symbolId = Reader.GetArithmeticDecoder().DecodeDirectBits((uint)symbolIdBits, Reader.SymbolIdContext);
                            if (symbolId >= (uint)blocks.Length)
                            {
                                throw new CorruptDataException("Invalid symbol dictionary.");
                            }
                            BitGrid reference = blocks[(int)symbolId];
                            Reader.GetArithmeticDecoder().DecodeDistance(ref refinementDx, Reader.RefinementDxContext);
                            Reader.GetArithmeticDecoder().DecodeDistance(ref refinementDy, Reader.RefinementDyContext);
                            blocks[importedCount + decoded] = GenericRegionDecoder.DecodeGenericRegion(Reader, (int)width, (int)height, refinementTemplate, reference, refinementDx, refinementDy, false, leftValues, rightValues);
                        }
                    }
                    else
                    {
                        blocks[importedCount + decoded] = ChunkReader.RenderLayout(Reader, (int)width, (int)height, GetKind(), instances, 0, false, true, false, Corner.TopLeft, symbolIdBits, blocks, importedCount + decoded, default(BlendMode4), 0, refinementTemplate, leftValues, rightValues, new ChunkReader.TableSet());
                    }
                }
                else
                {
                    // Plain case: each new block is a generic region of the current width and
                    // height, using the template and its coefficient pairs.
                    blocks[importedCount + decoded] = BitmapRegionDecoder.DecodeRegion(Reader, false, (int)width, (int)height, template, false, false, null, coefficientsA, coefficientsB, 0);
                }
                decoded++;
            }

            if (huffman && !refinementAggregation)
            {
                Reader.GetHuffmanDecoder().DecodeValue(bitmapSizeTable, out bitmapSize);
                Reader.GetHuffmanDecoder().SkipToByteBoundary();
                BitGrid collective;
                // A zero size means the collective bitmap is stored raw, row by row, each row
                // padded to whole bytes: total width 10 and height 3 need 3 × 2 = 6 bytes.
                if (bitmapSize == 0)
                {
                    collective = new BitGrid((int)totalWidth, (int)height);
                    bitmapSize = (int)height * ((int)totalWidth + 7 >> 3);
                    byte[] target = collective.GetBytes();
                    byte[] source = Reader.ReadBytes(bitmapSize);
                    if (bitmapSize < 0 || source.Length < bitmapSize || target.Length < bitmapSize)
                    {
                        throw new CorruptDataException("Invalid symbol dictionary.");
                    }
                    for (int i = 0; i < bitmapSize; i++)
                    {
                        target[i] = source[i];
                    }
                }
                else
                {
                    // A non-zero size is passed as the byte length of the coded collective bitmap.
                    collective = BitmapRegionDecoder.DecodeRegion(Reader, true, (int)totalWidth, (int)height, 0, false, false, null, null, null, bitmapSize);
                }
                // Blocks are cut from the collective bitmap left to right: widths 4 and 6 give
                // slices at x offsets 0 and 4.
                int offset = 0;
                for (; firstIndex < decoded; firstIndex++)
                {
                    blocks[importedCount + firstIndex] = collective.Extract(offset, 0, (int)widths[firstIndex], (int)height);
                    offset += (int)widths[firstIndex];
                }
            }
        }

        // Export flags come as alternating runs starting with not exported: over 5 blocks, runs 2
        // and 3 skip blocks 0–1 and export blocks 2–4.
        int current = 0;
        bool export = false;
        int runLength = 0;
        BitGrid[] exported = new BitGrid[GetItemCount()];
        int exportIndex = 0;
        while (current < importedCount + GetExtraCount())
        {
            if (huffman)
            {
                Reader.GetHuffmanDecoder().DecodeValue(HuffmanCodeTable.FixedBaseTable, out runLength);
            }
            else
            {
                Reader.GetArithmeticDecoder().DecodeDistance(ref runLength, Reader.ExportContext);
            }
            // A run may not pass the end of all blocks, and an exported run may not exceed the
            // space left in the exported array.
            if (runLength < 0 || runLength > importedCount + GetExtraCount() - current)
            {
                throw new CorruptDataException("Invalid symbol dictionary.");
            }
            if (export)
            {
                if (runLength > exported.Length - exportIndex)
                {
                    throw new CorruptDataException("Invalid symbol dictionary.");
                }
                for (int i = 0; i < runLength; i++)
                {
                    exported[exportIndex++] = blocks[current++];
                }
            }
            else
            {
                current += runLength;
            }
            export = !export;
        }
        // From here on GetBlock indexes only exported blocks, which is what importing dictionaries
        // copy.
        blocks = exported;
    }

    internal int GetItemCount()
    {
        return itemCount;
    }

    internal int GetExtraCount()
    {
        return extraCount;
    }

    internal BitGrid GetBlock(int index)
    {
        return blocks[index];
    }
}
