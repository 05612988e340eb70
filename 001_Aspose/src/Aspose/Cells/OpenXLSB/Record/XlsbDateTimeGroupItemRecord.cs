/*
 * Packs one date-time group filter item into a fixed 24-byte payload.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbDateTimeGroupItemRecord : XlsbRecord
    {
        internal XlsbDateTimeGroupItemRecord()
        {
            this.identifier = 0xaf;
        }

        /// <summary>
        /// Year, month, hour, minute and second are written as 16-bit values at offsets 0, 2, 8, 10
        /// and 12, and the day as four bytes at 4. Bytes 14 to 19 stay zero, and the grouping type
        /// from XlsbUtil fills bytes 20 to 23.
        /// </summary>
        internal void SetDateTimeGroupItem(DateTimeGroupItem item)
        {
            this.data = new byte[0x18];
            Array.Copy(BitConverter.GetBytes((ushort) item.Year), 0, this.data, 0, 2);
            Array.Copy(BitConverter.GetBytes((ushort) item.Month), 0, this.data, 2, 2);
            Array.Copy(BitConverter.GetBytes(item.Day), 0, this.data, 4, 4);
            Array.Copy(BitConverter.GetBytes((ushort) item.Hour), 0, this.data, 8, 2);
            Array.Copy(BitConverter.GetBytes((ushort) item.Minute), 0, this.data, 10, 2);
            Array.Copy(BitConverter.GetBytes((ushort) item.Second), 0, this.data, 12, 2);
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetDateTimeGroupingType(item.DateTimeGroupingType)), 0, this.data, 20, 4);
        }
    }
}
