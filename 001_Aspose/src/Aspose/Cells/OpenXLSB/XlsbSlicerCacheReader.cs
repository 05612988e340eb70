/*
 * Rebuilds slicer caches from a binary slicer-cache part by reading records in a loop until record
 * 1076. Record 1077 creates a new cache and adds it to the workbook; the records after it fill in
 * that most recent cache, so they rely on 1077 coming first. The source is set up as a native
 * pivot source, a table source, or an OLAP tree of levels, ranges, items and selections. Records
 * with unknown ids are skipped by their size. The fields id, recordData and length are shared and
 * overwritten by the nested readers, so each method parses its own record before reading further
 * ones.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Slicers;
using Aspose.Cells.Xml;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbSlicerCacheReader
    {
        [CXXRawPointerMember]
        private XlsbReader xlsbReader;
        [CXXRawPointerMember]
        private Workbook workbook;
        [CXXRawPointerMember]
        private XlsbBinaryReader reader;
        [CXXRawPointerMember]
        private SlicerCacheCollection slicerCaches;
        /// <summary>
        /// The cache most recently created by ReadSlicerCacheDef; every other record handler writes
        /// into it.
        /// </summary>
        private SlicerCache slicerCache;
        private string Uri;
        private int id;
        private byte[] recordData;
        private int length;
        internal XlsbSlicerCacheReader(XlsbReader reader)
        {
            this.xlsbReader = reader;
            this.workbook = reader._workbook;
            this.slicerCaches = this.workbook.Worksheets.SlicerCaches;
        }

        /// <summary>
        /// If an interrupt is pending it returns at once without reading, so the stream position is
        /// left unchanged. The uri, when not null, is stamped on each cache created during this
        /// call.
        /// </summary>
        internal void Read(XlsbBinaryReader binaryReader, string uri)
        {
            if (this.workbook.m_InterruptMonitor.CheckInterrupt())
            {
                return;
            }
            this.reader = binaryReader;
            this.Uri = uri;
            while (true)
            {
                this.id = this.reader.ReadRecordId();
                switch (id)
                {
                    case 1076:
                        // Skips the single byte after the end id and stops, leaving the reader
                        // just past this part's last record.
                        this.reader.Seek(1);
                        return;
                    case 1077:
                        this.ReadSlicerCacheDef();
                        break;
                    case 1085:
                        this.ReadSlicerCachePivotTables();
                        break;
                    case 1100:
                        this.ReadBeginSlicerCacheNative();
                        break;
                    case 1102:
                        this.ReadSlicerCacheNativeItem();
                        break;
                    case 2105:
                        this.ReadSlicerCacheHideItemsWithNoData();
                        break;
                    case 2077:
                        this.ReadTableSlicerCache();
                        break;
                    case 1086:
                        this.ReadBrtBeginSlicerCacheOlapImpl();
                        break;
                    default:
                        // Unknown records are skipped whole: read their size, then seek past the
                        // payload.
                        this.length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// The first four bytes hold pivotCacheX14Id. Levels and selections nest under this record
        /// until record 1087 closes it, and other records, such as the count wrappers the writer
        /// emits, are skipped.
        /// </summary>
        private void ReadBrtBeginSlicerCacheOlapImpl()
        {
            recordData = reader.ReadRecordData();
            SlicerCacheOlap olap = new SlicerCacheOlap();
            slicerCache.OlapData = olap;
            slicerCache.pivotCacheX14Id = BitConverter.ToInt32(recordData, 0);
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 1087:
                        reader.Seek(1);
                        return;
                    case 1090:
                        ReadBrtBeginSlicerCacheLevelData(olap);
                        break;
                    case 1098:
                        olap._selections.Add(ReadBrtSlicerCacheSelection());
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// All of this record's fields are parsed before the loop below, because the nested reads
        /// replace recordData. Options bits 0-1 hold the sort type and bits 2-3 the cross-filter
        /// type.
        /// </summary>
        private void ReadBrtBeginSlicerCacheLevelData(SlicerCacheOlap olap)
        {
            recordData = reader.ReadRecordData();
            SlicerCacheLevelData leveData = new SlicerCacheLevelData();
            olap._levelDatas.Add(leveData);
            int offset = 0;
            int itemCount = BitConverter.ToInt32(recordData, offset);
            leveData.ItemCount = itemCount;
            offset += 4;
            byte options = recordData[offset++];
            leveData.SortOrderType = (SlicerCacheItemSortType)(options & 0x03);
            leveData.CrossFilterType = (SlicerCacheCrossFilterType)((options >> 2) & 0x03);
            leveData.UniqueName = XlsbHelper.GetString(recordData, ref offset);
            leveData.Caption = XlsbHelper.GetString(recordData, ref offset);
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 1091:
                        reader.Seek(1);
                        return;
                    case 1094:
                        ReadBrtBeginSlicerCacheSiRange(leveData);
                        break;
                    // Selections found inside a level still go to the shared OLAP selection list
                    // and not to the level.
                    case 1098:
                        olap._selections.Add(ReadBrtSlicerCacheSelection());
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// Itemstart comes from the first four bytes, and item records are gathered until record
        /// 1095.
        /// </summary>
        private void ReadBrtBeginSlicerCacheSiRange(SlicerCacheLevelData leveData)
        {
            recordData = reader.ReadRecordData();
            SlicerCacheSiRange range = new SlicerCacheSiRange();
            leveData.Ranges.Add(range);
            range.Itemstart = BitConverter.ToInt32(recordData, 0);
            while (true)
            {
                id = reader.ReadRecordId();
                switch (id)
                {
                    case 1095:
                        reader.Seek(1);
                        return;
                    case 1096:
                        recordData = reader.ReadRecordData();
                        SlicerCacheOlapItem item = new SlicerCacheOlapItem();
                        range.Items.Add(item);
                        // In record 1096, byte 0 packs NoData in bit 0 and the parent count in the
                        // upper seven bits; 0x05 gives NoData true and 2 parent strings after the
                        // name and title.
                        item.NoData = (recordData[0] & 0x01) != 0;
                        int count = recordData[0] >> 1;
                        int offset = 1;
                        item.Name = XlsbHelper.GetString(recordData, ref offset);
                        item.Title = XlsbHelper.GetString(recordData, ref offset);
                        for (int i = 0; i < count; i++)
                        {
                            item.Parents.Add(XlsbHelper.GetString(recordData, ref offset));
                        }
                        break;
                    default:
                        length = reader.ReadRecordSize();
                        reader.Seek(length);
                        break;
                }
            }
        }

        /// <summary>
        /// The layout is a 4-byte parent count, then the name, then that many parent strings.
        /// </summary>
        private SlicerCacheSelection ReadBrtSlicerCacheSelection()
        {
            recordData = reader.ReadRecordData();
            SlicerCacheSelection selection = new SlicerCacheSelection();
            int parentNum = BitConverter.ToInt32(recordData, 0);
            int offset = 4;
            selection.Name = XlsbHelper.GetString(recordData, ref offset);
            for (int i = 0; i < parentNum; i++)
            {
                selection.Parents.Add(XlsbHelper.GetString(recordData, ref offset));
            }
            return selection;
        }

        /// <summary>
        /// Marks the cache as a non-OLAP table source. Column index, table id and options sit at
        /// offsets 4, 8 and 12, and cache items are built only after these are set.
        /// </summary>
        private void ReadTableSlicerCache()
        {
            slicerCache._sourceType = SlicerDataSourceType.Non_Olap;
            slicerCache.isListObjectSource = true;
            recordData = reader.ReadRecordData();
            slicerCache.tableColumnIndex = BitConverter.ToInt32(recordData, 4);
            slicerCache.tableId = BitConverter.ToInt32(recordData, 8);
            byte options = recordData[12];
            SetSlicerCacheOption(options);
            slicerCache.ConstructSlicerCacheItems();
        }

        private void ReadSlicerCacheHideItemsWithNoData()
        {
            recordData = reader.ReadRecordData();
            int offset = 4;
            int hiddenItemCount = BitConverter.ToInt32(recordData, offset);
            // The initial capacity is clamped to between 0 and length/8. A 20-byte record that
            // claims 100 items reserves 2 slots.
            slicerCache._hiddenItems = new List<HiddenSlicerCacheLevelData>(Math.Max(0, Math.Min(hiddenItemCount, recordData.Length / 8)));
            offset += 4;
            // Each hidden entry is a 4-byte item count followed by its unique name.
            if (hiddenItemCount != 0 && recordData.Length > 8)
            {
                for (int i = 0; i < hiddenItemCount; i++)
                {
                    HiddenSlicerCacheLevelData hiddenItem = new HiddenSlicerCacheLevelData();
                    slicerCache._hiddenItems.Add(hiddenItem);
                    hiddenItem.ItemCount = BitConverter.ToInt32(recordData, offset);
                    offset += 4;
                    hiddenItem.UniqueName = XlsbHelper.GetString(recordData, ref offset);
                }
            }
        }

        /// <summary>
        /// After the 4-byte count, each item takes 5 bytes: a 4-byte cache field index, then a flag
        /// byte with bit 0 for selected and bit 1 for _nd.
        /// </summary>
        private void ReadSlicerCacheNativeItem()
        {
            recordData = reader.ReadRecordData();
            int count = BitConverter.ToInt32(recordData, 0);
            int offset = 4;
            for (int i = 0; i < count; i++)
            {
                SlicerCacheItem item = new SlicerCacheItem(slicerCache.SlicerCacheItems);
                slicerCache.SlicerCacheItems.Add(item);
                item._IndexInCacheField = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                item._IsSelected = ((recordData[offset] & 1) == 0) ? false : true;
                item._nd = ((recordData[offset] & 2) == 0) ? false : true;
                offset++;
            }
        }

        /// <summary>
        /// A native pivot source: pivotCacheX14Id is at offset 4 and the option byte at 8, whose
        /// bit 5 also sets showAllItems.
        /// </summary>
        private void ReadBeginSlicerCacheNative()
        {
            slicerCache._sourceType = SlicerDataSourceType.Non_Olap;
            recordData = reader.ReadRecordData();
            slicerCache.pivotCacheX14Id = BitConverter.ToInt32(recordData, 4);
            byte options = recordData[8];
            SetSlicerCacheOption(options);
            slicerCache.showAllItems = ((options >> 5 & 1) == 0) ? false : true;
        }

        /// <summary>
        /// Decodes the option byte shared by native and table caches. Example: 0x15 gives sort bits
        /// 1 (Ascending), cross-filter bits 1 (ShowItemsWithDataAtTop) and bit 4 set (custom list
        /// sort). A sort value of 0 or 3 leaves sortType unchanged, while an unmatched cross-filter
        /// value resets it to None.
        /// </summary>
        private void SetSlicerCacheOption(byte option)
        {
            int sortvalue = option & 0x03;
            if (sortvalue == 1)
            {
                slicerCache.sortType = SlicerCacheItemSortType.Ascending;
            }
            else if (sortvalue == 2)
            {
                slicerCache.sortType = SlicerCacheItemSortType.Descending;
            }
            int crossFilter = (option >> 2) & 0x03;
            if (crossFilter == 1)
            {
                slicerCache.CrossFilterType = SlicerCacheCrossFilterType.ShowItemsWithDataAtTop;
            }
            else if (crossFilter == 2)
            {
                slicerCache.CrossFilterType = SlicerCacheCrossFilterType.ShowItemsWithNoData;
            }
            else
            {
                slicerCache.CrossFilterType = SlicerCacheCrossFilterType.None;
            }
            slicerCache.customListSort = ((option >> 4 & 1) == 0) ? false : true;
        }

        /// <summary>
        /// After the 4-byte count, each reference is a 4-byte TabId followed by its name string.
        /// </summary>
        private void ReadSlicerCachePivotTables()
        {
            recordData = reader.ReadRecordData();
            int count = BitConverter.ToInt32(recordData, 0);
            int offset = 4;
            for (int i = 0; i < count; i++)
            {
                SlicerCachePivotTableRef pivotTable = new SlicerCachePivotTableRef(slicerCache.SlicerCachePivotTables);
                slicerCache.SlicerCachePivotTables.Add(pivotTable);
                pivotTable.TabId = BitConverter.ToInt32(recordData, offset);
                offset += 4;
                pivotTable.Name = XlsbHelper.GetString(recordData, ref offset);
            }
        }

        /// <summary>
        /// The cache is added to the collection before its payload is parsed, and it then becomes
        /// the target of the records that follow. The name is read first, then sourceName.
        /// </summary>
        private void ReadSlicerCacheDef()
        {
            slicerCache = new SlicerCache(slicerCaches);
            if (this.Uri != null)
            {
                slicerCache.Uri = this.Uri;
            }
            slicerCaches.Add(slicerCache);
            recordData = reader.ReadRecordData();
            int offset = 0;
            slicerCache.name = XlsbHelper.GetString(recordData, ref offset);
            slicerCache.sourceName = XlsbHelper.GetString(recordData, ref offset);
        }
    }
}
