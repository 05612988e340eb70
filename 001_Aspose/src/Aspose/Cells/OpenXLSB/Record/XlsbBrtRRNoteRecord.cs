/*
 * Serializes a cell-comment revision: after the RevisionRRD prefix it writes row and column, an
 * action byte, a 2-byte flag word, the comment GUID, the old length, the change in length, and the
 * author as a wide string.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtRRNoteRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Revisions.RevisionCellComment rcmt;
        [Internal.Porting.CXXRawPointerMember]
        private Workbook workbook;

        internal XlsbBrtRRNoteRecord(Revisions.RevisionCellComment rcmt, Workbook workbook)
        {
            this.rcmt = rcmt;
            this.workbook = workbook;
            this.identifier = 416;
            Init();
        }

        private void Init()
        {
            // 50 fixed bytes plus 4 and 2 per author character; a null author adds only 4.
            int len = 50 + (4 + (rcmt.Author == null ? 0 : rcmt.Author.Length * 2));

            this.data = new byte[len];

            RevisionRRD ein = new RevisionRRD(rcmt);
            int current = ein.Write(this.data);

            Array.Copy(BitConverter.GetBytes(rcmt._Row), 0, this.data, current, 4);
            current += 4;

            Array.Copy(BitConverter.GetBytes(rcmt._Column), 0, this.data, current, 4);
            current += 4;

            // 1 for an insert action, 2 for anything else; the following byte is skipped and stays
            // zero.
            this.data[current] = (byte)((int)rcmt._ActionType == (int)Revisions.ActionType.Insert ? 1 : 2);
            current += 2;

            // 0x2 always show, 0x80 hidden row, 0x100 hidden column, and 0x800 always set;
            // always-show with a hidden row gives 0x882.
            int flags = 0;
            if (rcmt.AlwaysShow) flags |= 0x2;
            if (rcmt.IsHiddenRow) flags |= 0x80;
            if (rcmt.IsHiddenColumn) flags |= 0x100;
            flags |= 0x800;

            Array.Copy(BitConverter.GetBytes(flags), 0, this.data, current, 2);
            current += 2;
            Array.Copy(rcmt.Guid, 0, this.data, current, 16);
            current += 16;
            Array.Copy(BitConverter.GetBytes(rcmt._OldLength), 0, this.data, current, 4);
            current += 4;
            // Stores the difference, not the new length: old 10 and new 25 write 15.
            Array.Copy(BitConverter.GetBytes(rcmt._NewLength - rcmt._OldLength), 0, this.data, current, 4);
            current += 4;
            XlsbHelper.WriteXLWideString(this.data, current, (rcmt.Author));
        }

    }
}
