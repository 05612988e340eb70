/*
 * Draws one GarmenixExcelPage onto a white bitmap sized from the page dimensions and the option
 * resolutions, through the visitor doc, then ends that document. The page's cell areas are copied
 * onto its DocxPage, and the bitmap's pixel size is returned through size, which needs at least
 * two elements.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.PdfFD;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Words.Docx
{
    internal class DocxRender
    {
        internal static void SaveGarmenixToDocxPage(GarmenixExcelPage page, Stream _stream, VisitorWrapper doc, ImageOrPrintOptions options, int[] size)
        {

            // Each side is the size multiplied by its resolution, rounded up, plus one pixel. For
            // example, a width of 8.5 at 96 gives ceil(816) + 1 = 817.
            Bitmap bmp = ImageUtil.CreateGraphics2dBitmap((int)Math.Ceiling(page.pageWidthBase * options.HorizontalResolution) + 1,
                (int)Math.Ceiling(page.pageHeightBase * options.VerticalResolution) + 1,
                options.PixelFormat);

            size[0] = bmp.Size.Width;
            size[1] = bmp.Size.Height;

            Graphics g = Graphics.FromImage(bmp);
            g.PageUnit = GraphicsUnit.Pixel;
            g.Clear(Color.White);

            doc.Render(page, g);

            // Copied only after Render, which is where the page's CellAreas are produced for the
            // DOCX writer.
            page._docxPage.cellAreas = page.CellAreas;

            doc.EndDocument();

            g.Dispose();
            bmp.Dispose();
            bmp = null;
        }
    }
}
