/*
 * Serializes a pivot filter as 30 fixed bytes of indexes, type, order, id and flags, followed by
 * up to three optional wide strings. Each string's presence is checked three times, for sizing,
 * for its flag bit and for writing, and all three checks must agree or the offsets will drift.
 */
using System;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSXFILTERRecord : XlsbRecord
    {
        internal XlsbBrtBeginSXFILTERRecord(PivotFilter pivotFilter)
        {
            identifier = 601;
            // Each present string adds its four-byte length prefix plus two bytes per character. A
            // filter with name "ab" and no values needs 30 + 4 + 4 = 38 bytes.
            int nLen = 30;

            if (pivotFilter.name != null)
                nLen = nLen + pivotFilter.name.Length * 2 + 4;
            if (pivotFilter.strValue1 != null)
                nLen = nLen + pivotFilter.strValue1.Length * 2 + 4;
            if (pivotFilter.strValue2 != null)
                nLen = nLen + pivotFilter.strValue2.Length * 2 + 4;

            data = new byte[nLen];

            Array.Copy(BitConverter.GetBytes(pivotFilter.FieldIndex), 0, data, 0, 4);
            Array.Copy(BitConverter.GetBytes(pivotFilter.mpFieldIndex), 0, data, 4, 4);
            Array.Copy(BitConverter.GetBytes(XlsbUtil.SetPivotFilterType(pivotFilter.FilterType)), 0, data, 8, 4);
            Array.Copy(BitConverter.GetBytes(pivotFilter.EvaluationOrder), 0, data, 12, 4);
            Array.Copy(BitConverter.GetBytes(pivotFilter.id), 0, data, 16, 4);
            Array.Copy(BitConverter.GetBytes(pivotFilter.iMeasureFld), 0, data, 20, 4);
            // Bytes 24 to 27 are all 0xFF, which reads back as the integer -1.
            data[24] = 0xFF;
            data[25] = 0xFF;
            data[26] = 0xFF;
            data[27] = 0xFF;

            // Bit 0 marks the name, bit 2 the first value and bit 3 the second; bit 1 is never set
            // here.
            short nMask = 0;
            if (pivotFilter.name != null)
                nMask |= 0x01;
            if (pivotFilter.strValue1 != null)
                nMask |= 0x04;
            if (pivotFilter.strValue2 != null)
                nMask |= 0x08;
            Array.Copy(BitConverter.GetBytes(nMask), 0, data, 28, 2);

            // Strings follow in the fixed order name, first value, second value, matching the flag
            // bits and the sizing above.
            int nOffset = 30;
            if (pivotFilter.name != null)
                nOffset = XlsbHelper.WriteXLWideString(data, nOffset, pivotFilter.name);
            if (pivotFilter.strValue1 != null)
                nOffset = XlsbHelper.WriteXLWideString(data, nOffset, pivotFilter.strValue1);
            if (pivotFilter.strValue2 != null)
                nOffset = XlsbHelper.WriteXLWideString(data, nOffset, pivotFilter.strValue2);

        }
    }
}
