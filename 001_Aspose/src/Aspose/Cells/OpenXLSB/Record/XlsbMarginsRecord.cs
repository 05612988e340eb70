/*
 * Stores the page margins in inches as six 8-byte doubles in the 48-byte margins record (type
 * 476). The order is left, right, top, bottom, header, footer.
 */
using Aspose.Cells.OpenXML;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbMarginsRecord : XlsbRecord
    {
        internal XlsbMarginsRecord(PageSetup pageSetup)
        {
            identifier = 476;
            this.data = new byte[48];
            // BitConverter writes each double in the machine's byte order.
            Array.Copy(BitConverter.GetBytes(pageSetup.LeftMarginInch), 0, data, 0, 8);
            Array.Copy(BitConverter.GetBytes(pageSetup.RightMarginInch), 0, data, 8, 8);
            Array.Copy(BitConverter.GetBytes(pageSetup.TopMarginInch), 0, data, 16, 8);
            Array.Copy(BitConverter.GetBytes(pageSetup.BottomMarginInch), 0, data, 24, 8);
            Array.Copy(BitConverter.GetBytes(pageSetup.HeaderMarginInch), 0, data, 32, 8);
            Array.Copy(BitConverter.GetBytes(pageSetup.FooterMarginInch), 0, data, 40, 8);
        }
    }
}
