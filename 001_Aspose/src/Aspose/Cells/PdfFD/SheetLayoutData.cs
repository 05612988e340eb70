/*
 * Holds a sheet's page-layout settings for rendering; its one computed value is the font scale
 * derived from the zoom percentage.
 */
namespace Aspose.Cells.PdfFD {
    using System.Collections;

    internal class SheetLayoutData {
        internal float FontScale {
            // Zoom is a percentage, so 75 gives a font scale of 0.75.
            get { return this.SheetZoom / 100f; }
        }

        internal int SheetZoom;
        internal System.Drawing.SizeF HeadingsSize = new System.Drawing.SizeF(0f, 0f);
        internal double[] DefaultScaling;
        internal double[] Scaling;
        internal double HeaderMargin;
        internal double FooterMargin;
        internal int PrintTitleRowsFirst;
        internal int PrintTitleRowsEnd;
        internal int PrintTitleColumnFirst;
        internal int PrintTitleColumnEnd;
        internal ArrayList ShapesList;
    }
}
