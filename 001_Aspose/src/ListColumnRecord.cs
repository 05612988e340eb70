/*
 * Serializes a table column into record 347, using a buffer sized exactly from three optional
 * strings. Fixed integers fill bytes 0 to 23. The strings follow from offset 24 in the order
 * cibm(), Name, ciar, and three 4-byte fields of 0xFF close the record.
 */
using System;
using Aspose.Cells.Tables;

internal class ListColumnRecord : RecordBase
{
    internal ListColumnRecord(ListColumn listColumn)
    {
        syh = 347;
        // 48 is the 24 fixed bytes, plus the 12 trailing bytes, plus 12 more; each string
        // character adds 2, so a Name of "Qty" with the other two null gives 54.
        int length = 48;
        byte[] lcfttotalsid = new byte[4] { 0xff, 0xff, 0xff, 0xff };


        string label = listColumn.Name;
        if (label != null) length += 2 * label.Length;
        label = listColumn.cibm();
        if (label != null) length += 2 * label.Length;
        label = listColumn.ciar;
        if (label != null) length += 2 * label.Length;

        syg = new byte[length];

        Array.Copy(BitConverter.GetBytes(listColumn.ciay), 0, syg, 0, 4);
        Array.Copy(BitConverter.GetBytes(FormatCodeConverter.TotalsCalculationToCode(listColumn.TotalsCalculation)), 0, syg, 4, 4);
        Array.Copy(BitConverter.GetBytes(listColumn.ciat), 0, syg, 8, 4);
        Array.Copy(BitConverter.GetBytes(listColumn.cias), 0, syg, 12, 4);
        Array.Copy(BitConverter.GetBytes(listColumn.ciau), 0, syg, 16, 4);
        // When cibr() is -1, bytes 20 to 23 stay zero as allocated.
        if (listColumn.cibr() != -1) Array.Copy(BitConverter.GetBytes(listColumn.cibr()), 0, syg, 20, 4);

        int offset = 24;

        label = listColumn.cibm();
        offset = BinaryRecordCodec.WriteNullableString(syg, offset, label);

        label = listColumn.Name;
        offset = BinaryRecordCodec.WriteNullableString(syg, offset, label);

        label = listColumn.ciar;
        offset = BinaryRecordCodec.WriteNullableString(syg, offset, label);

        Array.Copy(lcfttotalsid, 0, syg, offset, 4); offset += 4;
        Array.Copy(lcfttotalsid, 0, syg, offset, 4); offset += 4;
        Array.Copy(lcfttotalsid, 0, syg, offset, 4); offset += 4;

    }


}
