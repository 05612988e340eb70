/*
 * Applies page setup from convert options to every worksheet of a spreadsheet document. Documents
 * of any other kind pass through unchanged. Options may implement several option interfaces, and
 * orientation, then size, then margins are applied in that order. Each part skips itself when its
 * option is unset, so existing worksheet settings stay as they were.
 */
using System.Threading;
using Aspose.Cells;
using GalnoRas.Conversion.Options.Convert;

namespace GalnoRas.Conversion
{
    internal sealed class SpreadsheetPageSetupApplier : ConversionStep,IDocumentProcessor
    {
        public SpreadsheetPageSetupApplier()
        {
        }

        public IDocument Apply(IDocument a, ConvertOptions b, CancellationToken c = default(CancellationToken))
        {
            // Returns the same instance after changing it in place, so callers can keep using
            // either reference.
            WorksheetTransformerBase transformer = a as WorksheetTransformerBase;
            if (transformer == null)
            {
                return a;
            }

            if (b is IPageOrientationConvertOptions)
            {
                ApplyPageSetup(transformer, (IPageOrientationConvertOptions) b);
            }

            if (b is IPageSizeConvertOptions)
            {
                ApplyPageSetup(transformer, (IPageSizeConvertOptions) b);
            }

            if (b is IPageMarginConvertOptions)
            {
                ApplyPageSetup(transformer, (IPageMarginConvertOptions) b);
            }

            return transformer;
        }

        /// <summary>
        /// Default leaves sheets as they are. Portrait maps to portrait, and every other value maps
        /// to landscape.
        /// </summary>
        private static void ApplyPageSetup(WorksheetTransformerBase a, IPageOrientationConvertOptions b)
        {
            if (b.PageOrientation == PageOrientation.Default)
            {
                return;
            }

            foreach (Worksheet worksheet in a.GetDocument().Worksheets)
            {
                worksheet.PageSetup.Orientation = b.PageOrientation == PageOrientation.Portrait ? PageOrientationType.Portrait : PageOrientationType.Landscape;
            }
        }

        /// <summary>
        /// Unset skips the step. Otherwise every worksheet gets a custom paper size, converted from
        /// points to inches, because CustomPaperSize takes inches.
        /// </summary>
        private static void ApplyPageSetup(WorksheetTransformerBase a, IPageSizeConvertOptions b)
        {
            if (b.PageSize == PageSize.Unset)
            {
                return;
            }

            foreach (Worksheet worksheet in a.GetDocument().Worksheets)
            {
                var width = UnitConverter.PointsToInches(PageSizeExtensions.GetPageWidth(b));
                var height = UnitConverter.PointsToInches(PageSizeExtensions.GetPageHeight(b));
                worksheet.PageSetup.CustomPaperSize(width, height);
            }
        }

        /// <summary>
        /// Only margins that have a value are written. For example, setting just MarginTop changes
        /// the top margin and leaves the other three untouched.
        /// </summary>
        private static void ApplyPageSetup(WorksheetTransformerBase a, IPageMarginConvertOptions b)
        {
            foreach (Worksheet worksheet in a.GetDocument().Worksheets)
            {
                if (b.MarginTop.HasValue)
                    worksheet.PageSetup.TopMarginInch = UnitConverter.MarginToInches(b.MarginTop);
                if (b.MarginBottom.HasValue)
                    worksheet.PageSetup.BottomMarginInch = UnitConverter.MarginToInches(b.MarginBottom);
                if (b.MarginLeft.HasValue)
                    worksheet.PageSetup.LeftMarginInch = UnitConverter.MarginToInches(b.MarginLeft);
                if (b.MarginRight.HasValue)
                    worksheet.PageSetup.RightMarginInch = UnitConverter.MarginToInches(b.MarginRight);
            }
        }
    }
}
