/*
 * Serializes KPI metadata into record 378. It writes the KPI index at offset 0, the property code
 * as one byte at offset 4, and the unique-name index at offset 8; bytes 5–7 stay zero.
 */
using System;
using System.Text;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginMdxKPIRecord : XlsbRecord
    {
        public BrtBeginMdxKPIRecord(MdxKpiMetaRecord d)
        {
            identifier = 378;
            int len = 12;
            data = new byte[len];
            Array.Copy(BitConverter.GetBytes(d.KPIIndex), 0, data, 0, 4);
            data[4] = (byte)d.KPIProperty;
            Array.Copy(BitConverter.GetBytes(d.UniqueNameIndex), 0, data, 8, 4);
        }
    }
}
