/*
 * Places a registration target just outside the trim box, centred on one chosen side, using no
 * more than the space left before the media box edge. CalculateRectangle sizes the annotation at
 * 32pt along that side, and less across it when the gap is narrower. Setting Position calls
 * RefreshLayout, which runs MoveOutsideOfPageBox before the base refresh. BuildAppearanceOperators
 * draws a ringed crosshair with a filled centre in all-CMYK registration colour, then a small
 * white cross on top of it.
 */
using System;
using System.Collections.Generic;
using DraneZo.Drawing;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents an annotation that marks a certain position on the printed page with a mark typically used to check for accuracy during printing.
    /// </summary>
    public sealed class RegistrationMarkAnnotation : PrinterMarkAnnotation
    {
        /// <summary>
        /// Written only by the Position setter and read by StartPoint and MoveOutsideOfPageBox.
        /// </summary>
        private PrinterMarkSidePosition position;

        /// <summary>
        /// Creates a registration mark on the given side of the page.
        /// </summary>
        public RegistrationMarkAnnotation(Page page, PrinterMarkSidePosition position) : base(page, CalculateRectangle(page.TrimBox, page.MediaBox, position))
        {
            // Set is used when the base constructor already created this entry and Add otherwise,
            // so the constructor works either way.
            var app = PdfObjectFactory.CreateName(StringTable5.Lookup(-844180848));
            if (GetAnnotationDictionary().Contains(StringTable5.Lookup(-844186620))) GetAnnotationDictionary().Set(StringTable5.Lookup(-844186620), (PdfObject)app);
            else GetAnnotationDictionary().Add(StringTable5.Lookup(-844186620), (PdfObject)app);

            // Going through the property runs RefreshLayout, even though the base constructor
            // already received the computed rectangle.
            Position = position;
        }

        /// <summary>
        /// Side of the page where the mark is placed.
        /// </summary>
        public PrinterMarkSidePosition Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
                RefreshLayout();
            }
        }

        /// <summary>
        /// Example for Top: with a trim box spanning 0..612 by 0..792 and a media box top of 810,
        /// the height is min(32, 18) = 18 and x = 0 + 306 − 16 = 290. That gives the rectangle
        /// 290,792 to 322,810.
        /// </summary>
        private static Rectangle CalculateRectangle(Rectangle trimBox, Rectangle mediaBox, PrinterMarkSidePosition position)
        {
            double width, height;
            Point point;

            switch (position)
            {
                case PrinterMarkSidePosition.Top:
                    width = 32d;
                    height = Math.Min(32d, mediaBox.UpperRightY - trimBox.UpperRightY);
                    point = new Point(trimBox.LowerLeftX + trimBox.Width / 2 - width / 2, trimBox.UpperRightY);
                    break;
                case PrinterMarkSidePosition.Bottom:
                    width = 32d;
                    height = Math.Min(32d, trimBox.LowerLeftY - mediaBox.LowerLeftY);
                    point = new Point(trimBox.LowerLeftX + trimBox.Width / 2 - width / 2, trimBox.LowerLeftY - height);
                    break;
                case PrinterMarkSidePosition.Left:
                    width = Math.Min(32d, trimBox.LowerLeftX - mediaBox.LowerLeftX);
                    height = 32d;
                    point = new Point(trimBox.LowerLeftX - width, trimBox.LowerLeftY + trimBox.Height / 2 - height / 2);
                    break;
                case PrinterMarkSidePosition.Right:
                    width = Math.Min(32d, mediaBox.UpperRightX - trimBox.UpperRightX);
                    height = 32d;
                    point = new Point(trimBox.UpperRightX, trimBox.LowerLeftY + trimBox.Height / 2 - height / 2);
                    break;
                default:
                    // Values outside the four sides, such as an undefined cast integer, throw.
                    throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844180809));
            }
            return new Rectangle(point.X, point.Y, point.X + width, point.Y + height, true);
        }

        /// <summary>
        /// Gets annotation type 
        /// </summary>
        public override AnnotationType AnnotationType
        {
            get { return AnnotationType.RegistrationMark; }
        }

        /// <summary>
        /// Accepts annotation visitor
        /// </summary>
        public override void Accept(AnnotationSelector visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The rectangle is moved first so that the base refresh works with the updated Rect.
        /// </summary>
        internal override void RefreshLayout()
        {
            MoveOutsideOfPageBox();
            base.RefreshLayout();
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext mode, Annotation normalAppearance)
        {
            List<Operator> list = new List<Operator>();

            // This save is matched by the GRestore at the end of addMark.
            list.Add(new GSave());

            list.Add(new SetCMYKColor(1, 1, 1, 1));
            list.Add(new SetCMYKColorStroke(1, 1, 1, 1));

            list.Add(new SetLineWidth(0.25));

            // The centre is in annotation-local coordinates, 16pt from the rectangle edge that
            // touches the trim box.
            var point = StartPoint();
            // Invoked once; the lines, the outer ring and the inner disc are all drawn inside the
            // save/restore pair opened before it.
            Action addMark = () =>
            {
                // Horizontal centered line 12pt long
                list.Add(new MoveTo(point.X - 6, point.Y));
                list.Add(new LineTo(point.X + 6, point.Y));
                // Vertical centered line 12pt long
                list.Add(new MoveTo(point.X, point.Y - 6));
                list.Add(new LineTo(point.X, point.Y + 6));
                list.Add(new ClosePathStroke()); // line stroke

                // Centered External Ring 5pt radius
                var externalRing = new DraneZo.Drawing.Circle((float)point.X, (float)point.Y, 5);
                externalRing.DrawOperators(list);
                // Strokes the 12pt cross and the 5pt ring before the inner ring is built, so the
                // following Fill covers only the 3pt disc.
                list.Add(new ClosePathStroke());

                // Centered Internal Ring 3pt radius
                externalRing.Radius = 3;
                externalRing.DrawOperators(list);
                list.Add(new ClosePath());

                // Fill 'target' with registration color
                list.Add(new Fill());
                list.Add(new GRestore());
            };

            addMark();

            // Draw 'cross' in white color
            list.Add(new GSave());
            list.Add(new SetCMYKColorStroke(0, 0, 0, 0));
            list.Add(new SetLineWidth(0.25));
            // Horizontal centered line 6pt long
            list.Add(new MoveTo(point.X - 3, point.Y));
            list.Add(new LineTo(point.X + 3, point.Y));
            // Vertical centered line 6pt long
            list.Add(new MoveTo(point.X, point.Y - 3));
            list.Add(new LineTo(point.X, point.Y + 3));
            list.Add(new ClosePathStroke()); // line stroke
            list.Add(new GRestore());

            return list;
        }

        /// <summary>
        /// For a full 32pt box this puts the centre midway across the side and 16pt out from the
        /// trim box. Top and Right share a point because their touching edges are the rectangle's
        /// bottom and left sides.
        /// </summary>
        private Point StartPoint()
        {
            switch (Position)
            {
                case PrinterMarkSidePosition.Top:
                case PrinterMarkSidePosition.Right:
                    return new Point(16, 16);
                case PrinterMarkSidePosition.Bottom:
                    return new Point(16, Rect.Height - 16);
                case PrinterMarkSidePosition.Left:
                    return new Point(Rect.Width - 16, 16);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Skips recalculation when IsOutsideOfPageBox reports true; otherwise replaces Rect with a
        /// value recomputed from the page's current trim and media boxes.
        /// </summary>
        protected override void MoveOutsideOfPageBox()
        {
            if (IsOutsideOfPageBox()) return;
            Rect = CalculateRectangle(GetPage().TrimBox, GetPage().MediaBox, Position);
        }
    }
}
