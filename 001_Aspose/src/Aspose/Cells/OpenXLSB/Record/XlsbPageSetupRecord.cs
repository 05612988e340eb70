/*
 * Encodes a page setup into record type 478. Printer-related integers sit at offsets 0 to 16, the
 * first page number at 20 and the fit-to-page counts at 24 and 28. A 2-byte option flag field
 * follows at 32 and the relationship id string at 34.
 */
using System;
using System.Text;
using Aspose.Cells.OpenXML;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbPageSetupRecord : XlsbRecord
    {
        internal XlsbPageSetupRecord(PageSetup setup, String relId)
        {
			this.identifier = 478;
			// 38 is 34 fixed bytes plus the 4-byte string length; a null relId adds no characters.
			this.data = new byte[38 + (relId == null ? 0 : relId.Length * 2)];
			ushort grbit = 0;
			if(setup.IsFirstInit)
			{
				if(setup.Orientation == PageOrientationType.Landscape)
				{
					grbit |= 2;
				}
				Array.Copy(BitConverter.GetBytes(setup.PageSizeUser), 0, this.data, 0, 4);
				Array.Copy(BitConverter.GetBytes(setup.Zoom), 0, this.data, 4, 4);
				Array.Copy(BitConverter.GetBytes(setup.HPrintResolution), 0, this.data, 8, 4);
				Array.Copy(BitConverter.GetBytes(setup.VPrintResolution), 0, this.data, 12, 4);
				Array.Copy(BitConverter.GetBytes(setup.PrintCopies), 0, this.data, 16, 4);
			}
			else
			{
				// When the setup was not first initialized, flag 4 is set and the printer fields
				// at offsets 0 to 16 stay zero.
				grbit |= 4;
			}
			if(!setup.IsAutoFirstPageNumber)
			{
				Array.Copy(BitConverter.GetBytes(setup.FirstPageNumber), 0, this.data, 20, 4);
				// Flag 0x80 marks an explicit first page number; otherwise offset 20 stays zero.
				grbit |= 1 << 7;
			}
			Array.Copy(BitConverter.GetBytes(setup.FitToPagesWide), 0, this.data, 24, 4);
			Array.Copy(BitConverter.GetBytes(setup.FitToPagesTall), 0, this.data, 28, 4);
			if(setup.Order == PrintOrderType.OverThenDown)
			{
				grbit |= 1;
			}
			if(setup.BlackAndWhite)
			{
				grbit |= 8;
			}
			if(setup.PrintDraft)
			{
				grbit |= 16;
			}
			// Flag 32 turns on comment printing, and 256 also places the comments at the end of
			// the sheet.
			if(!(setup.PrintComments == PrintCommentsType.PrintNoComments))
			{
				grbit |= 32;
				if(setup.PrintComments == PrintCommentsType.PrintSheetEnd)
				{
					grbit |= 256;
				}
			}

			// Error printing is a two-bit field in bits 9 and 10. Blank is 1 (512), dash is 2
			// (1024), N/A is 3 (1536), and displayed is 0, which leaves the field clear.
			switch(setup.PrintErrors)
			{
				case PrintErrorsType.PrintErrorsBlank:
					grbit |= 512;
					break;
				case PrintErrorsType.PrintErrorsDash:
					grbit |= 1024;
					break;
				case PrintErrorsType.PrintErrorsDisplayed:
					break;
				case PrintErrorsType.PrintErrorsNA:
					grbit |= 1536;
					break;
			}
			Array.Copy(BitConverter.GetBytes(grbit), 0, this.data, 32, 2);
			int offset = XlsbHelper.WriteXLNullableWideString(data, 34, relId);
		}
    }
}
