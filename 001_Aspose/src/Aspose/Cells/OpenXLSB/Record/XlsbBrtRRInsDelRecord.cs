/*
 * Builds the fixed 31-byte record for an insert/delete revision: the RevisionRRD prefix, an
 * end-of-list byte, then the cell area written by XlsbRevisionWriter.WriteUncheckedRfX.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRInsDelRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Workbook _Workbook;
        [Internal.Porting.CXXRawPointerMember]
        private RevisionInsertDelete ric;

        internal XlsbBrtRRInsDelRecord(RevisionInsertDelete ric, Workbook workbook)
        {
            this.identifier = 405;
            this.ric = ric;
            this._Workbook = workbook;
            Init();
        }

        private void Init()
        {
            int len = 8 + (1 + 16 + 3 + 3);

            this.data = new byte[len];

            RevisionRRD ein = new RevisionRRD(ric, false);
            int current = ein.Write(this.data);

            // The byte stays 0 when this is not the end of the list, since a new array starts
            // zeroed.
            if (ric.IsEndOfList)
                data[current] = 1;
            current++;
            XlsbRevisionWriter.WriteUncheckedRfX(ric._CellArea, this.data, current);
        }
    }
}
