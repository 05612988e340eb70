/*
 * Reads a binary workbook's drawing and extended-format data and then tidies workbook state once
 * reading ends. Drawing-group data can be split over several records, so
 * ReadMSODrawingGroupRecords and CopyMsoData move a cursor through recordData. Whenever the cursor
 * reaches this.length they call ReadMSODrawingGroupContinue, which loads the next record, and
 * parsing resumes at a fixed header offset: 14 for page-setup containers, 0 otherwise. ReadXfCRC
 * runs before ReadXfExtension and sets IgnoreXfExt, which makes the extension reader skip its
 * records. ReadExtProp, ReadExtInternalColor and ReadPropColor decode colors and fills into
 * collections kept by the reader. DoAterReading clamps the active sheet, finishes or drops pivot
 * data and clears drawing containers that nothing uses.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.Charts;
using Aspose.Cells.Pivot;
using Aspose.Cells.CcWrapper;
using Aspose.Cells.Security;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Rendering;




namespace Aspose.Cells.Xls
{
    internal partial class XlsWorkbookReader : CellsDataImportBinary
    {
        /// <summary>
        /// Runs once reading is done. It repairs indices and defaults when isRepair is set, drops
        /// pivot data it cannot keep, refreshes pivot-bound charts, and nulls drawing containers
        /// that no sheet refers to.
        /// </summary>
        internal void DoAterReading(bool isRepair)
        {
            // A stored active index past the last sheet is pulled back to the last one; with 3
            // sheets and index 5 the index becomes 2.
            if (sheets.ActiveSheetIndex >= sheets.Count)
            {
                sheets.ActiveSheetIndex = sheets.Count - 1;
            }

            if (hasHandler)
            {
                sheets.CleanStringPool();
            }
            // In repair mode, a pivot-corruption flag discards the pivot caches and removes every
            // pivot table from each sheet. Tables are removed from the last index down, so
            // RemoveAt never shifts an index that is still to be visited.
            if (this.isPivotCorrupted && isRepair)
            {
                sheets.pivotCaches = null;
                for (int i = 0; i < sheets.Count; i++)
                {
                    if (sheets[i].HasPivotTable)
                    {
                        PivotTableCollection pts = sheets[i].m_PivotTables;
                        for (int j = pts.Count - 1; j >= 0; j--)
                        {
                            pts.RemoveAt(j, true);
                        }
                    }
                }
            }
            else
            {
                // Without any pivot table read, the caches are dropped. Otherwise existing caches
                // are finished through DoAfterReading in Loading mode; the surrounding loop body
                // runs exactly once.
                if (!this.hasPivotTable)
                {
                    sheets.pivotCaches = null;
                }
                else if (sheets.pivotCaches != null)
                {
                    for (int i = 0; i < 1; i++)
                    {
                        sheets.PivotCaches.DoAfterReading(null, CellsProcessType.Loading);
                    }
                }
            }

            // Repair mode fills in defaults the file lacked: InitDefault(1) when SupbookList is
            // empty and InitDefault(48) when the style pool's CeilingXF is zero. What each
            // argument selects is decided inside InitDefault.
            if (isRepair)
            {
                if (sheets.SupbookList.Count == 0)
                {
                    sheets.InitDefault(1);
                }
                //Format
                if (sheets.StylePool.CeilingXF == 0)
                {
                    sheets.InitDefault(48);
                }
            }
            // Charts with a pivot source whose first series values are not a plain cell area are
            // refreshed from pivot data. Any exception is swallowed so that a failed refresh does
            // not stop loading.
            try
            {
                foreach (Worksheet sheet in sheets)
                {
                    foreach (Chart chart in sheet.m_Charts)
                    {
                        if (string.IsNullOrEmpty(chart.PivotSource)) continue;
                        if (chart.NSeries.Count > 0 && chart.NSeries[0].ValuesParseData != null
                            && chart.NSeries[0].ValuesParseData.DataType != ChartDataType.CellAreaValue)
                        {
                            chart.RefreshPivotData(false, null);
                        }
                    }
                }
            }
            catch
            {
            }

            // The internal drawing-group container is kept only if some sheet is a chart sheet or
            // has a shapes collection; otherwise it is set to null.
            bool flag = true;
            foreach (Worksheet sheet in sheets)
            {
                if (sheet.Type == SheetType.Chart || sheet.m_Shapes != null)
                {
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                sheets.SetInternalDggContainer(null);
            }

            // The header/footer picture container is kept only while a worksheet page setup or a
            // chart's page setup holds shapes. The inner break together with the flag check ends
            // both loops at the first match.
            flag = true;
            if (sheets._hfPictureDggContainer != null)
            {
                foreach (Worksheet sheet in sheets)
                {
                    if (sheet.InnerPageSetup != null && sheet.InnerPageSetup.m_shapes != null)
                    {
                        flag = false;
                        break;
                    }
                    if (sheet.m_Charts != null)
                    {
                        foreach (Chart chart in sheet.m_Charts)
                        {
                            if (chart.m_pageSetup != null && chart.m_pageSetup.m_shapes != null)
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            break;
                        }
                    }
                }
                if (flag)
                {
                    sheets._hfPictureDggContainer = null;
                }
            }
        }

        /// <summary>
        /// Reads the next record id into this.id and accepts it as more drawing data. For
        /// header/footer pictures only 0x0866 is accepted; otherwise 0x003C or 0x00EB is. An
        /// accepted record is skipped or loaded with ReadRecordData, and callers then read from
        /// recordData at their header offset. The return value is true when the id is rejected, and
        /// every caller then stops parsing.
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private bool ReadMSODrawingGroupContinue(DataInStream stream, bool is0866, bool skip)
        {
            this.id = stream.ReadUShort(this.tempData);
            if (is0866)
            {
                if (this.id == 0x0866)
                {
                    if (skip)
                    {
                        this.SkipRecord(stream);
                    }
                    else
                    {
                        this.ReadRecordData(stream, 0);
                    }
                }
                else
                {
                    WarningInfo info = new WarningInfo(ExceptionType.IO, "File is corrupted");
                    workbook.Settings.WarningCallback.Warning(info);
                    // Stepping back two bytes undoes the ReadUShort, so the stream is left at the
                    // start of the unexpected record.
                    stream.SeekFromCurrent(-2);
                    return true;
                }
            }
            else
            {
                switch (id)
                {
                    case 0x003C:
                    case 0x00EB:
                        if (skip)
                        {
                            SkipRecord(stream);
                        }
                        else
                        {
                            ReadRecordData(stream, 0);
                        }
                        break;

                    default:
                        WarningInfo info = new WarningInfo(ExceptionType.IO, "File is corrupted");
                        workbook.Settings.WarningCallback.Warning(info);
                        stream.SeekFromCurrent(-2);
                        return true;
                }
            }
            // false tells the caller that the data continues and that it may restart its cursor at
            // the header offset.
            return false;
        }

        /// <summary>
        /// 读取MSODRAWINGGROUP记录
        /// </summary>
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ReadMSODrawingGroupRecords(DataInStream stream, DggContainer dggContainer)
        {
            // Each child record starts with an 8-byte header. recordId receives the 32-bit length
            // in bytes 4..7 and instance the 16-bit type in bytes 2..3, and the switch below picks
            // the branch by instance.
            int recordId = 0;
            int remaining = 0;
            ushort instance = 0;


            byte[] data = null;

            // For page-setup containers the drawing data begins 14 bytes into recordData, both in
            // the first record and in every continuation, so initOffset is 14; otherwise it is 0.
            ReadRecordData(stream, 0);
            int initOffset = 0;
            bool isHFPictures = dggContainer.Type == DggContainerType.PageSetup;
            if (isHFPictures)
            {
                initOffset = 14;
            }
            int offset = initOffset;
            // remaining is the outer container's length taken from its own header. The cursor then
            // moves past that 8-byte header so that the loop reads the child records.
            remaining = BitConverter.ToInt32(recordData, offset + 4);
            offset += 8;
            short fbtInstance = 0;
            byte fbtVersion = 0;
            // isLoadPictures is true when any bit of the fixed mask is set in loadFilterOptions.
            // When it is false, picture bytes are still consumed so the cursor stays aligned, but
            // nothing is stored.
            bool isLoadPictures = (loadFilterOptions & (LoadDataFilterOptions)402653184) != 0;

            // Each pass reads one child header and subtracts header plus body from remaining. The
            // loop ends once remaining reaches zero or drops below it.
            while (remaining > 0)
            {
                // A header cut off by the record end is stitched together. With length 100 and
                // offset 96, 4 bytes come from this record and 4 from the continuation at
                // initOffset, which leaves offset at initOffset + 4.
                if (offset < length && offset + 8 > length)
                {
                    data = new byte[8];
                    int part = length - offset;
                    Array.Copy(recordData, offset, data, 0, part);
                    if (ReadMSODrawingGroupContinue(stream, isHFPictures, false))
                    {
                        return;
                    }
                    Array.Copy(recordData, initOffset, data, part, 8 - part);
                    fbtInstance = (short)(BitConverter.ToUInt16(data, 0) >> 4);
                    fbtVersion = (byte)(data[0] & 15);
                    instance = BitConverter.ToUInt16(data, 2);
                    recordId = BitConverter.ToInt32(data, 4);
                    offset = initOffset + 8 - part;
                }
                else
                {
                    // When the cursor sits exactly at the record end, the next record is loaded
                    // first and parsing restarts at initOffset.
                    if (offset == length)
                    {
                        if (ReadMSODrawingGroupContinue(stream, isHFPictures, false))
                        {
                            return;
                        }
                        offset = initOffset;
                    }
                    // fbtVersion takes the low 4 bits of the first word and fbtInstance the upper
                    // 12 bits; for 0x0123 that is version 3 and instance 0x12.
                    fbtInstance = (short)(BitConverter.ToUInt16(recordData, offset) >> 4);
                    fbtVersion = (byte)(recordData[offset] & 15);
                    instance = BitConverter.ToUInt16(recordData, offset + 2);
                    recordId = BitConverter.ToInt32(recordData, offset + 4);
                    offset += 8;
                }

                // remaining is reduced before the body is parsed, so a body that ends parsing
                // early still counts as consumed.
                remaining -= recordId + 8;
                switch (instance)
                {
                    // This body holds four 32-bit values followed by 8-byte pairs stored as FIDCL
                    // entries. The pair count is the second value minus one, so a stored 3 yields
                    // 2 pairs. The first 16 bytes are read straight from recordData, so they must
                    // lie inside the current record.
                    case 0xF006:
                        {
                            Dgg dgg = dggContainer.Dgg;
                            FDGG fdgg = dgg.FDGG;
                            fdgg.MaxShapeID = BitConverter.ToInt32(recordData, offset);
                            int count = BitConverter.ToInt32(recordData, offset + 4) - 1;
                            fdgg.ShapesSaved = BitConverter.ToInt32(recordData, offset + 8);
                            fdgg.TotalDrawingSaved = BitConverter.ToInt32(recordData, offset + 12);
                            offset += 16;

                            for (int i = 0; i < count; i++)
                            {
                                FIDCL fIDCL = new FIDCL();
                                dgg.FIDCLs.Add(fIDCL);
                                if (offset < length && offset + 8 > length)
                                {
                                    data = new byte[8];
                                    int part = length - offset;
                                    Array.Copy(recordData, offset, data, 0, part);
                                    if (ReadMSODrawingGroupContinue(stream, isHFPictures, false))
                                    {
                                        return;
                                    }
                                    offset = initOffset;
                                    Array.Copy(recordData, offset, data, part, 8 - part);
                                    fIDCL.DGID = BitConverter.ToInt32(data, 0);
                                    fIDCL.SPIDUSED = BitConverter.ToInt32(data, 4);
                                    offset += 8 - part;
                                }
                                else
                                {
                                    if (offset == length)
                                    {
                                        if (ReadMSODrawingGroupContinue(stream, isHFPictures, false))
                                        {
                                            return;
                                        }
                                        offset = initOffset;
                                    }
                                    fIDCL.DGID = BitConverter.ToInt32(recordData, offset);
                                    fIDCL.SPIDUSED = BitConverter.ToInt32(recordData, offset + 4);
                                    offset += 8;
                                }
                                // MaxDgId keeps the largest DGID seen, narrowed to ushort.
                                if (fIDCL.DGID > dgg.MaxDgId)
                                {
                                    dgg.MaxDgId = (ushort)fIDCL.DGID;
                                }
                            }
                            break;
                        }
                    // This container holds child records. cbRemaining is its length, and rgfb, the
                    // upper 12 bits of its header, is how many 0xF007 entries are expected. A
                    // child header is read at the top of each pass unless the previous entry
                    // already read it, which is marked by isHeader being false.
                    case 0xF001:
                        {
                            int cbRemaining = recordId;
                            int rgfb = fbtInstance;
                            bool isHeader = true;
                            while (cbRemaining != 0)
                            {
                                if (isHeader)
                                {
                                    if (offset < length && offset + 8 > length)
                                    {
                                        data = new byte[8];
                                        int part = length - offset;
                                        Array.Copy(recordData, offset, data, 0, part);
                                        if (ReadMSODrawingGroupContinue(stream, isHFPictures, false))
                                        {
                                            return;
                                        }
                                        offset = initOffset;
                                        Array.Copy(recordData, offset, data, part, 8 - part);
                                        fbtInstance = (short)(BitConverter.ToUInt16(data, 0) >> 4);
                                        instance = BitConverter.ToUInt16(data, 2);
                                        recordId = BitConverter.ToInt32(data, 4);
                                        offset += 8 - part;
                                    }
                                    else
                                    {
                                        if (offset == length)
                                        {
                                            if (ReadMSODrawingGroupContinue(stream, isHFPictures, false))
                                            {
                                                return;
                                            }
                                            offset = initOffset;
                                        }
                                        fbtInstance = (short)(BitConverter.ToUInt16(recordData, offset) >> 4);
                                        instance = BitConverter.ToUInt16(recordData, offset + 2);
                                        recordId = BitConverter.ToInt32(recordData, offset + 4);
                                        offset += 8;
                                    }
                                }
                                // A child of another type is allowed only after rgfb reaches zero;
                                // while entries are still expected it stops parsing with a
                                // warning. Otherwise its body is skipped through CopyMsoData.
                                if (instance != 0xF007)
                                {
                                    if (rgfb > 0)
                                    {
                                        WarningInfo info = new WarningInfo(ExceptionType.IO, "The file is corrupted.");
                                        this.workbook.m_settings.WarningCallback.Warning(info);
                                        return;
                                    }
                                    cbRemaining -= 8 + recordId;
                                    if (recordId != 0)
                                    {
                                        offset = CopyMsoData(stream, initOffset, offset, null, 0, recordId, true);
                                        if (offset == -1)
                                        {
                                            return;
                                        }
                                    }
                                    continue;
                                }
                                rgfb--;
                                BSE bse = null;
                                int subOffset = 0;
                                // An entry length of 38 or less is replaced by 36, the fixed part
                                // read below. A longer entry is read whole, so its embedded blip
                                // header follows at subOffset.
                                if (recordId <= 38)
                                {
                                    recordId = 36;
                                }
                                cbRemaining -= recordId + 8;

                                // Each BSE is appended to ImagePool in file order, so its position
                                // there follows the order of the entries.
                                if (isLoadPictures)
                                {
                                    bse = new BSE();
                                    dggContainer.ImagePool.Add(bse);
                                    bse.BlipType = (byte)fbtInstance;
                                }

                                //不管是否需要加载图片，都需要到offset处
                                data = new byte[recordId];
                                // The bytes are read even when pictures are not loaded, because
                                // the cursor must move past them.
                                offset = CopyMsoData(stream, initOffset, offset, data, 0, recordId, false);
                                if (offset == -1)
                                {
                                    return;
                                }
                                // The code checks whether bytes 2..17 of the entry are all zero.
                                // Together with cb at byte 20, this decides below whether a
                                // separate blip header follows; cParts at byte 33 is the count of
                                // extra bytes after the fixed part.
                                bool isEmptyUID = true;
                                UInt32 cb = BitConverter.ToUInt32(data, subOffset + 20);
                                byte cParts = data[subOffset + 33];
                                for (int j = 0; j < 16; j++)
                                {
                                    if (data[subOffset + 2 + j] != 0)
                                    {
                                        isEmptyUID = false;
                                        break;
                                    }
                                }
                                if (isLoadPictures)
                                {
                                    FBSE fbse = bse.FBSE;
                                    fbse._btWin32 = data[subOffset];
                                    fbse._btMacOS = data[subOffset + 1];
                                    fbse._tag = BitConverter.ToInt16(data, subOffset + 18);
                                    fbse._cRef = BitConverter.ToInt32(data, subOffset + 24);
                                    fbse._usage = data[subOffset + 32];
                                    fbse._unused2 = data[subOffset + 34];
                                    fbse._unused3 = data[subOffset + 35];
                                }
                                //offset一直指向有效压缩数据的起始字节
                                subOffset += 36;
                                // After the 36 fixed bytes and cParts extra bytes, subOffset
                                // points at the embedded blip header when the entry was read
                                // whole.
                                if (cParts != 0)
                                {
                                    subOffset += cParts;
                                }
                                // When only the fixed 36 bytes were read, a blip is expected only
                                // if the UID is not all zero and cb exceeds 8. Its 8-byte header
                                // is read next.
                                if (recordId == 36)
                                {
                                    if (!isEmptyUID && cb > 8)
                                    {
                                        data = new byte[8];
                                        offset = CopyMsoData(stream, initOffset, offset, data, 0, 8, false);
                                        if (offset == -1)
                                        {
                                            return;
                                        }
                                        ushort recType = BitConverter.ToUInt16(data, 2);
                                        // If that header is another 0xF007, the current entry has
                                        // no blip. The header is reused for the next pass with
                                        // isHeader false, and the current BSE gets an all-zero
                                        // 16-byte _md5.
                                        if (recType == 0xF007)
                                        {
                                            fbtInstance = (short)(BitConverter.ToUInt16(data, 0) >> 4);
                                            instance = recType;
                                            recordId = BitConverter.ToInt32(data, 4);
                                            isHeader = false;

                                            if (isLoadPictures)
                                            {
                                                bse.FBSE._md5 = new byte[16];
                                            }
                                            continue;
                                        }
                                        else
                                        {
                                            // Otherwise those 8 bytes are the blip header:
                                            // subOffset goes back to 0, and cbRemaining drops by
                                            // the blip length plus its header.
                                            subOffset = 0;
                                            recordId = BitConverter.ToInt32(data, subOffset + 4);
                                            cbRemaining -= recordId + 8;
                                        }
                                    }
                                    else
                                    {
                                        // No blip follows, so the entry keeps an all-zero hash and
                                        // the loop moves on to the next child.
                                        if (isLoadPictures)
                                        {
                                            bse.FBSE._md5 = new byte[16];
                                        }
                                        continue;
                                    }
                                }
                                // The next pass must read a fresh child header.
                                isHeader = true;
                                Blip blip = null;
                                if (isLoadPictures)
                                {
                                    blip = bse.Blip;
                                    blip.FbtInstance = (short)(BitConverter.ToUInt16(data, subOffset) >> 4);
                                    blip.FbtId = BitConverter.ToUInt16(data, subOffset + 2);
                                }
                                // From here, recordId is the blip body length rather than the
                                // entry length.
                                recordId = BitConverter.ToInt32(data, subOffset + 4);

                                subOffset += 8;
                                // When data holds only the 8-byte header, the whole blip body is
                                // read into a new buffer and subOffset restarts at 0.
                                if (data.Length == 8)
                                {
                                    data = new byte[recordId];
                                    offset = CopyMsoData(stream, initOffset, offset, data, 0, recordId, false);
                                    if (offset == -1)
                                    {
                                        return;
                                    }
                                    subOffset = 0;
                                }
                                // part2 counts the blip bytes not yet in data. A blip of 1000
                                // bytes with 200 left after subOffset gives part2 800, copied
                                // later. When the blip was read into its own buffer, part2 is 0.
                                int part2 = recordId - (data.Length - subOffset);
                                cbRemaining -= part2;
                                if (isLoadPictures)
                                {
                                    bool isJpegOrPng = false;
                                    bool isDib = false;

                                    // The outer header's instance selects the blip layout.
                                    // Comparing the blip's own instance with a per-type value
                                    // decides whether a second 16-byte UID is present. Types 2, 3
                                    // and 4 use the longer header with size, bounds and
                                    // compression fields.
                                    switch (fbtInstance)
                                    {
                                        case 6:
                                            isDib = blip.FbtInstance == 0x6E0 + 1;
                                            break;
                                        case 7:
                                            isDib = blip.FbtInstance == 0x7A8 + 1;
                                            break;
                                        case 5:
                                            isDib = blip.FbtInstance == 0x46A + 1 || blip.FbtInstance == 0x6E2 + 1;
                                            break;
                                        case 4:
                                            isDib = blip.FbtInstance == 0x542 + 1;
                                            isJpegOrPng = true;
                                            break;
                                        case 2:
                                            isDib = blip.FbtInstance == 0x3D4 + 1;
                                            isJpegOrPng = true;
                                            break;
                                        case 3:
                                            isDib = blip.FbtInstance == 0x216 + 1;
                                            isJpegOrPng = true;
                                            break;

                                    }
                                    if (isJpegOrPng)
                                    {
                                        subOffset += 16;
                                        if (isDib)
                                        {
                                            blip.UidPrimary = new byte[16];
                                            System.Array.Copy(data, subOffset, blip.UidPrimary, 0, 16);
                                            subOffset += 16;
                                        }
                                        blip._m_cb = BitConverter.ToInt32(data, subOffset);
                                        subOffset += 4;
                                        // dpi is the difference of two 32-bit values 8 bytes
                                        // apart. The next two values are scaled by UnitHelper.DPI
                                        // / 914400 and rounded half up; 914400 at DPI 96 gives 96.
                                        int dpi = BitConverter.ToInt32(data, subOffset + 8) - BitConverter.ToInt32(data, subOffset);
                                        subOffset += 16;
                                        bse.Width = (int)(((BitConverter.ToInt32(data, subOffset) * UnitHelper.DPI) / 914400 + 0.5));
                                        bse.Height = (int)(((BitConverter.ToInt32(data, subOffset + 4) * UnitHelper.DPI) / 914400 + 0.5));

                                        // Only BlipType 3 with a non-zero width derives DPI as dpi
                                        // * 96 / width; for example, 2000 * 96 / 200 gives 960.
                                        if (bse.BlipType == 3 && bse.Width != 0)
                                        {
                                            bse.DPI = dpi * 96 / bse.Width;
                                        }
                                        subOffset += 8;
                                        subOffset += 4;
                                        blip.m_fCompression = data[subOffset];
                                        blip.m_fFilter = data[subOffset + 1];
                                        subOffset += 2;
                                    }
                                    else
                                    {
                                        if (isDib)
                                        {
                                            blip.UidPrimary = new byte[16];
                                            System.Array.Copy(data, subOffset, blip.UidPrimary, 0, 16);
                                            subOffset += 16;
                                        }
                                        // The shorter header ends with a one-byte tag 16 bytes on,
                                        // so the image bytes start 17 bytes after it.
                                        blip.Tag = data[subOffset + 16];
                                        subOffset += 17;
                                    }

                                    // Content receives what remains of data plus part2 bytes
                                    // pulled from the stream, so it holds the full image bytes.
                                    int len = data.Length - subOffset;
                                    blip.Content = new byte[len + part2];
                                    Array.Copy(data, subOffset, blip.Content, 0, len);

                                    if (part2 != 0)
                                    {
                                        offset = CopyMsoData(stream, initOffset, offset, blip.Content, len, part2, false);
                                        if (offset == -1)
                                        {
                                            return;
                                        }
                                    }

                                    // _md5 holds PalMD4.GetByteHashFromBytes over the content, so
                                    // BSEs with identical bytes get identical values.
                                    byte[] hashImageBytes = Aspose.Cells.Internal.Porting.PalMD4.GetByteHashFromBytes(blip.Content);
                                    bse.FBSE._md5 = hashImageBytes;
                                    //if true,aleardy set width and height
                                    if (!isJpegOrPng)
                                    {
                                        // Types 2-4 already took their size from the header. Type
                                        // 7 reads width and height as 32-bit values at bytes 4 and
                                        // 8 of the content, and the remaining types are measured
                                        // by ImageHelper.
                                        if (fbtInstance == 7)
                                        {
                                            bse.Width = BitConverter.ToInt32(blip.Content, 4);
                                            bse.Height = BitConverter.ToInt32(blip.Content, 8);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                ImageType imgType = Aspose.Cells.Drawing.ImageHelper.GetImageType(blip.Content);
                                                ImageSizeCore size = Aspose.Cells.Drawing.ImageHelper.GetImageSize(blip.Content, imgType);
                                                // An unrecognised image is sized by
                                                // PalDrawingUtil.ToWidthHeight, which is told
                                                // whether BlipType is 64. Known types convert points
                                                // to pixels as points * DPI / 72, so 72 points at
                                                // DPI 96 gives 96.
                                                if (imgType == ImageType.Unknown)
                                                {
                                                    int[] widthHeight = Aspose.Cells.Internal.Porting.PalDrawingUtil.ToWidthHeight(bse.BlipType == 64, blip.Content, UnitHelper.DPI);
                                                    bse.Width = widthHeight[0];
                                                    bse.Height = widthHeight[1];
                                                }
                                                else
                                                {
                                                    // EMF heights add 0.9 rather than 0.5, so any
                                                    // fraction of 0.1 or more rounds up; a height of
                                                    // 10.2 pixels becomes 11.
                                                    double d = 0.5;
                                                    if (imgType == ImageType.Emf)
                                                    {
                                                        d = 0.9;
                                                    }
                                                    double p = Math.Abs(size.WidthPoints);
                                                    bse.Width = (int)(p * UnitHelper.DPI / 72.0 + 0.5);
                                                    p = Math.Abs(size.HeightPoints);
                                                    bse.Height = (int)(p * UnitHelper.DPI / 72.0 + d);
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                }
                                else if (part2 != 0)
                                {
                                    // When pictures are not loaded, the remaining part2 bytes are
                                    // skipped so that the cursor stays on record boundaries.
                                    offset = CopyMsoData(stream, initOffset, offset, null, 0, part2, true);
                                    if (offset == -1)
                                    {
                                        return;
                                    }
                                }

                            }
                            break;
                        }
                    // Any other record is kept whole in UnknownList, with its 8-byte header
                    // rebuilt in front of the body. A negative length only raises a warning, and
                    // the cursor is not moved.
                    default:
                        if (recordId < 0)
                        {
                            WarningInfo info = new WarningInfo(ExceptionType.IO, "The file is corrupted.");
                            this.workbook.m_settings.WarningCallback.Warning(info);
                        }
                        else
                        {
                            data = new byte[8 + recordId];
                            // The first word is rebuilt as fbtInstance << 4 | fbtVersion,
                            // reversing the split made when the header was read.
                            Array.Copy(BitConverter.GetBytes((short)(fbtInstance << 4 | fbtVersion)), 0, data, 0, 2);
                            Array.Copy(BitConverter.GetBytes(instance), 0, data, 2, 2);
                            Array.Copy(BitConverter.GetBytes(recordId), 0, data, 4, 4);

                            offset = CopyMsoData(stream, initOffset, offset, data, 8, recordId, false);
                            if (offset == -1)
                            {
                                return;
                            }
                            dggContainer.UnknownList.Add(data);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 读取MSODRAWING记录
        /// </summary>
        internal void ReadDrawing0866(DataInStream stream, PageSetup pageSetup)
        {
            // With the Picture load filter off, the whole record is skipped unread.
            if ((loadFilterOptions & LoadDataFilterOptions.Picture) == 0)
            {
                SkipRecord(stream);
                return;
            }
            // The drawing bytes begin 14 bytes into the record, so the cursor starts at 14.
            ReadRecordData(stream, 0 + 14);

            int offset = 14;
            ShapeCollection shapes = null;
            Picture pic;
            ushort instance;
            ushort spId = 1;

            // The bytes 0x02, 0xF0 at offsets 2..3 mark a drawing container at the start. A new
            // shape collection is built with the upper 12 bits of the word at offset + 8 and
            // attached to the page setup.
            if (recordData[offset + 2] == 0x02 && recordData[offset + 3] == 0xF0)
            {
                int tmp = BitConverter.ToInt16(recordData, offset + 8) >> 4;
                shapes = new ShapeCollection(sheets, sheet, sheets.HFPictureDggContainer, pageSetup, tmp);
                pageSetup.SetInternalShapes(shapes);

                //Skip DggContainer，固定长度，如果其他边界是此长度仍正常读取
                offset += 16;
                // Skips the container header and the next record's header, reads the shape count
                // and last shape id, then skips the rest of that fixed 16-byte body.
                shapes.DgContainer.Dg.NumOfShapes = BitConverter.ToInt32(recordData, offset);
                shapes.DgContainer.Dg.LastShapedId = BitConverter.ToInt32(recordData, offset + 4);
                offset += 16;

                //DggContainer follows FBSE records, we can't presume the value of length is greater than 29.
                int len = BitConverter.ToInt32(recordData, offset + 4);
                // The following record's length is read from its header and the whole record is
                // skipped, so its size need not be fixed.
                offset += 8 + len;
            }

            // A record that does not open a container adds its pictures to the shapes already on
            // the page setup.
            if (shapes == null)
            {
                shapes = pageSetup.Shapes;
            }

            //main part
            pic = null;
            instance = 0;
            spId = 1;
            // Only this record's bytes are walked; each case moves offset past what it consumed.
            while (offset < this.length)
            {
                instance = BitConverter.ToUInt16(recordData, offset + 2);
                switch (instance)
                {
                    // A new picture gets DrawingId counting up from 1. Only the 8-byte header is
                    // consumed, so its child records are read next by this same loop and apply to
                    // pic.
                    case 0xF004:
                        pic = new Picture(shapes);
                        pic.Obj = null;
                        pic.DrawingId = spId++;
                        shapes.Add(pic);
                        offset += 8;
                        break;
                    // The shape type comes from the upper 12 bits of the header's first word; the
                    // id and persistence flags come from the 8-byte body.
                    case 0xF00A:
                        pic.SpContainer.Sp.ShapeType = (short)(BitConverter.ToUInt16(recordData, offset) >> 4);
                        offset += 8;
                        pic.SpContainer.Sp.SpId = BitConverter.ToInt32(recordData, offset);
                        pic.SpContainer.Sp.GrfPersistent = BitConverter.ToInt32(recordData, offset + 4);
                        offset += 8;
                        break;
                    // The two 32-bit values after the header are passed as width and height, with
                    // left and top set to 0.
                    case 0xF010:
                        offset += 8; //header
                        pic.SetLocation(PlacementType.FreeFloating, false, 0, 0, BitConverter.ToInt32(recordData, offset), BitConverter.ToInt32(recordData, offset + 4));
                        //下面是单位为EMU的值,使用了floating模式，left和top均被定义为0,使用绝对值
                        offset += 8;
                        break;
                    // The property count is the upper 12 bits of the first word. Each property
                    // takes 6 bytes, a 16-bit id and a 32-bit value, and complex data lies back to
                    // back after that table, starting at complexOffset.
                    case 0xF00B:
                        pic.SpContainer.Opt.Clear();
                        int properties = BitConverter.ToInt16(recordData, offset) >> 4;
                        offset += 8;
                        int complexOffset = offset + properties * 6;

                        ushort propertyId = 0;
                        int value = 0;
                        for (int j = 0; j < properties; j++)
                        {
                            propertyId = BitConverter.ToUInt16(recordData, offset);
                            value = BitConverter.ToInt32(recordData, offset + 2);
                            // The top id bit marks a complex property whose value is the byte
                            // length of its data. With 3 properties, the complex area starts 18
                            // bytes after the header, and a length of 40 covers bytes 18..57.
                            if ((propertyId & 0x8000) != 0)
                            {
                                if (value != 0)
                                {
                                    // A length that is negative or larger than what remains of the
                                    // record stops parsing with a warning.
                                    if (value < 0 || value > this.length - complexOffset)
                                    {
                                        WarningInfo info = new WarningInfo(ExceptionType.IO, "The file is corrupted.");
                                        this.workbook.m_settings.WarningCallback.Warning(info);
                                        return;
                                    }
                                    byte[] bs = new byte[value];
                                    System.Array.Copy(recordData, complexOffset, bs, 0, value);
                                    pic.SpContainer.Opt.AddShapeProperty(propertyId, ShapePropertyValueType.ByteArray, bs);
                                    complexOffset += value;
                                }
                            }
                            else
                            {
                                pic.SpContainer.Opt.AddShapeProperty(propertyId, ShapePropertyValueType.Number, value);
                            }
                            offset += 6;
                        }
                        // After the table, the cursor also skips the complex data.
                        offset = complexOffset;
                        break;
                    // Any other record is skipped by its 8-byte header plus the length in bytes
                    // 4..7.
                    default:
                        offset += 8 + BitConverter.ToInt32(recordData, offset + 4);
                        break;
                }
            }
        }


        /// <summary>
        /// Copies msoLength bytes, or only skips them when skip is set, from offset into msoData at
        /// pos, crossing continuation records as needed. The return value is the new cursor, or -1
        /// when the next record is not a continuation. A non-zero headerSize is where data starts
        /// in each continuation and also limits continuations to 0x0866.
        /// </summary>
        private int CopyMsoData(DataInStream stream, int headerSize, int offset, byte[] msoData, int pos, int msoLength, bool skip)
        {
            // The fast path applies when the bytes all lie in the current record.
            if (offset + msoLength <= this.length)
            {
                if (!skip)
                {
                    Array.Copy(recordData, offset, msoData, pos, msoLength);
                }
                offset += msoLength;
                return offset;
            }
            int part = 0;
            // maxLen is the index in msoData where copying ends. With length 100, offset 90,
            // msoLength 30 and headerSize 0, 10 bytes come from this record and 20 from the next,
            // which returns 20, provided the next record holds at least 20 bytes.
            int maxLen = msoLength + pos;
            while (true)
            {
                if (maxLen - pos <= this.length - offset)
                {
                    part = maxLen - pos;
                    if (!skip)
                    {
                        Array.Copy(recordData, offset, msoData, pos, part);
                    }
                    offset += part;
                    return offset;
                }
                part = this.length - offset;
                if (!skip)
                {
                    Array.Copy(recordData, offset, msoData, pos, part);
                }
                pos += part;
                // Before the next record is loaded, pos has advanced by the bytes taken, so the
                // next pass continues where this one stopped.
                if (ReadMSODrawingGroupContinue(stream, headerSize != 0, skip))
                {
                    return -1;
                }
                offset = headerSize;
            }
        }

        /// <summary>
        /// Decodes an 8-byte color: type byte at offset, a 16-bit tint at +2 divided by 32767
        /// (32767 gives 1.0, -16384 about -0.5), and the value at +4. Type 0 is automatic, 1 an
        /// index (below 64 indexed, else AutomaticIndex), 2 RGB and 3 a theme index. Any other type
        /// keeps only the tint.
        /// </summary>
        private InternalColor ReadExtInternalColor(byte[] data, int offset)
        {
            InternalColor color = new InternalColor(false);
            double tint = BitConverter.ToInt16(data, offset + 2) * 1.0 / 32767;
            color.Tint = tint;
            switch (data[offset])
            {
                case 0:
                    color.InnerAuto = true;
                    break;
                case 1:
                    int index = BitConverter.ToInt32(data, offset + 4);
                    if (index < 64)
                    {
                        color.SetInnerColor(ColorType.IndexedColor, index);
                    }
                    else
                    {
                        color.SetInnerColor(ColorType.AutomaticIndex, index);
                    }
                    break;
                case 2:
                    // The three bytes pack as R << 16 | G << 8 | B, so FF 80 00 gives 0xFF8000.
                    int rgb = (data[offset + 4] << 16) + (data[offset + 5] << 8) + data[offset + 6];
                    color.SetInnerColor(ColorType.RGB, rgb);
                    break;
                case 3:
                    color.SetInnerColor(ColorType.Theme, BitConverter.ToInt32(data, offset + 4));
                    break;
            }
            return color;
        }

        /// <summary>
        /// Compares the checksum stored in the record with MsoCrc32 run over every XF record in
        /// xfList. IgnoreXfExt is set when xfList is null, its count differs, or the sums differ.
        /// ReadXfExtension reads this flag, so this record must be read first.
        /// </summary>
        private void ReadXfCRC(DataInStream stream)
        {
            ReadRecordData(stream, 20);

            // The XF count is at byte 14 and the checksum at byte 16.
            var count = BitConverter.ToInt16(recordData, 14);
            int crc = BitConverter.ToInt32(recordData, 16);
            if (xfList == null)
            {
                IgnoreXfExt = true;
            }
            else if (xfList.Count != count)
            {
                IgnoreXfExt = true;
            }
            else
            {
                MsoCrc32 msoCrc = new MsoCrc32();
                foreach (byte[] d in xfList)
                {
                    msoCrc.Update(d);
                }
                IgnoreXfExt = ((int)msoCrc.Value != crc);
            }
        }

        /// <summary>
        /// Parses one XF extension record into a property collection and stores it under the XF
        /// index it names.
        /// </summary>
        private void ReadXfExtension(DataInStream stream)
        {
            // Records are skipped when the checksum test failed or the Style load filter is off.
            if (IgnoreXfExt || (loadFilterOptions & LoadDataFilterOptions.Style) == 0)
            {
                SkipRecord(stream);
                return;
            }

            ReadRecordData(stream, 20);
            // A non-zero 16-bit field at byte 12 makes the record be ignored after it is loaded.
            int notUsed = (int)BitConverter.ToUInt16(recordData, 12);
            if (notUsed != 0)
            {
                return;
            }
            // The XF index is at byte 14 and the property count at byte 18, and the properties
            // start at byte 20.
            int xfIndex = BitConverter.ToUInt16(recordData, 14);
            int propsCount = BitConverter.ToUInt16(recordData, 18);

            int offset = 20;
            XFExternsionPropertyCollection extProperties = new XFExternsionPropertyCollection();

            offset = ReadExtProp(extProperties, recordData, offset, propsCount);

            xfExtendsions[xfIndex] = extProperties;
        }


        /// <summary>
        /// Each property has a type byte at offset and a 16-bit total length at offset + 2 that
        /// includes the 4-byte header; the value begins at offset + 4. Returns the offset after the
        /// last property read, or this.length when a length is zero or runs past data.
        /// </summary>
        internal int ReadExtProp(XFExternsionPropertyCollection properties, byte[] data, int offset, int count)
        {
            XFExtension xfExt;
            int propLen;
            // The loop stops after count properties or at the end of data, whichever comes first.
            for (int i = 0; i < count && offset < data.Length; i++)
            {
                XFExtensionType type = (XFExtensionType)data[offset];
                xfExt = new XFExtension();
                xfExt.Type = type;

                propLen = BitConverter.ToUInt16(data, offset + 2);
                // A zero length would never advance the cursor, and a length past the end cannot
                // be read, so parsing stops at either one.
                if (propLen == 0 || offset + propLen > data.Length)
                {
                    return this.length;
                }
                switch (type)
                {
                    case XFExtensionType.ForeColor:
                    case XFExtensionType.BackColor:
                    case XFExtensionType.BorderColorTop:
                    case XFExtensionType.BorderColorBottom:
                    case XFExtensionType.BorderColorLeft:
                    case XFExtensionType.BorderColorRight:
                    case XFExtensionType.BorderColorDiag:
                    case XFExtensionType.TextColor:
                        xfExt.Value = ReadExtInternalColor(data, offset + 4);
                        break;

                    case XFExtensionType.RGBForeColor:
                    case XFExtensionType.RGBBackColor:
                        // The three value bytes are taken as red, green and blue with full
                        // opacity.
                        xfExt.Value = Color.FromArgb(data[offset + 4], data[offset + 5], data[offset + 6]);
                        break;

                    case XFExtensionType.FontScheme:
                        xfExt.Value = (int)data[offset + 4];
                        break;

                    // A type word of 0 means a linear fill: its first double times 6000 becomes
                    // the angle, and four rectangle doubles times 100000 become the tile path, so
                    // 0.5 becomes 50000.
                    case XFExtensionType.GradientTint:
                        int idx = offset + 4;
                        GradientFill fill = new GradientFill(null, null);
                        xfExt.Value = fill;
                        if (data[idx] == 0)
                        {
                            fill.m_focus = new GradientFillLine();
                            idx += 4;
                            fill.Linear.Angle = (int)(BitConverter.ToDouble(data, idx) * 6000);
                            idx += 8;
                            fill.TilePath.Left = (int)(BitConverter.ToDouble(data, idx) * 100000);
                            fill.TilePath.Right = (int)(BitConverter.ToDouble(data, idx + 8) * 100000);
                            fill.TilePath.Top = (int)(BitConverter.ToDouble(data, idx + 16) * 100000);
                            fill.TilePath.Bottom = (int)(BitConverter.ToDouble(data, idx + 24) * 100000);
                            idx += 32;
                        }
                        else
                        {
                            // Any other type is a rectangle path fill; the 8 bytes that hold the
                            // angle in the linear case are skipped.
                            idx += 4;
                            fill.m_focus = new GradientFillPath();
                            fill.Path.Path = PathShadeType.Rectangle;
                            idx += 8;
                            fill.Path.Left = (int)(BitConverter.ToDouble(data, idx) * 100000);
                            fill.Path.Right = (int)(BitConverter.ToDouble(data, idx + 8) * 100000);
                            fill.Path.Top = (int)(BitConverter.ToDouble(data, idx + 16) * 100000);
                            fill.Path.Bottom = (int)(BitConverter.ToDouble(data, idx + 24) * 100000);
                            idx += 32;
                        }
                        // Each stop takes 22 bytes: a 2-byte color type with its value at +2 (6
                        // bytes in all), then a position double times 100 and a tint double. A
                        // stored 0.25 becomes position 25. Types 0 and 4 leave the color unset.
                        int stopsCount = BitConverter.ToInt32(data, idx);
                        idx += 4;
                        for (int j = 0; j < stopsCount; j++)
                        {
                            GradientStop stop = new GradientStop(fill.GradientStops);
                            stop.InternalColor.IsShapeColor = false;
                            fill.GradientStops.Add(stop);
                            switch (data[idx])
                            {
                                case 0:
                                    break;
                                case 1:
                                    stop.InternalColor.SetInnerColor(ColorType.IndexedColor, BitConverter.ToInt32(data, idx + 2));
                                    break;
                                case 2:
                                    int rgb = (data[idx + 2] << 16) + (data[idx + 3] << 8) + data[idx + 4];
                                    stop.InternalColor.SetInnerColor(ColorType.RGB, rgb);
                                    break;
                                case 3:
                                    stop.InternalColor.SetInnerColor(ColorType.Theme, BitConverter.ToInt32(data, idx + 2));
                                    break;
                                case 4:
                                    break;
                            }
                            idx += 6;
                            stop.Position = BitConverter.ToDouble(data, idx) * 100;
                            idx += 8;
                            stop.InternalColor.Tint = BitConverter.ToDouble(data, idx);
                            idx += 8;
                        }
                        break;

                    case XFExtensionType.Indent:
                        xfExt.Value = BitConverter.ToInt16(data, offset + 4);
                        break;

                    // Unrecognised types are skipped by propLen and are not added to the
                    // collection.
                    default:
                        offset += propLen;
                        continue;
                }
                offset += propLen;
                properties.Add(xfExt);
            }
            return offset;
        }

        /// <summary>
        /// Reads an 8-byte color from buffer, then the border style from the byte right after it,
        /// which is taken from this.recordData and mapped by XlsbUtil.ToCellBorderType.
        /// </summary>
        internal void ReadPropBorder(Border border, byte[] buffer, int offset)
        {
            bool isNotSet = false;
            border.InternalColor = ReadPropColor(buffer, offset, out isNotSet);
            offset += 8;
            border.LineStyle = XlsbUtil.ToCellBorderType(this.recordData[offset]);
        }

        /// <summary>
        /// Decodes a property color: tint is the 16-bit value at +2 divided by 32767, an index or
        /// theme is the second byte, and RGB is bytes 4..6. isNotSet reports a type that carries no
        /// color.
        /// </summary>
        internal InternalColor ReadPropColor(byte[] buffer, int offset, out bool isNotSet)
        {
            isNotSet = false;
            InternalColor color = new InternalColor(false);
            color.Tint = BitConverter.ToInt16(buffer, offset + 2) / 32767.0;
            // The type is bits 1..7 of the first byte, so 0x05 gives 2 (RGB).
            int colorType = (buffer[offset] & 0xFE) >> 1;
            switch (colorType)
            {
                case 0:
                    color.InnerAuto = true;
                    break;

                case 1:
                    // Index values of 64 or more become automatic instead of indexed; theme values
                    // get the same treatment below.
                    if (buffer[offset + 1] >= 64)
                    {
                        color.InnerAuto = true;
                    }
                    else
                    {
                        color.SetInnerColor(ColorType.IndexedColor, buffer[offset + 1]);
                    }
                    break;
                case 2:
                    offset += 4;
                    color.SetInnerColor(ColorType.RGB, (buffer[offset] << 16) + (buffer[offset + 1] << 8) + (buffer[offset + 2]));
                    break;
                case 3:
                    if (buffer[offset + 1] >= 64)
                    {
                        color.InnerAuto = true;
                    }
                    else
                    {
                        color.SetInnerColor(ColorType.Theme, buffer[offset + 1]);
                    }
                    break;
                // Type 4 only raises isNotSet and leaves the color at its defaults with the tint
                // already set.
                case 4:
                    isNotSet = true;
                    break;
                default:
                    color.InnerAuto = true;
                    break;
            }
            return color;
        }
    }
}
