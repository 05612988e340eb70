/*
 * Serializes the pivot tables a slicer cache points to as a four-byte count, then, for each table,
 * its tab id and its name as a length-prefixed wide string.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.OpenXLSB;
using Aspose.Cells.OpenXLSB.Record;
using Aspose.Cells.Slicers;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtSlicerCachePivotTablesRecord : XlsbRecord
    {
        internal XlsbBrtSlicerCachePivotTablesRecord(SlicerCachePivotTableRefCollection tables)
        {
            this.identifier = 1085;
            int dataLength = 4;
            int sheetCount = tables.Count;
            // Each entry adds four bytes for the tab id, plus four and two per character for the
            // name. One table named "PT1" gives 4 + 4 + 10 = 18 bytes.
            for (int i = 0; i < sheetCount; i++)
            {
                dataLength += 4;
                dataLength += tables[i].Name.Length * 2 + 4;
            }
            this.data = new byte[dataLength];
            Array.Copy(BitConverter.GetBytes(sheetCount), 0, this.data, 0, 4);
            SlicerCachePivotTableRef slicerCachePivotTableRef = null;
            int pos = 4;
            for (int i = 0; i < sheetCount; i++)
            {
                slicerCachePivotTableRef = tables[i];
                Array.Copy(BitConverter.GetBytes(slicerCachePivotTableRef.TabId), 0, this.data, pos, 4);
                pos += 4;
                pos = XlsbHelper.WriteXLWideString(this.data, pos, slicerCachePivotTableRef.Name);
            }
        }
    }
}
