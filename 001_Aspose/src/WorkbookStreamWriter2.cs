/*
 * Streams the workbook's style tables into an archive entry as a flat sequence of records.
 * WriteRecord fixes the section order. Most sections are a begin record carrying the item count,
 * one record per item and an end record, and are skipped entirely when empty. The workbook comes
 * from context.camw and the fill, border and format lists from context.cana, so both must be set
 * before WriteRecord runs. The palette, slicer styles and timeline styles are written even when
 * they have nothing to list.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System.Drawing;

/// <summary>
/// Writes the workbook styles part: number formats, fonts, fills, borders, style formats, cell
/// formats, cell styles, differential formats, table styles, the palette, then slicer and timeline
/// styles, between records 278 and 279.
/// </summary>
internal sealed class WorkbookStreamWriter2 : RecordWriterBase
{
    /// <summary>
    /// Source of both the workbook (camw) and the style lists (cana) for every section; set once by
    /// the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlagAttribute]
    private ExportContext7 context;
    internal WorkbookStreamWriter2(ExportContext7 context)
    {
        this.context = context;
    }
    internal override int RecordType()
    {
        return 51;
    }
    internal override void WriteRecord(ArchiveEntryStream stream)
    {
        // The entry is created before any record is written, and every section sits between begin
        // record 278 and end record 279, so reordering the calls changes the written layout.
        StreamHelper.CreateEntry(tvg, stream);
        RecordBase beginRecord = new RecordBase(278);
        beginRecord.syi(stream);
        WriteNumberFormats(stream);
        WriteFonts(stream);
        WriteFills(context.cana, (Stream)stream);
        WriteBorders(context.cana, (Stream)stream);
        WriteCellStyleFormats(context.cana, (Stream)stream);
        WriteCellFormats(context.cana, (Stream)stream);
        WriteCellStyles(context.cana, (Stream)stream);
        WriteDxfs(stream);
        WriteTableStyles(stream);
        WritePalette((Stream)stream);
        WriteSlicerDxfs((Stream)stream);
        WriteSlicerStyles((Stream)stream);
        WriteTimelineDxfs((Stream)stream);
        WriteTimelineStyles((Stream)stream);
        RecordBase endRecord = new RecordBase(279);
        endRecord.syi(stream);
    }
    void WriteSlicerStyles(Stream stream)
    {
        // Unlike the dxf sections, this block is written even with no slicer styles, so its
        // opening records and the closing 1143, 1132 and 36 are always emitted.
        SlicerCollection2 slicerStyles = context.camw.Worksheets.cjfx();
        int count = slicerStyles.Count;
        new BeginRecordGroup().syi(stream);
        new RecordBase(1131).syi(stream);
        new FileVersionRecord().syi(stream);
        for(int index = 0; index < count; index++)
        {
            TableStyleWrapper slicerStyle = slicerStyles[index];
            WriteSlicerStyle(slicerStyle, stream);
        }

        new RecordBase(1143).syi(stream);
        new RecordBase(1132).syi(stream);
        new RecordBase(36).syi(stream);
    }
    void WriteTimelineDxfs(Stream stream)
    {
        int index;
        git record;
        Aspose.Cells.DxfCollection dxfs = context.camw.Worksheets.cjgj();
        RecordBase header;
        Aspose.Cells.Style style;
        int count = dxfs.Count;
        if(count == 0)
        {
            return;
        }

        SlicerCacheRecord beginRecord = new SlicerCacheRecord();
        beginRecord.syi(stream);
        header = new RecordBase(2103, count);
        // The 2103 header carries the dxf count and, like each style record below it, gets four
        // zero bytes in front of its payload.
        header.syg = PrependReservedBytes(header.syg);
        header.syi(stream);
        for(index = 0; index < dxfs.Count; index++)
        {
            style = dxfs[index];
            record = new git(2102);
            // applied is false when chyu() is null here, whereas WriteDxfs treats a null chyu() as
            // applied.
            bool applied = style.chyu() != null && style.chyu().cbig;
            record.bcfe(style, applied, context.camw);
            record.syg = PrependReservedBytes(record.syg);
            record.syi(stream);
        }

        RecordBase endRecord = new RecordBase(2104);
        endRecord.syi(stream);
        RecordBase closeRecord = new RecordBase(36);
        closeRecord.syi(stream);
    }
    void WriteTimelineStyle(CellStyleFormat timelineStyle, Stream stream)
    {
        new ihs(timelineStyle).syi(stream);
        EntryCollection4 entries = timelineStyle.bglo();
        int count = entries.Count;
        // The 2100 and 2101 pair around the entries is written only when the style has entries,
        // while 2094 closes every timeline style.
        if(count > 0)
        {
            new RecordBase(2100).syi(stream);
            for(int index = 0; index < count; index++)
            {
                new HeaderRecord(entries[index]).syi(stream);
            }

            new RecordBase(2101).syi(stream);
        }

        new RecordBase(2094).syi(stream);
    }
    void WriteTimelineStyles(Stream stream)
    {
        // Always written, even for an empty collection, between SlicerCacheRecord and the closing
        // 2099, 2097 and 36 records.
        TimelineCollection2 timelineStyles = context.camw.Worksheets.cjft();
        int count = timelineStyles.Count;
        new SlicerCacheRecord().syi(stream);
        new RecordBase(2096).syi(stream);
        new jyu().syi(stream);
        for(int index = 0; index < count; index++)
        {
            CellStyleFormat timelineStyle = timelineStyles[index];
            WriteTimelineStyle(timelineStyle, stream);
        }

        new RecordBase(2099).syi(stream);
        new RecordBase(2097).syi(stream);
        new RecordBase(36).syi(stream);
    }
    void WriteSlicerStyle(TableStyleWrapper slicerStyle, Stream stream)
    {
        // Same shape as a timeline style: a named record, a 1144 to 1145 block of rule records
        // only when rules exist, then the closing 1129.
        new NamedStringRecord(slicerStyle).syi(stream);
        ItemCollection elements = slicerStyle.GetRuleSet();
        int count = elements.Count;
        if(count > 0)
        {
            new RecordBase(1144).syi(stream);
            for(int index = 0; index < count; index++)
            {
                new ewl(elements[index]).syi(stream);
            }

            new RecordBase(1145).syi(stream);
        }

        new RecordBase(1129).syi(stream);
    }
    /// <summary>
    /// Returns a new array four bytes longer with the first four bytes zero and the data after
    /// them, so a 10-byte payload becomes 14 bytes; the input array is not modified.
    /// </summary>
    byte[] PrependReservedBytes(byte[] data)
    {
        int length = data.Length;
        byte[] result = new byte[length + 4];
        Array.Copy(data, 0, result, 4, length);
        return result;
    }
    void WriteSlicerDxfs(Stream stream)
    {
        int index;
        git record;
        // Slicer dxfs use the timeline dxf layout with codes 1172, 1171 and 1173, and are likewise
        // skipped when the collection is empty.
        Aspose.Cells.DxfCollection dxfs = context.camw.Worksheets.cjgh();
        RecordBase header;
        Aspose.Cells.Style style;
        int count = dxfs.Count;
        if(count == 0)
        {
            return;
        }

        BeginRecordGroup beginRecord = new BeginRecordGroup();
        beginRecord.syi(stream);
        header = new RecordBase(1172, count);
        header.syg = PrependReservedBytes(header.syg);
        header.syi(stream);
        for(index = 0; index < dxfs.Count; index++)
        {
            style = dxfs[index];
            record = new git(1171);
            bool applied = style.chyu() != null && style.chyu().cbig;
            record.bcfe(style, applied, context.camw);
            record.syg = PrependReservedBytes(record.syg);
            record.syi(stream);
        }

        RecordBase endRecord = new RecordBase(1173);
        endRecord.syi(stream);
        RecordBase closeRecord = new RecordBase(36);
        closeRecord.syi(stream);
    }
    void WritePalette(Stream stream)
    {
        int index;
        kch record;
        RecordBase beginPalette = new RecordBase(473);
        beginPalette.syi(stream);
        RecordBase beginColors = new RecordBase(565);
        beginColors.syi(stream);
        // Exactly 64 entries are written, indexes 0 to 63, each color going out as alpha, red,
        // green and blue.
        for(index = 0; index < 64; index++)
        {
            Color color = context.camw.Worksheets.cjes().bulo(index);
            record = new kch(color.A, color.R, color.G, color.B);
            record.syi(stream);
        }

        RecordBase endColors = new RecordBase(566);
        endColors.syi(stream);
        RecordBase endPalette = new RecordBase(474);
        endPalette.syi(stream);
    }
    void WriteTableStyles(Stream stream)
    {
        Aspose.Cells.Tables.TableStyleCollection tableStyles = context.camw.Worksheets.cjgl();
        // A null collection skips the section, but an empty one still writes the jss header and
        // the 509 end record.
        if(tableStyles == null)
        {
            return;
        }

        int count = tableStyles.Count;
        jss header = new jss(tableStyles);
        header.syi(stream);
        for(int index = 0; index < count; index++)
        {
            Aspose.Cells.Tables.TableStyle tableStyle = tableStyles[index];
            WriteTableStyle(tableStyle, stream);
        }

        RecordBase endRecord = new RecordBase(509);
        endRecord.syi(stream);
    }
    void WriteTableStyle(Aspose.Cells.Tables.TableStyle tableStyle, Stream stream)
    {
        TableStyleRecord4 header = new TableStyleRecord4(tableStyle);
        header.syi(stream);
        // Each element of the table style becomes one TableStyleRecord3, and 511 closes the style.
        for(int count = tableStyle.TableStyleElements.Count, index = 0; index < count; index++)
        {
            TableStyleRecord3 element = new TableStyleRecord3(tableStyle.TableStyleElements[index]);
            element.syi(stream);
        }

        RecordBase endRecord = new RecordBase(511);
        endRecord.syi(stream);
    }
    void WriteNumberFormats(Stream stream)
    {
        int index;
        // An empty number format list writes nothing, not even the 615 and 616 records.
        ArrayList formats = context.camw.Worksheets.cjfh();
        if(formats.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(615, formats.Count);
        header.syi(stream);
        for(index = 0; index < formats.Count; index++)
        {
            // Every entry must be a ByteRecordHolder or the cast throws; its brhn and brhm values
            // fill the record.
            ByteRecordHolder holder = (ByteRecordHolder)formats[(int)index];
            StringRecord2 record = new StringRecord2();
            record.WriteNameRecord(holder.brhn(), holder.brhm());
            record.syi(stream);
        }

        RecordBase endRecord = new RecordBase(616);
        endRecord.syi(stream);
    }
    void WriteFonts(Stream stream)
    {
        FontTable fonts = context.camw.Worksheets.cjfg();
        if(fonts.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(611, fonts.Count);
        header.syi(stream);
        {
        	// A fresh FontRecord is built per font, with the workbook passed to WriteFont.
        	foreach(Aspose.Cells.Font font in fonts)
        	{
        	    FontRecord record = new FontRecord();
        	    record.WriteFont(font, context.camw);
        	    record.syi(stream);
        	}
        }

        RecordBase endRecord = new RecordBase(612);
        endRecord.syi(stream);
    }
    void WriteFills(SharedStringTable2 table, Stream stream)
    {
        ArrayList fills = table.bijm;
        if(fills.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(603, fills.Count);
        header.syi(stream);
        {
        	foreach(FillDefinition fill in fills)
        	{
        	    // Each fill gets its own WorkbookFillWriter, which both encodes the fill and
        	    // writes itself.
        	    WorkbookFillWriter writer = new WorkbookFillWriter(context.camw);
        	    writer.EncodeFill(fill);
        	    writer.syi(stream);
        	}
        }

        RecordBase endRecord = new RecordBase(604);
        endRecord.syi(stream);
    }
    void WriteBorders(SharedStringTable2 table, Stream stream)
    {
        ArrayList borders = table.bijn;
        if(borders.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(613, borders.Count);
        header.syi(stream);
        {
        	foreach(BorderDefinition border in borders)
        	{
        	    // Borders follow the same pattern, with dod's amwi call filling the record before
        	    // it is written.
        	    dod writer = new dod(context.camw);
        	    writer.amwi(border);
        	    writer.syi(stream);
        	}
        }

        RecordBase endRecord = new RecordBase(614);
        endRecord.syi(stream);
    }
    void WriteCellStyleFormats(SharedStringTable2 table, Stream stream)
    {
        int index;
        ArrayList formats = table.bijo;
        if(formats.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(626, formats.Count);
        header.syi(stream);
        for(index = 0; index < formats.Count; index++)
        {
            FormatState format = (FormatState)formats[index];
            // Style formats and cell formats both encode through frq.azas; only cell formats may
            // add the extension block below.
            frq record = new frq();
            record.azas(format);
            record.syi(stream);
        }

        RecordBase endRecord = new RecordBase(627);
        endRecord.syi(stream);
    }
    void WriteCellFormats(SharedStringTable2 table, Stream stream)
    {
        int index;
        ArrayList formats = table.bijp;
        if(formats.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(617, formats.Count);
        header.syi(stream);
        for(index = 0; index < formats.Count; index++)
        {
            FormatState format = (FormatState)formats[index];
            frq record = new frq();
            record.azas(format);
            record.syi(stream);
            // A TypeId other than -1 adds an extra block after the format record: the record from
            // RecordBase.syi(35, 131138, 4, ...), then 11 raw bytes, then a record 36.
            if(format.TypeId != -1)
            {
                RecordBase.syi(35, 131138, 4, stream);
                // A new array is made for each format, so a previous TypeId never carries over.
                byte[] extension = new byte[11] {252, 39, 8, 0, 0, 0, 0, 0, 0, 0, 0};
                // Bytes 7 to 10 hold TypeId in BitConverter's byte order, so 5 gives 5, 0, 0, 0 on
                // little-endian hardware; a zero TypeId skips the copy because those bytes are
                // already zero.
                if(format.TypeId != 0)
                {
                    Array.Copy(BitConverter.GetBytes(format.TypeId), 0, extension, 7, 4);
                }

                stream.Write(extension, 0, extension.Length);
                RecordBase.syi(36, stream);
            }
        }

        RecordBase endRecord = new RecordBase(618);
        endRecord.syi(stream);
    }
    void WriteCellStyles(SharedStringTable2 table, Stream stream)
    {
        int index;
        ArrayList styles = table.bijq;
        if(styles.Count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(619, styles.Count);
        header.syi(stream);
        for(index = 0; index < styles.Count; index++)
        {
            ScanState style = (ScanState)styles[index];
            // Cell styles are ScanState entries encoded by jzc.bwec.
            jzc record = new jzc();
            record.bwec(style);
            record.syi(stream);
        }

        RecordBase endRecord = new RecordBase(620);
        endRecord.syi(stream);
    }
    /// <summary>
    /// Gathers the distinct styles used by conditional formats on sheets where cjbi() is true, and
    /// renumbers each condition to its style's position plus offset.
    /// </summary>
    ArrayList CollectConditionalStyles(int offset)
    {
        short index;
        ArrayList styles = new ArrayList();
        {
        	foreach(Aspose.Cells.Worksheet sheet in context.camw.Worksheets)
        	{
        	    if(sheet.cjbi())
        	    {
        	        {
        	        	foreach(Aspose.Cells.FormatConditionCollection conditions in sheet.cizf)
        	        	{
        	            	for(int position = 0; position < conditions.Count; position++)
        	            	{
        	            	    Aspose.Cells.FormatCondition condition;
        	            	    Aspose.Cells.Style style;
        	            	    short found;
        	            	    condition = conditions[position];
        	            	    style = condition.cfgs;
        	            	    if(style != null)
        	            	    {
        	            	        found = -1;
        	            	        // Linear search by Equals; the loop does not stop at a match,
        	            	        // so the last equal style's index is the one kept.
        	            	        for(index = 0; index < styles.Count; index++)
        	            	        {
        	            	            Aspose.Cells.Style existing = (Aspose.Cells.Style)styles[(int)index];
        	            	            if(style.Equals(existing))
        	            	            {
        	            	                found = index;
        	            	            }
        	            	        }

        	            	        if(found != -1)
        	            	        {
        	            	            condition.cfhg(found);
        	            	        }
        	            	        else
        	            	        {
        	            	            condition.cfhg(styles.Add(style));
        	            	        }

        	            	        // The offset is added after the position is stored, so with
        	            	        // offset 10 the first new style gives index 10 and a later
        	            	        // equal style also gets 10.
        	            	        condition.cfhg(condition.cfho() + offset);
        	            	    }
        	            	}
        	        	}
        	        }
        	    }
        	}
        }

        return styles;
    }
    void WriteDxfs(Stream stream)
    {
        int index;
        git record;
        Aspose.Cells.DxfCollection dxfs = context.camw.Worksheets.Dxfs;
        int count = dxfs.Count;
        if(count == 0)
        {
            return;
        }

        RecordBase header = new RecordBase(505, count);
        header.syi(stream);
        for(index = 0; index < dxfs.Count; index++)
        {
            Aspose.Cells.Style style = dxfs[index];
            record = new git();
            // Here a missing chyu() counts as applied, and records get no four-byte prefix, unlike
            // the slicer and timeline dxf writers.
            bool applied = style.chyu() == null || style.chyu().cbig;
            record.bcfe(style, applied, context.camw);
            record.syi(stream);
        }

        RecordBase endRecord = new RecordBase(506);
        endRecord.syi(stream);
    }
}
