/*
 * Builds a record of type 352 whose payload is one flag byte, 2 when cibi() is true and otherwise
 * 0, followed by a copy of cian.
 */
using System;
using Aspose.Cells.Tables;


internal sealed class ColumnTotalWriter : RecordBase
{
    internal ColumnTotalWriter(ListColumn listColumn)
    {
        this.RecordType2 = 352;
        int length = listColumn.cian.Length;
        this.Payload = new byte[1 + length];
        if (listColumn.cibi())
        {
            this.Payload[0] = 2;
        }
        Array.Copy(listColumn.cian, 0, this.Payload, 1, length);
    }
}
