/*
 * Places a single-colour CMYK bar, a printer's mark, in the margin between the page's trim box and
 * its media box. The constructor writes a fixed name entry into the annotation dictionary and
 * records the colour and the orientation. It then relocates the rectangle if it is not already
 * outside the page box. Later colour changes run the same after-resize handling, and the Matrix
 * override moves the bar again when needed. The appearance form's bounding box is the bare
 * annotation rectangle.
 */
using System;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the color bar for spot color as printers mark.
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// // Open the document
    /// Document document = new Document(dataDir + "DocumentWithArt.pdf");
    /// 
    /// // In this example, uses the selection of color of black CMYK components like spot color.
    /// ColorBarAnnotation colorBar = new ColorBarAnnotation(document.Pages[1], new Rectangle(400, 400, 400, 420), ColorsOfCMYK.Black));
    ///
    /// // Save the document
    /// document.Save(dataDir + "DocumentWithArt_out.pdf");
    /// ]]> 
    /// </code>
    /// </example>   
    public sealed class ColorBarAnnotation : PrinterMarkAnnotation
    {
        /// <summary>
        /// True when the initial rectangle is narrower than it is tall; it decides whether the bar
        /// is relocated along x into a side margin or along y into a top or bottom margin.
        /// </summary>
        private readonly bool _horizontal;

        private ColorsOfCMYK _colorOfCMYK;

        private readonly byte _rectsInColorBar = 7;

        /// <summary>
        /// The constructor for color bar printers mark annotation with spot color
        /// </summary>
        /// <param name="page">Page the annotation will belong to.</param>
        /// <param name="rect">Position of the annotation.</param>
        /// <param name="colorOfCMYK">Color of a color bar.</param>
        public ColorBarAnnotation(Page page, Rectangle rect, ColorsOfCMYK colorOfCMYK = ColorsOfCMYK.Black)
                                                                                                : base(page, rect)
        {
            // Set replaces an existing entry and Add creates a new one, so the entry ends up
            // holding the same name either way.
            if (GetDictionary().Contains(StringTable5.Lookup(-844186620)))
            {
                GetDictionary().Set(StringTable5.Lookup(-844186620), new PdfName(StringTable5.Lookup(-844186444)));
            }
            else
            {
                GetDictionary().Add(StringTable5.Lookup(-844186620), new PdfName(StringTable5.Lookup(-844186444)));
            }

            _colorOfCMYK = colorOfCMYK;
            _horizontal = rect.Width < rect.Height;

            if (!IsOutsideOfPageBox())
            {
                MoveOutsideOfPageBox();
            }

            ChangeAfterResize(this);
        }

        /// <summary>
        /// Color of color bar. From <see cref="ColorsOfCMYK"/>
        /// </summary>
        public ColorsOfCMYK ColorOfCMYK
        {
            get
            {
                return _colorOfCMYK;
            }

            set
            {
                _colorOfCMYK = value;
                ChangeAfterResize(this);
            }
        }

        internal override XForm CreateAppearanceForm(string heading, Annotation ann)
        {
            XForm form = base.CreateAppearanceForm(heading, ann);

            form.BBox = new Rectangle(ann.Rect.LowerLeftX, ann.Rect.LowerLeftY, ann.Rect.UpperRightX, ann.Rect.UpperRightY, true);
            form.Matrix = new Matrix(1, 0, 0, 1, -form.BBox.LowerLeftX, -form.BBox.LowerLeftY);
            return form;
        }

        /// <summary>
        /// Maps a tint to one CMYK component chosen by _colorOfCMYK, with the other three at 0;
        /// e.g. Magenta with 0.4 gives (0, 0.4, 0, 0), and an unlisted value falls back to black.
        /// </summary>
        private Operator GetFillColor(double col)
        {
            switch (_colorOfCMYK)
            {
                case ColorsOfCMYK.Cyan:
                    return new SetCMYKColor(col, 0, 0, 0);

                case ColorsOfCMYK.Magenta:
                    return new SetCMYKColor(0, col, 0, 0);

                case ColorsOfCMYK.Yellow:
                    return new SetCMYKColor(0, 0, col, 0);

                case ColorsOfCMYK.Black:
                default:                                 
                    return new SetCMYKColor(0, 0, 0, col);
            }
        }

        /// <summary>
        /// Stroke counterpart of GetFillColor, using the same component selection.
        /// </summary>
        private Operator GetStrokeColor(double col)
        {
            switch (_colorOfCMYK)
            {
                case ColorsOfCMYK.Cyan:
                    return new SetCMYKColorStroke(col, 0, 0, 0);

                case ColorsOfCMYK.Magenta:
                    return new SetCMYKColorStroke(0, col, 0, 0);

                case ColorsOfCMYK.Yellow:
                    return new SetCMYKColorStroke(0, 0, col, 0);

                case ColorsOfCMYK.Black:
                default:
                    return new SetCMYKColorStroke(0, 0, 0, col);
            }
        }

        protected override void MoveOutsideOfPageBox()
        {
            Rectangle trimBox = GetPage().TrimBox;
            var rect = Rect;

            if (_horizontal)
            {
                // The bar goes to whichever side is nearer: the left margin when the gap from the
                // trim box's left edge is smaller than the gap to its right edge.
                if (rect.LowerLeftX - trimBox.LowerLeftX < trimBox.UpperRightX - rect.UpperRightX)
                {
                    // The left margin is measured from the media box LowerLeftX.
                    double width = rect.Width < trimBox.LowerLeftX - GetPage().MediaBox.LowerLeftX ? rect.Width : trimBox.LowerLeftX - GetPage().MediaBox.LowerLeftX;
                    // Width is capped at the margin and centred in it; e.g. media 0..612, trim
                    // 36..576, rect x 50..70: the left gap 14 is less than 506, width is
                    // min(20,36) = 20, LowerLeftX is (36 - 20) / 2 = 8 and UpperRightX is 28.
                    rect.LowerLeftX = GetPage().MediaBox.LowerLeftX + (trimBox.LowerLeftX - GetPage().MediaBox.LowerLeftX - width) / 2;
                    rect.UpperRightX = rect.LowerLeftX + width;
                }
                else
                {
                    // Right margin: width is capped at the space between the trim box's right edge
                    // and the media box's right edge, then centred in it.
                    double width = rect.Width < GetPage().MediaBox.UpperRightX - trimBox.UpperRightX ? rect.Width : GetPage().MediaBox.UpperRightX - trimBox.UpperRightX;
                    rect.LowerLeftX = trimBox.UpperRightX + (GetPage().MediaBox.UpperRightX - trimBox.UpperRightX - width) / 2;
                    rect.UpperRightX = rect.LowerLeftX + width;
                }
            }
            else
            {
                // Vertical placement applies the same rule on y: the bar goes to the bottom margin
                // when it is closer to the trim box's lower edge, otherwise to the top margin,
                // with its height capped and centred.
                if (rect.LowerLeftY - trimBox.LowerLeftY < trimBox.UpperRightY - rect.UpperRightY)
                {
                    double height = rect.Height < trimBox.LowerLeftY - GetPage().MediaBox.LowerLeftY ? rect.Height : trimBox.LowerLeftY - GetPage().MediaBox.LowerLeftY;
                    rect.LowerLeftY = GetPage().MediaBox.LowerLeftY + (trimBox.LowerLeftY - GetPage().MediaBox.LowerLeftY - height) / 2;
                    rect.UpperRightY = rect.LowerLeftY + height;
                }
                else
                {
                    double height = rect.Height < GetPage().MediaBox.UpperRightY - trimBox.UpperRightY ? rect.Height : GetPage().MediaBox.UpperRightY - trimBox.UpperRightY;
                    rect.LowerLeftY = trimBox.UpperRightY + (GetPage().MediaBox.UpperRightY - trimBox.UpperRightY - height) / 2;
                    rect.UpperRightY = rect.LowerLeftY + height;
                }
            }

            // The adjusted rectangle is written back before the after-resize handling runs.
            Rect = rect;
            ChangeAfterResize(this);
        }

        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        public override AnnotationType AnnotationType => AnnotationType.ColorBar;

        public override void ChangeAfterResize(Matrix transform)
        {
            base.ChangeAfterResize(transform);

            // After the base handles the transform, a bar that no longer lies outside the page box
            // is moved back into the margin.
            if (!IsOutsideOfPageBox())
            {
                MoveOutsideOfPageBox();
            }
        }
    }
}
