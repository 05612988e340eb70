/*
 * Serializes the workbook's formatting data (number formats, fonts, fills, borders, cell formats,
 * named styles, differential formats, table, slicer and timeline styles, and the color palette) as
 * binary records into one zip entry. Write opens the entry and calls the section writers in a
 * fixed order between an opening and a closing record. Each section wraps its items in a begin/end
 * record pair, and many begin records carry the item count. Fills, borders, format lists and named
 * styles come from workbookInfo.StylesInfo; the other sections read the workbook's Worksheets
 * collection. Most sections are left out entirely when empty, but the palette, slicer-style and
 * timeline-style sections are always written.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Record;
using Aspose.Cells.Slicers;
using Aspose.Cells.Tables;
using Aspose.Cells.Timelines;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Represents the style group in the XLSB format.
    /// </summary>
    internal class XlsbStylesWriter : XlsbEntryWriter
    {
        /// <summary>
        /// Shared source for every section writer: its Workbook supplies worksheet-level
        /// collections and its StylesInfo supplies the prepared fill, border, format and
        /// named-style lists.
        /// </summary>
        [CXXRawPointerMember] private DataExpWhole workbookInfo;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal XlsbStylesWriter(DataExpWhole workbookInfo)
        {
            this.workbookInfo = workbookInfo;
        }

        internal override int WritePriority
        {
            get { return 51; }
        }

        /// <summary>
        /// Write this entry file to base stream.
        /// </summary>
        /// <param name="stream"></param>
        internal override void Write(ZipOutputStream stream)
        {
            // The entry must be opened on the zip stream before any record is written, so every
            // record below lands inside this entry.
            PalXmlStreamUtil.InitEntry(EntryName, stream);
            // Everything up to the record in itrEndStyles is nested inside this opening record;
            // the call order below fixes the order of the sections in the output.
            XlsbRecord itrBeginStyles = new XlsbRecord(278);
            itrBeginStyles.WriteRecord(stream);
            WriteNumberFormat(stream);
            WriteFonts(stream);
            WriteFills(workbookInfo.StylesInfo, stream);
            WriteBorders(workbookInfo.StylesInfo, stream);
            WriteCellStylesXFs(workbookInfo.StylesInfo, stream);
            WriteXfs(workbookInfo.StylesInfo, stream);
            WriteCellStyle(workbookInfo.StylesInfo, stream);
            WriteDxfs(stream);
            WriteTableStyles(stream);
            WriteColorPalette(stream);
            WriteDxfs14(stream);
            WriteSlicerStyles(stream);
            WriteDxfs15(stream);
            WriteTimelineStyles(stream);
            XlsbRecord itrEndStyles = new XlsbRecord(279);
            itrEndStyles.WriteRecord(stream);
        }

        private void WriteSlicerStyles(Stream stream)
        {
            // Unlike the slicer dxf section, this one has no empty check, so the wrapper records
            // are written even when count is 0.
            SlicerStyleCollection slicerStyles = workbookInfo.Workbook.Worksheets.SlicerStyles;
            int count = slicerStyles.Count;
            XlsbBrtFRTBeginRecord brtFRTBegin = new XlsbBrtFRTBeginRecord();
            brtFRTBegin.WriteRecord(stream);
            XlsbRecord FrtHeader = new XlsbRecord(1131);
            FrtHeader.WriteRecord(stream);
            XlsbBrtBeginSlicerStylesRecord brtBeginSlicerStyles = new XlsbBrtBeginSlicerStylesRecord();
            brtBeginSlicerStyles.WriteRecord(stream);
            // Each style writes its own begin record, optional element list and end record through
            // WriteSlicerStyle.
            for (int i = 0; i < count; i++)
            {
                SlicerStyle slicerStyle = slicerStyles[i];
                WriteSlicerStyle(slicerStyle, stream);
            }

            // Closes the slicer style list opened by brtBeginSlicerStyles; the records after it
            // close the outer wrapper in reverse order of opening.
            XlsbRecord endDxfs = new XlsbRecord(1143);
            endDxfs.WriteRecord(stream);
            XlsbRecord FrtArchId = new XlsbRecord(1132);
            FrtArchId.WriteRecord(stream);
            XlsbRecord endFLt = new XlsbRecord(36);
            endFLt.WriteRecord(stream);
        }

        private void WriteDxfs15(Stream stream)
        {
            // Timeline dxfs are kept apart from Worksheets.Dxfs and are written in their own
            // wrapped section after the slicer styles.
            DxfCollection dxfs = workbookInfo.Workbook.Worksheets.TimelineDxfs;
            int count = dxfs.Count;
            // With no timeline dxfs nothing is written, not even the wrapper records.
            if (count == 0)
            {
                return;
            }

            XlsbTimelineBrtFRTBeginRecord brtFRTBegin = new XlsbTimelineBrtFRTBeginRecord();
            brtFRTBegin.WriteRecord(stream);
            // The header is built with the item count, then gets the same 4-byte prefix as each
            // dxf record below.
            XlsbRecord FrtHeader = new XlsbRecord(2103, count);
            FrtHeader.data = ExpandDataBytes(FrtHeader.data);
            FrtHeader.WriteRecord(stream);
            for (int i = 0; i < dxfs.Count; i++)
            {
                Style dxf = dxfs[i];
                XlsbDxfRecord timelineDxf = new XlsbDxfRecord(2102);
                // inlineBorder is true only when the style has internal borders and their Outline
                // flag is set; a style without internal borders gives false rather than a null
                // dereference.
                bool inlineBorder = dxf.GetInternalBorders() != null && dxf.GetInternalBorders().Outline;
                timelineDxf.SetStyle(dxf, inlineBorder, workbookInfo.Workbook);
                // Expanded after SetStyle so the prefix comes before the full encoded style;
                // expanding first would let SetStyle replace the data and drop the prefix.
                timelineDxf.data = ExpandDataBytes(timelineDxf.data);
                timelineDxf.WriteRecord(stream);
            }

            XlsbRecord endDxfs = new XlsbRecord(2104);
            endDxfs.WriteRecord(stream);
            XlsbRecord endFLt = new XlsbRecord(36);
            endFLt.WriteRecord(stream);
        }

        private void WriteTimelineStyle(TimelineStyle timelineStyle, Stream stream)
        {
            // The begin record is built from the whole style, so its own fields are filled from
            // timelineStyle rather than here.
            XlsbBrtBeginTimelineStyleRecord beginTimelineStyle = new XlsbBrtBeginTimelineStyleRecord(timelineStyle);
            beginTimelineStyle.WriteRecord(stream);
            TimelineStyleElementCollection eleList = timelineStyle.TimelineStyleElements;
            int ecount = eleList.Count;
            // The element list wrapper is written only when there is at least one element; a style
            // with none goes straight from begin to end record.
            if (ecount > 0)
            {
                XlsbRecord beginTimelineElements = new XlsbRecord(2100);
                beginTimelineElements.WriteRecord(stream);
                for (int k = 0; k < ecount; k++)
                {
                    TimelineStyleElement ele = eleList[k];
                    XlsbBrtTimelineStyleElementRecord eleRecord = new XlsbBrtTimelineStyleElementRecord(ele);
                    eleRecord.WriteRecord(stream);
                }

                XlsbRecord endTimelineElements = new XlsbRecord(2101);
                endTimelineElements.WriteRecord(stream);
            }

            // Always written, so every begin record from this method has a matching end record.
            XlsbRecord endTimelineStyle = new XlsbRecord(2094);
            endTimelineStyle.WriteRecord(stream);
        }

        private void WriteTimelineStyles(Stream stream)
        {
            // Written last in Write, after the timeline dxfs; the wrapper is emitted even with
            // zero timeline styles.
            TimelineStyleCollection timelineStyles = workbookInfo.Workbook.Worksheets.TimelineStyles;
            int count = timelineStyles.Count;
            XlsbTimelineBrtFRTBeginRecord brtFRTBegin = new XlsbTimelineBrtFRTBeginRecord();
            brtFRTBegin.WriteRecord(stream);
            XlsbRecord FrtHeader = new XlsbRecord(2096);
            FrtHeader.WriteRecord(stream);
            XlsbBrtBeginTimelineStylesRecord brtBeginTimelineStyles = new XlsbBrtBeginTimelineStylesRecord();
            brtBeginTimelineStyles.WriteRecord(stream);
            for (int i = 0; i < count; i++)
            {
                TimelineStyle timelineStyle = timelineStyles[i];
                WriteTimelineStyle(timelineStyle, stream);
            }

            XlsbRecord endTimelineSyles = new XlsbRecord(2099);
            endTimelineSyles.WriteRecord(stream);
            XlsbRecord FrtArchId = new XlsbRecord(2097);
            FrtArchId.WriteRecord(stream);
            XlsbRecord endFLt = new XlsbRecord(36);
            endFLt.WriteRecord(stream);
        }

        private void WriteSlicerStyle(SlicerStyle slicerStyle, Stream stream)
        {
            // Same layout as WriteTimelineStyle: begin record, optional element list, end record.
            XlsbBrtBeginSlicerStyleRecord brtBeginSlicerStyle = new XlsbBrtBeginSlicerStyleRecord(slicerStyle);
            brtBeginSlicerStyle.WriteRecord(stream);
            SlicerStyleElementCollection eleList = slicerStyle.SlicerStyleElements;
            int ecount = eleList.Count;
            // With no elements the begin/end element records are omitted, not written as an empty
            // pair.
            if (ecount > 0)
            {
                XlsbRecord brtBeginStyleElements = new XlsbRecord(1144);
                brtBeginStyleElements.WriteRecord(stream);
                for (int k = 0; k < ecount; k++)
                {
                    SlicerStyleElement ele = eleList[k];
                    XlsbBrtSlicerStyleElementRecord eleRecord = new XlsbBrtSlicerStyleElementRecord(ele);
                    eleRecord.WriteRecord(stream);
                }

                XlsbRecord brtEndStyleElements = new XlsbRecord(1145);
                brtEndStyleElements.WriteRecord(stream);
            }

            XlsbRecord brtEndSlicerStyle = new XlsbRecord(1129);
            brtEndSlicerStyle.WriteRecord(stream);
        }

        /// <summary>
        /// Returns a new array 4 bytes longer with the input copied to offset 4, so the first four
        /// bytes stay zero. For example, 6 input bytes give 10 output bytes with the originals at
        /// indexes 4 to 9. The input is not changed, and a null array throws at data.Length.
        /// </summary>
        private byte[] ExpandDataBytes(byte[] data)
        {
            int count = data.Length;
            byte[] newData = new byte[count + 4];
            Array.Copy(data, 0, newData, 4, count);
            return newData;
        }

        private void WriteDxfs14(Stream stream)
        {
            // Slicer dxfs are written in their own wrapped section, after the palette; each record
            // gets the 4-byte prefix from ExpandDataBytes.
            DxfCollection dxfs = workbookInfo.Workbook.Worksheets.SlicerDxfs;
            int count = dxfs.Count;
            // No slicer dxfs means no section at all.
            if (count == 0)
            {
                return;
            }

            XlsbBrtFRTBeginRecord brtFRTBegin = new XlsbBrtFRTBeginRecord();
            brtFRTBegin.WriteRecord(stream);
            // The count travels in the header record, which is then prefixed like the items.
            XlsbRecord FrtHeader = new XlsbRecord(1172, count);
            FrtHeader.data = ExpandDataBytes(FrtHeader.data);
            FrtHeader.WriteRecord(stream);
            for (int i = 0; i < dxfs.Count; i++)
            {
                Style dxf = dxfs[i];
                XlsbDxfRecord slicerDxf = new XlsbDxfRecord(1171);
                bool inlineBorder = dxf.GetInternalBorders() != null && dxf.GetInternalBorders().Outline;
                slicerDxf.SetStyle(dxf, inlineBorder, workbookInfo.Workbook);
                // Prefixing happens after SetStyle so the whole encoded style is shifted by four
                // bytes.
                slicerDxf.data = ExpandDataBytes(slicerDxf.data);
                slicerDxf.WriteRecord(stream);
            }

            XlsbRecord endDxfs = new XlsbRecord(1173);
            endDxfs.WriteRecord(stream);
            XlsbRecord endFLt = new XlsbRecord(36);
            endFLt.WriteRecord(stream);
        }

        private void WriteColorPalette(Stream stream)
        {
            // The indexed color list is nested inside the record pair opened here, closed in
            // reverse order at the end.
            XlsbRecord brt_begin_mru_colors = new XlsbRecord(473);
            brt_begin_mru_colors.WriteRecord(stream);
            XlsbRecord brt_begin_indexed_colors = new XlsbRecord(565);
            brt_begin_indexed_colors.WriteRecord(stream);
            // Always writes exactly 64 entries, indexes 0 to 63, whatever the palette holds; each
            // entry stores the alpha, red, green and blue bytes of that palette slot.
            for (int i = 0; i < 64; i++)
            {
                Color count = workbookInfo.Workbook.Worksheets.Palette.GetColor(i);
                XlsbBrtIndexedColorRecord item = new XlsbBrtIndexedColorRecord(count.A, count.R, count.G, count.B);
                item.WriteRecord(stream);
            }

            XlsbRecord brt_end_indexed_colors = new XlsbRecord(566);
            brt_end_indexed_colors.WriteRecord(stream);
            XlsbRecord brt_end_mru_colors = new XlsbRecord(474);
            brt_end_mru_colors.WriteRecord(stream);
        }

        private void WriteTableStyles(Stream stream)
        {
            // A null collection skips the section, but a non-null empty collection still writes
            // the begin and end records.
            TableStyleCollection tableStyles = workbookInfo.Workbook.Worksheets.GetInternalTableStyles();
            if (tableStyles == null)
            {
                return;
            }

            int count = tableStyles.Count;
            // The begin record is built from the whole collection, so its contents are set from
            // tableStyles itself.
            XlsbBeginTableStylesRecord beginTableStyles = new XlsbBeginTableStylesRecord(tableStyles);
            beginTableStyles.WriteRecord(stream);
            for (int i = 0; i < count; i++)
            {
                TableStyle tbStyle = tableStyles[i];
                WriteTableStyle(tbStyle, stream);
            }

            XlsbRecord endTableStyles = new XlsbRecord(509);
            endTableStyles.WriteRecord(stream);
        }

        private void WriteTableStyle(TableStyle tbStyle, Stream stream)
        {
            XlsbBeginTableStyleRecord beginTableStyle = new XlsbBeginTableStyleRecord(tbStyle);
            beginTableStyle.WriteRecord(stream);
            // No empty check here: a table style with no elements is written as just its begin and
            // end records.
            int count = tbStyle.TableStyleElements.Count;
            for (int i = 0; i < count; i++)
            {
                TableStyleElement element = tbStyle.TableStyleElements[i];
                XlsbTableStyleElementRecord styleElement = new XlsbTableStyleElementRecord(element);
                styleElement.WriteRecord(stream);
            }

            XlsbRecord endTableStyle = new XlsbRecord(511);
            endTableStyle.WriteRecord(stream);
        }

        private void WriteNumberFormat(Stream stream)
        {
            // Every entry is cast to FormatRecord, so the list must hold only that type or the
            // cast throws.
            ArrayList formatList = workbookInfo.Workbook.Worksheets.FormatObjList;
            if (formatList.Count == 0)
            {
                return;
            }

            // The begin record carries the number of formats that follow.
            XlsbRecord itrFmts = new XlsbRecord(615, formatList.Count);
            itrFmts.WriteRecord(stream);
            for (int i = 0; i < formatList.Count; i++)
            {
                FormatRecord format = (FormatRecord) formatList[i];
                XlsbFmtRecord fmt = new XlsbFmtRecord();
                // Only the format's index and custom format text are written; any other fields of
                // FormatRecord are not used.
                fmt.SetFormat(format.Index, format.Custom);
                fmt.WriteRecord(stream);
            }

            XlsbRecord itrEndFmts = new XlsbRecord(616);
            itrEndFmts.WriteRecord(stream);
        }

        private void WriteFonts(Stream stream)
        {
            // Fonts are written in enumeration order, so a font's position in the collection is
            // its position in the output list.
            FontCollection fonts = workbookInfo.Workbook.Worksheets.Fonts;
            if (fonts.Count == 0)
            {
                return;
            }

            XlsbRecord itrFonts = new XlsbRecord(611, fonts.Count);
            itrFonts.WriteRecord(stream);
            // SetFont also receives the workbook, so a record can draw on workbook-level data as
            // well as the font itself.
            foreach (Font item in fonts)
            {
                XlsbFontRecord fontRecord = new XlsbFontRecord();
                fontRecord.SetFont(item, workbookInfo.Workbook);
                fontRecord.WriteRecord(stream);
            }

            XlsbRecord itrEndFonts = new XlsbRecord(612);
            itrEndFonts.WriteRecord(stream);
        }

        private void WriteFills(DataExpStyles sStruct, Stream stream)
        {
            // Fills come from the prepared StylesInfo list, and their order in that list is their
            // order in the file.
            ArrayList fills = sStruct.FillList;
            if (fills.Count == 0)
            {
                return;
            }

            XlsbRecord itrFills = new XlsbRecord(603, fills.Count);
            itrFills.WriteRecord(stream);
            foreach (DataFill item in fills)
            {
                // Each fill record is built with the workbook so it can use workbook data while
                // encoding the fill.
                XlsbFillRecord fill = new XlsbFillRecord(workbookInfo.Workbook);
                fill.SetFill(item);
                fill.WriteRecord(stream);
            }

            XlsbRecord itrEndFills = new XlsbRecord(604);
            itrEndFills.WriteRecord(stream);
        }

        private void WriteBorders(DataExpStyles sStruct, Stream stream)
        {
            // Each entry is taken as DataBorder by the foreach; a different type in the list
            // throws an InvalidCastException.
            ArrayList borders = sStruct.BorderList;
            if (borders.Count == 0)
            {
                return;
            }

            XlsbRecord itrBorders = new XlsbRecord(613, borders.Count);
            itrBorders.WriteRecord(stream);
            foreach (DataBorder border in borders)
            {
                XlsbBorderRecord fill = new XlsbBorderRecord(workbookInfo.Workbook);
                fill.SetBorder(border);
                fill.WriteRecord(stream);
            }

            XlsbRecord itrEndBorders = new XlsbRecord(614);
            itrEndBorders.WriteRecord(stream);
        }

        private void WriteCellStylesXFs(DataExpStyles sStruct, Stream stream)
        {
            // Style-level formats are written before the cell formats in WriteXfs, matching the
            // call order in Write.
            ArrayList cellStyles = sStruct.CellStyleXfList;
            if (cellStyles.Count == 0)
            {
                return;
            }

            // The begin record carries the count of entries that follow.
            XlsbRecord itrCellStylesXFs =
                new XlsbRecord(626, cellStyles.Count);
            itrCellStylesXFs.WriteRecord(stream);
            for (int i = 0; i < cellStyles.Count; i++)
            {
                DataXf item = (DataXf) cellStyles[i];
                XlsbXfRecord xfRecord = new XlsbXfRecord();
                xfRecord.SetXf(item);
                xfRecord.WriteRecord(stream);
            }

            XlsbRecord itrEndCellStylesXFs = new XlsbRecord(627);
            itrEndCellStylesXFs.WriteRecord(stream);
        }

        private void WriteXfs(DataExpStyles sStruct, Stream stream)
        {
            // Cell formats use the same record type and encoding as the style formats; only the
            // list and the wrapping records differ.
            ArrayList cellXfs = sStruct.CellXfList;
            if (cellXfs.Count == 0)
            {
                return;
            }

            XlsbRecord itrXfs = new XlsbRecord(617, cellXfs.Count);
            itrXfs.WriteRecord(stream);
            for (int i = 0; i < cellXfs.Count; i++)
            {
                DataXf item = (DataXf) cellXfs[i];
                XlsbXfRecord xfRecord = new XlsbXfRecord();
                xfRecord.SetXf(item);
                xfRecord.WriteRecord(stream);
            }

            XlsbRecord itrEndCellXFs = new XlsbRecord(618);
            itrEndCellXFs.WriteRecord(stream);
        }

        private void WriteCellStyle(DataExpStyles sStruct, Stream stream)
        {
            // Named cell styles are written after both format lists, so the format entries they
            // refer to are already in the output.
            ArrayList cellStyles = sStruct.CellStyleList;
            if (cellStyles.Count == 0)
            {
                return;
            }

            XlsbRecord itrCellStyle = new XlsbRecord(619, cellStyles.Count);
            itrCellStyle.WriteRecord(stream);
            for (int i = 0; i < cellStyles.Count; i++)
            {
                DataCellStyle item = (DataCellStyle) cellStyles[i];
                XlsbStyleRecord styleRecord = new XlsbStyleRecord();
                styleRecord.SetStyle(item);
                styleRecord.WriteRecord(stream);
            }

            XlsbRecord itrEndCellStyles = new XlsbRecord(620);
            itrEndCellStyles.WriteRecord(stream);
        }

        /// <summary>
        /// Gathers the distinct styles of all conditional formats in all worksheets and sets each
        /// condition's DxfId to the style's list position plus originCount. Equal styles share one
        /// entry, compared with Equals. For example, with originCount 3, the first new style gets
        /// position 0 and DxfId 3, and a later condition with an equal style also gets DxfId 3.
        /// </summary>
        private ArrayList CollectDxfStyleList(int originCount)
        {
            ArrayList dxfStyles = new ArrayList();
            foreach (Worksheet item in workbookInfo.Workbook.Worksheets)
            {
                // Worksheets without conditional formatting add nothing and keep their conditions
                // unchanged.
                if (!item.HasConditionalFormattings)
                {
                    continue;
                }

                foreach (FormatConditionCollection formatCollection in item.m_ConditionalFormattings)
                {
                    int count = 0;
                    while (count < formatCollection.Count)
                    {
                        FormatCondition format = formatCollection[count];
                        Style curStyle = format._style;
                        // A condition without a style keeps its current DxfId and is not offset.
                        if (curStyle == null)
                        {
                            count++;
                            continue;
                        }

                        short position = -1;
                        // Linear search over the styles found so far; the loop does not stop
                        // early, so position ends on the last equal entry.
                        for (short i = 0; i < dxfStyles.Count; i++)
                        {
                            Style dxfStyle = (Style) dxfStyles[i];
                            if (curStyle.Equals(dxfStyle))
                            {
                                position = i;
                            }
                        }

                        if (position != -1)
                        {
                            format.DxfId = position;
                        }
                        else
                        {
                            // ArrayList.Add returns the new item's index, which is the position
                            // this style will have in the returned list.
                            format.DxfId = (short) dxfStyles.Add(curStyle);
                        }

                        // The offset is added in both branches, so every styled condition ends up
                        // with position plus originCount.
                        format.DxfId += (short) originCount;
                        count++;
                    }
                }
            }

            return dxfStyles;
        }

        private void WriteDxfs(Stream stream)
        {
            // These workbook-level dxfs use the record's default type and are written without the
            // 4-byte prefix that the slicer and timeline dxf sections add.
            DxfCollection dxfs = workbookInfo.Workbook.Worksheets.Dxfs;
            int count = dxfs.Count;
            // No dxfs means the section, including its begin and end records, is left out.
            if (count == 0)
            {
                return;
            }

            XlsbRecord brtBeginDxfs = new XlsbRecord(505, count);
            brtBeginDxfs.WriteRecord(stream);
            for (int i = 0; i < dxfs.Count; i++)
            {
                Style dxf = dxfs[i];
                XlsbDxfRecord dxfRecord = new XlsbDxfRecord();
                // Same border test as the slicer and timeline dxf sections: true only with
                // internal borders whose Outline is set.
                bool inlineBorder = dxf.GetInternalBorders() != null && dxf.GetInternalBorders().Outline;
                dxfRecord.SetStyle(dxf, inlineBorder, workbookInfo.Workbook);
                dxfRecord.WriteRecord(stream);
            }

            XlsbRecord brtEnDxfs = new XlsbRecord(506);
            brtEnDxfs.WriteRecord(stream);
        }
    }
}
