/*
 * Copies a page's height and width from the library PageInfo at construction, so later changes to
 * either object are not reflected in the other.
 */
using DraneZo;
using GalnoRas.Comparison.Pdf.Settings;

namespace GalnoRas.Comparison.Pdf.Styles
{
    internal class ComparisonPageStyle : PageStyleBase, CellStyleBase2
    {
        internal ComparisonPageStyle(PageInfo pageInfo)
        {
            Height = pageInfo.Height;
            Width = pageInfo.Width;
        }

        public double Height { get; set; }

        public double Width { get; set; }
    }
}
