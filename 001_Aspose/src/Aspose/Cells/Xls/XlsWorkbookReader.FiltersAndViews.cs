/*
 * Decodes worksheet-level BIFF8 records into the object model: filter columns in both the older
 * and the extended layout, background bitmap chunks, the sheet code name, selections, custom
 * workbook and sheet views, and extended conditional formatting with its differential styles. Each
 * reader loads a record body into the shared recordData buffer with ReadRecordData and then
 * decodes little-endian fields at fixed offsets. The shared id, length, tempData and TOffset
 * fields carry state between the helpers. Several readers peek at the next record id and seek back
 * two bytes when it is not theirs, so the caller's record loop reads that record next.
 * ReadCustomSheetView runs its own sub-record loop and reuses ReadFilter, ReadSelectionRecords and
 * the page setup readers to fill a view instead of the sheet.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Plugins;
using Aspose.Cells.Tables;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Represents BIFF8 specific Workbook reader.
    /// </summary>
    internal partial class XlsWorkbookReader : CellsDataImportBinary
    {
        #region method

        /// <summary>
        /// Decodes one filter column from recordData starting at offset. The column index is at
        /// offset and the option word at offset+2, followed by two 10-byte condition blocks at
        /// offset+4 and offset+14. String criteria follow both blocks. The return value is the
        /// position after the last string read, or offset+24 when neither condition is a string.
        /// For example, with offset 0 the blocks sit at 4 and 14 and any strings start at 24.
        /// </summary>
        private int ReadFilter(int offset, AutoFilter autoFilter)
        {
            FilterColumn2003 fc = null;
            // Both condition strings come after the fixed part, so they share one cursor. The
            // second string is read from wherever the first one ended, and TOffset passes the
            // cursor into Read16BitString and back out.
            int offset00 = offset + 24; //Store 16Bits text offset for condition process

            // The finally block hands what has been decoded to FinallyFilter, so the column is
            // registered even when a later read throws. The exception still propagates to the
            // caller.
            try
            {
                UInt16 col = BitConverter.ToUInt16(recordData, offset);

                fc = new FilterColumn2003(col);

                fc.Option = BitConverter.ToUInt16(recordData, offset + 2);

                offset += 4;

                bool isBreak = false, isFormula = false;
                // The first byte of a condition block selects how its value is stored. 0 sets
                // isBreak and no operator is read. 2 is an RK number at +2, 4 is a double at +2, 6
                // is a string whose length byte is at +6, and 8 is a boolean or error. 0xC and 0xD
                // fix the operator directly and mark the condition as a formula.
                switch (recordData[offset])
                {
                    case 0:
                        isBreak = true;
                        break;
                    case 2:
                        fc.Criteria1 = RKHelper.ToDouble(recordData, offset + 2);

                        break;
                    case 4:
                        fc.Criteria1 = BitConverter.ToDouble(recordData, offset + 2);

                        break;
                    case 6:
                        // Only the character count comes from the block; the characters themselves
                        // are read at the shared string cursor.
                        int len = recordData[offset + 6];

                        TOffset[0] = offset00;
                        fc.Criteria1 = Read16BitString(recordData, TOffset, len);
                        offset00 = TOffset[0];
                        break;
                    case 8:
                        // Byte +3 equal to 1 means byte +2 holds an error code, which is mapped to
                        // its error text. An unlisted code leaves Criteria1 unset. Otherwise the
                        // value is a boolean that is true only when byte +2 is exactly 1.
                        if (recordData[offset + 3] == 1)
                        {
                            switch (recordData[offset + 2])
                            {
                                case 0x00:
                                    fc.Criteria1 = "#NULL!";
                                    break;
                                case 0x07:
                                    fc.Criteria1 = "#DIV/0!";
                                    break;
                                case 0x0F:
                                    fc.Criteria1 = "#VALUE!";
                                    break;
                                case 0x17:
                                    fc.Criteria1 = "#REF!";
                                    break;
                                case 0x1D:
                                    fc.Criteria1 = "#NAME?";
                                    break;
                                case 0x24:
                                    fc.Criteria1 = "#NUM!";
                                    break;
                                case 0x2A:
                                    fc.Criteria1 = "#N/A";
                                    break;
                            }
                        }
                        else
                        {
                            fc.Criteria1 = recordData[offset + 2] == 0x01;
                        }
                        break;
                    case 0xC:
                        fc.FilterOperatorType1 = FilterOperatorType.Equal;
                        isFormula = true;
                        break;
                    case 0xD:
                        fc.FilterOperatorType1 = FilterOperatorType.NotEqual;
                        isFormula = true;
                        break;
                }

                // The operator byte at +1 is only read for typed values. Codes 0 to 6 map to the
                // operators below, and any other code leaves FilterOperatorType1 at its default.
                if (!isBreak && !isFormula)
                {
                    switch (recordData[offset + 1])
                    {
                        case 0:
                            fc.FilterOperatorType1 = FilterOperatorType.None;
                            break;
                        case 1:
                            fc.FilterOperatorType1 = FilterOperatorType.LessThan;
                            break;
                        case 2:
                            fc.FilterOperatorType1 = FilterOperatorType.Equal;
                            break;
                        case 3:
                            fc.FilterOperatorType1 = FilterOperatorType.LessOrEqual;
                            break;
                        case 4:
                            fc.FilterOperatorType1 = FilterOperatorType.GreaterThan;
                            break;
                        case 5:
                            fc.FilterOperatorType1 = FilterOperatorType.NotEqual;
                            break;
                        case 6:
                            fc.FilterOperatorType1 = FilterOperatorType.GreaterOrEqual;
                            break;
                    }
                }


                // Clears both flags so the first condition's state cannot leak, then moves 10
                // bytes from the first block (already at offset+4) to the second block. The second
                // block is decoded with the same layout.
                isBreak = isFormula = false;
                offset += 10;
                switch (recordData[offset])
                {
                    case 0:
                        isBreak = true;
                        break;
                    case 2:
                        fc.Criteria2 = RKHelper.ToDouble(recordData, offset + 2);

                        break;
                    case 4:
                        fc.Criteria2 = BitConverter.ToDouble(recordData, offset + 2);

                        break;
                    case 6:
                        int len = recordData[offset + 6];

                        TOffset[0] = offset00;
                        fc.Criteria2 = Read16BitString(recordData, TOffset, len);
                        offset00 = TOffset[0];
                        break;
                    case 8:
                        if (recordData[offset + 3] == 1)
                        {
                            switch (recordData[offset + 2])
                            {
                                case 0x00:
                                    fc.Criteria2 = "#NULL!";
                                    break;
                                case 0x07:
                                    fc.Criteria2 = "#DIV/0!";
                                    break;
                                case 0x0F:
                                    fc.Criteria2 = "#VALUE!";
                                    break;
                                case 0x17:
                                    fc.Criteria2 = "#REF!";
                                    break;
                                case 0x1D:
                                    fc.Criteria2 = "#NAME?";
                                    break;
                                case 0x24:
                                    fc.Criteria2 = "#NUM!";
                                    break;
                                case 0x2A:
                                    fc.Criteria2 = "#N/A";
                                    break;
                            }
                        }
                        else
                        {
                            fc.Criteria2 = recordData[offset + 2] == 0x01;
                        }
                        break;
                    case 0xC:
                        fc.FilterOperatorType2 = FilterOperatorType.Equal;
                        isFormula = true;
                        break;
                    case 0xD:
                        fc.FilterOperatorType2 = FilterOperatorType.NotEqual;
                        isFormula = true;
                        break;
                }

                if (!isBreak && !isFormula)
                {
                    switch (recordData[offset + 1])
                    {
                        case 0:
                            fc.FilterOperatorType2 = FilterOperatorType.None;
                            break;
                        case 1:
                            fc.FilterOperatorType2 = FilterOperatorType.LessThan;
                            break;
                        case 2:
                            fc.FilterOperatorType2 = FilterOperatorType.Equal;
                            break;
                        case 3:
                            fc.FilterOperatorType2 = FilterOperatorType.LessOrEqual;
                            break;
                        case 4:
                            fc.FilterOperatorType2 = FilterOperatorType.GreaterThan;
                            break;
                        case 5:
                            fc.FilterOperatorType2 = FilterOperatorType.NotEqual;
                            break;
                        case 6:
                            fc.FilterOperatorType2 = FilterOperatorType.GreaterOrEqual;
                            break;
                    }
                }

            }
            finally
            {
                FinallyFilter(autoFilter, fc);
            }
            return offset00;
        }

        /// <summary>
        /// Converts the decoded column into a general FilterColumn, using the filter's existing
        /// column collection, and appends it with AddRead. It then clears m_customFilter on the
        /// filter.
        /// </summary>
        internal static void FinallyFilter(AutoFilter autoFilter, FilterColumn2003 filterColumn)
        {
            FilterColumn fc = filterColumn.ToFilterColumn(autoFilter.m_FilterColumns);
            autoFilter.m_FilterColumns.AddRead(fc); //Set a new filter column
            autoFilter.m_customFilter = false;
        }

        /// <summary>
        /// Reads an extended filter record. The column is at 12, the hidden-button flag at 14, two
        /// date-filter words at 18 and 22, the criterion count at 26, the date count at 30 and a
        /// table column id at 40. Each criterion and each date item then arrives as its own
        /// follow-up record. The collected values become a MultipleFilters column that is appended
        /// at the end.
        /// </summary>
        private void ReadFilter12(DataInStream stream)
        {
            ReadRecordData(stream, 44);

            ushort col = BitConverter.ToUInt16(recordData, 12);

            AutoFilter autoFilter = null;
            int tableCol = BitConverter.ToInt32(recordData, 40);
            // Byte 34 equal to 8 or a table id of -1 selects the sheet's own filter. Any other id
            // selects the filter of the table with that id, and the method returns without reading
            // further when the sheet has no tables or no table has that id.
            if (recordData[34] == 8 || tableCol == -1)
            {
                autoFilter = sheet.AutoFilter;
            }
            else
            {
                if (!sheet.HasListObject)
                    return;
                ListObject lo = sheet.m_ListObjects.GetById(tableCol);
                if (lo == null)
                    return;
                autoFilter = lo.InnerAutoFilter;
            }

            FilterColumn fc = new FilterColumn(autoFilter.FilterColumns, col);

            fc.HiddenButton = BitConverter.ToInt32(recordData, 14) == 1;

            int clsf1DateAtStart = BitConverter.ToInt32(recordData, 18);

            int clsf2DateAtStart = BitConverter.ToInt32(recordData, 22);

            // When either date-at-start word is nonzero, the method returns before any follow-up
            // records are read. Those records remain on the stream for the caller's loop.
            if ((clsf1DateAtStart != 0) || (clsf2DateAtStart != 0))  //date filter
            {
                return; //Just ignore
            }

            int criteriaCount = BitConverter.ToInt32(recordData, 26); //trule34

            int dateCount = BitConverter.ToInt32(recordData, 30); //trule34Date
            MultipleFilterCollection mfc = new MultipleFilterCollection(fc);
            // The string and blank criteria are read first, and the date group items after them.
            for (int i = 0; i < criteriaCount; ++i)
            {
                // Every criterion must be its own record with this id. On any other id the stream
                // is moved back over the two id bytes so the caller sees that record. Returning
                // here also skips the AddRead at the end, so the column is not added.
                id = stream.ReadUShort(tempData);
                if (id != 0x87F)
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }
                ReadRecordData(stream, 13);
                switch (recordData[12])
                {
                    case 0x6:
                        // Only string values (type 6) with subtype byte 2 are kept. The length
                        // byte is at 14 and the text starts at 22. Type 0xC only sets the
                        // match-blank flag.
                        if (recordData[13] == 0x02)
                        {
                            TOffset[0] = 22;
                            mfc.InnerAdd(Read16BitString(recordData, TOffset, recordData[14]));
                        }
                        break;
                    case 0xC:
                        mfc.m_MatchBlank = true;
                        break;
                }
            }

            for (int i = 0; i < dateCount; ++i)
            {
                id = stream.ReadUShort(tempData);
                if (id != 0x87F)
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }
                ReadRecordData(stream, 33);

                // Year, month, hour, minute and second are 16-bit values, while Day is read as a
                // 32-bit value at 16 that spans bytes 16 to 19.
                DateTimeGroupItem dtItem = new DateTimeGroupItem();
                dtItem.Year = BitConverter.ToInt16(recordData, 12);
                dtItem.Month = BitConverter.ToInt16(recordData, 14);
                dtItem.Day = BitConverter.ToInt32(recordData, 16);
                dtItem.Hour = BitConverter.ToInt16(recordData, 20);
                dtItem.Minute = BitConverter.ToInt16(recordData, 22);
                dtItem.Second = BitConverter.ToInt16(recordData, 24);

                // The grouping byte at 32 maps 1 to 5 to month through second. Any other value,
                // including 0, is treated as year grouping.
                switch (recordData[32])
                {
                    case 0x1:
                        dtItem.DateTimeGroupingType = DateTimeGroupingType.Month;
                        break;
                    case 0x2:
                        dtItem.DateTimeGroupingType = DateTimeGroupingType.Day;
                        break;
                    case 0x3:
                        dtItem.DateTimeGroupingType = DateTimeGroupingType.Hour;
                        break;
                    case 0x4:
                        dtItem.DateTimeGroupingType = DateTimeGroupingType.Minute;
                        break;
                    case 0x5:
                        dtItem.DateTimeGroupingType = DateTimeGroupingType.Second;
                        break;
                    default:
                        dtItem.DateTimeGroupingType = DateTimeGroupingType.Year;
                        break;
                }

                mfc.Add(dtItem);
            }

            fc.Filter = mfc;
            fc.FilterType = FilterType.MultipleFilters;
            autoFilter.m_FilterColumns.AddRead(fc);
        }

        /// <summary>
        /// Collects a background picture that may be split over several records. The caller has
        /// already consumed the id, so the stream is moved back two bytes and ReadWholeRecord
        /// stores each record with its 4-byte header. The list of raw records is assigned to the
        /// sheet only when every chunk was read.
        /// </summary>
        private void ReadBackgroundBitMap(DataInStream stream)
        {
            ArrayList list = new ArrayList();
            stream.SeekFromCurrent(-2);
            ReadWholeRecord(stream);
            list.Add(recordData);
            // The first record's useful payload excludes the 4-byte header and the first 8 body
            // bytes; the total declared size is the 32-bit value at record offset 8. For example,
            // a declared total of 10000 and a first record of 8228 bytes leave 1784 bytes still to
            // read.
            int size = recordData.Length - 12;
            int total = BitConverter.ToInt32(recordData, 8);
            total -= size;
            int id;
            // Each following record contributes its body, its length minus the 4-byte header. In
            // the example, a 1788-byte record brings the remainder to 0 and ends the loop.
            while (total > 0)
            {
                ReadWholeRecord(stream);
                id = BitConverter.ToInt16(recordData, 0);
                // Only two record ids are accepted as continuation chunks. For any other id a
                // warning is raised and the stream is moved back over the whole record, header
                // included, so the caller processes it. The chunks collected so far are not
                // assigned to the sheet.
                if (id != 0xE9 && id != 0x3C)
                {
                    WarningInfo wi = new WarningInfo(ExceptionType.IO, "File is corrupted");
                    workbook.Settings.WarningCallback.Warning(wi);
                    stream.SeekFromCurrent(-recordData.Length);
                    return;
                }
                list.Add(recordData);
                total -= recordData.Length - 4;
            }
            sheet.ReadBackgroundBitmaps = list;
        }

        /// <summary>
        /// The byte at 2 selects the text encoding: 0 means one byte per character, and any other
        /// value means UTF-16. The name runs from offset 3 to the end of the record.
        /// </summary>
        private void ReadSheetCodeNameData(DataInStream stream)
        {
            ReadRecordData(stream, 3);

            // unicode name byte
            if (recordData[2] == 0)
                sheet.m_CodeName = BiffStringHelper.GetASCIIString(recordData, 3, recordData.Length - 3);
            else
                sheet.m_CodeName = System.Text.Encoding.Unicode.GetString(recordData, 3, recordData.Length - 3);

        }

        private void ReadSheetPivotData(DataInStream stream)
        {
            // The flag is set before the load filter is checked, so the caller knows that pivot
            // data exists even when it was skipped.
            hasPivotTable = true;
            if ((loadFilterOptions & LoadDataFilterOptions.PivotTable) == 0)
            {
                SkipRecord(stream);
                return;
            }
            PivotTableReader ptReader = new PivotTableReader();
            ptReader.Read(sheets, sheet, this, stream);
        }

        /// <summary>
        /// Reads one selection. The pane id is at 0, the active row at 1, the active column at 3
        /// and the active index at 5. Areas of 6 bytes start at offset 9, each with 16-bit rows and
        /// 8-bit columns. The number of areas follows from the record length; bytes 7 and 8 are not
        /// read.
        /// </summary>
        private void ReadSelectionRecords(DataInStream stream, bool hasPanes, SelectionCollection selectionList)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.SheetData) == 0)
            {
                SkipRecord(stream);
                return;
            }

            ReadRecordData(stream, 7);

            // The pane id is passed to the Selection constructor and then also assigned to PaneId.
            Selection sel = new Selection(recordData[0]);

            sel.PaneId = recordData[0];

            sel.ActiveRow = BitConverter.ToUInt16(recordData, 1);

            sel.ActiveColumn = BitConverter.ToInt16(recordData, 3);

            sel.ActiveIndex = BitConverter.ToUInt16(recordData, 5);

            int offset = 9;

            while (true)
            {
                // Stops when fewer than six bytes remain. For example, a 21-byte record yields
                // areas at 9 and 15, and the loop stops at 21.
                if (offset + 6 > recordData.Length)
                    break;
                CellArea ca;

                ca.StartRow = BitConverter.ToUInt16(recordData, offset);

                ca.EndRow = BitConverter.ToUInt16(recordData, offset + 2);

                ca.StartColumn = (int)recordData[offset + 4];

                ca.EndColumn = (int)recordData[offset + 5];

                sel.Areas.Add(ca);

                offset += 6;
            }

            // With panes present every selection is kept. Without panes only the selection for
            // pane id 3 is added.
            if (hasPanes)
            {
                selectionList.Add(sel);
            }
            else
            {
                if (sel.PaneId == 3)
                    selectionList.Add(sel);
            }
        }
        private void ReadQSIRecords(DataInStream stream)
        {
            // Query table parsing is delegated. The reader receives the workbook, the current
            // sheet (passed twice), the last-saved version as a byte and the connection count.
            XlsQueryTableReader query = new XlsQueryTableReader(workbook, cells.sheet, stream, cells.sheet, (byte)verLastXLSaved, ConnCount);
            query.Read();
        }

        /// <summary>
        /// Reads a custom workbook view and adds it to CViews before filling it. The active tab is
        /// at 4 (the next two bytes are skipped), the GUID at 8, the window rectangle at 24, the
        /// tab bar width at 40, the option word at 42, an extra flag byte at 46, the merge interval
        /// at 48 and the name at 50.
        /// </summary>
        private void ReadCustomWorkbookView(DataInStream stream)
        {
            this.ReadRecordData(stream, 42);

            CustomWorkbookView view = new CustomWorkbookView();

            sheets.CViews.Add(view);

            int offset = 4;

            view.ActiveTabId = BitConverter.ToInt16(recordData, offset);
            offset += 4;

            // The GUID is copied into its own 16-byte array because the Guid constructor used here
            // takes a byte array.
            byte[] bytes = new byte[16];

            Array.Copy(recordData, offset, bytes, 0, 16);

            view.Guid = new Guid(bytes);

            offset += 16;

            view.Left = BitConverter.ToInt32(recordData, offset);

            view.Top = BitConverter.ToInt32(recordData, offset + 4);

            view.Width = BitConverter.ToInt32(recordData, offset + 8);

            view.Height = BitConverter.ToInt32(recordData, offset + 12);

            offset += 16;

            view.SheetTabBarWidth = BitConverter.ToInt16(recordData, offset);
            offset += 2;

            // viewData is a short, but the masks promote it to int with sign extension, so the
            // 0x8000 test is still true when bit 15 is set.
            short viewData = BitConverter.ToInt16(recordData, offset);

            view.DisplayFormulaBar = (viewData & 0x0001) != 0;
            view.DisplayStatusBar = (viewData & 0x0002) != 0;

            // Bits 2 and 3 hold the comment display mode. The value 12 matches no case and leaves
            // the default.
            switch (viewData & 0x000C)
            {
                case 0:
                    view.CommentDisplayType = CommentDisplayType.None;
                    break;
                case 4:
                    view.CommentDisplayType = CommentDisplayType.Indicator;
                    break;
                case 8:
                    view.CommentDisplayType = CommentDisplayType.CommentAndIndicator;
                    break;
            }

            view.DisplayHScrollBar = (viewData & 0x0010) != 0;
            view.DisplayVScrollBar = (viewData & 0x0020) != 0;
            view.DisplayTabBar = (viewData & 0x0040) != 0;
            view.IsMaximized = (viewData & 0x0080) != 0;

            // Bits 8 and 9 hold how objects are shown. 0x300 matches no case and leaves the
            // default.
            switch (viewData & 0x300)
            {
                case 0x0000:
                    view.ObjectDisplayType = ObjectDisplayType.All;
                    break;
                case 0x0100:
                    view.ObjectDisplayType = ObjectDisplayType.Placeholder;
                    break;
                case 0x0200:
                    view.ObjectDisplayType = ObjectDisplayType.None;
                    break;
            }

            view.IsPrintSet = (viewData & 0x0400) != 0;

            view.HiddenRowColumn = (viewData & 0x0800) != 0;

            view.IsTabIdValid = (viewData & 0x1000) != 0;

            view.IsAutoUpdated = (viewData & 0x2000) != 0;

            view.AllMergeChanges = (viewData & 0x4000) != 0;

            view.MergeAutomaticChanges = (viewData & 0x8000) != 0;

            // Skips the rest of the 4-byte option field to reach the byte holding the
            // personal-view and minimized bits.
            offset += 4;

            view.IsPersonalView = (recordData[offset] & 0x01) != 0;

            view.IsMinimized = (recordData[offset] & 0x02) != 0;

            offset += 2;

            view.MergeTimeInterval = BitConverter.ToUInt16(recordData, offset);

            offset += 2;

            view.Name = BiffStringHelper.GetBiff8String(recordData, offset);
        }

        /// <summary>
        /// Reads a custom sheet view and the sub-records that follow it. The fixed part holds the
        /// GUID at 0, the tab id at 16, zoom at 20, tab color at 24, active pane at 28, flags at
        /// 32, the visible area at 36 and two doubles at 44 and 52. First-visible cells at 60 are
        /// present only in longer records. Sub-records fill the view's page setup, selections,
        /// panes and filter until the terminating record.
        /// </summary>
        private void ReadCustomSheetView(DataInStream stream)
        {
            this.ReadRecordData(stream, 60);

            CustomSheetView view = new CustomSheetView(this.sheet);

            sheet.CustomViews.Add(view);

            byte[] bytes = new byte[16];

            Array.Copy(recordData, 0, bytes, 0, 16);

            view._Guid = new Guid(bytes);

            int offset = 16;

            view.TabId = BitConverter.ToInt16(recordData, offset);
            offset += 4;

            view.Zoom = BitConverter.ToInt16(recordData, offset);
            offset += 4;

            view.SetTabColorIndex(BitConverter.ToInt16(recordData, offset));
            offset += 4;

            view.Panes.ActivePane = recordData[offset];
            offset += 4;

            int flags = (int)BitConverter.ToInt32(recordData, offset);
            view.ShowPageBreaks = (flags & 0x0001) != 0;

            view.ShowFormulas = (flags & 0x0002) != 0;

            view.IsGridlinesVisible = (flags & 0x0004) != 0;

            view.IsRowColumnHeadersVisible = (flags & 0x0008) != 0;

            view.IsOutlineShown = (flags & 0x0010) != 0;

            view.DisplayZeros = (flags & 0x0020) != 0;

            view.PageSetup.CenterHorizontally = (flags & 0x0040) != 0;

            view.PageSetup.CenterVertically = (flags & 0x0080) != 0;

            view.PageSetup.PrintHeadings = (flags & 0x0100) != 0;

            view.PageSetup.PrintGridlines = (flags & 0x0200) != 0;

            view.PageSetup.IsPercentScale = (flags & 0x0400) != 0;

            view.HasPrintArea = (flags & 0x0800) != 0;

            view.OnePrintArea = (flags & 0x1000) != 0;

            view.HiddenCellsForFilter = (flags & 0x2000) != 0;

            view.ShowFilterIcon = (flags & 0x4000) != 0;

            view.IsPaneFrozen = (flags & 0x8000) != 0;

            // This bit is inverted: IsKeptSplit is true when the bit is clear.
            view.IsKeptSplit = (flags & 0x00010000) == 0;

            view.IsSplitH = (flags & 0x00020000) != 0;

            view.IsSplitV = (flags & 0x00040000) != 0;

            view.IsHiddenRows = (flags & 0x00080000) != 0;

            view.IsHiddenColumns = (flags & 0x00200000) != 0;

            view.IsFilterUnique = (flags & 0x02000000) != 0;

            // Bit 0x04000000 selects page break preview, and bit 0x08000000 overrides either
            // choice with page layout view.
            view.ViewType = ((flags & 0x04000000) == 0) ? ViewType.Normal : ViewType.PageBreakPreview;

            if ((flags & 0x08000000) != 0)
                view.ViewType = ViewType.PageLayoutView;

            view.IsRulerVisible = (flags & 0x20000000) != 0;

            offset += 4; //skip useless

            view.VisibleArea.StartRow = BitConverter.ToUInt16(recordData, offset);
            view.VisibleArea.EndRow = BitConverter.ToUInt16(recordData, offset + 2);
            view.VisibleArea.StartColumn = BitConverter.ToInt16(recordData, offset + 4);
            view.VisibleArea.EndColumn = BitConverter.ToInt16(recordData, offset + 6);

            offset += 8;

            view.NumX = BitConverter.ToDouble(recordData, offset);
            view.NumY = BitConverter.ToDouble(recordData, offset + 8);

            offset += 16;

            // The first-visible cells are optional. HasFirstVisibleRC records whether the record
            // was long enough to carry them.
            if (offset < recordData.Length)
            {
                view.HasFirstVisibleRC = true;

                view.Panes.FirstVisibleColumnOfRightPane = BitConverter.ToUInt16(recordData, offset);

                view.Panes.FirstVisibleRowOfBottomPane = BitConverter.ToUInt16(recordData, offset + 2);
            }

            // Each iteration reads a record id and lets the handler read the record's own length.
            // Unknown records are skipped by their length. The loop ends only through the
            // terminating record case, which returns.
            while (true)
            {
                id = stream.ReadUShort(tempData);

                switch (id)
                {
                    case 0x0014:
                        ReadHF(stream, view.PageSetup, true);
                        break;
                    case 0x0015:
                        ReadHF(stream, view.PageSetup, false);
                        break;
                    case 0x001A:
                        ReadPageBreaks(stream, null, view.VBreaks);
                        break;
                    case 0x001B:
                        ReadPageBreaks(stream, view.HBreaks, null);
                        break;
                    case 0x001D:
                        // Panes are treated as present while WorksheetView._Panes is set, which
                        // the pane record case below can clear.
                        ReadSelectionRecords(stream, view.WorksheetView._Panes != null, view.Selections);
                        break;
                    case 0x0026:
                        ReadRecordData(stream, 8);
                        double topMargin = BitConverter.ToDouble(recordData, 0);
                        // Margin values below 0 or above 49 are replaced with 0.
                        if (topMargin < 0.0 || topMargin > 49.0) topMargin = 0.0;
                        view.PageSetup.LeftMarginInch = topMargin;
                        break;
                    case 0x0027:
                        ReadRecordData(stream, 8);
                        double right = BitConverter.ToDouble(recordData, 0);
                        if (right < 0.0 || right > 49.0) right = 0.0;
                        view.PageSetup.RightMarginInch = right;
                        break;
                    case 0x0028:
                        ReadRecordData(stream, 8);
                        double top = BitConverter.ToDouble(recordData, 0);
                        if (top < 0.0 || top > 49.0) top = 0.0;
                        view.PageSetup.TopMarginInch = top;
                        break;
                    case 0x0029:
                        ReadRecordData(stream, 8);
                        double bottom = BitConverter.ToDouble(recordData, 0);
                        if (bottom < 0.0 || bottom > 49.0) bottom = 0.0;
                        view.PageSetup.BottomMarginInch = bottom;
                        break;
                    case 0x002A:
                        ReadRecordData(stream, 2);
                        // The flag is false only when both bytes are zero; any nonzero byte sets
                        // it.
                        if (recordData[0] == 0 && recordData[1] == 0)
                            view.PageSetup.PrintHeadings = false;
                        else
                            view.PageSetup.PrintHeadings = true;
                        break;
                    case 0x002B:
                        ReadRecordData(stream, 2);
                        if (recordData[0] == 0 && recordData[1] == 0)
                            view.PageSetup.PrintGridlines = false;
                        else
                            view.PageSetup.PrintGridlines = true;
                        break;
                    case 0x004D:
                        // Printer settings start with a length and a 2-byte id1. Only id1 equal to
                        // 0 with a length of at least 2 is kept; any other header skips the
                        // remaining length-2 bytes. The payload is length-2 bytes.
                        length = stream.ReadUShort(tempData);
                        int id1 = stream.ReadUShort(tempData);

                        if (id1 != 0 || length < 2)
                        {
                            stream.SeekFromCurrent(length - 2);
                            break;
                        }

                        byte[] printerSetting = new byte[length - 2];
                        stream.ReadData(printerSetting);

                        ArrayList printSettingList = new ArrayList();
                        printSettingList.Add(printerSetting);
                        int totalSize = printerSetting.Length;
                        // Further printer-setting records and continuation records are appended in
                        // order. The first other id is pushed back for the outer loop.
                        while (true)
                        {
                            id = stream.ReadUShort(tempData);
                            if (id == 0x004D)
                            {
                                length = stream.ReadUShort(tempData);
                                id1 = stream.ReadUShort(tempData);
                                if (length < 2)
                                {
                                    stream.SeekFromCurrent(length - 2);
                                    continue;
                                }
                                printerSetting = new byte[length - 2];
                                stream.ReadData(printerSetting);
                                printSettingList.Add(printerSetting);
                                totalSize += printerSetting.Length;
                            }
                            else if (id == 0x3C) //Continue
                            {
                                ReadRecordData(stream, 0);
                                printSettingList.Add(recordData);
                                totalSize += (int)length;
                            }
                            else
                            {
                                stream.SeekFromCurrent(-2);
                                break;
                            }
                        }

                        // Concatenates the pieces in reading order. For example, a 98-byte first
                        // piece and a 50-byte continuation give one 148-byte array, with the
                        // second piece at offset 98.
                        byte[] allSettings = new byte[totalSize];
                        totalSize = 0;
                        for (int i = 0; i < printSettingList.Count; ++i)
                        {
                            printerSetting = (byte[])printSettingList[i];
                            Array.Copy(printerSetting, 0, allSettings, totalSize, printerSetting.Length);
                            totalSize += printerSetting.Length;
                        }
                        view.PageSetup.PrinterSettings = allSettings;
                        break;
                    case 0x0081:
                        this.ReadRecordData(stream, 2);
                        {
                            // Clearing bit 0x100 means percent scaling and setting it means
                            // fit-to-page. Bits 0x40 and 0x80 only ever clear the outline summary
                            // positions, so set bits leave the outline defaults.
                            Int16 flag = BitConverter.ToInt16(recordData, 0);
                            if ((flag & 0x100) == 0)
                            {
                                view.PageSetup.IsPercentScale = true;
                            }
                            else
                            {
                                view.PageSetup.IsPercentScale = false;
                            }
                            if ((flag & 0x40) == 0)
                                view.Outline._SummaryRowBelow = false;
                            if ((flag & 0x80) == 0)
                                view.Outline._SummaryColumnRight = false;
                        }
                        break;
                    case 0x0083:
                        ReadRecordData(stream, 2);
                        if (recordData[0] == 0 && recordData[1] == 0)
                            view.PageSetup.CenterHorizontally = false;
                        else
                            view.PageSetup.CenterHorizontally = true;
                        break;
                    case 0x0084:
                        ReadRecordData(stream, 2);
                        if (recordData[0] == 0 && recordData[1] == 0)
                            view.PageSetup.CenterVertically = false;
                        else
                            view.PageSetup.CenterVertically = true;
                        break;
                    case 0x00A0:
                        this.ReadRecordData(stream, 4);
                        {
                            // Zoom is stored as a ratio and turned into a percentage. For example,
                            // 3/4 gives 75. A zero denominator keeps the zoom read from the fixed
                            // part.
                            uint zoomNum = BitConverter.ToUInt16(recordData, 0);
                            uint zoomDen = BitConverter.ToUInt16(recordData, 2);
                            if (zoomDen != 0)
                                view.Zoom = (int)(zoomNum * 100 / zoomDen);
                        }
                        break;
                    case 0x00A1:
                        // Skipped when sheet settings are not loaded. Otherwise, after the
                        // settings, the next id is peeked: a header/footer record is read with the
                        // view GUID bytes, and any other record is pushed back.
                        if ((loadFilterOptions & LoadDataFilterOptions.SheetSettings) == 0)
                        {
                            SkipRecord(stream);
                            break;
                        }
                        this.ReadRecordData(stream, 2);
                        view.PageSetup.GetSetting(recordData);
                        id = stream.ReadUShort(tempData);
                        if (id == 0x089C)
                        {
                            ReadHeaderFooter(view.PageSetup, stream, view._Guid.ToByteArray());
                        }
                        else
                        {
                            stream.SeekFromCurrent(-2);
                        }
                        break;
                    case 0x862:
                        ReadTabColor(stream, view);
                        break;
                    case 0x866:
                        ReadDrawing0866(stream, view.PageSetup);
                        break;
                    case 0x0041:
                        // When ReadPaneRecord returns true, the worksheet view's pane reference is
                        // cleared, which changes how later selection records in this view are
                        // filtered.
                        if (ReadPaneRecord(stream, view.Panes))
                        {
                            view.WorksheetView._Panes = null;
                        }
                        break;
                    case 0x88B:
                        ReadPlvRecord(stream, view.WorksheetView);
                        break;
                    case 0x9D:
                        ReadRecordData(stream, 0);
                        // The filter range is recovered from a sheet-scoped defined name built
                        // from the view GUID, with dashes replaced by underscores, as "Z_" + guid
                        // + "_.wvu.FilterData". Nothing is set when no such name exists.
                        string name = "Z_" + view._Guid.ToString().Replace("-", "_") + "_.wvu.FilterData";
                        Name nm = sheets.m_Names[name, sheet.Index];
                        if (nm != null)
                        {
                            view.AutoFilter.SetName(nm.GetRange());
                        }
                        break;
                    case 0x9E: //AutoFilter custom view
                        ReadRecordData(stream, 0);
                        // The whole body is a filter column at offset 0, decoded into the view's
                        // own filter; the returned string offset is not needed.
                        ReadFilter(0, view.AutoFilter);
                        break;
                    case 0x1AB:
                        {
                            // This record ends the view's sub-records. Its body is skipped so the
                            // caller resumes at the next record.
                            length = stream.ReadUShort(tempData);
                            stream.SeekFromCurrent(length);
                            return;
                        }
                    default:
                        length = stream.ReadUShort(tempData);
                        stream.SeekFromCurrent(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the record id itself and then stores the record with its header, the form
        /// ReadBackgroundBitMap expects.
        /// </summary>
        internal void ReadWholeRecord(DataInStream stream)
        {
            id = stream.ReadUShort(tempData);
            ReadWholeRecord(stream, id);
        }

        /// <summary>
        /// Rebuilds the raw record in recordData: id in bytes 0 to 1, body length in bytes 2 to 3,
        /// then the body. For example, id 0x3C with a 10-byte body gives a 14-byte array. An empty
        /// or null body gives 4 bytes with the id and a zero length.
        /// </summary>
        internal void ReadWholeRecord(DataInStream stream, int id)
        {
            this.ReadRecordData(stream, 0);

            if (recordData != null && recordData.Length != 0)
            {
                byte[] data = new byte[recordData.Length + 4];

                Array.Copy(BitConverter.GetBytes((UInt16)id), 0, data, (int)0, (int)2);

                Array.Copy(BitConverter.GetBytes((UInt16)(recordData.Length)), 0, data, (int)2, (int)2);

                Array.Copy(recordData, 0, data, (int)4, (int)recordData.Length);

                recordData = data;
            }
            else
            {
                recordData = new byte[4];

                Array.Copy(BitConverter.GetBytes((UInt16)id), 0, recordData, (int)0, (int)2);
            }
        }

        /// <summary>
        /// Reads an extended conditional format header and its rule records. A new condition group
        /// is added first. The rule count is at 12, the redraw bit is bit 0 of the word at 14, and
        /// the rest of that word shifted right by one is an id that Cf12Table maps to the new
        /// group's index. Each rule follows as its own record.
        /// </summary>
        private void ReadCondFmt12(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.ConditionalFormatting) == 0)
            {
                SkipRecord(stream);
                return;
            }
            ReadRecordData(stream, 26);

            ConditionalFormattingCollection fmtConds = sheet.InitConditionalFormattings();

            FormatConditionCollection fmtCondGrp = null;

            int len = fmtConds.Add();

            fmtCondGrp = fmtConds[len];

            int offset = 12;

            UInt16 count = BitConverter.ToUInt16(recordData, offset);

            fmtCondGrp._isRedraw = (recordData[14] & 0x01) != 0;
            Int32 cfId = BitConverter.ToUInt16(recordData, offset + 2) >> 1;
            Cf12Table[cfId] = len;
            offset += 12;
            // The declared area count at 24 is capped by how many 8-byte areas fit after the count
            // word. For example, a 42-byte record declaring 5 areas reads min(5, (42-24-2)/8) = 2.
            int numCellArea = Math.Min((int)(BitConverter.ToUInt16(recordData, offset)), (int)((length - offset - 2) / 8));
            offset += 2;

            for (int i = 0; i < numCellArea; ++i)
            {
                CellArea ca;

                ca.StartRow = BitConverter.ToUInt16(recordData, offset);

                ca.EndRow = BitConverter.ToUInt16(recordData, offset + 2);

                ca.StartColumn = BitConverter.ToUInt16(recordData, offset + 4);

                ca.EndColumn = BitConverter.ToUInt16(recordData, offset + 6);

                fmtCondGrp.mAreas.Add(ca);

                offset += 8;
            }

            for (int i = 0; i < count; ++i)
            {
                // Every rule must be a record with this id. On any other id the stream moves back
                // two bytes and the method returns, keeping the conditions already added.
                id = stream.ReadUShort(tempData);
                if (id != 0x87A)
                {
                    stream.SeekFromCurrent(-2);
                    return;
                }
                FormatCondition fmtCond = new FormatCondition(fmtCondGrp);
                fmtCondGrp.AddCondition(fmtCond);

                ReadCF12(stream, fmtCond);
            }
        }


        /// <summary>
        /// Reads a differential format at offset0 into style and returns the position after it. If
        /// the basic part used exactly size bytes, nothing else follows. Otherwise 6 bytes are
        /// skipped and a 16-bit extension size precedes extension properties, which are applied to
        /// the style. An offset past the record end is returned unchanged.
        /// </summary>
        private int ReadDXFN12List(int offset0, Style style, int size)
        {
            if (offset0 >= recordData.Length)
                return offset0;
            int offset = offset0;
            int fmtOffset0 = offset;
            offset = ReadDXFN(recordData, offset, style, length);
            int sizeFmt = offset - fmtOffset0;
            if (size == sizeFmt)
                return offset;
            offset += 6;
            int extData = (int)BitConverter.ToUInt16(recordData, offset);
            offset += 2;
            XFExternsionPropertyCollection extCol = new XFExternsionPropertyCollection();
            offset = ReadExtProp(extCol, recordData, offset, extData);
            extCol.ToStyle(style, fnMajor, fnMinor);

            return offset;
        }

        //Return currect position
        private int ReadDxf12(int offset0, Style style)
        {
            // Reads a size-prefixed differential format. The size word is followed by two more
            // bytes. A zero size returns offset0 + 6. Otherwise the basic part is read; if it used
            // the whole size the method stops, and if not, extension properties follow as in
            // ReadDXFN12List.
            int offset = offset0;


            int size = (int)BitConverter.ToUInt16(recordData, offset);
            int sizeFrt = size;
            int orignOffset = offset;

            offset += 4;

            if (size == 0)
            {
                offset += 2;
                return offset;
            }

            int offset00 = offset;
            offset = ReadDXFN(recordData, offset, style, length);

            size -= offset - offset00;
            if (size == 0)
                return offset;

            offset += 6;

            //Parse Extend Info
            size = (int)BitConverter.ToUInt16(recordData, offset);
            offset += 2;

            XFExternsionPropertyCollection extCol = new XFExternsionPropertyCollection();
            offset = ReadExtProp(extCol, recordData, offset, size);
            extCol.ToStyle(style, fnMajor, fnMinor);
            // The extension must end exactly at the size declared in the prefix. For example, a
            // format at 18 with size 40 must end at 62, and any other end throws InvalidData.
            if (orignOffset + 4 + sizeFrt != offset)
            {                
                throw new CellsException(ExceptionType.InvalidData, "Failing in reading dxfn");
            }

            return offset;

        }

        //dxfn12
        private void ReadCF12(DataInStream stream, FormatCondition fmtCond)
        {
            // Reads one rule. The condition type is at 12, the operator at 13, the two formula
            // sizes at 14 and 16, and the differential format starts at 18. Both formulas follow
            // the format, then a size-prefixed block that is skipped, the flag byte, the priority
            // and the template data.
            ReadRecordData(stream, 18);

            fmtCond._operator = EnumHelper.ToCF12OperatorType(recordData[13]);
            int offset = 18;
            offset = ReadDxf12(offset, fmtCond.Style);

            int size = (int)BitConverter.ToUInt16(recordData, 14);
            if (size != 0)
            {
                // Each formula is stored with its 2-byte little-endian size in front. For example,
                // size 7 gives a 9-byte array starting 07 00.
                byte[] forms = new byte[size + 2];
                Array.Copy(BitConverter.GetBytes(size), 0, forms, 0, 2);
                Array.Copy(recordData, offset, forms, 2, size);
                fmtCond.BinaryFormula1 = forms;
            }

            // Both offsets advance even for a zero size, so the second formula is read right after
            // the first.
            offset += size;

            size = (int)BitConverter.ToUInt16(recordData, 16);
            if (size != 0)
            {
                byte[] forms = new byte[size + 2];
                Array.Copy(BitConverter.GetBytes(size), 0, forms, 0, 2);
                Array.Copy(recordData, offset, forms, 2, size);
                fmtCond.BinaryFormula2 = forms;
            }

            offset += size;

            size = (int)BitConverter.ToUInt16(recordData, offset); //Skip DXF
            offset += 2 + size;

            fmtCond.StopIfTrue = (recordData[offset] & 0x02) != 0;
            offset += 1;

            fmtCond.m_priority = (int)BitConverter.ToUInt16(recordData, offset);

            offset += 2;
            // MaxPriority is kept one above the highest priority read. For example, priority 5
            // with MaxPriority 3 raises it to 6.
            if (fmtCond.m_priority >= fmtCond._u_fmtConds._u_cfs.MaxPriority)
            {
                fmtCond._u_fmtConds._u_cfs.MaxPriority = fmtCond.m_priority + 1;
            }

            // Type 1 is a cell-value rule and type 2 an expression rule. Other values leave _type
            // unchanged here.
            switch (recordData[12])
            {
                case 0x01:
                    fmtCond._type = FormatConditionType.CellValue;
                    break;
                case 0x02:
                    fmtCond._type = FormatConditionType.Expression;
                    break;
            }

            // The template data size precedes the template bytes. SetCondFmtTemplate receives it
            // with the position after the size word and the raw type byte.
            size = (int)BitConverter.ToUInt16(recordData, offset);
            offset += 2;

            SetCondFmtTemplate(fmtCond, size, offset, true, recordData[12]);


        }
        #endregion


    }




}
