/*
 * Lays out cell text for the normal view, passing the base paragraph a fixed 1:1 scale and a font
 * scale of 1. AddLinesInParagraph keeps adding lines while the cell still holds format runs, and
 * Draw renders nothing.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.PdfFD
{
    internal class CellTextParagraphNormalView : HCellTextParagraph
    {
        internal CellTextParagraphNormalView(CellInfo cellInfo, float WidthPixel, float HeightPixel) : base(cellInfo, WidthPixel, HeightPixel, 1f, CellTextParagraphNormalView.GetDefaultScale())
        {
            // Bottom-aligned Calibri Light text gets 144/gDpi extra points of content height; at
            // 96 dpi that is 1.5 points.
            if (cellInfo.CellStyle != null && cellInfo.CellStyle.Font.Name == "Calibri Light" && this.vAlignment == TextAlignmentType.Bottom)
            {
                this.ContentHeightPt += (float)144f / CellTextParagraph.gDpi;
            }
        }

        private static double[] GetDefaultScale()
        {
            return new double[]{1, 1};
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        protected override void AddLinesInParagraph(double[] scale)
        {

            // Converts the indent from points to pixels; an indent of 9 at 96 dpi gives 12 pixels.
            float l = this.cellInfo.IndentValue * CellTextParagraph.gDpi/72f;

            float cw = this.CellWidth - l;
            // Distributed horizontal alignment takes the indent off both sides, so a 100-pixel
            // cell with a 12-pixel indent leaves 76 pixels instead of 88.
            if (CellTextParagraph.IsHDistuributed(this.cellInfo.CellStyle))
            {
                cw -= l;
            }
            // The loop ends only when the run list is empty, so each new line must consume runs
            // from it or this never stops.
            while (this.cellInfo.DataFormatRuns.Count > 0)
            {
                LineInParagraphNormalView line = new LineInParagraphNormalView (this.Lines.Count == 0, this.newLineByCR, cw, this.CellHeight, this.cellInfo, this.mFontScale, scale);
                line.Init();
                this.Lines.Add(line);
            }
        }

        protected override float GetFontSize(double size, float fontScale)
        {
            return CellTextParagraph.CalculateNormalViewFontSize(size, fontScale);
        }

        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal override void Draw(GarmenixCanvas canvas)
        {

        }
    }
}
