/*
 * Builds a fixed 48-byte record for a cell-move revision: the RevisionRRD prefix, the source and
 * destination areas as 16-byte references through XlsbHelper.WriteRef, then the 2-byte source tab
 * id.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRMoveRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Revisions.RevisionCellMove rcm;
        [Internal.Porting.CXXRawPointerMember]
        private Workbook workbook;

        internal XlsbBrtRRMoveRecord(Revisions.RevisionCellMove rcm, Workbook workbook)
        {
            this.rcm = rcm;
            this.workbook = workbook;
            this.identifier = 407;
            Init();
        }

        private void Init()
        {
            // Bytes the writes do not reach keep their zero value from allocation.
            int len = 8 + 4 + 16 + 2 + 16 + 2;
            this.data = new byte[len];

            RevisionRRD ein = new RevisionRRD(rcm);
            int current = ein.Write(this.data);
            XlsbHelper.WriteRef(rcm._SourceArea, this.data, current);
            current += 16;

            XlsbHelper.WriteRef(rcm._DestArea, this.data, current);
            current += 16;
            Array.Copy(BitConverter.GetBytes(rcm.SourceTabId), 0, this.data, current, 2);
            current += 2;
        }
    }
}
