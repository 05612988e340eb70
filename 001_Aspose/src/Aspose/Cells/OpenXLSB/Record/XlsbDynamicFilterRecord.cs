/*
 * Writes a dynamic filter into a 21-byte payload. It holds the filter type from XlsbUtil at offset
 * 0 and a flag byte at 4 that is 1 when MaxValue is present. The value follows as a double at 5
 * and, only in that case, MaxValue as a double at 13.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbDynamicFilterRecord : XlsbRecord
    {
        internal XlsbDynamicFilterRecord()
        {
            this.identifier = 0xab;
        }

        internal void SetDynamicFilter(DynamicFilter dynamicFilter)
        {
            this.data = new byte[0x15];
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetDynamicFilterType(dynamicFilter.DynamicFilterType)), 0, this.data, 0, 4);
            if (dynamicFilter.MaxValue != null)
            {
                this.data[4] = 1;
            }
            Array.Copy(BitConverter.GetBytes((double) dynamicFilter.Value), 0, this.data, 5, 8);
            if (dynamicFilter.MaxValue != null)
            {
                Array.Copy(BitConverter.GetBytes((double) dynamicFilter.MaxValue), 0, this.data, 13, 8);
            }
        }
    }
}
