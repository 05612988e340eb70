/*
 * Converts column widths between character units and pixels using the collection's CharWidth and
 * WidthForOne, and in page layout view applies the sheet's default scale on the way to or from
 * on-screen pixels.
 */
using System;
namespace Aspose.Cells
{
    internal class ColumnHelper
    {
        internal static double ToCharacters(Worksheet sheet, double pixel, WorksheetCollection sheets)
        {
            if (sheet.ViewType == ViewType.PageLayoutView)
            {
                double scale = sheet.GetDefaultScale()[0];
                // Screen pixels are unscaled and rounded half up, e.g. 150 at scale 1.5 becomes
                // 100.
                pixel = (int)(pixel / scale + 0.5);
            }
            return ToCharacters(pixel, sheets);
        }

        internal static int GetFontConst(WorksheetCollection sheets)
        {
            return (int)((double)sheets.WidthForOne / (double)sheets.CharWidth * 256d);
        }

        internal static double CharToExpChar(double width, WorksheetCollection sheets)
        {
            double charWidth = sheets.CharWidth;
            if (width < 1d)
            {
                return width * (charWidth + sheets.WidthForOne) / charWidth;
            }
            return width + sheets.WidthForOne / charWidth;
        }

        internal static double ToCharacters(double pixel, WorksheetCollection sheets)
        {
            int charWidth = sheets.CharWidth;
            // Below one character plus padding the result is a plain fraction; above it the
            // padding is removed and the result rounded to two decimals.
            if (pixel < charWidth + sheets.WidthForOne)
            {
                return 1d * pixel / (charWidth + sheets.WidthForOne);
            }
            return System.Math.Floor((pixel - sheets.WidthForOne) * 100d / charWidth + 0.5) / 100d;
        }

        internal static int ToViewPixels(double width, Worksheet sheet)
        {
            double scale = sheet.ViewType == ViewType.PageLayoutView ? sheet.GetDefaultScale()[0] : 1d;
            int pixels = ToPixels(width, sheet.Sheets);
            return (int)(pixels * scale + 0.5);
        }

        internal static int ToPixels(double width, WorksheetCollection sheets)
        {
            // Padding comes to about WidthForOne, e.g. CharWidth 7 and WidthForOne 5 give a
            // constant of 182 and padding 5.
            int padding = (int)(sheets.CharWidth * GetFontConst(sheets) / 256d + 0.5);
            if (width > 1d)
            {
                int pixels = (int)(width * sheets.CharWidth + 0.5);
                return pixels + padding;
            }
            // Widths up to one scale the whole padded cell, so 0.5 with CharWidth 7 and padding 5
            // gives 6.
            return (int)(width * (sheets.CharWidth + padding) + 0.5);
        }
    }
}
