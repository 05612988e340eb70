/*
 * Adds printer-mark annotations to a document or page and defines the shared base for these marks,
 * which are read-only, always printed and meant to sit outside the page box. The two public
 * AddPrinterMarks overloads chain: the document overload hands the same flags to the page overload
 * for each page. The page overload then adds one group of annotations per flag that is set,
 * checking the flags in a fixed order. Color bars and the page-information area are placed from
 * the gap between the page's TrimBox and MediaBox.
 */
using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Presents base class for printer marks annotation which will not be printed and placed in printer mark space, but not in content.
    /// </summary>
    public abstract class PrinterMarkAnnotation : Annotation
    {
        protected abstract void MoveOutsideOfPageBox();

        protected PrinterMarkAnnotation(Page page, Rectangle rect) : base(page, rect)
        {
            // Writes a PdfName under one resource-string key on the object returned by hbqb(),
            // choosing between two calls according to a check on that same key.
            if (hbqb().__na3f46501a20c008930402a5a(ResourceStrings.gjzz(1336414816)))
                hbqb().__n9afecb954eec4389f1213c09(ResourceStrings.gjzz(1336414816), new PdfName(ResourceStrings.gjzz(1336362830)));
            else
                hbqb().__n2ba1909a52bcb6fb5fc33881(ResourceStrings.gjzz(1336414816), new PdfName(ResourceStrings.gjzz(1336362830)));

            // The OR keeps any flags the base constructor already set and adds ReadOnly.
            Flags |= AnnotationFlags.ReadOnly;
        }

        /// <summary>
        /// For printer marks annotation flag Print should be always true.
        /// </summary>
        /// <returns>Always returns true.</returns>
        internal override bool ShouldPrint()
        {
            return true;
        }

        /// <summary>
        /// Fecthes whether annotation rect is placed outside of the page box.
        /// </summary>
        /// <returns>True if annotation rect placed outside of the page box.</returns>
        protected virtual bool IsOutsideOfPageBox()
        {
            // By default the page box is the TrimBox of the object returned by hbqj(), so a mark
            // counts as outside only when it clears the trim area.
            return IsOutsideOfPageBox(hbqj().TrimBox);
        }

        /// <summary>
        /// Returns false as soon as any of the four corners of Rect lies in pageBox. Only corners
        /// are tested: with pageBox 0..100 on both axes, a rect from (-10,40) to (110,60) crosses
        /// the box but has no corner inside it, so the result is true.
        /// </summary>
        protected bool IsOutsideOfPageBox(Rectangle pageBox)
        {
            Rectangle rect = Rect;

            if (pageBox.Contains(new Point(rect.LowerLeftX, rect.LowerLeftY), false))
                return false;

            if (pageBox.Contains(new Point(rect.LowerLeftX, rect.UpperRightY), false))
                return false;

            if (pageBox.Contains(new Point(rect.UpperRightX, rect.LowerLeftY), false))
                return false;

            if (pageBox.Contains(new Point(rect.UpperRightX, rect.UpperRightY), false))
                return false;

            return true;
        }

        public static void AddPrinterMarks(Document document, PrinterMarksKind marksKind)
        {
            // A null document throws, but zero flags return before any page is visited.
            if (document == null)
                throw new System.ArgumentNullException(ResourceStrings.gjzz(1336362876));

            if (marksKind == 0)
                return;

            foreach (Page page in document.Pages)
            {
                PrinterMarksKind flags = marksKind;

                AddPrinterMarks(page, flags);
            }
        }

        public static void AddPrinterMarks(Page page, PrinterMarksKind marksKind)
        {
            if (page == null)
                throw new System.ArgumentNullException(ResourceStrings.gjzz(1336362851));

            if (marksKind == 0)
                return;

            // Each flag that is set adds its own group, so a combined value adds several groups in
            // this order.
            if (marksKind.HasFlagFast(PrinterMarksKind.TrimMarks))
                AddTrimMarks(page);

            if (marksKind.HasFlagFast(PrinterMarksKind.BleedMarks))
                AddBleedMarks(page);

            if (marksKind.HasFlagFast(PrinterMarksKind.RegistrationMarks))
                AddRegistrationMarks(page);

            if (marksKind.HasFlagFast(PrinterMarksKind.ColorBars))
                AddColorBars(page);

            if (marksKind.HasFlagFast(PrinterMarksKind.PageInformation))
                AddPageInformation(page);
        }

        /// <summary>
        /// One trim mark is added for each of the four corners.
        /// </summary>
        private static void AddTrimMarks(Page page)
        {
            page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.TopLeft));
            page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.TopRight));
            page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.BottomLeft));
            page.Annotations.Add(new TrimMarkAnnotation(page, PrinterMarkCornerPosition.BottomRight));
        }

        private static void AddBleedMarks(Page page)
        {
            page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.TopLeft));
            page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.TopRight));
            page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.BottomLeft));
            page.Annotations.Add(new BleedMarkAnnotation(page, PrinterMarkCornerPosition.BottomRight));
        }

        /// <summary>
        /// One registration mark is added for each of the four sides.
        /// </summary>
        private static void AddRegistrationMarks(Page page)
        {
            page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Top));
            page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Bottom));
            page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Left));
            page.Annotations.Add(new RegistrationMarkAnnotation(page, PrinterMarkSidePosition.Right));
        }

        private static void AddColorBars(Page page)
        {
            Rectangle trimOfPage = page.TrimBox;
            Rectangle pageRect = page.MediaBox;

            // Height of the strip between the top of the trim box and the top of the media box,
            // which is the space the bars fill.
            double placeToPlace = pageRect.UpperRightY - trimOfPage.UpperRightY;

            const int n = 4;

            // Each bar is at most a quarter of the trim width and at most 7:1 wide. With a 30-unit
            // strip and a 500-unit trim width: width = min(210, 125) = 125 and height = min(30,
            // 17.86) = 17.86.
            double width = System.Math.Min(placeToPlace * 7D, trimOfPage.Width / n);
            double height = System.Math.Min(placeToPlace, width / 7.0);

            for (int i = 0; i < n; i++)
            {
                double x = trimOfPage.LowerLeftX + (i * width);
                // Bars run left to right from the trim box's left edge, and their tops line up
                // with the top of the media box.
                var rec = new Rectangle(x, pageRect.UpperRightY - height, x + width, pageRect.UpperRightY, true);

                // The loop index i selects the ColorsOfCMYK value numbered i.
                var color = (ColorsOfCMYK)i;

                page.Annotations.Add(new ColorBarAnnotation(page, rec, color));
            }
        }

        private static void AddPageInformation(Page page)
        {
            Rectangle trimOfPage = page.TrimBox;
            Rectangle pageRect = page.MediaBox;

            // The page-information area is as wide as the trim box and fills the space from the
            // bottom of the media box up to the bottom of the trim box.
            var rect = new Rectangle(trimOfPage.LowerLeftX, pageRect.LowerLeftY, trimOfPage.UpperRightX, trimOfPage.LowerLeftY, true);

            page.Annotations.Add(new PageInformationAnnotation(page, rect));
        }
    }
}
