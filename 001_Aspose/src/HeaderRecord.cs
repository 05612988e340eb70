/*
 * Builds a record of type 2095 with a 12-byte payload: 4 zero bytes, the period-type code at
 * offset 4 and the item's level at offset 8.
 */
using System;

internal sealed class HeaderRecord : RecordBase
{
    internal HeaderRecord(StyleItem item)
    {
        this.recordType = 2095;
        this.data = new byte[0xc];
        int destinationIndex = 4;
        Array.Copy(BitConverter.GetBytes(TimelineConverters.PeriodTypeToCode(item.GetPeriodType())), 0, this.data, destinationIndex, 4);
        destinationIndex += 4;
        Array.Copy(BitConverter.GetBytes(item.level), 0, this.data, destinationIndex, 4);
    }
}
