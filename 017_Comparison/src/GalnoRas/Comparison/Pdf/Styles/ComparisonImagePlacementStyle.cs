/*
 * Holds an image placement's width and height, set by the only constructor and changeable
 * afterwards.
 */
using GalnoRas.Comparison.Pdf.Settings;

namespace GalnoRas.Comparison.Pdf.Styles
{
    internal class ComparisonImagePlacementStyle : ImagePlacementStyleBase, CellStyleBase2
    {
        internal ComparisonImagePlacementStyle(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}
