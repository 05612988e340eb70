/*
 * Resizes and re-margins the sections of a word-processing document from pixel values at a given
 * resolution. Page size uses the builder's current page setup as the reference for its scale
 * ratios. Both methods also write to every section's own page setup.
 */
using ZenbeMex;

namespace GalnoRas.Conversion
{
    internal static class WordPageLayout
    {
        /// <summary>
        /// b and c are width and height in pixels, and d is the resolution. Ratios compare the new
        /// size with the builder's current page. For example, going from 612 pt wide to 306 pt
        /// gives xRatio 0.5, so a 72 pt left margin becomes 36 pt.
        /// </summary>
        public static void ApplyPixelSize(Document a, double b, double c, double d)
        {
            DocumentBuilder builder = new DocumentBuilder(a);
            var pixelToPoint1 = ConvertUtil.PixelToPoint(b, d);
            var pixelToPoint2 = ConvertUtil.PixelToPoint(c, d);
            var xRatio = pixelToPoint1 / builder.PageSetup.PageWidth;
            var yRatio = pixelToPoint2 / builder.PageSetup.PageHeight;
            builder.PageSetup.PageWidth = pixelToPoint1;
            builder.PageSetup.PageHeight = pixelToPoint2;
            ScaleMargins(builder.PageSetup, xRatio, yRatio);
            foreach (Node node in (NodeCollection) a.Sections)
            {
                // Only sections wider than the target are resized, using the ratios from the
                // builder's page. A section whose width already equals the target is skipped, so a
                // page setup changed through the builder is not scaled twice. Narrower sections
                // keep their size and margins.
                if (((Section) node).PageSetup.PageWidth > pixelToPoint1)
                {
                    ((Section) node).PageSetup.PageWidth = pixelToPoint1;
                    ((Section) node).PageSetup.PageHeight = pixelToPoint2;
                    ScaleMargins(((Section) node).PageSetup, xRatio, yRatio);
                }
            }
        }

        /// <summary>
        /// b, c, d and e are top, bottom, left and right margins in pixels, and f is the
        /// resolution. If all four are zero nothing changes. Otherwise all four are set, zeros
        /// included, on every section and on the builder's page setup.
        /// </summary>
        public static void ApplyPixelMargins(Document a, double b, double c, double d, double e, double f)
        {
            if (b == 0.0 && c == 0.0 && d == 0.0 && e == 0.0) return;
            DocumentBuilder builder = new DocumentBuilder(a);
            var pixelToPoint1 = ConvertUtil.PixelToPoint(b, f);
            var pixelToPoint2 = ConvertUtil.PixelToPoint(c, f);
            var pixelToPoint3 = ConvertUtil.PixelToPoint(d, f);
            var pixelToPoint4 = ConvertUtil.PixelToPoint(e, f);
            foreach (Node node in (NodeCollection) a.Sections)
            {
                if (node is Section section)
                {
                    SetMargins(section.PageSetup, pixelToPoint1, pixelToPoint2, pixelToPoint3, pixelToPoint4);
                }
            }

            SetMargins(builder.PageSetup, pixelToPoint1, pixelToPoint2, pixelToPoint3, pixelToPoint4);
        }

        /// <summary>
        /// b scales the horizontal margins and c the vertical ones.
        /// </summary>
        private static void ScaleMargins(PageSetup a, double b, double c)
        {
            a.LeftMargin *= b;
            a.RightMargin *= b;
            a.TopMargin *= c;
            a.BottomMargin *= c;
        }

        /// <summary>
        /// The argument order is top, bottom, left, right, which differs from the order of the
        /// assignments.
        /// </summary>
        private static void SetMargins(PageSetup a, double b, double c, double d, double e)
        {
            a.LeftMargin = d;
            a.RightMargin = e;
            a.TopMargin = b;
            a.BottomMargin = c;
        }
    }
}
