/*
 * Places printer marks as annotations on PDF pages. An abstract base marks each annotation
 * read-only and tests whether its rectangle falls outside a page box. Static entry points take a
 * document or a single page and a flag set. Each flag that is set adds one group of annotations to
 * the page's Annotations collection, in a fixed order. An extension method offers the same bitwise
 * flag test.
 */
#pragma warning disable 1591
namespace DraneZo.Annotations
{
    /// <summary>
    /// Base for printer-mark annotations; subclasses must supply MoveOutsideOfPageBox.
    /// </summary>
    public abstract class PrinterMarkAnnotation : DraneZo.Annotations.Annotation
    {
        protected PrinterMarkAnnotation(DraneZo.Page page, DraneZo.Rectangle rect) : base(page, rect)
        {
            // Sets the string-table key to the given name, whether or not the dictionary already
            // has that key.
            if (Dictionary.ContainsKey(StringTable3.GetString(-1479672577)))
            {
                Dictionary[StringTable3.GetString(-1479672577)] = new PdfName(StringTable3.GetString(-1480419382));
            }
            else
            {
                Dictionary.Add(StringTable3.GetString(-1479672577), new PdfName(StringTable3.GetString(-1480419382)));
            }
            // ORs in ReadOnly, so flags already set on the annotation are kept.
            Flags |= DraneZo.Annotations.AnnotationFlags.ReadOnly;
        }
        internal override bool ToBeNormalized()
        {
            return true;
        }
        protected abstract void MoveOutsideOfPageBox();
        /// <summary>
        /// Tests against the page's TrimBox by default; subclasses may pass a different box through
        /// the overload below.
        /// </summary>
        protected virtual bool IsOutsideOfPageBox()
        {
            return IsOutsideOfPageBox(Page.TrimBox);
        }
        /// <summary>
        /// Returns false as soon as any of the four corners lies in pageBox, and true only when
        /// none does. A rectangle that crosses the whole box without a corner inside it also counts
        /// as outside.
        /// </summary>
        protected bool IsOutsideOfPageBox(DraneZo.Rectangle pageBox)
        {
            DraneZo.Rectangle rect = Rect;
            if (pageBox.Contains(new DraneZo.Point(rect.LLX, rect.LLY), false))
            {
                return false;
            }
            if (pageBox.Contains(new DraneZo.Point(rect.LLX, rect.URY), false))
            {
                return false;
            }
            if (pageBox.Contains(new DraneZo.Point(rect.URX, rect.LLY), false))
            {
                return false;
            }
            if (pageBox.Contains(new DraneZo.Point(rect.URX, rect.URY), false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Null is rejected before the zero check, so a null document throws even when no marks are
        /// requested.
        /// </summary>
        public static void AddPrinterMarks(DraneZo.Document document, DraneZo.Annotations.PrinterMarksKind marksKind)
        {
            if (document == null)
            {
                throw new System.ArgumentNullException("document");
            }
            if (marksKind == 0)
            {
                return;
            }
            // Each page is handled on its own by the page overload.
            foreach (DraneZo.Page page in document.Pages)
            {
                AddPrinterMarks(page, marksKind);
            }
        }
        /// <summary>
        /// Flags are tested in a fixed order: trim, bleed, registration, color bars, page
        /// information. Annotations are appended in that order.
        /// </summary>
        public static void AddPrinterMarks(DraneZo.Page page, DraneZo.Annotations.PrinterMarksKind marksKind)
        {
            if (page == null)
            {
                throw new System.ArgumentNullException("page");
            }
            if (marksKind == 0)
            {
                return;
            }
            if (0 != (marksKind & DraneZo.Annotations.PrinterMarksKind.TrimMarks))
            {
                AddTrimMarks(page);
            }
            if (0 != (marksKind & DraneZo.Annotations.PrinterMarksKind.BleedMarks))
            {
                AddBleedMarks(page);
            }
            if (0 != (marksKind & DraneZo.Annotations.PrinterMarksKind.RegistrationMarks))
            {
                AddRegistrationMarks(page);
            }
            if (0 != (marksKind & DraneZo.Annotations.PrinterMarksKind.ColorBars))
            {
                AddColorBars(page);
            }
            if (0 != (marksKind & DraneZo.Annotations.PrinterMarksKind.PageInformation))
            {
                AddPageInformation(page);
            }
        }
        /// <summary>
        /// Adds one trim mark per corner, four in all.
        /// </summary>
        private static void AddTrimMarks(DraneZo.Page page)
        {
            page.Annotations.Add(new DraneZo.Annotations.TrimMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.TopLeft));
            page.Annotations.Add(new DraneZo.Annotations.TrimMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.TopRight));
            page.Annotations.Add(new DraneZo.Annotations.TrimMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.BottomLeft));
            page.Annotations.Add(new DraneZo.Annotations.TrimMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.BottomRight));
        }
        private static void AddBleedMarks(DraneZo.Page page)
        {
            page.Annotations.Add(new DraneZo.Annotations.BleedMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.TopLeft));
            page.Annotations.Add(new DraneZo.Annotations.BleedMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.TopRight));
            page.Annotations.Add(new DraneZo.Annotations.BleedMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.BottomLeft));
            page.Annotations.Add(new DraneZo.Annotations.BleedMarkAnnotation(page, DraneZo.Annotations.PrinterMarkCornerPosition.BottomRight));
        }
        /// <summary>
        /// Adds one registration mark per side, four in all.
        /// </summary>
        private static void AddRegistrationMarks(DraneZo.Page page)
        {
            page.Annotations.Add(new DraneZo.Annotations.RegistrationMarkAnnotation(page, DraneZo.Annotations.PrinterMarkSidePosition.Top));
            page.Annotations.Add(new DraneZo.Annotations.RegistrationMarkAnnotation(page, DraneZo.Annotations.PrinterMarkSidePosition.Bottom));
            page.Annotations.Add(new DraneZo.Annotations.RegistrationMarkAnnotation(page, DraneZo.Annotations.PrinterMarkSidePosition.Left));
            page.Annotations.Add(new DraneZo.Annotations.RegistrationMarkAnnotation(page, DraneZo.Annotations.PrinterMarkSidePosition.Right));
        }
        private static void AddColorBars(DraneZo.Page page)
        {
            DraneZo.Rectangle trimBox = page.TrimBox;
            DraneZo.Rectangle mediaBox = page.MediaBox;
            // The bars go in the strip between the top of the trim box and the top of the media
            // box.
            double topMargin = mediaBox.URY - trimBox.URY;
            double trimWidth = trimBox.Width;
            // Each bar is at most seven times the margin wide and at most a quarter of the trim
            // width. For example, a margin of 36 and a trim width of 540 give min(252, 135) = 135.
            // The height is then min(36, 135/7 ≈ 19.29) ≈ 19.29. A zero margin gives zero-sized
            // bars.
            double barWidth = System.Math.Min(topMargin * 7.0, trimWidth / 4.0);
            double barHeight = System.Math.Min(topMargin, barWidth / 7.0);
            for (int i = 0; i < 4; i++)
            {
                // Bars sit side by side from the trim box's left edge, with their tops on the
                // media box's top edge.
                double left = trimBox.LLX + i * barWidth;
                var barRect = new DraneZo.Rectangle(left, mediaBox.URY - barHeight, left + barWidth, mediaBox.URY, true);
                // The loop index 0 to 3 is cast to ColorsOfCMYK, so each bar gets the enum value
                // with that number.
                page.Annotations.Add(new DraneZo.Annotations.ColorBarAnnotation(page, barRect, (DraneZo.Annotations.ColorsOfCMYK)i));
            }
        }
        private static void AddPageInformation(DraneZo.Page page)
        {
            DraneZo.Rectangle trimBox = page.TrimBox;
            DraneZo.Rectangle mediaBox = page.MediaBox;
            // The area spans the trim box's width and runs from the media box's bottom to the trim
            // box's bottom.
            var infoRect = new DraneZo.Rectangle(trimBox.LLX, mediaBox.LLY, trimBox.URX, trimBox.LLY, true);
            page.Annotations.Add(new DraneZo.Annotations.PageInformationAnnotation(page, infoRect));
        }
    }
    public static class PrinterMarksKindExtensions
    {
        /// <summary>
        /// Returns true if any bit of flag is set in value, the same test AddPrinterMarks applies.
        /// </summary>
        public static bool HasFlagFast(this DraneZo.Annotations.PrinterMarksKind value, DraneZo.Annotations.PrinterMarksKind flag)
        {
            return (value & flag) != 0;
        }
    }
}
#pragma warning restore 1591
