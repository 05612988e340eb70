/*
 * Writes a pivot cache's records as a binary zip entry in the item-per-record form the reader
 * accepts. It starts with a 193 begin record carrying the row count. Each row then gets a 34
 * record followed by one child record per item, built by XlsbBrtPCRRecord, and a closing 194
 * header record ends the entry. Nothing is written when the workbook signals an interrupt or the
 * cache has no records.
 */
using System.Collections.Generic;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Pivot;
using Aspose.Cells.Xml;
using Aspose.Cells.Zip;

namespace Aspose.Cells.OpenXLSB
{
    internal class XlsbPivotCacheRecordsWriter : XlsbEntryWriter
    {
        private PivotCache cache;

        internal XlsbPivotCacheRecordsWriter(PivotCache pivotCache)
            : base()
        {
            this.cache = pivotCache;
        }

        internal override void Write(ZipOutputStream stream)
        {
            // These checks run before InitEntry, so an interrupted save or an empty cache adds no
            // entry at all.
            if (cache._u_pivotCaches._worksheets.Workbook.m_InterruptMonitor.CheckInterrupt())
                return;

            if (cache._PivotCacheRecords == null)
                return;
            List<PivotRecordSharedItem[]> psisCol = cache._PivotCacheRecords;
            if (psisCol.Count == 0)
                return;

            PalXmlStreamUtil.InitEntry(this.EntryName, stream);
            XlsbRecord.WriteBeginCountRecord(193, psisCol.Count, 4, stream);

            foreach (PivotRecordSharedItem[] psis in psisCol)
            {
                XlsbRecord record = new XlsbRecord(34);
                record.WriteRecord(stream);
                for (int i = 0; i < psis.Length; i++)
                {
                    XlsbRecord childRecord = XlsbBrtPCRRecord.GetXlsbRecord(psis[i]);
                    childRecord.WriteRecord(stream);
                }
            }
            XlsbRecord.WriteHeaderRecord(194, stream);
        }

    }

}
