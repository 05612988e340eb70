/*
 * Converts a workbook into a single record-based book file. Each sheet's HTML output is captured
 * in memory, with images kept apart and text resources appended to one text buffer followed by the
 * shared style sheet. The text is split into record-sized chunks. Fragment and skeleton index
 * tables, image records, a manifest, span index segments and fixed trailer records are appended to
 * one ordered record list. The header in slot 0 is filled last, because many of its fields are
 * record indices taken from the list's length at specific moments. The list is then written
 * through the archive writer and each stream is disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Saving;

/// <summary>
/// Writes a workbook as an e-book: the sheets are rendered to HTML and packed,
/// together with their index tables and images, into the book container.
/// </summary>
internal sealed class EbookExporter : IStreamFinalizer, IDisposable, ICountable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Workbook workbook;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EbookSaveOptions options;

    /// <summary>
    /// Formulas are parsed and the exporter registers itself with the workbook's export registry
    /// before the options are stored. Options of any other type are wrapped in a new
    /// EbookSaveOptions, so the rest of the class can rely on the ebook-specific settings.
    /// </summary>
    public EbookExporter(Workbook workbook, SaveOptions saveOptions)
    {
        workbook.ParseFormulas(true);
        workbook.ExportRegistry.Register(32, FileFormatType.Azw3, this);
        this.workbook = workbook;
        if (!(saveOptions is EbookSaveOptions))
        {
            options = new EbookSaveOptions(saveOptions);
            return;
        }
        options = (EbookSaveOptions)saveOptions;
    }

    /// <summary>
    /// Writing happens only when the caller closes the target stream. Dispose and Finish just drop
    /// the references to the workbook and the options.
    /// </summary>
    public void Close(Stream stream)
    {
        WriteEbook(stream);
    }

    public int Count
    {
        get { return 16778009; }
    }

    internal void WriteEbook(Stream stream)
    {
        // If no encoding is configured, UTF-8 without a byte-order mark is used. The record
        // splitting further down treats the text as UTF-8.
        Encoding encoding = options.Encoding;
        if (encoding == null)
        {
            encoding = new UTF8Encoding(false);
        }

        // Sheet exports use a copy of the options whose stream provider is the in-memory
        // collector. Each sheet's files therefore land in resources instead of on disk.
        EbookSaveOptions sheetOptions = new EbookSaveOptions((SaveOptions)options);
        ResourceCollector resources = new ResourceCollector();
        sheetOptions.StreamProvider = resources;
        ExportContext6 context = new ExportContext6(workbook, null, sheetOptions, this);
        List<ImageEntry> images = new List<ImageEntry>();

        // Render the shared style sheet.
        MemoryStream htmlStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        HtmlDocumentWriter htmlWriter = new HtmlDocumentWriter(htmlStream, encoding, options.HtmlVersion, options.IsMobileCompatible);
        CssWriter cssWriter = new CssWriter(context);
        cssWriter.Write(htmlWriter);
        htmlStream.Position = 0L;
        byte[] htmlBytes = htmlStream.ToArray();

        List<Stream> records = new List<Stream>();
        CompoundFileWriter header = new CompoundFileWriter();
        // Slot 0 is reserved with a placeholder stream. The real header can only be serialized
        // after every other record index is known, and it replaces the placeholder near the end.
        uint headerIndex = (uint)records.Count;
        records.Add(CellsHelper.CustomImplementationFactory.CreateMemoryStream());

        SegmentedStreamWriter indexWriter = null;
        uint textLength = 0u;
        ushort textRecordCount = 0;
        byte[] textBytes = null;
        List<Span> spans = new List<Span>();
        List<SeriesGroup2> groups = new List<SeriesGroup2>();
        const uint recordSize = 4096u;

        MemoryStream text = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        try
        {
            for (int sheetIndex = 0; sheetIndex < context.Sheets.Length; sheetIndex++)
            {
                // The collector is cleared after each sheet, so the resource index i restarts at
                // 0. Adding sheetIndex * 1000000 keeps entry names distinct across sheets: sheet
                // 2, resource 3 gives id 2000003 before base32 encoding.
                uint idBase = (uint)(sheetIndex * 1000000);
                HtmlSheetExporter sheetExporter = new HtmlSheetExporter(context, sheetIndex, sheetOptions);
                sheetExporter.ExportSheet(sheetOptions);

                List<SectionEntry2> entries = new List<SectionEntry2>();
                // Each sheet's non-image resources are contiguous in the text buffer. The group
                // records where they start as Low and their total byte count as High.
                int groupStart = (int)text.Position;
                int groupLength = 0;
                for (int i = 0; i < resources.Resources.Count; i++)
                {
                    if (resources.ResourceInfos[i].IsImage)
                    {
                        images.Add(new ImageEntry(new ArchiveEntryBase(resources.Resources[i]), null));
                    }
                    else
                    {
                        byte[] data = resources.Resources[i];
                        int offset = (int)text.Position;
                        text.Write(data, 0, data.Length);

                        SectionEntry2 entry = new SectionEntry2();
                        entry.FileOffset = (uint)offset;
                        entry.Name = StringTable.GetString(-301276798) + BinaryHelper2.ToBase32(idBase + (uint)i) + StringTable.GetString(-301276681);
                        entry.Position = 0u;
                        entry.Length = (uint)data.Length;
                        entries.Add(entry);
                        groupLength += data.Length;
                    }
                }

                SeriesGroup2 group = new SeriesGroup2();
                group.Items = entries;
                group.Low = (uint)groupStart;
                group.High = (uint)groupLength;
                groups.Add(group);
                resources.Clear();
            }

            // The style sheet goes after all sheet text. The first span covers [0, htmlOffset) and
            // the second covers [htmlOffset, textLength).
            int htmlOffset = (int)text.Position;
            text.Write(htmlBytes, 0, htmlBytes.Length);
            textBytes = text.ToArray();
            textLength = (uint)textBytes.Length;

            Span sheetSpan = new Span();
            sheetSpan.Start = 0u;
            sheetSpan.End = (uint)htmlOffset;
            spans.Add(sheetSpan);

            Span styleSpan = new Span();
            styleSpan.Start = (uint)htmlOffset;
            styleSpan.End = textLength;
            spans.Add(styleSpan);
        }
        finally
        {
            if (text != null)
            {
                text.Dispose();
            }
        }

        // After the try block only the header placeholder is in the list, so this stores 1, which
        // is the index where the text records are about to start.
        header.SetStartRow((uint)records.Count);
        header.SetEndRow(1u);

        indexWriter = new SegmentedStreamWriter(recordSize);
        foreach (Span span in spans)
        {
            indexWriter.AddRecord(span);
        }

        // Split the text into records without cutting a UTF-8 sequence apart.
        uint writtenSize = 0u;
        int position = 0;
        // Each chunk is at most 4096 bytes. While the byte just after the chunk has the form
        // 10xxxxxx (a UTF-8 continuation byte), the chunk shrinks by one, so a multi-byte
        // character stays whole in the next record. Each record then gets a trailing zero byte,
        // which also counts toward writtenSize.
        while (position < textLength)
        {
            int chunkLength = (int)Math.Min(textLength - position, 4096L);
            while (position + chunkLength < textLength && (textBytes[position + chunkLength] & 0xC0) == 0x80)
            {
                chunkLength--;
            }

            MemoryStream record = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
            records.Add(record);
            record.Write(textBytes, position, chunkLength);
            record.WriteByte((byte)0);
            position += chunkLength;
            writtenSize += (uint)record.Length;
            textRecordCount++;
        }

        // (~writtenSize + 1) is the two's-complement negation, so this is the number of bytes
        // needed to reach a multiple of 4. For example, writtenSize 4098 gives padding 2, and a
        // padding record of that size is appended.
        long padding = (long)((~writtenSize + 1u) & 0xFFFFFFFFul) % 4L;
        if (padding != 0L)
        {
            records.Add(new MemoryStream(new byte[(int)padding]));
        }

        header.SetFlags(textLength);
        header.SetColumnCount(textRecordCount);
        header.SetRowCount((ushort)recordSize);
        header.SetVersion((ushort)1);
        header.SetChecksum((uint)records.Count);
        header.SetSeed((uint)records.Count);

        RecordTableBuilder fragmentTable = new RecordTableBuilder(new ByteQuad[]
        {
            new ByteQuad(2, 1, 1, 0),
            new ByteQuad(3, 1, 2, 0),
            new ByteQuad(4, 1, 4, 0),
            new ByteQuad(6, 2, 8, 0),
            new ByteQuad(0, 0, 0, 1)
        });
        // fragmentIndex runs across all groups, while groupIndex names the sheet group. Each
        // record is keyed by the fragment's text offset as 10 base32 digits, and its name is
        // stored through the table's string block.
        int fragmentIndex = 0;
        for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            foreach (SectionEntry2 entry in groups[groupIndex].Items)
            {
                fragmentTable.EncodeRecord(BinaryHelper2.ToBase32Padded((int)entry.FileOffset, 10), new CodeWordBlock[]
                {
                    new CodeWordBlock(2, new uint[] { fragmentTable.AddString(entry.Name) }),
                    new CodeWordBlock(3, new uint[] { (uint)groupIndex }),
                    new CodeWordBlock(4, new uint[] { (uint)fragmentIndex }),
                    new CodeWordBlock(6, new uint[] { entry.Position, entry.Length })
                });
                fragmentIndex++;
            }
        }
        // Taken just before AddTable, the current count is the index of the fragment table's first
        // record. AddTable appends the index, block and string records in that order.
        header.SetEndColumn((uint)records.Count);
        AddTable(records, fragmentTable);

        RecordTableBuilder skeletonTable = new RecordTableBuilder(new ByteQuad[]
        {
            new ByteQuad(1, 1, 3, 0),
            new ByteQuad(6, 2, 12, 0),
            new ByteQuad(0, 0, 0, 1)
        });
        // One skeleton record is written per sheet group. It holds the group's item count twice
        // and its start offset twice, each paired with zero.
        for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
        {
            SeriesGroup2 group = groups[groupIndex];
            skeletonTable.EncodeRecord(StringTable.GetString(-301276690) + BinaryHelper2.ToBase32Padded(groupIndex, 10), new CodeWordBlock[]
            {
                new CodeWordBlock(1, new uint[] { (uint)group.Items.Count, (uint)group.Items.Count }),
                new CodeWordBlock(6, new uint[] { group.Low, 0u, group.Low, 0u })
            });
        }
        header.SetStartColumn((uint)records.Count);
        AddTable(records, skeletonTable);

        // The current count is the index of the first image record. Both header fields receive it,
        // and the images follow immediately in collection order.
        header.SetSheetCount((uint)records.Count);
        header.SetSortKey((uint)records.Count);
        for (int i = 0; i < images.Count; i++)
        {
            records.Add(new MemoryStream(images[i].Data));
        }

        // The first worksheet's name becomes the book title, with a fixed fallback when it is
        // empty.
        string title = workbook.Worksheets[0].Name;
        if (string.IsNullOrEmpty(title))
        {
            title = StringTable.GetString(-301338789);
        }

        StringBuilder manifest = new StringBuilder();
        manifest.Append(StringTable.GetString(-301276709) + Guid.NewGuid().ToString(StringTable.GetString(-301290760)) + StringTable.GetString(-301376888));
        manifest.Append(StringTable.GetString(-301276915));
        manifest.Append(StringTable.GetString(-301275498));
        for (int i = 0; i < context.Sheets.Length; i++)
        {
            manifest.Append(StringTable.GetString(-301275429)).Append(i).Append(StringTable.GetString(-301246777));
        }
        manifest.Append(StringTable.GetString(-301275454));

        // The count minus the first image index equals images.Count. This is the position of the
        // manifest record, which comes next, measured from the first image record. The header
        // stores it as the cover entry.
        string resourceOffset = BinaryHelper2.FormatOffsetId((ushort)(records.Count - (int)header.GetSheetCount()));
        TextSection manifestSection = new TextSection();
        manifestSection.SetText(manifest.ToString());
        records.Add(manifestSection.ToStream());

        uint imageCount = (uint)images.Count;
        // The span index segments come right after the manifest, and their first index is later
        // stored through SetStartRow.
        uint indexStart = (uint)records.Count;
        foreach (MemoryStream segment in indexWriter.Finish())
        {
            records.Add(segment);
        }

        // FLIS record
        uint flisIndex = (uint)records.Count;
        MemoryStream flis = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        BigEndianWriter flisWriter = new BigEndianWriter(flis);
        flisWriter.WriteUInt32(0x464C4953u);
        flisWriter.WriteUInt32(8u);
        flisWriter.WriteUInt32(65u);
        flisWriter.WriteUInt32(0u);
        flisWriter.WriteUInt32(uint.MaxValue);
        flisWriter.WriteUInt32(1u);
        flisWriter.WriteUInt32(3u);
        flisWriter.WriteUInt32(3u);
        flisWriter.WriteUInt32(1u);
        flisWriter.WriteUInt32(uint.MaxValue);
        flisWriter.Flush();
        records.Add(flis);

        // FCIS record
        uint fcisIndex = (uint)records.Count;
        MemoryStream fcis = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
        BigEndianWriter fcisWriter = new BigEndianWriter(fcis);
        fcisWriter.WriteUInt32(0x46434953u);
        fcisWriter.WriteUInt32(20u);
        fcisWriter.WriteUInt32(16u);
        fcisWriter.WriteUInt32(2u);
        fcisWriter.WriteUInt32(0u);
        fcisWriter.WriteUInt32(30u);
        fcisWriter.WriteUInt32(100u);
        fcisWriter.WriteUInt32(0u);
        fcisWriter.WriteUInt32(40u);
        fcisWriter.WriteUInt32(0u);
        fcisWriter.WriteUInt32(40u);
        fcisWriter.WriteUInt32(0u);
        fcisWriter.WriteUInt32(8u);
        fcisWriter.WriteUInt32(1u);
        fcisWriter.WriteUInt32(1u);
        fcisWriter.WriteUInt32(0u);
        fcisWriter.Flush();
        records.Add(fcis);

        // end-of-file record
        records.Add(new MemoryStream(new byte[] { 0xE9, 0x8E, 0x0D, 0x0A }));

        // The header is completed only now, because flisIndex, fcisIndex, indexStart and the
        // earlier table indices all depend on the final record order.
        header.SetBufferText(title);
        header.AddStringValue(RecordTag.Author, ApplicationInfo.GetProductName());
        header.AddStringValue(RecordTag.FixedLayout, StringTable.GetString(-301353507));
        header.AddStringValue(RecordTag.BookType, StringTable.GetString(-301275597));
        header.AddStringValue(RecordTag.OrientationLock, StringTable.GetString(-301365065));
        header.AddIntValue(RecordTag.ResourceCount, imageCount);
        header.AddStringValue(RecordTag.CoverUri, resourceOffset);
        header.SetStartRow(indexStart);
        header.SetEndRow(2u);
        header.FileHeader.FcisIndex = fcisIndex;
        header.FileHeader.FcisCount = 1u;
        header.FileHeader.FlisIndex = flisIndex;
        header.FileHeader.FlisCount = 1u;
        records[(int)headerIndex] = header.ToStream();

        ZipArchiveWriter writer = new ZipArchiveWriter(stream);
        try
        {
            uint[] offsets = new uint[records.Count];
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The timestamp is whole seconds since the Unix epoch: ticks are 100 ns, so dividing
            // by 10,000,000 gives seconds.
            uint timestamp = (uint)((DateTime.UtcNow - epoch).Ticks / 10000000L);
            byte[] name = new byte[32];
            byte[] titleBytes = new UTF8Encoding(false).GetBytes(title);
            // At most 31 title bytes are copied into the 32-byte name, so the last byte stays
            // zero.
            Array.Copy(titleBytes, 0, name, 0, Math.Min(titleBytes.Length, 31));

            // type "BOOK", creator "MOBI"
            writer.WriteLocalHeader(name, timestamp, timestamp, 0u, -1, -1, 0x424F4F4Bu, 0x4D4F4249u, (uint)(records.Count * 2 + 1), (ushort)records.Count);
            // The first pass copies every record and keeps the offset CopyFrom returns. The second
            // pass writes one entry per record from those offsets with ids 0, 2, 4, and so on,
            // then disposes the record.
            for (int i = 0; i < records.Count; i++)
            {
                MemoryStream record = (MemoryStream)records[i];
                record.Position = 0L;
                offsets[i] = writer.CopyFrom(record);
            }
            for (int i = 0; i < records.Count; i++)
            {
                writer.WriteEntryRecord(offsets[i], 0u, (byte)0, (uint)(i * 2));
                records[i].Dispose();
            }
        }
        finally
        {
            writer.Dispose();
        }

        manifestSection.Dispose();
        fragmentTable.Dispose();
        skeletonTable.Dispose();
        indexWriter.Dispose();
        header.Dispose();
    }

    /// <summary>
    /// The table's index stream is appended first, then its data blocks, then its string blocks.
    /// Callers read records.Count just before the call to learn where the table begins.
    /// </summary>
    private void AddTable(List<Stream> records, RecordTableBuilder table)
    {
        MemoryStream index = table.BuildTable();
        records.Add(index);
        for (int i = 0; i < table.blockStreams.Count; i++)
        {
            records.Add(table.blockStreams[i]);
        }
        for (int i = 0; i < table.stringBlocks.Count; i++)
        {
            records.Add(table.stringBlocks[i]);
        }
    }

    public void Finish()
    {
        Dispose();
    }

    public void Dispose()
    {
        workbook = null;
        options = null;
    }
}
