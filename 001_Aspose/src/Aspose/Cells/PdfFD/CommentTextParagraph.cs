/*
 * Lays out comment text as a wrapped cell paragraph: it builds a CellInfo with a fresh wrapping
 * style and no right-to-left flag, then hands it to the print-view factory. Line count and content
 * size are read through from that paragraph.
 */
using System.Collections;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.PdfFD
{
    internal class CommentTextParagraph
    {
        private CellTextParagraph ctp;

        internal CommentTextParagraph(ArrayList dataFormatRuns, float widthPixel, float heightPixel, float fontScale, double[] scale, TextAlignmentType hAlignment, GarmenixDocumentVisitor vistor)
        {
            // Splits the caller's runs at spaces in place before they are attached to the cell
            // info.
            CellTextParagraph.SeperateFormatRunsBySpace(dataFormatRuns, false);
            CellInfo cellInfo = new CellInfo();
            cellInfo.HAlignment = hAlignment;
            cellInfo.CellStyle = new CellsFactory().CreateStyle();
            cellInfo.CellStyle.IsTextWrapped = true;
            cellInfo.DataFormatRuns = dataFormatRuns;
            cellInfo.IsRTL = false;
            ctp = CellTextParagraphFactory.CreatePrintView(cellInfo, widthPixel, heightPixel, fontScale, scale, vistor, false);
        }

        internal void GetCanvas(GarmenixCanvas canvas)
        {
            ctp.Draw(canvas);
        }

        /// <summary>
        /// Number of lines the print-view paragraph produced for the given width.
        /// </summary>
        internal int LineCount
        {
            get { return ctp.Lines.Count; }
        }

        internal float ContentWidthPt
        {
            get
            {
                return ctp.ContentWidthPt;
            }
        }

        internal float ContentHeightPt
        {
            get
            {
                return ctp.ContentHeightPt;
            }
        }
    }

}
