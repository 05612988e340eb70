/*
 * Holds a paragraph's horizontal alignment, left and first-line indents, line spacing and an XForm
 * object, each left at its default until set.
 */
using GalnoRas.Comparison.Pdf.Settings;

namespace GalnoRas.Comparison.Pdf.Styles
{
    internal class ComparisonParagraphStyle : ParagraphStyleBase, CellStyleBase2
    {
        public ComparisonParagraphStyle()
        {
        }

        public TextAlignment HorizontalAlignment { get; set; }

        public double LeftIndent { get; set; }

        public double FirstLineIndent { get; set; }

        public double LineSpacing { get; set; }

        public XFormObject XForm { get; set; }
    }
}
