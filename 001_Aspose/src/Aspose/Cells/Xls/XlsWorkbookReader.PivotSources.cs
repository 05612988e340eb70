/*
 * Reads parts of a binary BIFF workbook stream: pivot cache source definitions, external workbook
 * references (supbooks) with their external names and cached external cell values, tab colors, the
 * color palette, country settings, theme font names and the first part of cell format (XF)
 * records. The record readers share reader state: the current record id in id, the current payload
 * in recordData and its size in length, plus counters and builders that carry external connection
 * text from one record to the next. Loops peek at a two-byte record id and seek back when the
 * record is not theirs, so the outer dispatcher reads it again. Pivot data flows from
 * ReadPivotGlobal to the per-source readers and their reference helpers, supbook data from
 * ReadSupbook to ReadExternalSheetDataSet to AddRead2003, and XF parsing needs ReadXfBiff5Part
 * before ReadStyleUsedFlag because the second reads the isAligmentSet flag the first sets.
 */
namespace Aspose.Cells.Xls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Aspose.Cells;
    using Aspose.Cells.Charts;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Drawing.Texts;
    using Aspose.Cells.Format;
    using Aspose.Cells.Internal;
    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells.Pivot;
    using Aspose.Cells.Record;
    using Aspose.Cells.Tables;

    internal partial class XlsWorkbookReader : CellsDataImportBinary
    {
        /// <summary>
        /// Resolves the theme's major (true) and minor (false) font names into fnMajor and fnMinor
        /// for one language code: the current culture's LCID when the workbook region is Default,
        /// otherwise the code mapped from the configured region. It reads workbook.ThemeData, so
        /// the theme must already be loaded when this runs.
        /// </summary>
        private void initFontNameScheme()
        {
            int langCode;
            if (workbook.Settings.Region == CountryCode.Default)
            {
                langCode = System.Globalization.CultureInfo.CurrentCulture.LCID;
            }
            else
            {
                langCode = Aspose.Cells.Format.LangCode.GetLangCode(workbook.Settings.Region);
            }
            OpenXML.DataTheme theme = workbook.ThemeData;
            fnMajor = theme._themeFont.GetFontName(langCode, true);
            fnMinor = theme._themeFont.GetFontName(langCode, false);
        }

        private void ReadPivotGlobal(DataInStream stream)
        {
            // Steps back over the two-byte id the caller has just read, so the loop below reads
            // that same record again through ReadNextPivotSourceId.
            stream.SeekFromCurrent(-2);
            // With pivot tables filtered out of loading, the else branch still walks the whole
            // pivot-source block and skips every record, so the stream ends up at the same
            // position either way.
            if ((loadFilterOptions & LoadDataFilterOptions.PivotTable) != 0)
            {
                PivotCache cache = null;
                // External sources get connection ids 1, 2, 3 and so on in the order they appear
                // across every cache of this block; the counter is not reset per cache.
                int connId = 1;
                PivotTableSourceType sType = PivotTableSourceType.Sheet;
                // With stopIfNew false, the cache-start record does not end the loop, so every
                // cache in the block is read here; the loop ends only on one of the stop ids
                // listed in ReadNextPivotSourceId.
                while (this.ReadNextPivotSourceId(stream, false))
                {
                    switch (this.id)
                    {
                        // Starts a new cache, registers it in the workbook's cache collection and
                        // keeps the largest id seen in _maxCacheId; for example ids 3, 1 and 7 in
                        // that order leave _maxCacheId at 7 if it started lower.
                        case 0xd5:
                            this.ReadRecordData(stream, 0);
                            cache = new PivotCacheImp(sheets.PivotCaches);
                            sheets.PivotCaches.AddRead(cache);
                            cache.Id = (BitConverter.ToUInt16(recordData, 0));
                            if (cache.Id > sheets.PivotCaches._maxCacheId)
                            {
                                sheets.PivotCaches._maxCacheId = cache.Id;
                            }
                            break;

                        // The source type record fills in the cache created by the preceding
                        // cache-start record; without one, cache is still null here.
                        case 0xe3:
                            this.ReadRecordData(stream, 0);
                            int st = (BitConverter.ToUInt16(recordData, 0));
                            sType = EnumHelper.GetPivotTableSourceType(st);
                            // After the data source of the matching type is created, the
                            // sub-reader consumes the records that follow until the next cache
                            // start or a stop id, so control returns here at a record boundary.
                            cache._DataSource = PivotCacheDataSource.Create(cache, sType);
                            switch (sType)
                            {
                                case PivotTableSourceType.Sheet:
                                    this.ReadPivotSheetSource(stream, (SheetPivotCacheDataSource)cache._DataSource);
                                    break;

                                case PivotTableSourceType.Consolidation:
                                    this.ReadPivotConsolidationSource(stream, (ConsolidationPivotCacheDataSource)cache._DataSource);
                                    break;

                                // Scenario sources are kept as raw bytes by the same reader as
                                // External ones, but receive no connection id, and
                                // ReadExternalPivotSource only parses connection text when the
                                // cache's SourceType is External.
                                case PivotTableSourceType.Scenario:
                                    ReadExternalPivotSource(stream, cache);
                                    break;
                                // The connection id is assigned before the raw records are read,
                                // so the first External source gets 1.
                                case PivotTableSourceType.External:
                                    ((ExternalPivotCacheDataSource)cache._DataSource).ConnectionId = connId++;
                                    this.ReadExternalPivotSource(stream, cache);
                                    break;

                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            else
            {
                while (this.ReadNextPivotSourceId(stream, false))
                {
                    this.SkipRecord(stream);
                }
            }
        }

        /// <summary>
        /// Reads the next two-byte id into the shared id field. Returns false and seeks back two
        /// bytes for the listed stop ids, and also for the cache-start id when stopIfNew is true;
        /// any other id returns true with the stream just past the id, ready for the record body.
        /// For example, a source reader calling with stopIfNew true that meets the next cache start
        /// gets false, and ReadPivotGlobal then reads that id again.
        /// </summary>
        private bool ReadNextPivotSourceId(DataInStream stream, bool stopIfNew)
        {
            id = stream.ReadUShort(tempData);
            switch (id)
            {
                // These ids end the pivot-source block; they are rewound and left for the caller.
                case 0x85:
                case 140:
                case 0x92:
                case 0xeb:
                case 0x160:
                case 0x1a9:
                case 0x896:
                    break;

                case 0xd5:
                    if (!stopIfNew)
                    {
                        return true;
                    }
                    break;

                default:
                    return true;
            }
            // Rewinds the id so the record is intact for whoever reads next.
            stream.SeekFromCurrent(-2);
            return false;
        }

        /// <summary>
        /// Builds a range reference from the record: first row and last row as 16-bit values at
        /// offsets 0 and 2, first and last column as single bytes at 4 and 5, then the sheet name
        /// from offset 6. The range text is qualified with the sheet by ToReferTo and replaces any
        /// earlier KeptSource.
        /// </summary>
        private void ReadDconRef(DataInStream stream, SheetPivotCacheDataSource dataSource)
        {
            ReadRecordData(stream, 6);
            int index = 0;
            int fr = BitConverter.ToUInt16(recordData, index);
            int lr = BitConverter.ToUInt16(recordData, index + 2);
            int fc = recordData[index + 4];
            int lc = recordData[index + 5];
            index += 6;
            string refSheet = ReadRefWorksheet(recordData, index);

            string r = ToReferTo(refSheet, RangeHelper.RangeToName(fr, fc, lr, lc, 0xffff, 0xff));
            dataSource.KeptSource = r;
        }

        /// <summary>
        /// The first byte is a built-in name index converted to text by Name.ToBuiltInText; byte 1
        /// is not read and the sheet name starts at offset 2. The result, qualified by ToReferTo,
        /// replaces KeptSource.
        /// </summary>
        private void ReadDconBin(DataInStream stream, SheetPivotCacheDataSource dataSource)
        {
            ReadRecordData(stream, 2);
            int index = 0;
            string r = Aspose.Cells.Name.ToBuiltInText(recordData[index]);
            index += 2;
            string refSheet = ReadRefWorksheet(recordData, index);
            string referTo = ToReferTo(refSheet, r);
            dataSource.KeptSource = referTo;
        }

        /// <summary>
        /// Keeps the payload after the first four bytes as one entry of cache._additionalInfos, in
        /// the order the records appear.
        /// </summary>
        private void ReadSxAddl(DataInStream stream, PivotCache cache)
        {
            ReadRecordData(stream, 0);
            byte[] info = new byte[recordData.Length - 4];
            Array.Copy(recordData, 4, info, 0, info.Length);
            cache._additionalInfos.Add(info);
        }

        /// <summary>
        /// Consumes the records of one sheet source until the next cache start or a stop id; ids
        /// not listed are skipped whole. Each reference record overwrites KeptSource, so when
        /// several appear the last one wins.
        /// </summary>
        private void ReadPivotSheetSource(DataInStream stream, SheetPivotCacheDataSource dataSource)
        {
            while (ReadNextPivotSourceId(stream, true))
            {
                switch (id)
                {
                    case 0x51:
                        ReadDconRef(stream, dataSource);
                        break;

                    case 0x52:
                        ReadDconName(stream, dataSource);
                        break;

                    case 0x1b5:
                        ReadDconBin(stream, dataSource);
                        break;

                    case 0x864:
                        ReadSxAddl(stream, dataSource._u_pivotCache);
                        break;

                    default:
                        SkipRecord(stream);
                        break;
                }
            }
        }

        /// <summary>
        /// Null or empty sheet name returns r unchanged. When quoting is needed, apostrophes in the
        /// name are doubled and the name is wrapped in quotes: It's with A1 gives 'It''s'!A1;
        /// otherwise Sheet1 with A1:C3 gives Sheet1!A1:C3.
        /// </summary>
        internal string ToReferTo(string refSheetName, string r)
        {
            if (refSheetName == null || refSheetName == "")
            {
                return r;
            }
            else if (InternalHelper.NeedQuote(refSheetName))
            {
                return "'" + refSheetName.Replace("'", "''") + "'!" + r;
            }
            else
            {
                return refSheetName + "!" + r;
            }
        }

        /// <summary>
        /// Reads a header record that sizes the range sets and page-item arrays, then fills them in
        /// stream order with four cursors: index for range references, col for page-map records,
        /// pageCount for page-field records, and pageItemCount for strings inside the current page
        /// field. Reading stops at the next cache start or a stop id.
        /// </summary>
        private void ReadPivotConsolidationSource(DataInStream stream, ConsolidationPivotCacheDataSource dataSource)
        {

            int index = 0;
            int col = 0;
            string[] pageItems = null;
            int pageCount = 0;
            int pageItemCount = 0;
            while (ReadNextPivotSourceId(stream, true))
            {
                switch (id)
                {
                    // Header layout as read here: range count at offset 0, a value at offset 2
                    // passed to every ConsolidationRangeSet, pageRange as 16 bits at offset 4, and
                    // a flag byte at 5. Byte 5 is also the high byte of pageRange; pageRange is
                    // only used when bit 0x80 is clear, and with the bit set a single page array
                    // is allocated. For example bytes 4 and 5 equal to 02 00 give two page arrays.
                    case 0xd0:
                        ReadRecordData(stream, 0);
                        int count = BitConverter.ToInt16(recordData, 0);
                        int pageRange = BitConverter.ToInt16(recordData, 4);

                        dataSource.RangeSets = new ConsolidationRangeSet[(int)count];
                        int flag = recordData[5];
                        dataSource._autoPage = (flag & 0x80) != 0;
                        if (!dataSource._autoPage)
                            dataSource.PageItems = new string[(int)pageRange][];
                        else
                        {
                            dataSource.PageItems = new string[1][];
                        }
                        for (int i = 0; i < dataSource.RangeSets.Length; i++)
                        {
                            dataSource.RangeSets[i] = new ConsolidationRangeSet(dataSource, BitConverter.ToInt16(recordData, 2));
                        }
                        break;

                    // The n-th reference record, of any of the three kinds, goes to the n-th range
                    // set allocated by the header.
                    case 0x51:
                        ReadDconRef(stream, dataSource.RangeSets[index]._source);
                        index++;
                        break;

                    case 0x52:
                        ReadDconName(stream, dataSource.RangeSets[index]._source);
                        index++;
                        break;

                    case 0x1b5:
                        ReadDconBin(stream, dataSource.RangeSets[index]._source);
                        index++;
                        break;

                    // Every 16-bit value of the record becomes one int of the next range set's
                    // page map; col advances separately from index, so page maps pair with range
                    // sets by their own order.
                    case 210:
                        ReadRecordData(stream, 0);
                        int[] data = new int[recordData.Length / 2];
                        for (int i = 0; i < data.Length; i++)
                        {
                            data[i] = BitConverter.ToUInt16(recordData, i * 2);
                        }
                        dataSource.RangeSets[col]._sxTBPG = data;
                        col++;
                        break;

                    // Starts a new page field sized by the 16-bit count at offset 0; the string
                    // records that follow fill it, and pageItemCount is reset for them.
                    case 0xd1:
                        ReadRecordData(stream, 2);
                        pageItems = new string[(int)BitConverter.ToUInt16(recordData, 0)];
                        dataSource.PageItems[pageCount] = pageItems;
                        pageCount++;
                        pageItemCount = 0;
                        break;

                    // Strings go into the page field opened by the last page-field record, in
                    // order; a string before any page-field record finds pageItems still null.
                    case 0xcd:
                        {

                            ReadRecordData(stream, 2);
                            string item = BiffStringHelper.GetBiff8String(recordData, 0);
                            pageItems[pageItemCount] = item;
                            pageItemCount++;
                            break;
                        }
                    case 0x864:
                        ReadSxAddl(stream, dataSource._u_pivotCache);
                        break;
                }
            }
        }

        /// <summary>
        /// Appends the bytes that ReadWholeRecord leaves in recordData for each record, until the
        /// next cache start or a stop id, and stores the joined bytes as the source's Data. For
        /// External caches each record is also handed to GetExternalConnectionCommand through the
        /// shared id and recordData while it is current.
        /// </summary>
        private void ReadExternalPivotSource(DataInStream stream, PivotCache cache)
        {
            MemoryStream ex = new MemoryStream();
            while (ReadNextPivotSourceId(stream, true))
            {
                ReadWholeRecord(stream, id);
                ex.Write(recordData, 0, recordData.Length);
                if (cache.SourceType == PivotTableSourceType.External)
                    GetExternalConnectionCommand(cache);
            }

            ex.Flush();
            ((ExternalPivotCacheDataSource)cache._DataSource).Data = ex.ToArray();
        }

        /// <summary>
        /// Works as a small state machine across records. A 0xdc record sets how many string pieces
        /// belong to the command (16 bits at offset 8) and, when bit 0 of the value at offset 4 is
        /// set, to the connection (offset 14). Following string records go to the command until its
        /// count reaches zero, then to the connection. Example: counts 2 and 1 with strings A, B, C
        /// give command AB and connection C. When a count hits zero the text is stored and the
        /// count set to -1, so the same builder is not stored again.
        /// </summary>
        private void GetExternalConnectionCommand(PivotCache cache)
        {
            ExternalPivotCacheDataSource source = cache._DataSource as ExternalPivotCacheDataSource;
            switch (id)
            {
                case 0xdc:
                    {
                        short test = BitConverter.ToInt16(recordData, 4);
                        if ((test & 0x0001) > 0)
                        {
                            // The connection count and builder are only reset when bit 0 is set;
                            // otherwise they keep their values from earlier records.
                            cstOdbcConnCount = BitConverter.ToInt16(recordData, 14);
                            connectionStrBuilder = cstOdbcConnCount > 0 ? new StringBuilder() : null;
                        }

                        cstQueryCount = BitConverter.ToInt16(recordData, 8);
                        commandStrBuilder = cstQueryCount > 0 ? new StringBuilder() : null;
                        break;
                    }
                case 0xcd:
                    {
                        string str = GetSXString(recordData);
                        if (commandStrBuilder != null && cstQueryCount > 0)
                        {
                            commandStrBuilder.Append(str);
                            cstQueryCount--;
                        }
                        else
                        {
                            connectionStrBuilder.Append(str);
                            cstOdbcConnCount--;
                        }

                        if (cstQueryCount == 0 && commandStrBuilder != null && source.Type == PivotTableSourceType.External)
                        {
                            source.commandStr = commandStrBuilder.ToString();
                            cstQueryCount = -1;
                        }
                        if (cstOdbcConnCount == 0 && connectionStrBuilder != null && source.Type == PivotTableSourceType.External)
                        {
                            source.connectionStr = connectionStrBuilder.ToString();
                            cstOdbcConnCount = -1;
                        }
                        break;
                    }
                // The hierarchy list is created once, empty, when it does not exist yet and bytes
                // 8 and 9 hold the two values tested here.
                case 0x864:
                    if (source._pivotCache._CacheHierarchies == null && recordData[8] == 0x0010 && recordData[9] == 0x001a)
                        source._pivotCache._CacheHierarchies = new List<PivotCacheHierarchy>();
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// The total character count is the 16-bit value at offset 4, and pieces are appended until
        /// that many characters are collected; for example a count of 5 could be filled by pieces
        /// abc and de. pos is an array, so any change the callee makes to pos[0] carries into the
        /// next iteration.
        /// </summary>
        private string GetSXString(byte[] recordData)
        {
            int[] pos = { 4 };
            int cch = BitConverter.ToInt16(recordData, pos[0]);
            StringBuilder str = new StringBuilder();

            while (cch > 0)
            {
                string subStr = BiffStringHelper.ReadBiffString(recordData, pos);
                cch -= subStr.Length;
                str.Append(subStr);
            }
            return str.ToString();
        }

        /// <summary>
        /// Returns the index of the first supbook marked internal and records it in
        /// sheets.InternalSupbook; when none exists a new internal supbook is appended, so with
        /// three non-internal supbooks the new one gets index 3.
        /// </summary>
        internal int InitInternalSupbook()
        {
            SupbookCollection supbooks = sheets.SupbookList;
            for (int i = 0; i < supbooks.Count; i++)
            {
                SupbookData supbook = supbooks[i];
                if (supbook.IsInternal)
                {
                    sheets.InternalSupbook = i;
                    return i;
                }
            }

            SupbookData internalSupbook = new SupbookData(SupbookType.Internal);
            sheets.InternalSupbook = supbooks.Count;
            supbooks.Add(internalSupbook);
            return sheets.InternalSupbook;
        }

        /// <summary>
        /// A four-byte record chooses internal or add-in type from bytes 2 and 3. Longer records
        /// hold a 16-bit sheet count and an encoded URL, from which the type and sheet names are
        /// derived. The extern-name records that follow are attached to this supbook, the supbook
        /// is appended to the list, and any external data-set records after that are read into it.
        /// </summary>
        private void ReadSupbook(DataInStream stream)
        {
            biffInStream.ReadRecordDataWithSize();
            SupbookData supbook = new SupbookData();
            if (biffInStream.RecordLength == 4)
            {
                if (biffInStream.RecordData[2] == 0x01 && biffInStream.RecordData[3] == 0x04)
                {
                    supbook.Type = SupbookType.Internal;
                    // The supbook is appended only after its names are read, so the current list
                    // count is the index it will have.
                    sheets.InternalSupbook = sheets.SupbookList.Count;
                }
                else if (biffInStream.RecordData[2] == 0x01 && biffInStream.RecordData[3] == 0x3a)
                {
                    supbook.Type = SupbookType.AddIn;
                }
            }
            else
            {
                int count = biffInStream.ReadUShort0();
                // A non-zero sheet count starts as a DDE link and zero as an OLE link; both are
                // refined below.
                supbook.Type = count != 0 ? SupbookType.DDELink : SupbookType.OLELink;

                supbook.EncodedURL = biffInStream.ReadXLUnicodeString0(true);

                int len = supbook.EncodedURL == null ? 0 : supbook.EncodedURL.Length;
                if (count == 0)
                {   // OLE link
                    if (len == 0)
                    {   // Empty reference --> means linked to current workbook
                        supbook.Type = SupbookType.External;
                    }
                    else if (len > 1 && supbook.EncodedURL[0] == 0x01)
                    {   // "vol|start|dn" (vol, start, dn) --> references cell (dn) in the defined-name table, located in the OLE document vol. start specifies the number of path components to be removed from the path string
                        supbook.Type = SupbookType.External;
                    }
                    else if (supbook.EncodedURL.IndexOf('\u0003') == -1)
                    {
                        supbook.Type = SupbookType.External;
                    }
                }

                string url = SupbookData.UnEncodeURL(supbook.EncodedURL);
                if (count != 0)
                {
                    string[] sheetNameList = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        string s = biffInStream.ReadXLUnicodeString();
                        // Null sheet names are stored as empty strings, so the list always has
                        // count entries.
                        sheetNameList[i] = s == null ? "" : s;
                    }
                    supbook.SheetNamesList = sheetNameList;
                }

                if (count == 0)
                {
                    // A URL made of a single NUL character marks the supbook Same, overriding the
                    // External type set above.
                    if (supbook.EncodedURL == "\0")
                    {
                        supbook.Type = SupbookType.Same;
                    }
                }
                else if ((supbook.HideSheetNameInViewFormula))
                {
                    supbook.relType = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing";
                }
                else if (count > 0 && len > 1 && supbook.EncodedURL[0] > 0x02 && supbook.Type == SupbookType.DDELink
                    && supbook.EncodedURL.IndexOf('\u0003') == -1)
                {
                    supbook.relType = "http://schemas.microsoft.com/office/2006/relationships/xlExternalLinkPath/xlPathMissing";
                }
            }

            // Reads extern-name records until another id appears; SeekBackHeader then rewinds that
            // header so it stays with the caller.
            for (; ; )
            {
                id = biffInStream.ReadHeader();
                if (id == 0x23)
                {   // External Name
                    biffInStream.ReadRecordData();
                    ExternName exName = new ExternName(supbook);

                    exName.Grbit = biffInStream.ReadUShort0();

                    exName.ReServed = biffInStream.ReadInt0();

                    // A built-in name skips two bytes and reads one index byte that picks a fixed
                    // name; an index above 0x0D leaves Name unset.
                    if (exName.IsBuiltIn)
                    {   // built in name
                        biffInStream.SkipUnused(2);

                        exName.BuiltInIndex = biffInStream.ReadByte0();

                        switch (exName.BuiltInIndex)
                        {
                            case 0x00: exName.Name = "CONSOLIDATE_AREA"; break;
                            case 0x01: exName.Name = "AUTO_OPEN"; break;
                            case 0x02: exName.Name = "AUTO_CLOSE"; break;
                            case 0x03: exName.Name = "EXTRACT"; break;
                            case 0x04: exName.Name = "DATABASE"; break;
                            case 0x05: exName.Name = "CRITERIA"; break;
                            case 0x06: exName.Name = "PRINT_AREA"; break;
                            case 0x07: exName.Name = "PRINT_TITLES"; break;
                            case 0x08: exName.Name = "RECORDER"; break;
                            case 0x09: exName.Name = "DATA_FORM"; break;
                            case 0x0A: exName.Name = "AUTO_ACTIVATE"; break;
                            case 0x0B: exName.Name = "AUTO_DEACTIVATE"; break;
                            case 0x0C: exName.Name = "SHEET_TITLE"; break;
                            case 0x0D: exName.Name = "_FILTERDATABASE"; break;
                        }
                    }
                    else
                    {
                        exName.Name = biffInStream.ReadXLUnicodeString0(false);
                    }

                    // Whatever remains of the record after the name is kept as AdditionalData.
                    exName.AdditionalData = biffInStream.ReadTail();
                    // Only the first extern name, while the list is still empty, can turn a DDE
                    // supbook into an OLE link: when the record id is 0x09 or the name reports
                    // IsOleLink.
                    if (supbook.Type == SupbookType.DDELink && supbook.ExternNameList.Count == 0 && (biffInStream.RecordId == 0x09 || exName.IsOleLink))
                    {   // Is a ole link
                        supbook.Type = SupbookType.OLELink;
                    }

                    // For External supbooks the 32-bit field read into ReServed is used as the
                    // name's sheet index.
                    if (supbook.Type == SupbookType.External)
                        exName.SheetIndex = exName.ReServed;
                    supbook.ExternNameList.Add(exName);
                }
                else
                {
                    biffInStream.SeekBackHeader();
                    break;
                }
            }
            sheets.SupbookList.Add(supbook);
            // Read external data set
            for (; ; )
            {
                id = stream.ReadUShort(tempData);
                if (id == 0x59)
                {   // External data set
                    ReadExternalSheetDataSet(stream, supbook);
                }
                else
                {   // no externel data set
                    stream.SeekFromCurrent(-2);
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the row count at offset 0 and, when the record has at least four bytes, the sheet
        /// index at offset 2 (0 otherwise), then looks up that sheet's data set. Each row record
        /// (id 90 or continuation 60) carries the last column in byte 0, the first column in byte 1
        /// and the row number at offset 2, followed by cells that each start with a type byte. A
        /// non-row record ends the loop and is rewound for the caller.
        /// </summary>
        private void ReadExternalSheetDataSet(DataInStream stream, SupbookData supbook)
        {
            ReadRecordData(stream, 4);
            int rows = BitConverter.ToUInt16(recordData, 0);
            int index = 0;
            if (length >= 4)
            {
                index = BitConverter.ToUInt16(recordData, 2);
            }
            ExternalSheetDataSet sheetDataSet = supbook.GetDataSet(index);
            // With zero rows, the data set is looked up and nothing else is read.
            if (rows == 0)
            {
                return;
            }
            for (int i = 0; i < rows; i++)
            {
                id = stream.ReadUShort(tempData);
                if (id == 90 || id == 60)
                {   // ExternalRow
                    ReadRecordData(stream, 0);

                    int columnBegin = recordData[1];
                    int columnEnd = recordData[0];
                    int theRow = BitConverter.ToUInt16(recordData, 2);
                    ExternalRow exRow = sheetDataSet.GetRow(theRow);
                    int position = 4;
                    int preColumn = -1;
                    for (int j = columnBegin; j <= columnEnd; j++)
                    {
                        // When the cells run past the current record, the next record must be a
                        // continuation; any other id is rewound and ends this row.
                        if (position >= recordData.Length)
                        {
                            id = stream.ReadUShort(tempData);
                            if (id != 60)
                            {
                                stream.SeekFromCurrent(-2);
                                break;
                            }
                            ReadRecordData(stream, 0);
                            position = 0;
                        }
                        // A non-string cell needs nine bytes (type plus 8 data bytes). If fewer
                        // remain, the tail of this record is joined with the next continuation
                        // into one buffer: 5 leftover bytes and a 20-byte continuation give a
                        // 25-byte buffer with the cell at position 0. String cells are left out
                        // because AddRead2003 handles their own split.
                        if (recordData[position] != 2 && position + 9 > recordData.Length)
                        {
                            byte[] prev = recordData;
                            id = stream.ReadUShort(tempData);
                            if (id != 60)
                            {
                                stream.SeekFromCurrent(-2);
                                break;
                            }
                            ReadRecordData(stream, 0);
                            byte[] afters = recordData;
                            recordData = new byte[recordData.Length + prev.Length - position];
                            Array.Copy(prev, position, recordData, 0, prev.Length - position);
                            Array.Copy(afters, 0, recordData, prev.Length - position, afters.Length);
                            position = 0;
                        }

                        // Type 0 advances nine bytes and stores nothing; 1, 2, 4 and 0x10 store
                        // number, string, bool and error cells. Any other type byte returns at
                        // once, ending the whole data set read.
                        switch (recordData[position])
                        {
                            case 0:
                                {
                                    position += 9;
                                    break;
                                }
                            case 1:
                                position = AddRead2003(stream, exRow, preColumn, j, ExternalCellValueType.Number, position + 1);
                                break;
                            case 2:
                                position = AddRead2003(stream, exRow, preColumn, j, ExternalCellValueType.String, position + 1);
                                break;
                            case 4:

                                position = AddRead2003(stream, exRow, preColumn, j, ExternalCellValueType.Bool, position + 1);
                                break;
                            case 0x10:
                                position = AddRead2003(stream, exRow, preColumn, j, ExternalCellValueType.Error, position + 1);
                                break;
                            default:
                                return;
                        }
                        // preColumn lets AddRead2003 tell whether the next cell directly follows
                        // the previous one.
                        preColumn = j;
                    }
                }
                else
                {
                    stream.SeekFromCurrent(-2);
                    break;
                }
            }
        }

        /// <summary>
        /// Appends one cell to exRow.Data: a type byte, a two-byte column when the cell does not
        /// directly follow preColumn, then the payload, which is 8 bytes for a number or a 16-bit
        /// length, a flag byte and 1 or 2 bytes per character for a string; bool and error values
        /// are folded into bits of the type byte. Returns the read position in recordData, which
        /// may by then be a continuation record.
        /// </summary>
        private int AddRead2003(DataInStream stream, ExternalRow exRow, int preColumn, int column, ExternalCellValueType type,
            int pos)
        {
            // Bytes to reserve: a number at column 5 after column 2 needs 1 + 2 + 8 = 11; an
            // adjacent three-character compressed string needs 1 + 3 + 3 = 7, or 1 + 3 + 6 = 10
            // when its flag byte is non-zero.
            int dataLength = 1;
            if (column - preColumn != 1)
                dataLength += 2;
            switch (type)
            {
                case ExternalCellValueType.Blank:

                case ExternalCellValueType.Error:
                case ExternalCellValueType.Bool:
                    break;
                case ExternalCellValueType.Number:
                    dataLength += 8;
                    break;
                case ExternalCellValueType.String:
                    int cch = BitConverter.ToUInt16(recordData, pos);
                    if (recordData[pos + 2] == 0)
                        dataLength += 3 + cch;
                    else
                        dataLength += 3 + cch + cch;
                    break;
                default:
                    break;
            }

            int totalDataLen = exRow.LengthOfBytes;
            exRow.EnsureCapacity(totalDataLen, 0, dataLength);

            // The type byte is written at the current end of the row's data, so cells stay in
            // arrival order.
            exRow.Data[totalDataLen] = (byte)type;

            int index = 1;

            if (column - preColumn != 1)
            {
                // Bit 0x08 marks that an explicit column follows; the lowest two bytes of
                // BitConverter.GetBytes(column) are written and EndColumn jumps to this column.
                exRow.Data[totalDataLen] |= 0x08;
                Array.Copy(BitConverter.GetBytes(column), 0, exRow.Data, totalDataLen + index, 2);
                exRow.EndColumn = column;
                index += 2;
            }
            else if (column != 0)
            {
                // An adjacent cell extends EndColumn by one; column 0 with preColumn -1 counts as
                // adjacent but does not extend it.
                exRow.IncreaseEndColumn();
            }
            switch (type)
            {
                case ExternalCellValueType.Blank:
                    pos += 8;
                    break;
                case ExternalCellValueType.Bool:
                    // A true bool sets bit 0x10 of the type byte; bool and error cells still take
                    // 8 source bytes.
                    if (recordData[pos] == 1)
                        exRow.Data[totalDataLen] |= 0x10;
                    pos += 8;
                    break;
                case ExternalCellValueType.Error:
                    // The error value converted by ExternalRow.ToExternalErrorValue is stored from
                    // bit 4 of the type byte upward.
                    exRow.Data[totalDataLen] |= (byte)(ExternalRow.ToExternalErrorValue(recordData[pos]) << 4);
                    pos += 8;
                    break;
                case ExternalCellValueType.Number:
                    {
                        Array.Copy(recordData, pos, exRow.Data, totalDataLen + index, 8);
                        pos += 8;
                        break;
                    }
                case ExternalCellValueType.String:
                    int cch = BitConverter.ToUInt16(recordData, pos);
                    int charCount = cch;
                    if (recordData[pos + 2] == 0)
                        cch = 3 + cch;
                    else
                        cch = 3 + cch + cch;
                    // The string's bytes run past the current record, so the rest must come from a
                    // continuation record whose first byte is the flag for the remaining
                    // characters.
                    if (pos + cch > RecordLength)
                    {
                        byte flag = recordData[pos + 2];
                        byte[] firstPart;
                        firstPart = new byte[length - pos];
                        System.Buffer.BlockCopy(recordData, pos, firstPart, 0, firstPart.Length);
                        id = stream.ReadUShort(tempData);
                        if (id != 60)
                        {
                            stream.SeekFromCurrent(-2);
                            break;
                        }
                        ReadRecordData(stream, 0);
                        // Both parts share one encoding, so they are copied back to back and pos
                        // points past the consumed bytes plus the leading flag byte.
                        if (recordData[0] == flag)
                        {
                            int resetCharsLength = cch - firstPart.Length;
                            System.Buffer.BlockCopy(firstPart, 0, exRow.Data, totalDataLen + index, firstPart.Length);
                            System.Buffer.BlockCopy(recordData, 1, exRow.Data, totalDataLen + index + firstPart.Length, resetCharsLength);
                            pos = resetCharsLength + 1;
                        }
                        else
                        {
                            // The first part is one byte per character and the rest two, so the
                            // first part is widened: each byte becomes the low byte of a 16-bit
                            // character and the flag is set to 1. For example a 3-byte header with
                            // 4 characters grows to 3 + 8 = 11 bytes, and the extra space is
                            // reserved first.
                            if (flag == 0)
                            {
                                int resetCharsBytesLen = (cch - firstPart.Length) * 2;
                                int charsCount = firstPart.Length - 3;
                                exRow.EnsureCapacity(totalDataLen, 0, dataLength + charsCount);
                                byte[] unicodefirstPart = new byte[charsCount * 2 + 3];
                                System.Buffer.BlockCopy(firstPart, 0, unicodefirstPart, 0, 2);
                                unicodefirstPart[2] = 1;
                                for (int j = 0; j < charsCount; ++j)
                                {
                                    unicodefirstPart[3 + j * 2] = firstPart[3 + j];
                                }
                                firstPart = unicodefirstPart;
                                System.Buffer.BlockCopy(firstPart, 0, exRow.Data, totalDataLen + index, firstPart.Length);
                                System.Buffer.BlockCopy(recordData, 1, exRow.Data, totalDataLen + index + firstPart.Length, resetCharsBytesLen);
                                pos = resetCharsBytesLen + 1;
                            }
                            else
                            {
                                // The first part is two bytes per character and the rest one, so
                                // each remaining byte is written as the low byte of a 16-bit
                                // character. Example: 10 characters with a 15-byte first part (6
                                // characters) leave 4 to copy.
                                System.Buffer.BlockCopy(firstPart, 0, exRow.Data, totalDataLen + index, firstPart.Length);
                                int remainCharLen = charCount - (firstPart.Length - 3) / 2;
                                for (int i = 0; i < remainCharLen; ++i)
                                {
                                    exRow.Data[totalDataLen + index + firstPart.Length + i * 2] = recordData[1 + i];
                                }
                                pos = remainCharLen + 1;
                            }
                        }
                    }
                    else
                    {
                        Array.Copy(recordData, pos, exRow.Data, totalDataLen + index, cch);
                        pos += cch;
                    }
                    break;
                default:
                    break;
            }
            return pos;
        }

        /// <summary>
        /// The color index is the 32-bit value at offset 16 and is applied only when it is at most
        /// 65; a 40-byte record also carries a full color at offset 24 read by ReadCFColor. Both go
        /// to the sheet when cView is null, otherwise to that custom view.
        /// </summary>
        private void ReadTabColor(DataInStream stream, CustomSheetView cView)
        {
            ReadRecordData(stream, 20);

            if (cView == null)
            {
                int colorIndex = BitConverter.ToInt32(recordData, 16);
                if (colorIndex <= 65)
                {
                    sheet.SetTabColorIndex(colorIndex);
                }
                if (length == 40)
                {
                    sheet.TabInternalColor = ReadCFColor(recordData, 24);
                }
            }
            else
            {
                int colorIndex = BitConverter.ToInt32(recordData, 16);
                if (colorIndex <= 65)
                {
                    cView.SetTabColorIndex(colorIndex);
                }
                if (length == 40)
                {
                    cView.TabInternalColor = ReadCFColor(recordData, 24);
                }
            }

        }

        /// <summary>
        /// Skipped when styles are filtered out of loading. Entries are four bytes starting at
        /// offset 2; the first three bytes are packed high to low into one int and stored in
        /// palette slot i + 8, and the fourth byte is ignored.
        /// </summary>
        private void ReadPaletteRecord(DataInStream stream)
        {
            if ((loadFilterOptions & LoadDataFilterOptions.Style) == 0)
            {
                SkipRecord(stream);
                return;
            }
            ReadRecordData(stream, 2);
            ushort colorNum = BitConverter.ToUInt16(recordData, 0);
            // A BIFF8 palette holds at most 56 entries (indexes 8 to 63), each stored in 4 bytes.
            int colorCount = Math.Min((int)colorNum, 56);
            // The count is also limited by the bytes present: an 18-byte record gives (18 - 2) / 4
            // = 4 entries even if the count says 56.
            colorCount = Math.Min(colorCount, (Math.Min(length, recordData.Length) - 2) / 4);

            for (int i = 0; i < colorCount; i++)
            {
                int loff = 4 * i + 2;
                int rgb = recordData[loff] << 16 | recordData[loff + 1] << 0x08 | recordData[loff + 2];
                sheets.Palette.colorList[i + 8] = rgb;
            }
        }

        /// <summary>
        /// The first 16-bit value becomes LanguageCode; the second sets FormatRelInfo.Region only
        /// when the workbook region is Default, so an explicitly set region is kept. Codes not
        /// listed in GetCountryCode map to Default.
        /// </summary>
        private void ReadCountryRecord(DataInStream stream)
        {
            ReadRecordData(stream, 2);
            workbook.Settings.LanguageCode = GetCountryCode(BitConverter.ToUInt16(recordData, 0));
            if (workbook.Settings.Region == CountryCode.Default)
            {
                workbook.Settings.FormatRelInfo.Region = GetCountryCode(BitConverter.ToUInt16(recordData, 2));
            }
        }

        /// <summary>
        /// Maps a numeric country code to CountryCode; any value not listed returns
        /// CountryCode.Default.
        /// </summary>
        private CountryCode GetCountryCode(int code)
        {
            switch (code)
            {
                case 1:
                    return CountryCode.USA;
                case 2:
                    return CountryCode.Canada;
                case 3:
                    return CountryCode.LatinAmeric;
                case 7:
                    return CountryCode.Russia;
                case 20:
                    return CountryCode.Egypt;
                case 30:
                    return CountryCode.Greece;
                case 0x1f:
                    return CountryCode.Netherlands;
                case 0x20:
                    return CountryCode.Belgium;
                case 0x21:
                    return CountryCode.France;
                case 0x22:
                    return CountryCode.Spain;
                case 0x24:
                    return CountryCode.Hungary;
                case 0x27:
                    return CountryCode.Italy;
                case 0x29:
                    return CountryCode.Switzerland;
                case 0x2b:
                    return CountryCode.Austria;
                case 44:
                    return CountryCode.UnitedKingdom;
                case 0x2d:
                    return CountryCode.Denmark;
                case 0x2e:
                    return CountryCode.Sweden;
                case 0x2f:
                    return CountryCode.Norway;
                case 0x30:
                    return CountryCode.Poland;
                case 0x31:
                    return CountryCode.Germany;
                case 0x34:
                    return CountryCode.Mexico;
                case 0x37:
                    return CountryCode.Brazil;
                case 0x3d:
                    return CountryCode.Australia;
                case 0x40:
                    return CountryCode.NewZealand;
                case 0x42:
                    return CountryCode.Thailand;
                case 0x51:
                    return CountryCode.Japan;
                case 0x52:
                    return CountryCode.SouthKorea;
                case 0x54:
                    return CountryCode.VietNam;
                case 0x56:
                    return CountryCode.China;
                case 90:
                    return CountryCode.Turkey;
                case 0x5b:
                    return CountryCode.India;
                case 0xd5:
                    return CountryCode.Algeria;
                case 0xd8:
                    return CountryCode.Morocco;
                case 0xda:
                    return CountryCode.Libya;
                case 0x15f:
                    return CountryCode.Portugal;
                case 0x162:
                    return CountryCode.Iceland;
                case 0x166:
                    return CountryCode.Finland;
                case 420:
                    return CountryCode.Czech;
                case 0x376:
                    return CountryCode.Taiwan;
                case 0x3c1:
                    return CountryCode.Lebanon;
                case 0x3c2:
                    return CountryCode.Jordan;
                case 0x3c3:
                    return CountryCode.Syria;
                case 0x3c4:
                    return CountryCode.Iraq;
                case 0x3c5:
                    return CountryCode.Kuwait;
                case 0x3c6:
                    return CountryCode.Saudi;
                case 0x3cb:
                    return CountryCode.UnitedArabEmirates;
                case 0x3cc:
                    return CountryCode.Israel;
                case 0x3ce:
                    return CountryCode.Qatar;
                case 0x3d5:
                    return CountryCode.Iran;
            }
            return CountryCode.Default;
        }

        /// <summary>
        /// Indexes above 4 move down by one, so 6 becomes 5 while 0 to 4 stay as they are; an index
        /// at or past the font count falls back to 0. The chosen font is copied into the style and
        /// the adjusted index returned.
        /// </summary>
        internal int IntStyleFont(Style style, int fontIndex)
        {
            if (fontIndex > 4)
                fontIndex--;
            if (fontIndex >= sheets.Fonts.Count)
            {
                fontIndex = 0;
            }
            style.Font.Copy(sheets.Fonts[fontIndex], null);
            return fontIndex;
        }

        /// <summary>
        /// Scans all format records; each one whose Index matches sets _Custom, and bit 0x80 of
        /// m_Zip is set only when that custom text is a date/time format. With no match _Custom
        /// keeps its value; with several matches the last wins. The internal number is set in every
        /// case.
        /// </summary>
        internal void InitStyleFormat(Style style, int formatIndex)
        {
            for (int i = 0; i < sheets.FormatObjList.Count; i++)
            {
                FormatRecord r = (FormatRecord)sheets.FormatObjList[i];
                if (r.Index == formatIndex)
                {
                    if (r.Custom == null || r.Custom == "")
                    {
                        style._Custom = "";
                        style.m_Zip &= ~(byte)0x80;
                    }
                    else
                    {
                        style._Custom = r.Custom;
                        if (StyleUtil.IsCustomDateTime(style.Sheets, style._Custom))
                            style.m_Zip |= 0x80;
                        else
                            style.m_Zip &= ~(byte)0x80;
                    }
                }
            }
            style.SetInternalNumber(formatIndex);
        }

        /// <summary>
        /// Parses the first seven bytes of an XF: font index at 0, format index at 2, protection,
        /// quote-prefix and type bits plus the parent index in bytes 4 and 5, and alignment and
        /// wrap bits in byte 6. Returns the adjusted font index. isAligmentSet is reset here and
        /// set whenever an alignment property differs from its default; ReadStyleUsedFlag reads it
        /// afterwards.
        /// </summary>
        internal int ReadXfBiff5Part(Style style, byte[] xfData)
        {
            int fontIndex = BitConverter.ToUInt16(xfData, 0);
            fontIndex = IntStyleFont(style, fontIndex);

            ushort formatIndex = BitConverter.ToUInt16(xfData, 2);
            InitStyleFormat(style, formatIndex);

            style.IsLocked = (xfData[4] & 0x01) != 0;
            style.IsFormulaHidden = (xfData[4] & 0x02) != 0;
            if ((xfData[4] & 0x08) != 0)
            {
                style.InnnerQuotePrefix = true;
            }
            style.IsCellStyle = (xfData[4] & 0x04) == 0;

            // Determines the parent Xf index
            int flag = 0;
            // Style XFs, with bit 0x04 set, get parent 0xFFF.
            if (!style.IsCellStyle)
                style.ParentXFIndex = 0xFFF;
            else
            {
                // The parent index is the high nibble of byte 4 plus byte 5 shifted left four:
                // bytes 0x31 and 0x02 give 3 + 32 = 35. The all-ones value, nibble 0xF with byte 5
                // at 0xFF, becomes parent 0.
                if (xfData[5] == 0xFF)
                {
                    flag = xfData[4] & 0xF0;
                    if (flag == 0xF0)
                    {
                        style.ParentXFIndex = 0x00;
                    }
                    else
                        style.ParentXFIndex = ((xfData[4] & 0xF0) >> 4) + (xfData[5] << 4);
                }
                else
                {
                    style.ParentXFIndex = ((xfData[4] & 0xF0) >> 4) + (xfData[5] << 4);
                }
            }

            // Bits 0 to 2 of byte 6 are the horizontal alignment, stored in the low bits of
            // m_aligment; value 7 with bit 0x80 also marks justify-distributed.
            flag = xfData[6] & 7;
            isAligmentSet = false;
            style.m_aligment = 0;
            style.m_aligment |= ((byte)flag);
            if (flag == 7 && (xfData[6] & 0x80) != 0)
            {
                style.IsJustifyDistributed = true;
            }
            if (style.HorizontalAlignment != TextAlignmentType.General)
            {
                style.SetModified(StyleModifyFlag.HorizontalAlignment);
                isAligmentSet = true;
            }
            // Bits 4 to 6 hold the vertical alignment and move to bits 3 to 5 of m_aligment; byte
            // 0x21 gives horizontal 1, vertical 2 and m_aligment 0x11.
            flag = (xfData[6] & 0x70) >> 4;
            style.m_aligment |= ((byte)(flag << 3));
            if (style.VerticalAlignment != TextAlignmentType.Bottom)
            {
                style.SetModified(StyleModifyFlag.VerticalAlignment);
                isAligmentSet = true;
            }
            // Bit 0x08 of byte 6 is text wrap; wrapping also counts as an alignment setting.
            flag = xfData[6] & 0x08;
            if (flag == 0)
            {
                style.IsTextWrapped = false;
            }
            else
            {
                style.IsTextWrapped = true;
                isAligmentSet = true;
            }
            return fontIndex;
        }

        /// <summary>
        /// With no pattern both colors are automatic. Otherwise bits 0 to 6 of v give the
        /// foreground index and bits 7 to 13 the background index; a value of 64 or more stays
        /// automatic. For example v = 65 * 128 + 8 gives foreground 8 and an automatic background.
        /// </summary>
        internal void ReadBackGroundColor(Style style, int v)
        {
            if (style.pattern == BackgroundType.None)
            {
                style.ForeInternalColor.InnerAuto = true;
                style.BackgroundInternalColor.InnerAuto = true;
            }
            else
            {
                style.SetModified(StyleModifyFlag.Pattern);
                int color = v & 0x7F;//Bit 0-6
                if (color >= 0 && color < 64)
                {
                    style.ForeInternalColor.SetInnerColor(ColorType.IndexedColor, color);
                    style.SetModified(StyleModifyFlag.ForegroundColor);
                }
                else
                {
                    style.ForeInternalColor.InnerAuto = true;
                }
                color = (v >> 7) & 0x7F;
                if (color >= 0 && color < 64)
                {
                    style.BackgroundInternalColor.SetInnerColor(ColorType.IndexedColor, color);
                    style.SetModified(StyleModifyFlag.BackgroundColor);
                }
                else
                {
                    style.BackgroundInternalColor.InnerAuto = true;
                }
            }
        }
        /// <summary>
        /// For a cell XF the top six bits of the byte are used as they stand; for a style XF they
        /// are inverted, so 0xA4 gives 0xA4 or 0x58. Must run after ReadXfBiff5Part for the same
        /// style, which sets isAligmentSet.
        /// </summary>
        internal void ReadStyleUsedFlag(Style style, byte[] xfData, int offset)
        {
            if (style.IsCellStyle)
            {
                style.m_UsedFlag = (byte)(xfData[offset] & 0xFC);
                if (!style.IsAlignmentApplied && isAligmentSet)
                {
                    // A parent index of 0 or at or above CeilingXF counts as no usable parent, and
                    // alignment is marked applied; with a valid parent it is marked only when the
                    // parent does not already apply alignment.
                    if (style.ParentXFIndex > 0 && style.ParentXFIndex < style.Sheets.StylePool.CeilingXF)
                    {
                        Style parent = style.Sheets.StylePool.GetRefStyle(style.ParentXFIndex);
                        if (!parent.IsAlignmentApplied)
                        {
                            style.IsAlignmentApplied = true;
                        }
                    }
                    else
                    {
                        style.IsAlignmentApplied = true;
                    }
                }
            }
            else
            {
                style.m_UsedFlag = (byte)(~xfData[offset] & 0xFC);
            }
        }

    }
}
