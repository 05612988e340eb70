/*
 * Builds the bytes of a page setup record from a PageSetup and an optional relation id. The buffer
 * holds 38 fixed bytes plus two per relation id character. 32-bit values sit at offsets 0 to 28, a
 * 16-bit flag word at 32, and the relation id is written from offset 34.
 */
using System;
using Aspose.Cells;

internal sealed class HeaderFooterRecord : RecordBase
{
    internal HeaderFooterRecord(PageSetup pageSetup, string relationId)
    {
        RecordType = 478;
        Data = new byte[38 + (relationId == null ? 0 : relationId.Length * 2)];
        ushort flags = 0;
        // Without printer settings the first 20 bytes stay zero and flag 4 is set; with them,
        // landscape adds flag 2.
        if (pageSetup.HasPrinterSettings())
        {
            if (pageSetup.Orientation == PageOrientationType.Landscape)
            {
                flags |= 2;
            }
            Array.Copy(BitConverter.GetBytes(pageSetup.GetPaperSizeValue()), 0, Data, 0, 4);
            Array.Copy(BitConverter.GetBytes(pageSetup.Zoom), 0, Data, 4, 4);
            Array.Copy(BitConverter.GetBytes(pageSetup.GetPrintResolution()), 0, Data, 8, 4);
            Array.Copy(BitConverter.GetBytes(pageSetup.GetVerticalResolution()), 0, Data, 12, 4);
            Array.Copy(BitConverter.GetBytes(pageSetup.PrintCopies), 0, Data, 16, 4);
        }
        else
        {
            flags |= 4;
        }
        // The first page number is written and flag 128 is set only when numbering is not
        // automatic; otherwise bytes 20 to 23 stay zero.
        if (!pageSetup.IsAutoFirstPageNumber)
        {
            Array.Copy(BitConverter.GetBytes(pageSetup.FirstPageNumber), 0, Data, 20, 4);
            flags |= 128;
        }
        Array.Copy(BitConverter.GetBytes(pageSetup.FitToPagesWide), 0, Data, 24, 4);
        Array.Copy(BitConverter.GetBytes(pageSetup.FitToPagesTall), 0, Data, 28, 4);
        // Example: landscape with printer settings, over-then-down order and draft printing give
        // flags 2 + 1 + 16 = 19.
        if (pageSetup.Order == PrintOrderType.OverThenDown)
        {
            flags |= 1;
        }
        if (pageSetup.BlackAndWhite)
        {
            flags |= 8;
        }
        if (pageSetup.PrintDraft)
        {
            flags |= 16;
        }
        // Flag 32 marks that comments are printed, and 256 is added when they go at the end of the
        // sheet.
        if (pageSetup.PrintComments != PrintCommentsType.PrintNoComments)
        {
            flags |= 32;
            if (pageSetup.PrintComments == PrintCommentsType.PrintSheetEnd)
            {
                flags |= 256;
            }
        }
        // Blank, dash and NA set 512, 1024 and 1536. Any other mode leaves these bits clear.
        switch (pageSetup.PrintErrors)
        {
            case PrintErrorsType.PrintErrorsBlank:
                flags |= 512;
                break;
            case PrintErrorsType.PrintErrorsDash:
                flags |= 1024;
                break;
            case PrintErrorsType.PrintErrorsNA:
                flags |= 1536;
                break;
        }
        Array.Copy(BitConverter.GetBytes(flags), 0, Data, 32, 2);
        BinaryRecordCodec.WriteNullableString(Data, 34, relationId);
    }
}
