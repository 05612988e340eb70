/*
 * Builds the record for a sheet-insertion revision: the RevisionRRD prefix, the 2-byte sheet
 * position, then the sheet name as a wide string.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRInsertShRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Workbook _Workbook;
        [Internal.Porting.CXXRawPointerMember]
        private RevisionInsertSheet ris;

        internal XlsbBrtRRInsertShRecord(Revisions.RevisionInsertSheet ris, Workbook workbook)
        {
            this._Workbook = workbook;
            this.ris = ris;
            this.identifier = 414;
            Init();
        }

        private void Init()
        {
            // Sized as 20 fixed bytes plus 2 per name character, so "Sheet2" gives 20 + 12 = 32;
            // _Name must not be null, as its Length is read here.
            int len = 8 + 3 * 4 + ris._Name.Length * 2;
            this.data = new byte[len];

            RevisionRRD ein = new RevisionRRD(ris);
            int current = ein.Write(this.data);

            Array.Copy(BitConverter.GetBytes(ris._SheetPosition), 0, this.data, current, 2);
            current += 2;
            XlsbHelper.WriteXLWideString(this.data, current, ris._Name);
        }
    }
}
