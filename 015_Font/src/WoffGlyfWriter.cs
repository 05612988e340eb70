/*
 * Writes a TrueType font's tables, replacing the glyph table with a transformed encoding and
 * giving the location table an entry with no data of its own. WriteFontFile requires a head table,
 * then runs the base writer; the overrides of CreateEntry, IsTableSkipped and WriteDeferredTables
 * change how single tables are handled, with one table patched by CreateTable. EncodeGlyfTable
 * walks every glyph and splits contour counts, end-point deltas, point data, instructions,
 * bounding boxes and composite components into separate writers held by a GlyfStreamSet. It then
 * emits a header of stream lengths followed by the streams in the same order.
 */
using System;
using System.IO;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.TtfTables;
using Aspose.Font.WoffExceptions;
using BasisGlyphTable = Aspose.Font.TtfTables.TtfGlyfTable;

/// <summary>
/// Writes font tables with transformed 'glyf' and 'loca' data
/// </summary>
internal sealed class WoffGlyfWriter : TableWriterBase
{
    /// <summary>
    /// Bits of the TrueType composite-glyph flag word that WriteCompositeGlyphCore builds for each
    /// component.
    /// </summary>
    private const ushort ArgsAreWords = 0x0001;
    private const ushort ArgsAreXyValues = 0x0002;
    private const ushort MoreComponents = 0x0020;
    private const ushort WeHaveTwoByTwo = 0x0080;
    private const ushort WeHaveInstructions = 0x0100;

    /// <summary>
    /// write context
    /// </summary>
    private FontWriteContext writeContext;

    /// <summary>
    /// Construct WoffGlyfWriter instance
    /// </summary>
    /// <param name="font">font</param>
    /// <param name="inputStream">input stream</param>
    /// <param name="option">options</param>
    /// <param name="writeContext">write context</param>
    public WoffGlyfWriter(Aspose.Font.Ttf.TtfFont font, Stream inputStream, Aspose.Font.Font.atc option, FontWriteContext writeContext) : base(font, inputStream, option)
    {
        this.writeContext = writeContext;
    }

    /// <summary>
    /// Writes the font file
    /// </summary>
    public override void WriteFontFile()
    {
        // EncodeGlyfTable reads IndexToLocFormat from the head table, so a font without one is
        // rejected before anything is written.
        if (SourceFont.TtfTables == null || SourceFont.TtfTables.HeadTable == null)
        {
            throw new WoffFormatException(StringDecoder.GetString(1905186094));
        }

        writeContext.dru(null);

        base.WriteFontFile();

        writeContext.drv(null);
    }

    /// <summary>
    /// Writes the transformed 'glyf' and 'loca' tables
    /// </summary>
    /// <param name="dataOut">MemoryStream instance to store table data</param>
    /// <param name="directoryWriter">writer for the table entries</param>
    /// <param name="dataSize">Updated size</param>
    protected override void WriteDeferredTables(MemoryStream dataOut, BigEndianWriter directoryWriter, ref uint dataSize)
    {
        // Each record adds only its GetSecondOffset to dataSize: the transformed byte count for
        // the glyph table and 0 for the location table, matching what each one writes to dataOut.
        FontTableWriter.GlyphRecord record = CreateGlyfRecord(dataOut, SourceFont.TtfTables.nkp[StringDecoder.GetString(1905221564)]);
        WriteEntry(record, directoryWriter);
        dataSize = dataSize + record.GetSecondOffset();

        record = CreateLocaRecord(dataOut, SourceFont.TtfTables.nkp[StringDecoder.GetString(1905221579)]);
        WriteEntry(record, directoryWriter);
        dataSize = dataSize + record.GetSecondOffset();
    }

    /// <summary>
    /// Writes the transformed glyph table data and creates its entry
    /// </summary>
    /// <param name="dataOut">stream to store the transformed data</param>
    /// <param name="tableBase">glyph table</param>
    /// <returns>table entry</returns>
    protected FontTableWriter.GlyphRecord CreateGlyfRecord(MemoryStream dataOut, TtfTableBase tableBase)
    {
        FontTableWriter.GlyphRecord record = new FontTableWriter.GlyphRecord();
        BasisGlyphTable glyfTable = tableBase as BasisGlyphTable;
        byte[] transformedData;
        uint transformedSize;
        // Transformed bytes are produced first; the original table data below is generated only to
        // learn its untransformed size.
        EncodeGlyfTable(glyfTable, out transformedData, out transformedSize);

        byte[] data;
        uint dataSize;
        uint checkSum;
        tableBase.WriteTableData(out data, out dataSize, out checkSum);
        byte tag = GetTagIndex(StringDecoder.GetString(1905221564));

        record.SetFlags(tag);
        // Second offset holds the transformed length that is written to dataOut, first offset the
        // original table length; only transformedData goes into the stream.
        record.SetSecondOffset(transformedSize);
        record.SetFirstOffset(dataSize);
        dataOut.Write(transformedData, 0, transformedData.Length);
        return record;
    }

    /// <summary>
    /// Creates the entry of the location table, which gets no data of its own
    /// </summary>
    /// <param name="dataOut">stream to store table data</param>
    /// <param name="tableBase">location table</param>
    /// <returns>table entry</returns>
    protected FontTableWriter.GlyphRecord CreateLocaRecord(MemoryStream dataOut, TtfTableBase tableBase)
    {
        FontTableWriter.GlyphRecord record = new FontTableWriter.GlyphRecord();
        byte[] data;
        uint dataSize;
        uint checkSum;
        // Called only for the table size; data and checksum are discarded, and the second offset
        // of 0 means WriteDeferredTables adds nothing for this entry.
        tableBase.WriteTableData(out data, out dataSize, out checkSum);
        byte tag = GetTagIndex(StringDecoder.GetString(1905221579));

        record.SetFlags(tag);
        record.SetFirstOffset(dataSize);
        record.SetSecondOffset(0u);
        return record;
    }

    /// <summary>
    /// Write single table
    /// </summary>
    /// <param name="tableStream">stream to store updated bytes</param>
    /// <param name="tableBase">TTF table with source data</param>
    /// <param name="tableName">table name</param>
    /// <returns>table entry</returns>
    protected override FontTableWriter.GlyphRecord CreateEntry(MemoryStream tableStream, TtfTableBase tableBase, string tableName)
    {
        // The table matching this name goes to CreateTable, which treats it as a TtfHeadTable;
        // every other table takes the base path.
        if (tableName == StringDecoder.GetString(1905221465))
        {
            return CreateTable(tableStream, tableBase, tableName);
        }

        return base.CreateEntry(tableStream, tableBase, tableName);
    }

    /// <summary>
    /// Encodes the glyph table into separate streams
    /// </summary>
    /// <param name="tbGlyf">TTF Glyf table</param>
    /// <param name="data">encoded data</param>
    /// <param name="dataSize">encoded data size</param>
    protected void EncodeGlyfTable(BasisGlyphTable tbGlyf, out byte[] data, out uint dataSize)
    {
        data = null;
        dataSize = 0;

        // Each part of the transformed encoding gets its own stream so the parts can later be laid
        // out one after another behind a header that records their lengths.
        MemoryStream countDataOut = new MemoryStream();
        MemoryStream lengthDataOut = new MemoryStream();
        MemoryStream extraDataOut = new MemoryStream();
        MemoryStream locaDataOut = new MemoryStream();
        MemoryStream componentDataOut = new MemoryStream();
        MemoryStream bboxDataOut, glyphDataOut;
        uint bboxBitmapSize;
        MemoryStream reservedDataOut = new MemoryStream();
        bboxDataOut = new MemoryStream();
        glyphDataOut = new MemoryStream();
        int numGlyph = tbGlyf.njf().ero().NumGlyphs;
        // One flag per glyph, set when that glyph's bounding box is written to the bbox stream;
        // later packed into bboxBitmap.
        var points = new bool[numGlyph];

        GlyfStreamSet streams;

        using (countDataOut)
        using (lengthDataOut)
        using (extraDataOut)
        using (locaDataOut)
        using (componentDataOut)
        using (reservedDataOut)
        using (bboxDataOut)
        using (glyphDataOut)
        {
            BigEndianWriter countWriter = new BigEndianWriter(countDataOut, false);
            BigEndianWriter lengthWriter = new BigEndianWriter(lengthDataOut, false);
            BigEndianWriter extraWriter = new BigEndianWriter(extraDataOut, false);
            BigEndianWriter locaWriter = new BigEndianWriter(locaDataOut, false);
            BigEndianWriter componentWriter = new BigEndianWriter(componentDataOut, false);
            BigEndianWriter reservedWriter = new BigEndianWriter(reservedDataOut, false);
            BigEndianWriter bboxWriter = new BigEndianWriter(bboxDataOut, false);
            BigEndianWriter glyphWriter = new BigEndianWriter(glyphDataOut, false);
            streams = new GlyfStreamSet(countWriter, lengthWriter, extraWriter, locaWriter, componentWriter, reservedWriter, bboxWriter, glyphWriter, points);
            // Glyphs are written in id order 0..numGlyph-1, so the entries in every stream follow
            // that order; a missing glyph throws with its id.
            for (uint i = 0; i < numGlyph; i++)
            {
                var glyph = tbGlyf.GetGlyph(i);
                if (glyph == null)
                {
                    throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186138), i));
                }

                WriteGlyphCore(glyph, i, streams);
            }

            // Calculate size for glyphs flags
            bboxBitmapSize = (uint)(4 * Math.Floor((numGlyph + 31) / 32d));
            var bboxBitmap = new byte[bboxBitmapSize];

            UpdateGlyphDataFlags(streams.glyphPresence, bboxBitmap);

            using (MemoryStream headerOut = new MemoryStream())
            {
                using (BigEndianWriter headerWriter = new BigEndianWriter(headerOut, false))
                {
                    // Header: fixed 0, glyph count, the head table's IndexToLocFormat, then seven
                    // uint32 lengths in exactly the order WriteStreams copies the streams; the
                    // bbox length includes the bitmap that precedes the boxes.
                    headerWriter.WriteFixedFloat(0f);
                    headerWriter.WriteUInt16((ushort)numGlyph);
                    headerWriter.WriteUInt16((ushort)SourceFont.TtfTables.HeadTable.IndexToLocFormat);
                    headerWriter.WriteUInt32Copy((uint)locaDataOut.Length);
                    headerWriter.WriteUInt32Copy((uint)extraDataOut.Length);
                    headerWriter.WriteUInt32Copy((uint)lengthDataOut.Length);
                    headerWriter.WriteUInt32Copy((uint)countDataOut.Length);
                    headerWriter.WriteUInt32Copy((uint)componentDataOut.Length);
                    headerWriter.WriteUInt32Copy((uint)(bboxBitmapSize + bboxDataOut.Length));
                    headerWriter.WriteUInt32Copy((uint)glyphDataOut.Length);
                }

                // Positions headerOut after the header bytes so the stream contents are appended
                // behind them.
                headerOut.Seek(0, SeekOrigin.End);

                // Each writer sits at its end after the glyph loop, so all are seeked back to
                // position 0 before being copied.
                streams.ResetStreams();
                streams.WriteStreams(headerOut, bboxBitmap, bboxBitmapSize);

                // MemoryStream.ToArray still returns the contents after Close.
                headerOut.Close();
                data = headerOut.ToArray();
                dataSize = (uint)data.Length;
            }
        }
    }

    /// <summary>
    /// Write glyph
    /// </summary>
    /// <param name="glyph">glyph instance</param>
    /// <param name="i">glyph id</param>
    /// <param name="streams">output streams</param>
    private void WriteGlyphCore(Glyph glyph, uint i, GlyfStreamSet streams)
    {
        FontTableWriter.IGlyphData glyphData = CreateGlyphData(glyph);
        if (!(glyph is CompositeGlyph))
        {
            var numContours = glyphData.GetContourCount();
            // The contour count goes to locaStream for every glyph; a simple glyph with 0 contours
            // writes nothing else, and a composite glyph writes -1 instead.
            streams.locaStream.WriteInt16((short)numContours);
            if (numContours != 0)
            {
                WriteSimpleGlyphCore(glyph, i, glyphData, streams);
            }
        }
        else
        {
            streams.locaStream.WriteInt16((short)(-1));
            WriteCompositeGlyphCore(glyph as CompositeGlyph, i, glyphData, streams);
        }
    }

    /// <summary>
    /// Write glyph that is not composite
    /// </summary>
    /// <param name="glyph">glyph instance</param>
    /// <param name="i">glyph id</param>
    /// <param name="glyphData">glyph data</param>
    /// <param name="streams">output streams</param>
    private void WriteSimpleGlyphCore(Glyph glyph, uint i, FontTableWriter.IGlyphData glyphData, GlyfStreamSet streams)
    {
        // A glyph whose data is empty must also have an all-zero stored bounding box, otherwise an
        // exception is thrown.
        if (glyphData.IsEmpty())
        {
            // Check BBox is empty
            var bBox = glyph.GlyphBBox;
            if (bBox.XMin != 0 || bBox.XMax != 0 || bBox.YMin != 0 || bBox.YMax != 0)
            {
                throw new WoffFormatException(StringDecoder.GetString(1905186168));
            }
        }

        // Write bbox
        var ftBbox = glyphData.GetBounds();
        // A box is stored, and the glyph's flag set, only when ftBbox.mls against the glyph's own
        // GlyphBBox returns false; otherwise the box is left out of bboxStream.
        if (!ftBbox.mls(glyph.GlyphBBox))
        {
            streams.glyphPresence[i] = true;
            streams.bboxStream.WriteInt16((short)ftBbox.XMin);
            streams.bboxStream.WriteInt16((short)ftBbox.YMin);
            streams.bboxStream.WriteInt16((short)ftBbox.XMax);
            streams.bboxStream.WriteInt16((short)ftBbox.YMax);
        }

        // End-point deltas go to extraStream as compact integers, each contour point is passed to
        // WriteGlyphEntry with lengthStream and countStream, and instruction bytes go to
        // dataStream.
        ushort[] coordForGlyfs = glyphData.GetEndPointDeltas();
        foreach (var coord in coordForGlyfs)
        {
            WriteCompactInt(coord, streams.extraStream);
        }

        foreach (BasisGlyphTable.ContourPoint item in glyphData.ToGlyphs())
        {
            WriteGlyphEntry(item, streams.lengthStream, streams.countStream);
        }

        var insBytes = glyphData.GetInstructions();
        // The instruction length is written for every simple glyph that reaches here, even when it
        // is 0, unlike composite glyphs below.
        WriteCompactInt(insBytes.Length, streams.countStream);
        if (insBytes.Length != 0)
        {
            streams.dataStream.WriteBytes(insBytes);
        }
    }

    /// <summary>
    /// Write composite glyph
    /// </summary>
    /// <param name="glyph">glyph instance</param>
    /// <param name="i">glyph id</param>
    /// <param name="glyphData">glyph data</param>
    /// <param name="streams">output streams</param>
    private void WriteCompositeGlyphCore(CompositeGlyph glyph, uint i, FontTableWriter.IGlyphData glyphData, GlyfStreamSet streams)
    {
        var bBox = glyph.GlyphBBox;
        // Composite glyphs always store their GlyphBBox and set their flag, with no comparison
        // against computed bounds.
        streams.glyphPresence[i] = true;
        streams.bboxStream.WriteInt16((short)bBox.XMin);
        streams.bboxStream.WriteInt16((short)bBox.YMin);
        streams.bboxStream.WriteInt16((short)bBox.XMax);
        streams.bboxStream.WriteInt16((short)bBox.YMax);
        var insBytes = glyphData.GetInstructions();

        for (var j = 0; j < glyph.Components.Count; j++)
        {
            CompositeGlyphComponent component = glyph.Components[j];
            ushort flag = 0;
            // Flag bits are rebuilt from mnc(): bit 1 selects word arguments and bit 2 xy values;
            // WeHaveTwoByTwo is always set, so four F2Dot14 matrix values follow every component.
            // A middle component with both bits gives 0x0001|0x0080|0x0002|0x0020 = 0x00A3.
            if ((component.mnc() & 1) != 0)
            {
                flag |= ArgsAreWords;
            }

            flag |= WeHaveTwoByTwo;

            if ((component.mnc() & 2) != 0)
            {
                flag |= ArgsAreXyValues;
            }

            // Only the last component can carry WeHaveInstructions, and only when the glyph has
            // instruction bytes; a last component without word or xy bits then gives 0x0080|0x0100
            // = 0x0180.
            if (j < glyph.Components.Count - 1)
            {
                flag |= MoreComponents;
            }
            else if (insBytes.Length != 0)
            {
                flag |= WeHaveInstructions;
            }

            streams.componentStream.WriteUInt16(flag);

            // Component glyph ids must be GlyphUInt32Id; the id is cast to ushort, keeping its low
            // 16 bits.
            var indexCast = component.Glyph.mnv().moo() as GlyphUInt32Id;
            if (indexCast == null)
            {
                throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186231), i));
            }

            streams.componentStream.WriteUInt16((ushort)indexCast.Value);

            short dx = component.mnd();
            short dy = component.mne();

            // Offsets are written as int16 with word arguments, otherwise as single bytes holding
            // the low 8 bits of dx and dy.
            if ((flag & ArgsAreWords) != 0)
            {
                streams.componentStream.WriteInt16(dx);
                streams.componentStream.WriteInt16(dy);
            }
            else
            {
                streams.componentStream.WriteUInt8((byte)dx);
                streams.componentStream.WriteUInt8((byte)dy);
            }

            streams.componentStream.WriteF2Dot14(component.Matrix.A);
            streams.componentStream.WriteF2Dot14(component.Matrix.B);
            streams.componentStream.WriteF2Dot14(component.Matrix.C);
            streams.componentStream.WriteF2Dot14(component.Matrix.D);
        }

        // Instruction length and bytes follow the components only when there are instructions,
        // matching the WeHaveInstructions bit on the last component.
        if (insBytes.Length != 0)
        {
            WriteCompactInt(insBytes.Length, streams.countStream);
            streams.dataStream.WriteBytes(insBytes);
        }
    }

    /// <summary>
    /// Update glyphs flags
    /// </summary>
    /// <param name="pointsArray">glyph flags</param>
    /// <param name="dheBytes">bit array to write</param>
    private void UpdateGlyphDataFlags(bool[] pointsArray, byte[] dheBytes)
    {
        for (var i = 0; i < pointsArray.Length; i++)
        {
            if (pointsArray[i])
            {
                // Bits are packed most significant first: glyph 10 lands in byte 1 with shift 5,
                // setting 0x20.
                var offset = (int)Math.Floor(i / 8.0);
                var shift = 7 - (i % 8);
                dheBytes[offset] |= (byte)(Math.Pow(2, shift));
            }
        }
    }

    /// <summary>
    /// Checks whether the table is skipped
    /// </summary>
    /// <param name="tableName">table name</param>
    /// <returns>true if the table is skipped</returns>
    protected override bool IsTableSkipped(string tableName)
    {
        return tableName == FourCc.KnownTag25;
    }

    /// <summary>
    /// Create head table entry
    /// </summary>
    /// <param name="dataOut">MemoryStream instance to write new data</param>
    /// <param name="tableBase">TTF table</param>
    /// <param name="tableName">expected table name</param>
    /// <returns>table entry</returns>
    private FontTableWriter.GlyphRecord CreateTable(MemoryStream dataOut, TtfTableBase tableBase, string tableName)
    {
        TtfHeadTable headTable = tableBase as TtfHeadTable;
        ushort prevFlags = headTable.Flags;
        // Bit 0x1000 is ORed into the head flags only around WriteTableData, and the previous
        // value is restored after the bytes are copied, so the font object keeps its own flags.
        headTable.naf((ushort)(headTable.Flags | 0x1000));

        FontTableWriter.GlyphRecord record = new FontTableWriter.GlyphRecord();
        uint dataSize;
        uint checkSum;
        byte[] data;
        tableBase.WriteTableData(out data, out dataSize, out checkSum);
        // The length of the returned array wins over the reported size, so the entry always
        // matches the bytes written to dataOut.
        if (dataSize != data.Length)
        {
            dataSize = (uint)data.Length;
        }

        // Uses the fixed flag value 1 rather than GetTagIndex, and sets no second offset.
        record.SetFlags(1);
        record.SetFirstOffset(dataSize);

        dataOut.Write(data, 0, data.Length);
        headTable.naf(prevFlags);

        return record;
    }

    /// <summary>
    /// Output streams of the transformed glyph table
    /// </summary>
    private sealed class GlyfStreamSet
    {
        /// <summary>
        /// Writers for one transformed glyph table plus the per-glyph bbox flags; EncodeGlyfTable
        /// fills them glyph by glyph and then copies them out through WriteStreams.
        /// </summary>
        public BigEndianWriter countStream;
        public BigEndianWriter lengthStream;
        public BigEndianWriter extraStream;
        public BigEndianWriter locaStream;
        public BigEndianWriter componentStream;
        public BigEndianWriter reservedStream;
        public BigEndianWriter bboxStream;
        public BigEndianWriter dataStream;
        public bool[] glyphPresence;

        public GlyfStreamSet(BigEndianWriter countStream, BigEndianWriter lengthStream, BigEndianWriter extraStream, BigEndianWriter locaStream,
            BigEndianWriter componentStream, BigEndianWriter reservedStream, BigEndianWriter bboxStream, BigEndianWriter dataStream, bool[] glyphPresence)
        {
            this.countStream = countStream;
            this.lengthStream = lengthStream;
            this.extraStream = extraStream;
            this.locaStream = locaStream;
            this.componentStream = componentStream;
            this.reservedStream = reservedStream;
            this.bboxStream = bboxStream;
            this.dataStream = dataStream;
            this.glyphPresence = glyphPresence;
        }

        /// <summary>
        /// Moves all streams to their start
        /// </summary>
        public void ResetStreams()
        {
            locaStream.Seek(0);
            extraStream.Seek(0);
            lengthStream.Seek(0);
            countStream.Seek(0);
            componentStream.Seek(0);
            bboxStream.Seek(0);
            dataStream.Seek(0);
        }

        /// <summary>
        /// Copies all streams and the bbox bit array to the output
        /// </summary>
        /// <param name="output">output stream</param>
        /// <param name="bboxBitmap">bbox bit array</param>
        /// <param name="bboxBitmapSize">bbox bit array size</param>
        public void WriteStreams(Stream output, byte[] bboxBitmap, uint bboxBitmapSize)
        {
            // Copy order must match the lengths written in the header: loca, extra, length, count,
            // component, then bitmap, bbox and data.
            ComparisonHelpers.CopyStreamTo(locaStream.GetStream(), output);
            ComparisonHelpers.CopyStreamTo(extraStream.GetStream(), output);
            ComparisonHelpers.CopyStreamTo(lengthStream.GetStream(), output);
            ComparisonHelpers.CopyStreamTo(countStream.GetStream(), output);
            ComparisonHelpers.CopyStreamTo(componentStream.GetStream(), output);
            // Seeks to the end so the bitmap is appended after the copied component data.
            output.Seek(0, SeekOrigin.End);
            output.Write(bboxBitmap, 0, (int)bboxBitmapSize);
            ComparisonHelpers.CopyStreamTo(bboxStream.GetStream(), output);
            ComparisonHelpers.CopyStreamTo(dataStream.GetStream(), output);
        }
    }
}
