/*
 * Builds a fixed 30-byte record for a custom-view revision: the RevisionRRD prefix followed by the
 * view's 16-byte GUID, with any later bytes keeping their zero initial value.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRUserViewRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Workbook _Workbook;
        [Internal.Porting.CXXRawPointerMember]
        private RevisionCustomView rcv;

        internal XlsbBrtRRUserViewRecord(Revisions.RevisionCustomView rcv, Workbook workbook)
        {
            this._Workbook = workbook;
            this.rcv = rcv;
            this.identifier = 412;
            Init();
        }

        private void Init()
        {
            int len = 8 + 4 + 1 + 16 + 1;
            this.data = new byte[len];

            RevisionRRD why = new RevisionRRD(rcv);
            int current = why.Write(this.data);
            // _Guid must have at least 16 bytes or Array.Copy throws.
            Array.Copy(rcv._Guid, 0, this.data, current, 16);

        }
    }
}
