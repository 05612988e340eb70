/*
 * Packs the print options of a page setup into the first byte of a 2-byte record (type 477). Flag
 * 1 centers horizontally, 2 centers vertically, 4 prints headings and 8 prints gridlines.
 */
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbPrintOptionsRecord : XlsbRecord
    {
        internal XlsbPrintOptionsRecord(PageSetup pageSetup)
        {
            identifier = 477;
            this.data = new byte[2];
            if(pageSetup.CenterHorizontally)
			{
				this.data[0] |= 1;
			}
			if(pageSetup.CenterVertically)
			{
				this.data[0] |= 2;
			}
			if(pageSetup.PrintHeadings)
			{
				this.data[0] |= 4;
			}
			if(pageSetup.PrintGridlines)
			{
				// Flag 16 is set in both branches, so it is on in every record.
				this.data[0] |= 8 | 16;
			}
			else
				this.data[0] |= 16;
        }
    }
}
