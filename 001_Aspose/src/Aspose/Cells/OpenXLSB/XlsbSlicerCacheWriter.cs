/*
 * Writes one slicer cache as a binary entry, framed by records 1075 and 1076. The definition and
 * pivot-table records always come first. Then comes one source block: a table block inside an FRT
 * wrapper when the cache is a list sourced from a table, a native item block when it is any other
 * list, or the nested OLAP level and selection tree when OLAP data is present. Hidden-item data,
 * if any, is added in its own FRT wrapper before record 1078 and the closing 1076, which is the
 * record the reader stops on.
 */
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Slicers;
using Aspose.Cells.Xml;
using System;
using System.IO.Compression;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbSlicerCacheWriter : XlsbEntryWriter
    {
        private SlicerCache slicerCache;

        internal XlsbSlicerCacheWriter(SlicerCache cache)
        {
            this.slicerCache = cache;
        }

        internal override void Write(Aspose.Cells.Zip.ZipOutputStream stream)
        {
            // On interrupt it returns before the entry is started, so nothing is written for this
            // cache.
            if (this.slicerCache.Sheets.Workbook.m_InterruptMonitor.CheckInterrupt())
            {
                return;
            }
            PalXmlStreamUtil.InitEntry(this.EntryName, stream);
            XlsbRecord xlsbRecord = new XlsbRecord(1075);
            xlsbRecord.WriteRecord(stream);
            XlsbBrtBeginSlicerCacheDefRecord xlsbBrtBeginSlicerCacheDefRecord = new XlsbBrtBeginSlicerCacheDefRecord(this.slicerCache);
            xlsbBrtBeginSlicerCacheDefRecord.WriteRecord(stream);
            XlsbBrtSlicerCachePivotTablesRecord xlsbBrtSlicerCachePivotTablesRecord = new XlsbBrtSlicerCachePivotTablesRecord(this.slicerCache.SlicerCachePivotTables);
            xlsbBrtSlicerCachePivotTablesRecord.WriteRecord(stream);
            // List caches never reach the OLAP branch. When List is false and OlapData is null, no
            // source block is written.
            if (slicerCache.List)
            {
                if (slicerCache.isListObjectSource)
                {
                    // The table source block is enclosed between the FRT begin record and record
                    // 36, with record 2078 closing the table cache record inside it.
                    XlsbSlicerBrtFRTBeginRecord xlsbSlicerBrtFRTBeginRecord = new XlsbSlicerBrtFRTBeginRecord();
                    xlsbSlicerBrtFRTBeginRecord.WriteRecord(stream);
                    XlsbBrtBeginTableSlicerCacheRecord xlsbBrtBeginTableSlicerCacheRecord = new XlsbBrtBeginTableSlicerCacheRecord(slicerCache);
                    xlsbBrtBeginTableSlicerCacheRecord.WriteRecord(stream);
                    XlsbRecord xlsbRecord1 = new XlsbRecord(2078);
                    xlsbRecord1.WriteRecord(stream);
                    XlsbRecord xlsbRecord2 = new XlsbRecord(36);
                    xlsbRecord2.WriteRecord(stream);
                }
                else
                {
                    XlsbBrtBeginSlicerCacheNativeRecord beginSlicerCacheNative = new XlsbBrtBeginSlicerCacheNativeRecord(slicerCache);
                    beginSlicerCacheNative.WriteRecord(stream);
                    // All native items go into a single record, and 1101 closes the native block.
                    XlsbBrtSlicerCacheNativeItemRecord nativeItem = new XlsbBrtSlicerCacheNativeItemRecord(slicerCache.SlicerCacheItems);
                    nativeItem.WriteRecord(stream);
                    XlsbRecord endSlicerCacheNative = new XlsbRecord(1101);
                    endSlicerCacheNative.WriteRecord(stream);
                }
            }
            else if (this.slicerCache.OlapData != null)
            {
                this.WriteOlap(stream);
            }
            // Hidden items are written whenever the list exists, even if it is empty, and use the
            // same FRT wrapper as the table block.
            if (slicerCache._hiddenItems != null)
            {
                XlsbSlicerBrtFRTBeginRecord xlsbSlicerBrtFRTBeginRecord = new XlsbSlicerBrtFRTBeginRecord();
                xlsbSlicerBrtFRTBeginRecord.WriteRecord(stream);
                BrtSlicerCacheHideItemsWithNoDataRecord hideItemRecord = new BrtSlicerCacheHideItemsWithNoDataRecord(slicerCache);
                hideItemRecord.WriteRecord(stream);
                XlsbRecord xlsbRecord2 = new XlsbRecord(36);
                xlsbRecord2.WriteRecord(stream);
            }
            XlsbRecord xlsbRecord11 = new XlsbRecord(1078);
            xlsbRecord11.WriteRecord(stream);
            XlsbRecord xlsbRecord21 = new XlsbRecord(1076);
            xlsbRecord21.WriteRecord(stream);
        }

        /// <summary>
        /// Record 1086 carries pivotCacheX14Id, which the reader takes from its first four bytes.
        /// Levels are written before selections, and 1087 closes the block.
        /// </summary>
        private void WriteOlap(Aspose.Cells.Zip.ZipOutputStream stream)
        {
            SlicerCacheOlap olap = this.slicerCache.OlapData;

            XlsbRecord bow = new XlsbRecord(1086, this.slicerCache.pivotCacheX14Id);
            bow.WriteRecord(stream);

            WriteOlapLevels(stream, olap);
            WriteOlapSelections(stream, olap);


            XlsbRecord eow = new XlsbRecord(1087);
            eow.WriteRecord(stream);
        }

        /// <summary>
        /// The count record 1097 and its closer 1099 are skipped by the reader, which picks up each
        /// selection record by its own id.
        /// </summary>
        private void WriteOlapSelections(Aspose.Cells.Zip.ZipOutputStream stream, SlicerCacheOlap olapData)
        {
            XlsbRecord obs = new XlsbRecord(1097, olapData._selections.Count);
            obs.WriteRecord(stream);

            foreach (SlicerCacheSelection selection in olapData._selections)
            {
                BrtSlicerCacheSelectionRecord record = new BrtSlicerCacheSelectionRecord(selection);
                record.WriteRecord(stream);
            }

            XlsbRecord eos = new XlsbRecord(1099);
            eos.WriteRecord(stream);
        }

        /// <summary>
        /// Each level record is followed by its ranges and closed by 1091, which the reader uses to
        /// return from a level. The 1088/1089 pair wraps all levels and carries their count.
        /// </summary>
        private void WriteOlapLevels(Aspose.Cells.Zip.ZipOutputStream stream, SlicerCacheOlap olapData)
        {
            XlsbRecord obe = new XlsbRecord(1088, olapData._levelDatas.Count);
            obe.WriteRecord(stream);

            foreach (SlicerCacheLevelData data in olapData._levelDatas)
            {
                BrtBeginSlicerCacheLevelDataRecord bscld = new BrtBeginSlicerCacheLevelDataRecord(data);
                bscld.WriteRecord(stream);

                WriteOlapLevelRanges(stream, data);

                XlsbRecord ecld = new XlsbRecord(1091);
                ecld.WriteRecord(stream);
            }

            XlsbRecord eole = new XlsbRecord(1089);
            eole.WriteRecord(stream);
        }

        /// <summary>
        /// The 1092/1093 pair wraps all ranges of a level. Each range record is followed by its
        /// item records and closed by 1095.
        /// </summary>
        private void WriteOlapLevelRanges(Aspose.Cells.Zip.ZipOutputStream stream, SlicerCacheLevelData levelData)
        {
            XlsbRecord bled = new XlsbRecord(1092);
            bled.WriteRecord(stream);

            foreach (SlicerCacheSiRange range in levelData.Ranges)
            {
                BrtBeginSlicerCacheSiRangeRecord rangeRecord = new BrtBeginSlicerCacheSiRangeRecord(range);
                rangeRecord.WriteRecord(stream);

                foreach (SlicerCacheOlapItem item in range.Items)
                {
                    BrtSlicerCacheOlapItemRecord itemRecord = new BrtSlicerCacheOlapItemRecord(item);
                    itemRecord.WriteRecord(stream);
                }

                XlsbRecord rangeEnd = new XlsbRecord(1095);
                rangeEnd.WriteRecord(stream);
            }

            XlsbRecord eled = new XlsbRecord(1093);
            eled.WriteRecord(stream);
        }
    }
}
