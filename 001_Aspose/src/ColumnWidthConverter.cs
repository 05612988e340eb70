/*
 * Converts column widths between character counts and pixels using two workbook values: cjdv, used
 * as the character width, and cjdu, added as padding. ScaleForPageLayout and ToPageLayoutPixels
 * first remove or apply the page layout zoom read from cjbe()[0].
 */
using System;
using Aspose.Cells;

internal sealed class ColumnWidthConverter
{
    public ColumnWidthConverter()
    {
    }

    internal static double ScaleForPageLayout(Worksheet worksheet, double lNumChars, WorksheetCollection book)
    {
        if (worksheet.ViewType == ViewType.PageLayoutView)
        {
            double zoom = worksheet.cjbe()[0];
            // Dividing by the zoom and adding 0.5 before the cast rounds the result, e.g. 100 at
            // zoom 0.75 gives 133.83 and then 133.
            lNumChars = (double)(int)(lNumChars / zoom + 0.5);
        }
        return DisplayToWidthUnits(lNumChars, book);
    }

    internal static int PixelsToWidthUnits(WorksheetCollection book)
    {
        // Example: cjdu 5 and cjdv 7 give 5 / 7 * 256 = 182.86, which is truncated to 182.
        return (int)((double)book.cjdu / (double)book.cjdv * 256.0);
    }

    internal static double WidthUnitsToDisplay(double cNormalChars, WorksheetCollection book)
    {
        double charWidth = book.cjdv;
        // Both branches give the same value at 1; with cjdv 7 and cjdu 5, 0.5 becomes 0.857 and 2
        // becomes 2.714.
        if (cNormalChars < 1.0)
        {
            return cNormalChars * (charWidth + book.cjdu) / charWidth;
        }
        return cNormalChars + book.cjdu / charWidth;
    }

    internal static double DisplayToWidthUnits(double theCharWidth, WorksheetCollection book)
    {
        int charWidth = book.cjdv;
        if (theCharWidth < charWidth + book.cjdu)
        {
            return theCharWidth / (charWidth + book.cjdu);
        }
        // Example: 40 with cjdv 7 and cjdu 5 gives (40 - 5) * 100 / 7 = 500, so the result is
        // 5.00.
        return Math.Floor((theCharWidth - book.cjdu) * 100.0 / charWidth + 0.5) / 100.0;
    }

    internal static int ToPageLayoutPixels(double lNumChars, Worksheet sheet)
    {
        double zoom = ((sheet.ViewType == ViewType.PageLayoutView) ? sheet.cjbe()[0] : 1.0);
        return (int)(ToPixels(lNumChars, sheet.cixw) * zoom + 0.5);
    }

    internal static int ToPixels(double numStandardChars, WorksheetCollection book)
    {
        if (numStandardChars > 1.0)
        {
            int charPixels = (int)(numStandardChars * (double)book.cjdv + 0.5);
            // With cjdv 7 and 182 from PixelsToWidthUnits, the padding is 4.98, rounded to 5, so 2
            // characters give 14 + 5 = 19 pixels.
            int padding = (int)((double)book.cjdv * (double)PixelsToWidthUnits(book) / 256.0 + 0.5);
            return charPixels + padding;
        }
        return (int)(numStandardChars * ((double)book.cjdv + (double)(int)((double)book.cjdv * (double)PixelsToWidthUnits(book) / 256.0 + 0.5)) + 0.5);
    }
}
