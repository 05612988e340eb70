/*
 * Serializes one pivot table into its own zip entry as a flat stream of binary records. Write
 * opens the entry, writes the view and location records, then calls the section helpers in a fixed
 * order, and ends with a 0x013B record. Most sections are wrapped in a begin record, which often
 * carries a count, and a matching end record, with begin and end pairs for each item nested
 * inside. Extension blocks are wrapped in an XlsbBrtFRTBeginRecord and a 0x24 record.
 * WritePivotArea and WritePivotArea14 are shared by formats, conditional formats and auto-sort
 * scopes.
 */
using System;
using Aspose.Cells.Collections;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Pivot;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    /// <summary>
    /// Writes the entry for a single PivotTable under the EntryName supplied by the XlsbEntryWriter
    /// base.
    /// </summary>
    internal class XlsbPivotTableWriter : XlsbEntryWriter
    {
        /// <summary>
        /// Source of every section written below; the writer only reads it, apart from the
        /// ValidFilters call in WriteFilters.
        /// </summary>
        private PivotTable table;

        /// <summary>
        /// Passed unchanged into the XlsbBeginSxViewRecord, the first record after the uid.
        /// </summary>
        private int _cacheId;

        internal XlsbPivotTableWriter(PivotTable table, int cacheId)
            : base()
        {
            this.table = table;
            _cacheId = cacheId;
        }

        /// <summary>
        /// If the workbook's interrupt monitor reports an interrupt, this returns before InitEntry,
        /// so no entry is created at all. The call order below is the record order in the output,
        /// so moving a call moves that section within the entry.
        /// </summary>
        internal override void Write(ZipOutputStream stream)
        {
            if (this.table.Workbook.m_InterruptMonitor.CheckInterrupt())
            {
                return;
            }

            // The entry must be started before any record, because every helper writes straight to
            // the stream.
            PalXmlStreamUtil.InitEntry(EntryName, stream);

            XlsbWorksheetWriter.WriteUId(stream, this.table._uid);

            XlsbBeginSxViewRecord view = new XlsbBeginSxViewRecord(this.table, _cacheId);
            view.WriteRecord(stream);

            XlsbBeginSxLocationRecord location = new XlsbBeginSxLocationRecord(this.table);
            location.WriteRecord(stream);


            // A record with no payload written between the location record and the field sections.
            var sxPIReqRecord = new XlsbRecord(0x0139);
            sxPIReqRecord.WriteRecord(stream);

            WriteBaseFields(stream);

            WriteRowFields(stream);

            WriteRowItems(stream);

            WriteColFields(stream);

            WriteColItems(stream);

            WritePageFields(stream);

            WriteDataFields(stream);

            WriteFormats(stream);

            WriteCondFmts(stream);

            WritePivotHierarchies(stream);

            WriteTableStyleClient(stream);

            // Row and column hierarchy usages use begin ids 0x140 and 0x142; the helper derives
            // each end id by adding one.
            WriteRowColumnHierarchiesUsages(stream, table._rowHierarchies, 0x140);

            WriteRowColumnHierarchiesUsages(stream, table._columnHierarchies, 0x142);

            WriteFilters(stream);

            WriteSxViewExt(stream);

            WriteUISettings(stream);

            WritepivotTableDefinition16(stream);

            var pvtvRecord = new XlsbRecord(0x013B);
            pvtvRecord.WriteRecord(stream);
        }

        /// <summary>
        /// A null hierarchy list writes nothing, but an empty list still writes the 0x13C begin
        /// record with count 0 and the 0x13D end. For each hierarchy the order is its own record,
        /// member properties, members, extension, then 0x13F.
        /// </summary>
        private void WritePivotHierarchies(System.IO.Stream stream)
        {
            var hierarchies = table._pivotHierarchies;
            if (hierarchies == null)
            {
                return;
            }
            XlsbRecord.WriteBeginCountRecord(0x13C, hierarchies.Count, 4, stream);

            foreach (PivotHierarchy hierarchy in hierarchies)
            {
                BrtBeginSXTHRecord hierarchyRecord = new BrtBeginSXTHRecord(hierarchy);
                hierarchyRecord.WriteRecord(stream);

                WriteHierarchyMemberProperties(stream, hierarchy);

                WriteHierarchyMembers(stream, hierarchy);

                WritePivotHierarchyExt(stream, hierarchy);
                XlsbRecord.WriteHeaderRecord(0x13F, stream);
            }
            XlsbRecord.WriteHeaderRecord(0x13D, stream);
        }

        /// <summary>
        /// Only HasExt14 produces output, so a hierarchy with HasExt true but HasExt14 false writes
        /// nothing. The block is an FRT begin, a 0x410 count record holding 1, and 0x24.
        /// </summary>
        private void WritePivotHierarchyExt(System.IO.Stream stream, PivotHierarchy hierarchy)
        {
            if (!hierarchy.HasExt) return;

            if (hierarchy.HasExt14)
            {
                XlsbBrtFRTBeginRecord beginRecord = new XlsbBrtFRTBeginRecord();
                beginRecord.WriteRecord(stream);

                XlsbRecord.WriteBeginCountRecord(0x410, 1, 1, stream);

                XlsbRecord endHeader = new XlsbRecord(0x24);
                endHeader.WriteRecord(stream);
            }
        }

        /// <summary>
        /// A null array writes nothing, and an empty one writes only the 0x144 begin and 0x145 end.
        /// Each entry's integer value is carried in its own 0x29C record, closed by 0x147.
        /// </summary>
        private void WriteHierarchyMemberProperties(System.IO.Stream stream, PivotHierarchy hierarchy)
        {
            var memberProerties = hierarchy.MemberProperties;
            if (memberProerties == null)
                return;

            XlsbRecord.WriteBeginCountRecord(0x144, memberProerties.Length, 4, stream);
            for (int i = 0; i < memberProerties.Length; i++)
            {
                XlsbRecord.WriteBeginCountRecord(0x29C, memberProerties[i], 4, stream);
                XlsbRecord.WriteHeaderRecord(0x147, stream);
            }
            XlsbRecord.WriteHeaderRecord(0x145, stream);
        }

        /// <summary>
        /// A null Members array writes nothing at all, not even the begin bytes.
        /// </summary>
        private void WriteHierarchyMembers(System.IO.Stream stream, PivotHierarchy hierarchy)
        {
            if (hierarchy.Members == null)
                return;

            // Raw bytes written without a record class. The first three bytes are fixed, bytes 3
            // to 6 receive the member count and bytes 7 to 10 receive mpLevel, in BitConverter
            // byte order. For example, 2 members at level 1 give 02 00 00 00 then 01 00 00 00 on a
            // little-endian machine.
            byte[] buffer = new byte[] { 0xc8, 0x2, 0x08, 0x04, 0,0,0,0, 0,0,0 };
            Array.Copy(BitConverter.GetBytes(hierarchy.Members.Length), 0, buffer, 3, 4);
            Array.Copy(BitConverter.GetBytes(hierarchy.mpLevel), 0, buffer, 7, 4);
            stream.Write(buffer, 0, buffer.Length);

            // Each member string goes out as a 0x14A wide-string record followed by a 0x14B
            // record; after all members comes 0x149.
            foreach (string memeber in hierarchy.Members)
            {
                XlsbRecord.WriteXLWideStringRecord(0x14A, memeber, stream);

                XlsbRecord.WriteHeaderRecord(0x14B, stream);
            }

            XlsbRecord.WriteHeaderRecord(0x149, stream);

        }

        /// <summary>
        /// Nothing is written when the table has no UI settings. Otherwise an FRT begin built with
        /// (0x3, 0xf) opens a block holding the settings record and one active-item record per
        /// entity. A null entity list just leaves the block without items.
        /// </summary>
        internal void WriteUISettings(System.IO.Stream stream)
        {
            var uiSettings = this.table._UiSettings;
            if (uiSettings == null)
                return;

            XlsbBrtFRTBeginRecord FRTRevisionSessionPivotTableItemUiState = new XlsbBrtFRTBeginRecord(0x3, 0xf);

            FRTRevisionSessionPivotTableItemUiState.WriteRecord(stream);

            BrtBeginPivotTableUISettingsRecord SxMultipleConsolidationInfo = new BrtBeginPivotTableUISettingsRecord(uiSettings);
            SxMultipleConsolidationInfo.WriteRecord(stream);

            if (uiSettings._entities != null)
            {
                foreach (FieldListActiveTabTopLevelEntity item in uiSettings._entities)
                {
                    BrtFieldListActiveItemRecord record = new BrtFieldListActiveItemRecord(item);
                    record.WriteRecord(stream);
                }
            }

            // 0x819 closes the settings record, and the following 0x24 closes the FRT block opened
            // above.
            XlsbRecord.WriteHeaderRecord(0x819, stream);

            XlsbRecord.WriteHeaderRecord(0x24, stream);

        }

        /// <summary>
        /// Written for every table, unlike the other extension blocks, which depend on flags or
        /// null checks.
        /// </summary>
        internal void WritepivotTableDefinition16(System.IO.Stream stream)
        {
            XlsbBrtFRTBeginRecord fex = new XlsbBrtFRTBeginRecord(0x03, 0x11);
            fex.WriteRecord(stream);

            // The three defaults map to bits 0, 8 and 16. For example, subtotals enabled plus
            // blank rows gives 0x1 | 0x10000 = 0x10001, which is passed as the value of the 5000
            // record with 3 as the third argument.
            int opFlags = 0;
            if (table._sxView.EnabledSubtotalsDefault) opFlags |= (1);
            if (table._sxView.SubtotalsOnTopDefault) opFlags |= (0x100);
            if (table._sxView.InsertBlankRowDefault) opFlags |= (0x10000);

            XlsbRecord.WriteBeginCountRecord(5000, opFlags, 3, stream);

            XlsbRecord.WriteHeaderRecord(5001, stream);

            XlsbRecord.WriteHeaderRecord(0x24, stream);
        }

        /// <summary>
        /// A null array writes nothing. The end id is always the caller's begin id plus one, so
        /// 0x140 is closed by 0x141 and 0x142 by 0x143.
        /// </summary>
        private void WriteRowColumnHierarchiesUsages(System.IO.Stream stream, int[] arr, int id)
        {
            if (arr == null) return;

            BrtBeginSXTHRwColsRecord record = new BrtBeginSXTHRwColsRecord(id, arr);
            record.WriteRecord(stream);

            XlsbRecord.WriteHeaderRecord(id + 1, stream);
        }

        /// <summary>
        /// An empty row field collection writes no records. Column fields reuse the same record
        /// class with ids 0x137 and 0x138 in WriteColFields.
        /// </summary>
        internal void WriteRowFields(System.IO.Stream stream)
        {
            PivotFieldCollection rowFields = this.table.RowFields;

            if (rowFields.Count == 0)
            {
                return;
            }

            XlsbBeginISxVDRwsRecord rwsRecord = new XlsbBeginISxVDRwsRecord(0x135, rowFields);
            rwsRecord.WriteRecord(stream);

            var rwsEndRecord = new XlsbRecord(0x0136);
            rwsEndRecord.WriteRecord(stream);
        }

        /// <summary>
        /// A null or empty row line list writes nothing. Otherwise the 0x12b begin record carries
        /// the line count, and each line's _sxli array is written through WriteItem.
        /// </summary>
        internal void WriteRowItems(System.IO.Stream stream)
        {
            var rowlines = table._rowSxLi;
            if (rowlines == null)
            {
                return;
            }
            int count = rowlines.Count;
            if (count == 0) { return; }

            XlsbRecord beginHeader = new XlsbRecord(0x12b, count);
            beginHeader.WriteRecord(stream);

            for (int i = 0; i < count; i++)
            {
                int[] rowItem = rowlines[i]._sxli;
                this.WriteItem(stream, rowItem);
            }

            var endHeader = new XlsbRecord(0x12c);
            endHeader.WriteRecord(stream);
        }

        /// <summary>
        /// Shared by row and column lines: each item gets an XlsbBeginSxLiRecord and a 0x12a close,
        /// with an optional extra record pair in between.
        /// </summary>
        private void WriteItem(System.IO.Stream stream, int[] item)
        {
            var rowItemRecord = new XlsbBeginSxLiRecord(item);
            rowItemRecord.WriteRecord(stream);

            // Because || short-circuits, item[2] is read only when the array has exactly four
            // entries. For example, {3, x, 3, y} needs no extra record, while {3, x, 4, y} or any
            // array of another length writes the XlsbBeginISxVisRecord and its 0x185 close.
            if (item.Length != 4 || item[2] - item[0] != 0)
            {
                var rowItemEXTRecord = new XlsbBeginISxVisRecord(item);
                rowItemEXTRecord.WriteRecord(stream);

                var rowItemExtEnd = new XlsbRecord(0x185);
                rowItemExtEnd.WriteRecord(stream);
            }

            var rowItemEndRecord = new XlsbRecord(0x12a);
            rowItemEndRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Same shape as WriteRowFields, but with column ids 0x137 and 0x138; an empty collection
        /// writes nothing.
        /// </summary>
        private void WriteColFields(System.IO.Stream stream)
        {
            PivotFieldCollection colFields = this.table.ColumnFields;
            if (colFields.Count == 0)
            {
                return;
            }

            XlsbBeginISxVDRwsRecord cwsRecord = new XlsbBeginISxVDRwsRecord(0x137, colFields);
            cwsRecord.WriteRecord(stream);

            var cwsEndRecord = new XlsbRecord(0x138);
            cwsEndRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Mirrors WriteRowItems with ids 0x12d and 0x12e. The column lines go through the same
        /// WriteItem, so the same extra-record rule applies.
        /// </summary>
        internal void WriteColItems(System.IO.Stream stream)
        {
            var colLines = table._columnSxLi;
            if (colLines == null)
            {
                return;
            }
            int count = colLines.Count;
            if (count == 0) { return; }

            XlsbRecord beginHeader = new XlsbRecord(0x12d, count);
            beginHeader.WriteRecord(stream);

            for (int i = 0; i < count; i++)
            {
                int[] rowItem = colLines[i]._sxli;
                this.WriteItem(stream, rowItem);
            }

            var endHeader = new XlsbRecord(0x12e);
            endHeader.WriteRecord(stream);
        }

        /// <summary>
        /// An empty data field collection writes nothing. Each data field is written as its
        /// XlsbBeginSxDiRecord, then any extensions read from its _sxDi, then 0x126, all inside
        /// 0x127 (with the count) and 0x128.
        /// </summary>
        internal void WriteDataFields(System.IO.Stream stream)
        {
            PivotFieldCollection dataFields = this.table.DataFields;
            int count = dataFields.Count;
            if (count == 0) { return; }
            XlsbRecord beginHeader = new XlsbRecord(0x127, count);
            beginHeader.WriteRecord(stream);

            for (int i = 0; i < count; i++)
            {
                PivotField field = dataFields[i];
                SxDI field_sxDi = field._sxDi;

                XlsbBeginSxDiRecord sxDiRecord = new XlsbBeginSxDiRecord(field);
                sxDiRecord.WriteRecord(stream);

                WriteDataFieldExt(stream, field_sxDi);

                XlsbRecord dataFieldItemEnd = new XlsbRecord(0x126);
                dataFieldItemEnd.WriteRecord(stream);
            }

            XlsbRecord dataFieldEnd = new XlsbRecord(0x128);
            dataFieldEnd.WriteRecord(stream);
        }

        /// <summary>
        /// The two extensions are independent, so a data field can get both blocks, the 14 block
        /// first. The 14 block uses a default FRT begin and BrtSXDI14Record. The 15 block uses an
        /// FRT begin built with (0x3, 0xF) and a 0x858 record holding 1.
        /// </summary>
        private void WriteDataFieldExt(System.IO.Stream stream, SxDI sxDi)
        {
            if (sxDi.HasExt14)
            {
                XlsbBrtFRTBeginRecord beginRecord = new XlsbBrtFRTBeginRecord();
                beginRecord.WriteRecord(stream);

                BrtSXDI14Record record = new BrtSXDI14Record(sxDi);
                record.WriteRecord(stream);

                XlsbRecord endHeader = new XlsbRecord(0x24);
                endHeader.WriteRecord(stream);

            }
            if (sxDi.HasExt15)
            {
                XlsbBrtFRTBeginRecord so = new XlsbBrtFRTBeginRecord(0x3, 0xF);
                so.WriteRecord(stream);

                XlsbRecord.WriteBeginCountRecord(0x858, 1, 1, stream);

                var fe = new XlsbRecord(0x24);
                fe.WriteRecord(stream);
            }
        }

        /// <summary>
        /// An empty page field collection writes nothing. Each field becomes an XlsbBeginSxPiRecord
        /// closed by 0x122, inside 0x123 (with the count) and 0x124.
        /// </summary>
        internal void WritePageFields(System.IO.Stream stream)
        {
            PivotFieldCollection pageFields = this.table.PageFields;
            int count = pageFields.Count;
            if (count == 0) { return; }
            XlsbRecord beginHeader = new XlsbRecord(0x123, count);
            beginHeader.WriteRecord(stream);
            for (int i = 0; i < count; i++)
            {
                PivotField field = pageFields[i];
                XlsbBeginSxPiRecord sxPiRecord = new XlsbBeginSxPiRecord(field);
                sxPiRecord.WriteRecord(stream);

                XlsbRecord pageItemEnd = new XlsbRecord(0x122);
                pageItemEnd.WriteRecord(stream);
            }
            XlsbRecord pageFieldEnd = new XlsbRecord(0x124);
            pageFieldEnd.WriteRecord(stream);
        }

        /// <summary>
        /// A null or empty format collection writes nothing.
        /// </summary>
        internal void WriteFormats(System.IO.Stream stream)
        {
            PivotTableFormatCollection formats = this.table._formats;

            if (formats == null || formats.Count == 0)
            {
                return;
            }

            XlsbRecord record = null;
            // The begin record carries formats.Count, and the loop below writes records only for
            // formats whose _PivotArea is not null.
            record = new XlsbRecord(0x131, formats.Count);
            record.WriteRecord(stream);

            PivotTableFormat format = null;
            XlsbBrtBeginSXFormatRecord formatRecord = null;
            for (int i = 0; i < formats.Count; i++)
            {
                format = formats[i];
                // Each written format is its XlsbBrtBeginSXFormatRecord, its pivot area through
                // WritePivotArea, and a 0x130 close.
                if (format._PivotArea != null)
                {
                    formatRecord = new XlsbBrtBeginSXFormatRecord(format);
                    formatRecord.WriteRecord(stream);

                    WritePivotArea(format._PivotArea, stream);

                    record = new XlsbRecord(0x130);
                    record.WriteRecord(stream);
                }
            }


            record = new XlsbRecord(0x132);
            record.WriteRecord(stream);

        }

        /// <summary>
        /// Writes only the conditional formats that are not x14 ones; the x14 ones are written
        /// later inside WriteSxViewExt by WriteCondFmts14. A null or empty collection writes
        /// nothing.
        /// </summary>
        internal void WriteCondFmts(System.IO.Stream stream)
        {
            PivotConditionalFormatCollection condFmts = this.table.ConditionalFormats;

            if (condFmts == null || condFmts.Count == 0)
            {
                return;
            }
            var count14 = PivotUtil.CountOfX14PivotConditionalFormats(condFmts);
            var count = condFmts.Count;


            // For example, 5 conditional formats of which PivotUtil counts 2 as x14 give count15 =
            // 3 for the 0x230 begin record. If every format is x14, count15 is 0 and this section
            // is skipped.
            int count15 = count - count14;
            if (count15 < 1) return;

            XlsbRecord record = null;
            record = new XlsbRecord(0x230, count15);
            record.WriteRecord(stream);

            PivotConditionalFormat condFmt = null;
            XlsbBrtBeginSXCondFmtRecord condFmtRecord = null;
            for (int i = 0; i < count; i++)
            {
                condFmt = condFmts[i];

                var rules = condFmt._fcs;
                // Formats with no rule collection, or whose rules report x14 formatting when
                // queried with false, are left for the x14 section or skipped.
                if (rules == null || rules.HasX14ConditionalFormatting(false))
                {
                    continue;
                }

                condFmtRecord = new XlsbBrtBeginSXCondFmtRecord(condFmt);
                condFmtRecord.WriteRecord(stream);

                if (condFmt._pivotAreas == null || condFmt._pivotAreas.Count == 0)
                {
                    continue;
                }
                // The 0x281 record carries the full _pivotAreas count; null entries in the list
                // are skipped by the loop and write no rule.
                record = new XlsbRecord(0x281, condFmt._pivotAreas.Count);
                record.WriteRecord(stream);

                for (int j = 0; j < condFmt._pivotAreas.Count; j++)
                {
                    if (condFmt._pivotAreas[j] != null)
                    {
                        WritePivotArea(condFmt._pivotAreas[j], stream);
                    }
                }

                // 0x282 closes the pivot-area list, and 0x22F closes this conditional format;
                // 0x231 after the loop closes the whole section.
                record = new XlsbRecord(0x282);
                record.WriteRecord(stream);

                record = new XlsbRecord(0x22F);
                record.WriteRecord(stream);
            }


            record = new XlsbRecord(0x231);
            record.WriteRecord(stream);
        }

        /// <summary>
        /// Written for every table; the record is built from the table itself.
        /// </summary>
        internal void WriteTableStyleClient(System.IO.Stream stream)
        {
            XlsbBrtTableStyleClientRecord record = new XlsbBrtTableStyleClientRecord(this.table);
            record.WriteRecord(stream);
        }

        /// <summary>
        /// ValidFilters is called before PivotFilters is read. The filter list is then checked for
        /// null or empty, in which case nothing is written.
        /// </summary>
        internal void WriteFilters(System.IO.Stream stream)
        {
            this.table.ValidFilters();
            if (this.table.PivotFilters == null || this.table.PivotFilters.Count == 0)
            {
                return;
            }

            XlsbRecord record = new XlsbRecord(0x257, this.table.PivotFilters.Count);
            record.WriteRecord(stream);

            // Each filter is written as its XlsbBrtBeginSXFILTERRecord, then its AutoFilter via
            // the worksheet writer if it has one, then an optional X15 block, then 0x25A. The loop
            // is wrapped by 0x257 (with the count) and 0x258.
            for (int i = 0; i < this.table.PivotFilters.Count; i++)
            {
                PivotFilter pivotFilter = this.table.PivotFilters[i];
                XlsbBrtBeginSXFILTERRecord pivotFieldRecord = new XlsbBrtBeginSXFILTERRecord(pivotFilter);
                pivotFieldRecord.WriteRecord(stream);

                if (pivotFilter.m_AutoFilter != null)
                {
                    XlsbWorksheetWriter.WriteAutoFilter(pivotFilter.m_AutoFilter, stream);
                }

                // The X15 block is an FRT begin built with (0x3, 0xf), a 0x81F record holding 1,
                // and 0x24.
                if (pivotFilter.HasX15)
                {
                    XlsbBrtFRTBeginRecord beginRecord = new XlsbBrtFRTBeginRecord(0x3, 0xf);
                    beginRecord.WriteRecord(stream);

                    XlsbRecord.WriteBeginCountRecord(0x81F, 1, 1, stream);

                    XlsbRecord.WriteHeaderRecord(0x24, stream);
                }

                record = new XlsbRecord(0x25A);
                record.WriteRecord(stream);

            }

            record = new XlsbRecord(0x258);
            record.WriteRecord(stream);
        }

        /// <summary>
        /// Written for every table. The x14 conditional formats are nested here, between the
        /// sxview14 record and its 0x427 close, before the 0x24 that ends the FRT block.
        /// </summary>
        internal void WriteSxViewExt(System.IO.Stream stream)
        {
            XlsbBrtFRTBeginRecord brt = new XlsbBrtFRTBeginRecord();
            brt.WriteRecord(stream);

            XlsbBrtBeginSxview14Record record = new XlsbBrtBeginSxview14Record(this.table);
            record.WriteRecord(stream);

            WriteCondFmts14(stream);

            XlsbRecord headerRecord = new XlsbRecord(0x427);
            headerRecord.WriteRecord(stream);

            XlsbRecord frtEnd = new XlsbRecord(0x24);
            frtEnd.WriteRecord(stream);
        }

        /// <summary>
        /// Counterpart of WriteCondFmts: it selects formats whose rules report x14 formatting when
        /// queried with true. It writes nothing when the collection is null, empty or holds no x14
        /// formats.
        /// </summary>
        internal void WriteCondFmts14(System.IO.Stream stream)
        {
            PivotConditionalFormatCollection condFmts = this.table.ConditionalFormats;

            if (condFmts == null || condFmts.Count == 0)
            {
                return;
            }
            var count14 = PivotUtil.CountOfX14PivotConditionalFormats(condFmts);
            var count = condFmts.Count;


            if (count14 < 1) return;

            XlsbRecord record = null;
            // The begin record carries count14, the PivotUtil count, not the number of formats
            // that pass the check in the loop.
            XlsbBrtBeginSXConFmts14Record brt = new XlsbBrtBeginSXConFmts14Record(count14);
            brt.WriteRecord(stream);

            PivotConditionalFormat condFmt = null;
            XlsbBrtBeginSXCondFmt14Record condFmtRecord = null;
            XlsbBrtBeginSxrules14Record rulesRecord = null;
            for (int i = 0; i < count; i++)
            {
                condFmt = condFmts[i];

                var rules = condFmt._fcs;
                if (rules == null || !rules.HasX14ConditionalFormatting(true))
                {
                    continue;
                }

                condFmtRecord = new XlsbBrtBeginSXCondFmt14Record(condFmt);
                condFmtRecord.WriteRecord(stream);

                if (condFmt._pivotAreas == null || condFmt._pivotAreas.Count == 0)
                {
                    continue;
                }
                // The rules record carries the full _pivotAreas count; null entries are skipped
                // and write nothing.
                rulesRecord = new XlsbBrtBeginSxrules14Record(condFmt._pivotAreas.Count);
                rulesRecord.WriteRecord(stream);

                for (int j = 0; j < condFmt._pivotAreas.Count; j++)
                {
                    if (condFmt._pivotAreas[j] != null)
                    {
                        WritePivotArea14(condFmt._pivotAreas[j], stream);
                    }
                }

                // 0x488 closes the rule list, 0x47C closes this conditional format, and 0x47E
                // after the loop closes the section.
                record = new XlsbRecord(0x488);
                record.WriteRecord(stream);

                record = new XlsbRecord(0x47C);
                record.WriteRecord(stream);
            }


            record = new XlsbRecord(0x47E);
            record.WriteRecord(stream);
        }

        /// <summary>
        /// Same structure as WritePivotArea but with the 14 record classes and ids. These are a
        /// rule record, an optional filter list, item records closed by 0x490, filter closes 0x48E,
        /// the list close 0x48C, and the rule close 0x48A, which is always written.
        /// </summary>
        internal void WritePivotArea14(PivotArea rule, System.IO.Stream stream)
        {
            XlsbBrtBeginPRule14Record brt = new XlsbBrtBeginPRule14Record(rule);
            brt.WriteRecord(stream);

            if (rule._filters != null && rule._filters.Count > 0)
            {
                // The filter list is written only when the rule has at least one filter; its begin
                // record is built from the filter count.
                XlsbBrtBeginPRFilters14Record prFilterBrt = new XlsbBrtBeginPRFilters14Record(rule._filters.Count);
                prFilterBrt.WriteRecord(stream);

                XlsbBrtBeginPRFilter14Record prf = null;
                XlsbRecord erPRFilter = null;
                XlsbRecord erPRFItem = null;
                XlsbBrtBeginPRFItem14Record prfi = null;
                PivotAreaFilter areaFilter = null;
                IntArrayList indexes = null;

                for (int i = 0; i < rule._filters.Count; i++)
                {
                    areaFilter = rule._filters[i];

                    prf = new XlsbBrtBeginPRFilter14Record(areaFilter);
                    prf.WriteRecord(stream);

                    indexes = areaFilter.ItemIndexes;
                    // One item record is written per entry in ItemIndexes, so a filter with no
                    // indexes writes only its begin record and 0x48E.
                    for (int j = 0; j < indexes.Count; j++)
                    {
                        prfi = new XlsbBrtBeginPRFItem14Record(indexes[j]);
                        prfi.WriteRecord(stream);

                        erPRFItem = new XlsbRecord(0x490);
                        erPRFItem.WriteRecord(stream);
                    }

                    erPRFilter = new XlsbRecord(0x48E);
                    erPRFilter.WriteRecord(stream);
                }

                XlsbRecord erPRFilters = new XlsbRecord(0x48C);
                erPRFilters.WriteRecord(stream);
            }

            XlsbRecord er = new XlsbRecord(0x48A);
            er.WriteRecord(stream);
        }

        /// <summary>
        /// Writes a pivot area for formats, non-x14 conditional formats and auto-sort scopes. The
        /// rule record is always closed by 0xF8, whether or not it has filters.
        /// </summary>
        internal void WritePivotArea(PivotArea rule, System.IO.Stream stream)
        {
            XlsbBrtBeginPRuleRecord brt = new XlsbBrtBeginPRuleRecord(rule);
            brt.WriteRecord(stream);

            if (rule._filters != null && rule._filters.Count > 0)
            {
                // Unlike the 14 variant, the filter-list begin record is built from the whole rule
                // rather than from the filter count.
                XlsbBrtBeginPRFiltersRecord prFilterBrt = new XlsbBrtBeginPRFiltersRecord(rule);
                prFilterBrt.WriteRecord(stream);

                XlsbBrtBeginPRFilterRecord prf = null;
                XlsbRecord erPRFilter = null;
                XlsbRecord erPRFItem = null;
                XlsbBrtBeginPRFItemRecord prfi = null;
                PivotAreaFilter areaFilter = null;
                IntArrayList indexes = null;

                for (int i = 0; i < rule._filters.Count; i++)
                {
                    areaFilter = rule._filters[i];

                    prf = new XlsbBrtBeginPRFilterRecord(areaFilter);
                    prf.WriteRecord(stream);

                    indexes = areaFilter.ItemIndexes;
                    // Each item index becomes an XlsbBrtBeginPRFItemRecord closed by 0x17F, and
                    // each filter is closed by 0xFC; 0xFA closes the list.
                    for (int j = 0; j < indexes.Count; j++)
                    {
                        prfi = new XlsbBrtBeginPRFItemRecord(indexes[j]);
                        prfi.WriteRecord(stream);

                        erPRFItem = new XlsbRecord(0x17F);
                        erPRFItem.WriteRecord(stream);
                    }

                    erPRFilter = new XlsbRecord(0xFC);
                    erPRFilter.WriteRecord(stream);
                }

                XlsbRecord erPRFilters = new XlsbRecord(0xFA);
                erPRFilters.WriteRecord(stream);
            }

            XlsbRecord er = new XlsbRecord(0xF8);
            er.WriteRecord(stream);
        }

        /// <summary>
        /// Written even when there are no base fields, as a 0x11F begin with count 0 and the 0x120
        /// end. For each field the order is its record, items, auto-sort scope, extension, then
        /// 0x11E.
        /// </summary>
        internal void WriteBaseFields(System.IO.Stream stream)
        {
            XlsbRecord beginVDRecord = new XlsbRecord(0x11F, this.table.BaseFields.Count);
            beginVDRecord.WriteRecord(stream);

            foreach (PivotField field in this.table.BaseFields.InnerList)
            {
                XlsbBeginSxVDRecord pivotFieldRecord = new XlsbBeginSxVDRecord(field);
                pivotFieldRecord.WriteRecord(stream);

                WritePivotFieldItems(field, stream);

                WriteAutoSortScope(field, stream);

                WritePivotFieldExt(field, stream);

                XlsbRecord pivotFieldEndRecord = new XlsbRecord(0x11E);
                pivotFieldEndRecord.WriteRecord(stream);
            }

            XlsbRecord endVDRecord = new XlsbRecord(0x120);
            endVDRecord.WriteRecord(stream);
        }

        /// <summary>
        /// Fields without the 14 extension write nothing. Otherwise the XlsbBrtSXVD14Record is
        /// wrapped in a default FRT begin and 0x24.
        /// </summary>
        internal void WritePivotFieldExt(PivotField field, System.IO.Stream stream)
        {
            if (!field.HasSxVdExt14)
            {
                return;
            }

            XlsbBrtFRTBeginRecord beginRecord = new XlsbBrtFRTBeginRecord();
            beginRecord.WriteRecord(stream);

            XlsbBrtSXVD14Record record = new XlsbBrtSXVD14Record(field);
            record.WriteRecord(stream);

            XlsbRecord endHeader = new XlsbRecord(0x24);
            endHeader.WriteRecord(stream);
        }

        /// <summary>
        /// A null auto-sort scope rule writes nothing. Otherwise the rule goes between 0x1CB and
        /// 0x1CC through the shared WritePivotArea.
        /// </summary>
        internal void WriteAutoSortScope(PivotField field, System.IO.Stream stream)
        {
            var area = field._sxVd._AutoSortScopeRule;

            if (area == null)
            {
                return;
            }

            var popOSSCOPE = new XlsbRecord(0x1CB);
            popOSSCOPE.WriteRecord(stream);

            if (area != null)
            {
                this.WritePivotArea(area, stream);
            }

            var popOSSCOPEEnd = new XlsbRecord(0x1CC);
            popOSSCOPEEnd.WriteRecord(stream);
        }

        /// <summary>
        /// A field with no items writes no item section, even if it has subtotals. The begin count
        /// from GetItemCounts includes the subtotal items written after the regular ones.
        /// </summary>
        internal void WritePivotFieldItems(PivotField field, System.IO.Stream stream)
        {
            if (field._pivotItems == null || field._pivotItems.Count == 0)
            {
                return;
            }

            int count = GetItemCounts(field);
            XlsbRecord beginHeader = new XlsbRecord(0x11B, count);
            beginHeader.WriteRecord(stream);

            // Removes the single auto-subtotal slot from the count. The Math.Min below then limits
            // the loop to real items, because the count also holds one slot per explicit subtotal
            // bit.
            int otherItemCount = 0;
            if (field.IsAutoSubtotals)
            {
                otherItemCount = count - 1;
            }
            else
            {
                otherItemCount = count;
            }

            otherItemCount = Math.Min(otherItemCount, field._pivotItems.Count);

            for (int i = 0; i < otherItemCount; i++)
            {
                PivotItem item = field._pivotItems[i];
                // Items whose Index is -1 write no records.
                if (item.Index == -1)
                {
                    continue;
                }
                XlsbBeginSxVIRecord pvitemRecord = new XlsbBeginSxVIRecord(item);
                pvitemRecord.WriteRecord(stream);

                XlsbRecord pvItemEndRecord = new XlsbRecord(0x119);
                pvItemEndRecord.WriteRecord(stream);
            }

            // Auto subtotals add one item record built from the flag. Otherwise, unless the field
            // reports no subtotals, one item record is added for each subtotal bit set in
            // _subtotalType.
            if (field.IsAutoSubtotals)
            {
                XlsbBeginSxVIRecord record = new XlsbBeginSxVIRecord(field.IsAutoSubtotals);
                record.WriteRecord(stream);

                XlsbRecord pvItemEndRecord = new XlsbRecord(0x119);
                pvItemEndRecord.WriteRecord(stream);
            }
            else if (!field.GetSubtotals(PivotFieldSubtotalType.None))
            {
                ushort subtotalType = field._sxVd._subtotalType;

                // Bits 1 to 13 are checked and bit 0 is ignored. Each set bit i becomes the
                // PivotFieldSubtotalType 1 << i and is mapped to a byte by XlsbUtil. For example,
                // _subtotalType 0x000A gives records for bits 1 and 3.
                for (int i = 1; i < 14; i++)
                {
                    if ((subtotalType >> i & 0x1) != 0)
                    {
                        PivotFieldSubtotalType type = (PivotFieldSubtotalType)(1 << i);
                        byte t = XlsbUtil.SetFieldSubtotalType(type);
                        XlsbBeginSxVIRecord record = new XlsbBeginSxVIRecord(t);
                        record.WriteRecord(stream);

                        XlsbRecord pvItemEndRecord = new XlsbRecord(0x119);
                        pvItemEndRecord.WriteRecord(stream);
                    }
                }
            }


            XlsbRecord endHeader = new XlsbRecord(0x11C);
            endHeader.WriteRecord(stream);
        }

        /// <summary>
        /// Must count subtotals exactly as WritePivotFieldItems writes them, using the same bit
        /// range 1 to 13, or the begin count will not match the records written. For example, 4
        /// items with _subtotalType 0x000A and no auto subtotals gives 4 + 2 = 6, and 4 items with
        /// auto subtotals gives 5. Callers must ensure _pivotItems is not null.
        /// </summary>
        private int GetItemCounts(PivotField field)
        {
            int count = field._pivotItems.Count;

            if (field.IsAutoSubtotals)
            {
                count++;
            }
            else if (!field.GetSubtotals(PivotFieldSubtotalType.None))
            {
                ushort subtotalType = field._sxVd._subtotalType;

                for (int i = 1; i < 14; i++)
                {
                    if ((subtotalType >> i & 0x1) != 0)
                    {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
