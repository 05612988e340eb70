/*
 * Holds a table's width and height, both zero until set.
 */
using GalnoRas.Comparison.Pdf.Settings;

namespace GalnoRas.Comparison.Pdf.Styles
{
    internal class ComparisonTableStyle : TableStyleBase, CellStyleBase2
    {
        public ComparisonTableStyle()
        {
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }
}
