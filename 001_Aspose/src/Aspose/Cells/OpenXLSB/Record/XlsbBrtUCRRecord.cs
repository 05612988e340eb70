/*
 * Builds the record for an undo revision. Unlike the other revision records here, it has no
 * RevisionRRD prefix and writes from offset 0: a 2-byte index, the Ptg byte, a flag byte, four
 * zero bytes, a 16-byte reference, row, column and tab id, and, only for defined-name formulas,
 * the name as a wide string.
 */
using Aspose.Cells.OpenXLSB.DataInfo;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtUCRRecord : XlsbRecord
    {
        [Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Revisions.RevisionUndo u;
        [Internal.Porting.CXXRawPointerMember]
        private Workbook workbook;

        internal XlsbBrtUCRRecord(Aspose.Cells.Revisions.RevisionUndo u, Workbook workbook)
        {
            this.u = u;
            this.workbook = workbook;
            this.identifier = 404;
            Init();
        }

        private void Init()
        {
            // 2 + 1 + 5 + 16 + 4 + 4 + 2 = 34 fixed bytes; a name "Total" adds 4 + 10.
            int len = 34;
            if (u.IsDefinedNameFormula)
            {
                len += 4 + u.DefinedName.Length * 2;
            }

            this.data = new byte[len];
            int current = 0;
            Array.Copy(BitConverter.GetBytes(u.Index), 0, this.data, current, 2);
            current += 2;
            this.data[current] = u.Ptg;
            current++;

            int flag = 0;
            // 0x1 marks a defined-name formula, 0x2 UseSh2.
            if (u.IsDefinedNameFormula) flag |= 0x1;
            if (u.UseSh2) flag |= 0x2;
            this.data[current] = (byte)flag;
            current += 5;

            XlsbHelper.WriteRef(u.CellArea, this.data, current);
            current += 16;
            Array.Copy(BitConverter.GetBytes(u.Row), 0, this.data, current, 4);
            current += 4;
            Array.Copy(BitConverter.GetBytes(u.Column), 0, this.data, current, 4);
            current += 4;
            Array.Copy(BitConverter.GetBytes(u.TabId), 0, this.data, current, 2);
            current += 2;

            if (u.IsDefinedNameFormula)
            {
                XlsbHelper.WriteXLWideString(this.data, current, u.DefinedName);
            }
        }
    }
}
