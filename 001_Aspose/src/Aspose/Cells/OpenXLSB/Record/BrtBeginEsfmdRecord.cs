/*
 * Serializes future metadata's header into record 339. It writes the record count as four bytes at
 * offset 0, then the name as a wide string at offset 4.
 */
using System;
using System.Text;
using Aspose.Cells.Metas;

namespace Aspose.Cells.OpenXLSB.Record
{
    class BrtBeginEsfmdRecord : XlsbRecord
    {
        public BrtBeginEsfmdRecord(FutureMeta d)
        {
            identifier = 339;
            
            int len = 8 + d.Name.Length * 2;
            data = new byte[len];

            // 0
            Array.Copy(BitConverter.GetBytes(d.Records.Count), 0, data, 0, 4);

            // 4
            XlsbHelper.WriteXLWideString(data, 4, d.Name);
        }
    }
}
