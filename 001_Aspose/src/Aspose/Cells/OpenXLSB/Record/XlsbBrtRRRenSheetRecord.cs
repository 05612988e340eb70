/*
 * Builds the record for a sheet-rename revision: the RevisionRRD prefix followed by the old name
 * and then the new name, each as a wide string.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using Aspose.Cells.Revisions;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRRenSheetRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Workbook _Workbook;
        [Internal.Porting.CXXRawPointerMember]
        private RevisionRenameSheet rrs;

        internal XlsbBrtRRRenSheetRecord(Revisions.RevisionRenameSheet rrs, Workbook workbook)
        {
            this.identifier = 413;
            this._Workbook = workbook;
            this.rrs = rrs;
            Init();
        }

        private void Init()
        {
            // Each name takes 4 bytes plus 2 per character, so renaming "A" to "Data" gives 8 + 4
            // + 2 + 8 + 2 + 4 + 4 = 32 bytes; both names must be non-null.
            int len = 8 + 4 + 2 + rrs._NewName.Length * 2 + rrs._OldName.Length * 2 + 4 + 4;
            this.data = new byte[len];

            RevisionRRD why = new RevisionRRD(rrs);
            int current = why.Write(this.data);
            XlsbHelper.WriteXLWideString(this.data, current, rrs._OldName);
            current += rrs._OldName.Length * 2 + 4;

            XlsbHelper.WriteXLWideString(this.data, current, rrs._NewName);
            current += rrs._NewName.Length * 2 + 4;
        }
    }
}
