/*
 * Builds the data of a record with type 170 from a Top10Filter: a flags byte, then the item count,
 * then the optional criteria, each as an 8-byte double.
 */
using Aspose.Cells;
using System;

    internal sealed class Top10FilterRecord : RecordBase
    {
        internal Top10FilterRecord()
        {
            this.recordType = 170;
        }

        internal void Serialize(Top10Filter filter)
        {
            this.data = new byte[17];
            // Bit 0 marks top, bit 1 percent, and bit 2 a present criteria. Bytes 9 to 16 stay
            // zero when there is no criteria.
            byte ctrl = 0;
            if (filter.IsTop)
                ctrl |= 0x1;
            if (filter.IsPercent)
                ctrl |= 0x2;
            if (filter.Criteria != null)
                ctrl |= 0x4;
            this.data[0] = ctrl;
            Array.Copy(BitConverter.GetBytes((double)filter.Items), 0, this.data, 1, 8);
            if (filter.Criteria != null)
                Array.Copy(BitConverter.GetBytes((double)filter.Criteria), 0, this.data, 9, 8);
        }
    }
