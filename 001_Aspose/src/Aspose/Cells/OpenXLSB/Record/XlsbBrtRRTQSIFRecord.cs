/*
 * Builds a fixed 34-byte record for a query-table revision: the RevisionRRD prefix, a 16-byte cell
 * reference through XlsbHelper.WriteRef, then the 4-byte field id.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRTQSIFRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        internal RevisionQueryTable rqt;
        [Internal.Porting.CXXRawPointerMember]
        internal Workbook workbook;

        internal XlsbBrtRRTQSIFRecord(RevisionQueryTable rqt, Workbook workbook)
        {
            this.rqt = rqt;
            this.workbook = workbook;
            this.identifier = 418;
            Init();
        }

        private void Init()
        {
            int len = 8 + 6 + 16 + 4;
            this.data = new byte[len];

            RevisionRRD why = new RevisionRRD(rqt);
            int current = why.Write(this.data);

            // The reference always takes 16 bytes, so the field id lands right after it.
            XlsbHelper.WriteRef(rqt._CellArea, this.data, current);
            current += 16;
            Array.Copy(BitConverter.GetBytes(rqt._FieldId), 0, this.data, current, 4);
        }
    }
}
