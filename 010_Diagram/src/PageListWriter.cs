/*
 * Serializes a page collection into binary records. WritePageIndex builds a new index. It sorts
 * the pages by ID and exports each one through PageShapeExporter into a page record. It adds empty
 * placeholder records for missing IDs and an optional record of page links. It then writes a
 * buffer of 18-byte record headers followed by the IDs of the foreground pages. WriteRecords
 * instead walks an existing rootRecord tree: it rebuilds format-21 children as page records in ID
 * order, copies the other children, and writes the root's own bytes. Both methods append to the
 * shared records list.
 */
using System.Collections;
using System;
using Aspose.Diagram;

internal sealed class PageListWriter
{
    private PageCollection pages;
    private FormulaParser formulaParser;
    private RecordWriter2 writer;
    internal RecordNode rootRecord;
    /// <summary>
    /// Records from every call build up here, and nothing in this class clears the list.
    /// </summary>
    internal System.Collections.Generic.List<BinaryRecord> records = new System.Collections.Generic.List<BinaryRecord>();
    public PageListWriter(PageCollection pages, RecordWriter2 writer, FormulaParser formulaParser)
    {
        this.pages = pages;
        this.writer = writer;
        this.formulaParser = formulaParser;
    }

    internal void WritePageIndex()
    {
        int offset;
        byte[] buffer;
        BinaryRecord record;
        System.Collections.ArrayList sortedPages = new System.Collections.ArrayList();
        int slotCount;
        int foregroundCount = 0;
        int index;
        System.Collections.ArrayList references;
        int previousId, pageId, gap;
        // Foreground pages are counted because their IDs close the buffer.
        foreach (Page page in pages)
        {
            sortedPages.Add(page);
            if (page.Background != BOOL.True)
            {
                foregroundCount++;
            }
        }

        sortedPages.Sort(new PageIdComparer());
        slotCount = 0;
        if (sortedPages.Count > 0)
        {
            // Slots run from ID 0 to the highest ID. For example, IDs 0, 2 and 5 give 6 slots for
            // three pages.
            slotCount = ((Page) sortedPages[sortedPages.Count - 1]).ID + 1;
        }

        {
            references = CollectPageReferences(sortedPages);
            if (references.Count > 0)
            {
                // One extra slot is kept for the page-link record.
                slotCount++;
            }

            if (slotCount > 0)
            {
                // The layout is 28 header bytes, 18 bytes per slot, then 4 bytes per foreground
                // page. For example, 7 slots and 2 foreground pages give 7*18+28+8 = 162 bytes.
                // With no pages, only a 20-byte header holding a zero count is written.
                buffer = new byte[slotCount * 18 + 28 + foregroundCount * 4];
            }
            else
            {
                buffer = new byte[20];
            }

            // Byte 0 is 20, and bytes 16 to 19 hold the foreground count. When there are slots,
            // bytes 20 to 23 hold the slot count and entries start at byte 28.
            buffer[0] = 20;
            offset = 16;
            System.Array.Copy(BitConverter.GetBytes(foregroundCount), 0, buffer, offset, 4);
            if (slotCount > 0)
            {
                offset = 20;
                System.Array.Copy(BitConverter.GetBytes(slotCount), 0, buffer, offset, 4);
                offset += 8;
            }

            {
                previousId = -1;
                for (index = 0; index < sortedPages.Count; index++)
                {
                    Page currentPage = (Page) sortedPages[index];
                    pageId = currentPage.ID;
                    // A jump in IDs adds one empty record per missing ID. Only the offset moves
                    // forward, so those 18-byte slots stay zero in the buffer. For example,
                    // previous ID 2 and current ID 5 add placeholders for 3 and 4.
                    if (previousId + 1 != pageId)
                    {
                        for (gap = 0; gap < pageId - 1 - previousId; gap++)
                        {
                            record = new BinaryRecord();
                            record.SetHeader(new ShapeRecord6(0, 0, 0, 0, 0));
                            records.Add(record);
                            offset += 18;
                        }
                    }

                    // No existing node is passed, so the page is exported from scratch.
                    record = BuildPageRecord(currentPage, null);
                    records.Add(record);
                    DiagramRecordBuilder.WriteRecordHeader(buffer, record.GetHeader(), offset);
                    offset += 18;
                    previousId = pageId;
                }

                if (references.Count > 0)
                {
                    byte[] referenceData = DiagramRecordBuilder.SerializeItemList(references);
                    record = DiagramRecordBuilder.CreateRecord(referenceData, 201, 66);
                    records.Add(record);
                    DiagramRecordBuilder.WriteRecordHeader(buffer, record.GetHeader(), offset);
                    offset += 18;
                }

                // IDs are written in the collection's own order, not the sorted order, and
                // background pages are skipped.
                foreach (Page listedPage in pages)
                {
                    if (listedPage.Background != BOOL.True)
                    {
                        System.Array.Copy(BitConverter.GetBytes(listedPage.ID), 0, buffer, offset, 4);
                        offset += 4;
                    }
                }

                writer.Write(buffer, 0, buffer.Length);
                writer.Flush();
            }
        }
    }

    internal void WriteRecords()
    {
        if (rootRecord != null)
        {
            System.Collections.ArrayList sortedPages = new System.Collections.ArrayList();
            foreach (Page page in pages)
            {
                sortedPages.Add(page);
            }

            sortedPages.Sort(new PageIdComparer());
            {
                byte[] headerData = rootRecord.GetReader().GetBytes();
                {
                    int pageIndex = 0;
                    foreach (RecordNode child in rootRecord.GetChildren())
                    {
                        BinaryRecord record;
                        // Format-21 children are page nodes, and each one takes the next page in
                        // ID order. There must be no more such children than pages, or the
                        // ArrayList index throws.
                        if (child.GetHeader().GetFormatCode() == 21)
                        {
                            BinaryRecord pageRecord = BuildPageRecord((Page) sortedPages[pageIndex++], child);
                            records.Add(pageRecord);
                        }
                        else
                        {
                            record = DiagramWriter4.BuildChunkTree(child, 0);
                            // Formats 23, 33 and 36 get the same flag 4 that BuildPageRecord sets
                            // on compressed page records.
                            if (child.GetHeader().GetFormatCode() == 23 || child.GetHeader().GetFormatCode() == 33 || child.GetHeader().GetFormatCode() == 36)
                            {
                                record.SetFlags(4);
                            }

                            records.Add(record);
                        }
                    }

                    // Only the root's own bytes go to the writer. The children stay in records.
                    writer.Write(headerData, 0, headerData.Length);
                    writer.Flush();
                }
            }
        }
    }

    private System.Collections.ArrayList CollectPageReferences(System.Collections.ArrayList sortedPages)
    {
        System.Collections.ArrayList result = new System.Collections.ArrayList();
        foreach (Page page in sortedPages)
        {
            // Pages with LinkedPageId -1 are skipped. Every other page adds its ID, its linked ID
            // and its linked index, carried in an RgbColor.
            if (page.LinkedPageId != -1)
            {
                result.Add(new RgbColor(page.ID, page.LinkedPageId, page.LinkedPageIndex));
            }
        }

        return result;
    }

    private BinaryRecord BuildPageRecord(Page page, RecordNode pageState)
    {
        BinaryRecord record = new BinaryRecord();
        record.SetOffset(0);
        // Background pages get type 210, and all others get 211.
        short recordType = 211;
        if (page.Background == BOOL.True)
        {
            recordType = 210;
        }

        record.SetHeader(new ShapeRecord6(21, 0, 0, 0, recordType));
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        PageShapeExporter exporter;
        RecordWriter2 pageWriter = new RecordWriter2(stream);
        exporter = new PageShapeExporter(page, pageWriter, formulaParser);
        exporter.pageState = pageState;
        exporter.WritePage();
        record.SetData(stream.ToArray());
        LzssCodec codec = new LzssCodec();
        record.SetEncodedData(codec.DecompressBytes(new System.IO.MemoryStream(record.GetData())));
        record.SetCompressed(true);
        // Flag 4 is set only for compressed formats other than 82. The result depends on what
        // IsCompressedFormat reports for the header built with code 21.
        if (record.GetHeader().IsCompressedFormat() && record.GetHeader().GetFormatCode() != 82)
        {
            record.SetFlags(4);
        }

        return record;
    }
}
