/*
 * Serializes one pivot cache into BIFF8 binary records for the legacy .xls format, in two parts.
 * WriteGlobal emits the workbook-level records: stream id, source type, then the source
 * description (a sheet range, a consolidation table or external query data) and the SXAddl block.
 * WriteSxDBCur fills the cache's own stream with the database header, calculated-item formulas,
 * per-field records, every cache row and a closing record. The size properties must agree byte for
 * byte with the matching write methods, since the global part is assembled in a buffer allocated
 * from GlobalRecordSize.
 */
using System;
using System.Text;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Xls;
using Aspose.Cells.Pivot;
using Aspose.Cells.Pivot.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.ExternalConnections;

namespace Aspose.Cells.Xls
{
    /// <summary>
    /// Each record is built by hand as a 2-byte id, a 2-byte data length and then the data, so
    /// every helper returns its byte count and callers advance their offset by it.
    /// </summary>
    internal class PivotCacheWriter
    {
        /// <summary>
        /// Holds the per-source record objects in _DataExpDcons, which are sized and written in the
        /// global part.
        /// </summary>
        DataPivotCache dataCache;
        /// <summary>
        /// Taken from dataCache when constructed, so both refer to the same cache for the writer's
        /// lifetime.
        /// </summary>
        PivotCache _cache;

        internal PivotCacheWriter(DataPivotCache dataCache)
        {
            this.dataCache = dataCache;
            _cache = dataCache._cache;
        }

        /// <summary>
        /// 12 bytes for the two fixed 6-byte records (SxIdStm and SxVs), plus the source part,
        /// which exists only for sheet and consolidation sources; other sources add nothing here
        /// because their extra data is streamed directly after the buffer.
        /// </summary>
        internal int GlobalRecordSize
        {
            get
            {
                int size = 12;//SxIdSTM.Size + SxVsRecord.Size;
                switch (_cache._DataSource.Type)
                {
                    case PivotTableSourceType.Sheet:
                        size += dataCache._DataExpDcons[0].RecordSize;
                        break;
                    case PivotTableSourceType.Consolidation:
                        size += SxTBLRecordSize;
                        break;
                }
                return size;
            }
        }

        /// <summary>
        /// Mirrors WriteSxTBLToBin: a 10-byte SxTBL, every DataExpDcon, one page-index record per
        /// range set and, when page items exist, one item-count record per page field followed by
        /// its strings.
        /// </summary>
        internal int SxTBLRecordSize
        {
            get
            {
                int size = 10;//SxTBLRecord.Size;
                ConsolidationPivotCacheDataSource ds = (ConsolidationPivotCacheDataSource)_cache._DataSource;
                for (int i = 0; i < dataCache._DataExpDcons.Length; i++)
                {
                    size += dataCache._DataExpDcons[i].RecordSize;
                }
                for (int i = 0; i < ds.RangeSets.Length; i++)
                {
                    // Each page-index record is a 4-byte header plus 2 bytes per index; for
                    // example, 3 indexes give 4 + 6 = 10 bytes, and a null index array gives 4.
                    size += (4 + (ds.RangeSets[i]._sxTBPG == null ? 0 : 2 * ds.RangeSets[i]._sxTBPG.Length));
                }
                if (ds.PageItems != null)
                {
                    for (int i = 0; i < ds.PageItems.Length; i++)
                    {
                        int itemsCount = ds.PageItems[i].Length;
                        // 6 bytes for the item-count record of this page field, then each item
                        // string costs a 6-byte header plus its encoded length.
                        size += 6;
                        for (int j = 0; j < itemsCount; j++)
                        {
                            size += (6 + BiffStringHelper.StringBytesLength(ds.PageItems[i][j]));
                        }
                    }
                }
                return size;
            }
        }

        /// <summary>
        /// Data-model caches write nothing. The buffer is filled in a fixed order (id record,
        /// source type record, source part) and must be written in full, so its length must equal
        /// GlobalRecordSize.
        /// </summary>
        internal void WriteGlobal(DataOutStream stream)
        {
            if (_cache.IsDataModelDatasource)
            {
                return;
            }
            byte[] buffer = new byte[GlobalRecordSize];
            int curPos = 0;
            PivotTableSourceType dataSourceType = _cache._DataSource.Type;

            curPos += WriteSxIdSTMToBin(buffer, curPos, _cache.Id);
            curPos += WriteSxVsToBin(buffer, curPos, dataSourceType);

            PivotAdditionalInfos infos;
            switch (dataSourceType)
            {
                case PivotTableSourceType.Sheet:
                    curPos += dataCache._DataExpDcons[0].WriteToBin(buffer, curPos);
                    stream.WriteData(buffer);
                    break;
                case PivotTableSourceType.Consolidation:
                    curPos += WriteSxTBLToBin(buffer, curPos);
                    stream.WriteData(buffer);
                    break;
                // Any other source type is treated as external: the 12-byte buffer goes out first,
                // then either the stored raw bytes or freshly generated SXAddl records, and the
                // method returns before the additional-info block below.
                default:
                    stream.WriteData(buffer);
                    ExternalPivotCacheDataSource dsexternal = (ExternalPivotCacheDataSource)dataCache._cache._DataSource;
                    if (dsexternal.Data != null)
                    {
                        stream.WriteData(dsexternal.Data);
                    }
                    else
                    {
                        WriteCacheSXAddl(stream);
                    }
                    return;
            }
            // Stored additional-info records are replayed unchanged; only when none were kept does
            // the cache generate a default SXAddl sequence.
            infos = this._cache._additionalInfos;
            if (infos.Count > 0)
            {
                for (int i = 0; i < infos.Count; i++)
                {
                    SXAddlRecord.WriteRawRecord(stream, infos[i]);
                }
            }
            else
            {
                SXAddlRecord.WriteInCacheToBin(stream, _cache);
            }
        }

        /// <summary>
        /// Writes the SXAddl sequence for an external cache: an optional database query, the cache
        /// id entry, optional file-name strings and the closing entries.
        /// </summary>
        private void WriteCacheSXAddl(DataOutStream stream)
        {
            ExternalConnection connection = null;
            // Output goes through a BIFF8 stream limited to 8224 bytes per record, the largest
            // data size a BIFF8 record allows.
            Biff8OutStream bsStream = new Biff8OutStream(stream, 8224);
            if (this._cache.SourceType == PivotTableSourceType.External)
            {
                var ds = this._cache._DataSource as ExternalPivotCacheDataSource;
                if (ds != null && ds.ConnectionId != -1)
                {
                    // A ConnectionId of -1 means no connection, so the query and file-name entries
                    // below are skipped.
                    connection = this._cache._u_pivotCaches._worksheets.Workbook.DataConnections.GetExternalConnectionById(ds.ConnectionId);
                }
            }
            if (connection != null)
            {
                XlsQueryTableWriter.WriteDbQuery(bsStream, connection);
            }
            // The cache id opens the sequence, and the (3, 0xff) entry at the end closes it, so
            // both are written whatever the connection state.
            XlsQueryTableWriter.WriteSxAddlInt(3, 0, this._cache.Id, bsStream); 
            XlsQueryTableWriter.WriteSxAddlInt(3, 0x34, 0, bsStream);
            bool hasSxAddlString = false;
            if (connection != null)
            {
                if (!String.IsNullOrEmpty(connection._sourceDataFile))
                {
                    hasSxAddlString = true;
                    XlsQueryTableWriter.WriteSxAddlString(6, 5, connection._sourceDataFile, bsStream);
                }
                if (connection._connectionFile != null)
                {
                    hasSxAddlString = true;
                    XlsQueryTableWriter.WriteSxAddlString(6, 6, connection._connectionFile, bsStream);
                }
                // The (6, 0xff) entry is written only when at least one class-6 string entry was
                // written before it.
                if (hasSxAddlString)
                {
                    XlsQueryTableWriter.WriteSxAddlInt(6, 0xff, 0, bsStream);
                }
            }
            XlsQueryTableWriter.WriteSxAddlInt(3, 0xff, 0, bsStream);
        }

        /// <summary>
        /// Writes the cache's own stream into ms in a fixed order: SxDB, SxDBEx, each calculated
        /// item's formula group, each field's records, the data rows, then the end record.
        /// Data-model caches produce an empty stream.
        /// </summary>
        internal void WriteSxDBCur(MemoryStream ms)
        {
            if (_cache.IsDataModelDatasource)
            {
                return;
            }
            DataOutStream stream = new DataOutStream(ms);
            SxDBRecord sxDbRecord = new SxDBRecord(this._cache);
            sxDbRecord.WriteRecord(stream);
            SxDBExRecord sxDbExRecord = new SxDBExRecord(this._cache);
            sxDbExRecord.WriteRecord(stream);
            if (_cache.PivotFormulas != null)
            {
                // Per calculated item the order is SxFMLA, its SxName records each followed by
                // their pairs, then SxRule, its filters and finally SxFormula.
                foreach (PivotCalculatedItem calItem in _cache.PivotFormulas)
                {
                    SxFMLARecord fmlar = new SxFMLARecord(calItem);
                    fmlar.WriteRecord(stream);
                    if (calItem.SxNames != null)
                    {
                        for (int i = 0; i < calItem.SxNames.Count; i++)
                        {
                            SxName name = calItem.SxNames[i];
                            SxNameRecord nameRecord = new SxNameRecord(name);
                            nameRecord.WriteRecord(stream);
                            for (int j = 0; j < name.Pairs.Count; j++)
                            {
                                SxNamePair pair = name.Pairs[j];
                                SxNamePairRecord namePairRecord = new SxNamePairRecord(pair);
                                namePairRecord.WriteRecord(stream);                               
                            }
                        }
                    }
                    SxRuleRecord ruleRecord = new SxRuleRecord(calItem.SxRule);
                    ruleRecord.WriteRecord(stream);
                    if (calItem.SxRule._filters != null)
                    {
                        for (int j = 0; j < calItem.SxRule._filters.Count; j++)
                        {
                            PivotAreaFilter filter = calItem.SxRule._filters[j];
                            SxFiltRecord filtRecord = new SxFiltRecord(filter);
                            filtRecord.WriteRecord(stream);
                            // Each filter item index is a 6-byte record: id 0xF5, data length 2
                            // and the index at offset 4. The buffer is reused, only those two
                            // bytes being overwritten per index.
                            byte[] buffer = new byte[6];
                            buffer[0] = 0xF5;
                            buffer[2] = 2;
                            for (int k = 0; k < filter.ItemIndexes.Count; k++)
                            {
                                Array.Copy(BitConverter.GetBytes((ushort)filter.ItemIndexes[k]), 0, buffer, 4, 2);
                                stream.WriteData(buffer);
                            }
                        }
                    }
                    SxFormulaRecord formula = new SxFormulaRecord(calItem);
                    formula.WriteRecord(stream);
                }
            }
            if (this._cache._PivotCacheFields != null)
            {
                for (int i = 0; i < this._cache._PivotCacheFields.Count; i++)
                {
                    PivotCacheField field = (PivotCacheField)this._cache._PivotCacheFields[i];
                    XlsPivotCacheFieldWriter fieldWriter = new XlsPivotCacheFieldWriter(this.dataCache, field);
                    fieldWriter.Write(stream);
                }
            }
            PivotCacheRecordCollection records = this._cache.PivotCacheRecords;
            WriteRecords(stream, records);
            // Appending 0xA as an int closes the stream with an EOF record (id 0x000A, zero data
            // length).
            stream.WriteInt(0xA);
        }

        /// <summary>
        /// Each cache row becomes one SxDBB-style record holding the indexes of the gathered
        /// fields, followed by one value record per remaining field. Rows must not have more items
        /// than the cache has base fields, because only that many entries of fields are filled.
        /// </summary>
        internal void WriteRecords(DataOutStream stream, PivotCacheRecordCollection records)
        {
            if (records == null || records.Count == 0)
            {
                return;
            }
            int gatherdCount = 0;
            PivotCacheField[] fields = new PivotCacheField[this._cache._PivotCacheFields.Count];
            int baseFieldCount = this._cache.NumberOfBaseFields;
            for (int i = 0; i < baseFieldCount; i++)
            {
                PivotCacheField field = (PivotCacheField)this._cache._PivotCacheFields[i];
                fields[i] = field;
            
                if (field.IsGatherd && field.IsBaseField)
                {
                    gatherdCount++;
                    if (field.MoreThan255Items)
                    {
                        gatherdCount++;
                    }
                }
            }
            // The data length counts one byte per gathered field and two for a field with more
            // than 255 items. Example: three gathered fields, one of them large, give gatherdCount
            // 4 and an 8-byte buffer.
            byte[] pubBuffer = new byte[4 + gatherdCount];
            Array.Copy(BitConverter.GetBytes(gatherdCount), 0, pubBuffer, 2, 2);
            pubBuffer[0] = 0xC8;
                byte[] buffer = null;
            // pubBuffer and buffer are reused for every row, so each row overwrites all gathered
            // index bytes and all wlen value bytes.
            foreach (PivotRecordSharedItem[] items in records)
            {
                // A first pass sizes the value records for this row; the second pass below writes
                // them, so both passes must agree on each type's size.
                int wlen = 0;
                int offset = 0;
                for (int i = 0; i < items.Length; i++)
                {
                    // Gathered fields are stored as shared-item indexes in pubBuffer,
                    // little-endian 16-bit when the field has over 255 items, otherwise one byte.
                    if (fields[i].IsGatherd)
                    {
                        if (fields[i].MoreThan255Items)
                        {
                            Array.Copy(BitConverter.GetBytes((ushort)items[i].IndexValue), 0, pubBuffer, 4 + offset, 2);
                            offset += 2;
                        }
                        else
                        {
                            pubBuffer[4 + offset] = (byte)items[i].IndexValue;
                            offset++;
                        }
                        continue;
                    }
                    // Null items and blanks are written as a 4-byte header-only record.
                    if (items[i] == null)
                    {
                        wlen += 4;
                        continue;
                    }
                    switch (items[i].ItemType)
                    {
                        case SharedItemType.BlankValue:
                            wlen += 4;
                            break;
                        case SharedItemType.StringValue:
                            wlen += (6 + BiffStringHelper.StringBytesLength(items[i].StringValue));
                            break;
                        case SharedItemType.BooleanValue:
                            wlen += 6;
                            break;
                        case SharedItemType.ErrorValue:
                            wlen += 6;
                            break;
                        // Number and date values take 12 bytes: a 4-byte header and an 8-byte
                        // value.
                        default:
                            wlen += 12;
                            break;
                    }
                }
                // The index record is written even when no field is gathered, then as a 4-byte
                // record with zero data length.
                stream.WriteData(pubBuffer);
                // The value buffer only grows, so a shorter row reuses it and only its first wlen
                // bytes are written.
                if (buffer == null || buffer.Length < wlen)
                {
                    buffer = new byte[wlen];
                }
                offset = 0;
                for (int i = 0; i < items.Length; i++)
                {
                    if (fields[i].IsGatherd)
                    {
                        continue;
                    }
                    if (items[i] == null)
                    {
                        offset += XlsPivotCacheFieldWriter.WriteNullToBin(buffer, offset);
                        continue;
                    }
                    switch (items[i].ItemType)
                    {
                        case SharedItemType.BlankValue:
                            offset += XlsPivotCacheFieldWriter.WriteNullToBin(buffer, offset);
                            break;
                        case SharedItemType.StringValue:
                            offset += XlsPivotCacheFieldWriter.WriteSxStringToBin(buffer, offset, items[i].StringValue);
                            break;
                        case SharedItemType.DateTimeValue:
                            offset += XlsPivotCacheFieldWriter.WriteSxDateToBin(buffer, offset, items[i].DateTimeValue);
                            break;
                        case SharedItemType.BooleanValue:
                            offset += XlsPivotCacheFieldWriter.WriteSxBoolToBin(buffer, offset, items[i].BooleanValue);
                            break;
                        case SharedItemType.NumberValue:
                            offset += XlsPivotCacheFieldWriter.WriteSxNumberToBin(buffer, offset, items[i].DoubleValue);
                            break;
                        case SharedItemType.ErrorValue:
                            offset += XlsPivotCacheFieldWriter.WriteSxErrorToBin(buffer, offset, items[i].ErrorValue);
                            break;
                    }
                }
                stream.WriteData(buffer, wlen);
            }
        }

        /// <summary>
        /// Writes the consolidation part into buffer in the same order SxTBLRecordSize sums it and
        /// returns the number of bytes written.
        /// </summary>
        internal int WriteSxTBLToBin(byte[] buffer, int offset)
        {
            ConsolidationPivotCacheDataSource ds = (ConsolidationPivotCacheDataSource)_cache._DataSource;
            int curPos = offset;
            offset += WriteSxTBLRecordToBin(buffer, offset, ds);
            for (int i = 0; i < dataCache._DataExpDcons.Length; i++)
            {
                offset += dataCache._DataExpDcons[i].WriteToBin(buffer, offset);
            }
            offset += WriteSxTBPGsToBin(buffer, offset, ds);
            if (ds.PageItems != null)
            {
                offset += WriteSxTBRGIITMsToBin(buffer, offset, ds.PageItems);
            }
            return offset - curPos;
        }

        /// <summary>
        /// SxTBL (0xD0, 6 data bytes) stores the range-set count twice and then an option word.
        /// </summary>
        internal int WriteSxTBLRecordToBin(byte[] buffer, int offset, ConsolidationPivotCacheDataSource ds)
        {
            int pageCount = ds.PageItems == null ? 0 : ds.PageItems.Length;
            // The low bits hold the page field count and bit 15 marks automatic pages; for
            // example, 2 page fields with auto paging give 0x8002.
            short opt = (short)(pageCount | (ds._autoPage ? 0x8000 : 0));
            buffer[offset++] = (byte)(0xd0);
            buffer[offset++] = 0x00;
            buffer[offset++] = 6;
            buffer[offset++] = 0x00;
            Array.Copy(BitConverter.GetBytes((short)ds.RangeSets.Length), 0, buffer, offset, 2);
            Array.Copy(BitConverter.GetBytes((short)ds.RangeSets.Length), 0, buffer, offset + 2, 2);
            Array.Copy(BitConverter.GetBytes(opt), 0, buffer, offset + 4, 2);
            return 10;
        }

        /// <summary>
        /// Writes one 0xD2 record per range set whose data is that set's page item indexes as
        /// 16-bit values.
        /// </summary>
        internal int WriteSxTBPGsToBin(byte[] buffer, int offset, ConsolidationPivotCacheDataSource ds)
        {
            int curPos = offset;
            for (int i = 0; i < ds.RangeSets.Length; i++)
            {
                buffer[offset++] = (byte)(0xD2);
                buffer[offset++] = 0x00;
                // A range set with no page indexes still gets a record, with zero data length, so
                // the record count matches the range-set count.
                if (ds.RangeSets[i]._sxTBPG == null)
                {
                    buffer[offset++] = 0x00;
                    buffer[offset++] = 0x00;
     
                    continue;
                }
                int count = ds.RangeSets[i]._sxTBPG.Length;
                // The data length is two bytes per index; for example, 3 indexes give a length of
                // 6.
                Array.Copy(BitConverter.GetBytes((short)(count * 2)), 0, buffer, offset, 2);
                offset += 2;
                for (int k = 0; k < count; k++)
                {
                    Array.Copy(BitConverter.GetBytes((short)ds.RangeSets[i]._sxTBPG[k]), 0, buffer, offset, 2);
                    offset += 2;
                }
            }
            return offset - curPos;
        }

        /// <summary>
        /// For each page field writes an item-count record followed by its item names as SxString
        /// records, in the order SxTBLRecordSize counts them.
        /// </summary>
        internal int WriteSxTBRGIITMsToBin(byte[] buffer, int offset, string[][] pageItems)
        {
            int curPos = offset;
            for (int i = 0; i < pageItems.Length; i++)
            {
                int itemsCount = pageItems[i].Length;
                offset += WriteSxTBRGIITMRecordToBin(buffer, offset, itemsCount);
                for (int j = 0; j < itemsCount; j++)
                {
                    offset += XlsPivotCacheFieldWriter.WriteSxStringToBin(buffer, offset, pageItems[i][j]);
                }
            }
            return offset - curPos;
        }

        /// <summary>
        /// Record 0xD1 with 2 data bytes holding the item count as a 16-bit value; always 6 bytes.
        /// </summary>
        internal static int WriteSxTBRGIITMRecordToBin(byte[] buffer, int offset, int items)
        {
            buffer[offset++] = (byte)(0xD1);
            buffer[offset++] = 0x00;
            buffer[offset++] = 2;
            buffer[offset++] = 0x00;
            Array.Copy(BitConverter.GetBytes((short)items), 0, buffer, offset, 2);
            return 6;
        }

        /// <summary>
        /// Record 0xD5 with 2 data bytes holding the cache's stream id truncated to 16 bits; always
        /// 6 bytes.
        /// </summary>
        internal static int WriteSxIdSTMToBin(byte[] buffer, int offset, int streamId)
        {
            buffer[offset++] = (byte)(0xD5);
            buffer[offset++] = 0x00;
            buffer[offset++] = 2;
            buffer[offset++] = 0x00;
            Array.Copy(BitConverter.GetBytes((short)streamId), 0, buffer, offset, 2);
            return 6;
        }

        /// <summary>
        /// Record 0xE3 with 2 data bytes holding the source type's numeric value, cut to one byte
        /// and then widened to 16 bits; always 6 bytes.
        /// </summary>
        internal static int WriteSxVsToBin(byte[] buffer, int offset, PivotTableSourceType dataSourceType)
        {
            buffer[offset++] = (byte)(0xE3);
            buffer[offset++] = 0x00;
            buffer[offset++] = 2;
            buffer[offset++] = 0x00;
            Array.Copy(BitConverter.GetBytes((short)((byte)dataSourceType)), 0, buffer, offset, 2);
            return 6;
        }


    }
}
