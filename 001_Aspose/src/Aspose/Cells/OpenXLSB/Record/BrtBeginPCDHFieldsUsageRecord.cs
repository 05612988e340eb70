/*
 * Serializes a pivot cache hierarchy's field usage list into record 199 as a four-byte count
 * followed by each entry as a four-byte integer. Three entries, for example, produce 4 + 3 × 4 =
 * 16 bytes.
 */
using System;
using System.Text;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginPCDHFieldsUsageRecord : XlsbRecord
    {
        internal BrtBeginPCDHFieldsUsageRecord(Aspose.Cells.Pivot.PivotCacheHierarchy hierarchy)
        {
            identifier = 199;
            int len = 4 + hierarchy.fieldUsages.Length * 4;
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(hierarchy.fieldUsages.Length), 0, data, 0, 4);
            int startIndex = 4;
            for (int i = 0; i < hierarchy.fieldUsages.Length; i++)
            {
                Array.Copy(BitConverter.GetBytes(hierarchy.fieldUsages[i]), 0, data, startIndex, 4);
                startIndex += 4;
            }
        }
    }
}
