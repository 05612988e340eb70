/*
 * Holds the four border colors and the fill color of a table cell, each left at the default Color
 * until set.
 */
using System.Drawing;
using GalnoRas.Comparison.Pdf.Settings;

namespace GalnoRas.Comparison.Pdf.Styles
{
    internal class ComparisonCellStyle : CellStyleBase, CellStyleBase2
    {
        public ComparisonCellStyle()
        {
        }

        public Color TopBorderColor { get; set; }
        public Color BottomBorderColor { get; set; }
        public Color LeftBorderColor { get; set; }
        public Color RightBorderColor { get; set; }
        public Color CellFillColor { get; set; }
    }
}
