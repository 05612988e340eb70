/*
 * Fills the 7-byte record type 586 for an extern name. The first two bytes of the name's Grbit are
 * written in every case. External supbooks add the first two bytes of SheetIndex at offset 2. OLE
 * links and all other types set byte 6 to 1 and leave bytes 2 to 5 zero.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSupNameBitsRecord : XlsbRecord
    {
        internal XlsbSupNameBitsRecord(SupbookData supBook, ExternName name)
        {
            identifier = 586;
            this.data = new byte[7];
            if (supBook.Type == SupbookType.External)
            {
                Array.Copy(BitConverter.GetBytes(name.Grbit), 0, this.data, 0, 2);
                Array.Copy(BitConverter.GetBytes(name.SheetIndex), 0, this.data, 2, 2);
            }
            else if (supBook.Type == SupbookType.OLELink)
            {
                Array.Copy(BitConverter.GetBytes(name.Grbit), 0, this.data, 0, 2);
                this.data[6] = 1;
            }
            else
            {
                Array.Copy(BitConverter.GetBytes(name.Grbit), 0, this.data, 0, 2);
                this.data[6] = 1;
            }
        }
    }
}
