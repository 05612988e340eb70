/*
 * Turns three compressed sections into one complete sfnt font stream. The constructor inflates the
 * sections up front, and Build then runs in a fixed order. First DefineTables reads the table
 * records from the inflated prefix and decodes or wraps each table. It then rebuilds the glyph and
 * location tables from the other two sections and patches the metric fields that depend on them.
 * Next PrepareTables orders the tables, and last PrepareStreamData lays them out with a header, a
 * directory and checksums. The inflated byte arrays are held in fields and read only after
 * construction.
 */
using System;
using System.Collections.Generic;

/// <summary>
///     Rebuilds a standard font stream from decompressed font table data.
/// </summary>
internal sealed class FontCompiler
{
    /// <summary>
    ///     The source bytes.
    /// </summary>
    private byte[] _sourceBytes;

    /// <summary>
    ///     The decompressed payload section.
    /// </summary>
    private byte[] _adjustingParentToChildStatistics;

    /// <summary>
    ///     The decompressed trailer section.
    /// </summary>
    private byte[] _childToParentStatistics;

    /// <summary>
    ///     Initializes a new instance of the <see cref="FontCompiler"/> class.
    /// </summary>
    /// <param name="statistics">The compressed sections.</param>
    public FontCompiler(SectionSplitter statistics)
    {
        // Inflation happens eagerly here, so bad compressed data fails at construction rather than
        // in Build; the prefix holds the table records and table bytes that SfntReader parses.
        this._sourceBytes = CompressionHelpers.InflateBytes(statistics.Prefix);
        this._adjustingParentToChildStatistics = CompressionHelpers.InflateBytes(statistics.Payload);
        this._childToParentStatistics = CompressionHelpers.InflateBytes(statistics.Trailer);
    }

    /// <summary>
    ///     Builds the font stream.
    /// </summary>
    /// <returns>The font stream</returns>
    public byte[] Build()
    {
        // The reader gets the inflated prefix, and every table record offset is checked against
        // that same array in DefineTables.
        SfntReader reader = new SfntReader(this._sourceBytes);
        TableWriter[] tables = DefineTables(reader);
        return PrepareStreamData(tables);
    }

    /// <summary>
    ///     Defines the tables.
    /// </summary>
    /// <param name="sourceReader">
    ///     The source reader.
    /// </param>
    /// <returns>
    ///     The parsed tables.
    /// </returns>
    private TableWriter[] DefineTables(SfntReader sourceReader)
    {
        // Each slot matches the position of a record in sourceReader.TableRecords; the index
        // fields below remember slots that are filled in only after the loop.
        TableWriter[] tableEntries = new TableWriter[(int)sourceReader.NumTables];
        HheaTable hheaTable = null;
        HeadTable headTable = null;
        MaximumProfileTable maxpTable = null;
        FontTable2 fontTable2 = null;
        int locaIndex = 0;
        int glyfIndex = 0;
        int hmtxIndex = 0;
        int deltaIndex = 0;
        bool hasGlyf = false;
        bool hasHmtx = false;
        bool hasDelta = false;

        int index = 0;
        foreach (TableRecord2 tableRecord in sourceReader.TableRecords)
        {
            // Offset and length are held as long so that their sum cannot wrap before the bounds
            // check; a record with offset 100 and length 50 needs a source of at least 150 bytes.
            long tableOffset = tableRecord.Offset;
            long tableLength = tableRecord.Length;
            if (tableOffset < 0 || tableLength < 0 || tableOffset + tableLength > this._sourceBytes.Length)
            {
                throw new ArgumentException("Table data lies outside the font data.");
            }

            // Each table gets its own copy, so later decoders and setters never write into the
            // shared source array.
            byte[] dataTable = new byte[(int)tableLength];
            Buffer.BlockCopy(this._sourceBytes, (int)tableOffset, dataTable, 0, dataTable.Length);

            if (tableRecord.Id == FourCc.KnownTag03)
            {
                headTable = new HeadTable(dataTable);
                tableEntries[index] = headTable;
            }
            else if (tableRecord.Id == FourCc.KnownTag13)
            {
                // Only the position is kept for this tag; the slot gets raw bytes at the end of
                // this pass and is replaced with rebuilt data only if the glyph tag is also
                // present.
                locaIndex = index;
            }
            else if (tableRecord.Id == FourCc.KnownTag10)
            {
                tableEntries[index] = new TableWriter(tableRecord.Id, DeltaCoordinateDecoder.DecodeDeltaCoordinates(dataTable));
            }
            else if (tableRecord.Id == FourCc.KnownTag06)
            {
                maxpTable = new MaximumProfileTable(dataTable);
                tableEntries[index] = maxpTable;
            }
            else if (tableRecord.Id == FourCc.KnownTag27)
            {
                // The delta table is only marked here because encoding it needs the wrapped
                // metrics table, the glyph count and units per em, which may come from records
                // later in the list.
                deltaIndex = index;
                hasDelta = true;
            }
            else if (tableRecord.Id == FourCc.KnownTag04)
            {
                hheaTable = new HheaTable(dataTable);
                tableEntries[index] = hheaTable;
            }
            else if (tableRecord.Id == FourCc.KnownTag05)
            {
                // Wrapping waits until after the loop because it needs the hhea metric count, and
                // that table may appear later in the record order.
                hmtxIndex = index;
                hasHmtx = true;
            }
            else if (tableRecord.Id == FourCc.KnownTag12)
            {
                hasGlyf = true;
                glyfIndex = index;
            }
            else if (tableRecord.Id == FourCc.KnownTag31)
            {
                tableEntries[index] = new TableWriter(tableRecord.Id, GlyphDataDecoder.Decode(dataTable));
            }
            else if (tableRecord.Id == FourCc.KnownTag08)
            {
                fontTable2 = new FontTable2(dataTable);
                tableEntries[index] = fontTable2;
            }

            // Any tag not built above, including the ones whose slots are only remembered, gets a
            // plain writer over its raw bytes, so no slot is left null after this pass.
            if (tableEntries[index] == null)
            {
                tableEntries[index] = new TableWriter(tableRecord.Id, dataTable);
            }

            index++;
        }

        if (hasHmtx)
        {
            // This line needs the HheaTable to be present; its NumberOfHMetrics tells the metrics
            // table how to split the raw bytes.
            tableEntries[hmtxIndex] = new HorizontalMetricsTable(hheaTable.NumberOfHMetrics, tableEntries[hmtxIndex].data);
        }

        if (hasDelta)
        {
            // This must run after the metrics wrap above, because it casts the hmtx slot to
            // HorizontalMetricsTable; it also needs the maxp table and the head table.
            tableEntries[deltaIndex] = new TableWriter(
                FourCc.KnownTag27,
                GlyphDeltaEncoder.TransformGlyphData(
                    (HorizontalMetricsTable)tableEntries[hmtxIndex],
                    tableEntries[deltaIndex].data,
                    maxpTable.NumGlyphs,
                    headTable.UnitsPerEm));
        }

        // The head table is always dereferenced here, so a source without that tag fails at this
        // point.
        headTable.SetFlag16(hasDelta);

        if (hasGlyf)
        {
            GlyfDecoder glyfDecoder = new GlyfDecoder(
                tableEntries[glyfIndex].data,
                this._adjustingParentToChildStatistics,
                this._childToParentStatistics);
            // The glyph count from maxp and the advance widths from the wrapped metrics table
            // drive the decoding of the inflated payload and trailer sections.
            GlyfDecoder.GlyphTableResult result = glyfDecoder.DecodeGlyphs(
                maxpTable.NumGlyphs,
                (HorizontalMetricsTable)tableEntries[hmtxIndex]);

            tableEntries[locaIndex] = new TableWriter(FourCc.KnownTag13, result.locaData);
            tableEntries[glyfIndex] = new TableWriter(FourCc.KnownTag12, result.glyfData);

            // The location format follows the decoder's choice: 1 selects long offsets and 0
            // selects short ones.
            headTable.SetIndexToLocFormat((short)(result.useLongOffsets ? 1 : 0));
            headTable.SetXMax(result.maxX);
            headTable.SetYMax(result.maxY);
            headTable.SetXMin(result.minX);
            headTable.SetYMin(result.minY);

            maxpTable.SetMaxComponentElements(result.maxContourCount);
            maxpTable.SetMaxSizeOfInstructions(result.maxInstructionLength);

            hheaTable.SetAdvanceWidthMax(result.maxAdvance);
            hheaTable.SetMinLeftSideBearing(result.minLeftSideBearing);
            hheaTable.SetMinRightSideBearing(result.minRightSideBearing);
            hheaTable.SetXMaxExtent(result.minExtent);

            // The ascender is only ever lowered to the largest decoded y value, never raised; the
            // descender below is only raised to the smallest.
            if (hheaTable.GetAscender() > result.maxY)
            {
                hheaTable.SetAscender(result.maxY);
            }

            if (hheaTable.GetDescender() < result.minY)
            {
                hheaTable.SetDescender(result.minY);
            }
        }

        // The scale is overwritten with the head table's yMin only when the stored value is
        // positive; zero or negative values are left as they are.
        if (fontTable2 != null && fontTable2.GetScale() > 0)
        {
            fontTable2.SetScale(headTable.GetYMin());
        }

        return PrepareTables(tableEntries);
    }

    /// <summary>
    ///     Prepares the tables.
    /// </summary>
    /// <param name="tableEntries">
    ///     The table entries.
    /// </param>
    /// <returns>
    ///     The sorted tables.
    /// </returns>
    private static TableWriter[] PrepareTables(TableWriter[] tableEntries)
    {
        /* Preferred table order */
        string[] tags = new string[]
                            {
                            FourCc.KnownTag03,
                            FourCc.KnownTag04,
                            FourCc.KnownTag06,
                            FourCc.KnownTag08,
                            FourCc.KnownTag05,
                            FourCc.KnownTag29,
                            FourCc.KnownTag31,
                            FourCc.KnownTag27,
                            FourCc.KnownTag02,
                            FourCc.KnownTag11,
                            FourCc.KnownTag14,
                            FourCc.KnownTag10,
                            FourCc.KnownTag13,
                            FourCc.KnownTag12,
                            FourCc.KnownTag28,
                            FourCc.KnownTag07,
                            FourCc.KnownTag09,
                            FourCc.KnownTag26
                            };

        TableWriter[] result = new TableWriter[tableEntries.Length];
        int index = 0;
        // In the first pass, each preferred tag takes the first entry with that tag in input
        // order; tags with no matching entry add nothing.
        for (int k = 0; k < tags.Length; k++)
        {
            string tag = tags[k];

            for (int j = 0; j < tableEntries.Length; j++)
            {
                if (tableEntries[j].tableRecord.Id == tag)
                {
                    result[index] = tableEntries[j];
                    index++;
                    break;
                }
            }
        }

        // In the second pass, entries whose tag is not yet placed are appended in their input
        // order. For example, input [A, T03, B] with only T03 preferred gives [T03, A, B].
        for (int i = 0; i < tableEntries.Length; i++)
        {
            string tag = tableEntries[i].tableRecord.Id;

            bool isFoundTags = false;
            for (int j = 0; j < result.Length; j++)
            {
                // Null marks the end of the filled part of result, so the search stops there.
                if (result[j] == null)
                {
                    break;
                }

                if (tag == result[j].tableRecord.Id)
                {
                    isFoundTags = true;
                    break;
                }
            }

            if (!isFoundTags)
            {
                result[index] = tableEntries[i];
                index++;
            }
        }

        return result;
    }

    /// <summary>
    ///     Prepares the font stream data.
    /// </summary>
    /// <param name="sortedTables">The sorted tables.</param>
    /// <returns>The prepared stream data</returns>
    private byte[] PrepareStreamData(TableWriter[] sortedTables)
    {
        // The header takes 12 bytes and each directory entry takes 16; every table is then padded
        // up to a multiple of 4. A 10-byte table uses (10 + 3) & ~3 = 12 bytes.
        int size = 12 + (16 * sortedTables.Length);

        foreach (TableWriter tableRecord in sortedTables)
        {
            size += (int)(tableRecord.tableRecord.Length + 4 - 1)
                    & ~(4 - 1);
        }

        byte[] resultBytes = new byte[size];

        int position = 12 + (16 * sortedTables.Length);

        BigEndianReader byteArrayData = new BigEndianReader(resultBytes);

        foreach (TableWriter tableRecord in sortedTables)
        {
            // Offsets are written back into each table's record, and the directory written below
            // reads them from there.
            tableRecord.tableRecord.Offset = (uint)position;
            byteArrayData.SetPosition(position);

            Buffer.BlockCopy(tableRecord.data, 0, resultBytes, position, tableRecord.data.Length);
            // The checksum reads whole 32-bit words. The padding bytes of a fresh array are zero,
            // so a partial last word sums as if zero-padded.
            tableRecord.tableRecord.CheckSum = ComputeSum(byteArrayData, (int)tableRecord.tableRecord.Length);
            position += (int)((tableRecord.tableRecord.Length + 4 - 1) & ~(4 - 1));
        }

        // The header search fields use the largest power of two not above the table count. With 10
        // tables, maxPower2 = 3 and pow = 8, which gives search range 128, entry selector 3 and
        // range shift (10 - 8) * 16 = 32.
        int maxPower2 = (int)(Math.Log10(sortedTables.Length) / Math.Log10(2));
        int pow = (int)Math.Pow(2, maxPower2);

        BigEndianWriter2 writer = new BigEndianWriter2(resultBytes);

        /* Write Header  */
        writer.PutUInt32(65536);
        writer.PutUInt16((ushort)sortedTables.Length);
        writer.PutUInt16((ushort)(pow * 16));
        writer.PutUInt16((ushort)maxPower2);
        writer.PutUInt16((ushort)(((sortedTables.Length - pow)) * 16));

        HeadTable headTable = null;
        // The SortedList puts directory entries in ascending numeric tag order, whatever the order
        // of the table data; its Add throws if two tables share a tag.
        SortedList<uint, TableWriter> sortedEntries = new SortedList<uint, TableWriter>();

        foreach (TableWriter sortedTable in sortedTables)
        {
            sortedEntries.Add(FourCc.FourCcToUInt32(sortedTable.tableRecord.Id), sortedTable);
        }

        foreach (uint key in sortedEntries.Keys)
        {
            TableWriter tableRecord = sortedEntries[key];

            writer.PutUInt32(FourCc.FourCcToUInt32(tableRecord.tableRecord.Id));
            writer.PutUInt32(tableRecord.tableRecord.CheckSum);
            writer.PutUInt32(tableRecord.tableRecord.Offset);
            writer.PutUInt32(tableRecord.tableRecord.Length);

            if (tableRecord.tableRecord.Id == FourCc.KnownTag03)
            {
                headTable = (HeadTable)tableRecord;
            }
        }

        // The whole-file adjustment goes at byte 8 of the head table's data. The file sum is taken
        // only after the header, the directory and every table have been written.
        writer.SetPosition((int)headTable.tableRecord.Offset + 8);
        byteArrayData.SetPosition(0);

        /* checksum adjustment of the whole file */
        uint checkSumOfFile = 0xB1B0AFBAU - ComputeSum(byteArrayData, byteArrayData.GetLength());
        writer.PutUInt32(checkSumOfFile);

        return resultBytes;
    }

    /// <summary>
    ///     Computes the sum of the 32-bit values in the source data.
    /// </summary>
    /// <param name="sourceData">The source data to be computed.</param>
    /// <param name="length">The length to be computed.</param>
    /// <returns>The sum of the 32-bit values in the source data</returns>
    private static uint ComputeSum(BigEndianReader sourceData, int length)
    {
        // The position variable only counts bytes consumed; the reader advances from wherever it
        // was last placed, so callers must set its position first.
        uint sum = 0;
        int position = 0;

        while (position < length)
        {
            sum += sourceData.ReadUInt32();
            position += 4;
        }

        return sum;
    }
}
