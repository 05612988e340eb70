/*
 * Serializes a pivot format as a two-byte action type followed by four bytes of DxfId, six bytes
 * in all.
 */
using System;
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSXFormatRecord : XlsbRecord
    {
        internal XlsbBrtBeginSXFormatRecord(PivotTableFormat format)
        {
            identifier = 303;
            data = new byte[6];
            Array.Copy(BitConverter.GetBytes((short)(int)format._ActionType), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes(format.DxfId), 0, data, 2, 4);
        }
    }
}
