using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the printer's mark that places into page corner. 
    /// </summary>
    public abstract class CornerPrinterMarkAnnotation : PrinterMarkAnnotation
    {
        private PrinterMarkCornerPosition _position;

        /// <summary>
        /// Constructor that creates printer corner mark annotation with specified parameters.
        /// </summary>
        /// <param name="page">Page that the annotation will belong to/</param>
        /// <param name="position">Position of the printer mark - one of the <see cref="PrinterMarkCornerPosition"/>.</param>
        /// <param name="markSize">Printer mark size.</param>
        /// <param name="pageBox">Printer mark placement box, for example the trim box.</param>
        protected CornerPrinterMarkAnnotation(Page page, PrinterMarkCornerPosition position, double markSize, Rectangle pageBox) : 
            base(page, GetPrinterMarkCornerPosition(pageBox, page.MediaBox, position, markSize))
        {
            _position = position;
            RefreshAppearance();
        }

        /// <summary>
        /// Returns of sets the position of printer  mark.
        /// </summary>
        public PrinterMarkCornerPosition Position
        {
            get
            {
                return _position;
            }

            set
            {
                var changed = _position != value;
                _position = value;
                // Changing the position moves the mark to the new corner before the refresh.
                if (changed)
                    Rect = GetPrinterMarkCornerPosition(DesignatedPageBox, GetPage().MediaBox, _position, DefaultMarkSize);
                RefreshAppearance();
            }
        }

        /// <summary>
        /// Moves the mark outside of the page box and refreshes the appearance.
        /// </summary>
        internal override void RefreshAppearance()
        {
            // The mark is moved before the base refresh, so the appearance is built for the final
            // Rect.
            MoveOutsideOfPageBox();
            base.RefreshAppearance();
        }

        /// <summary>
        /// Moves the printer's mark outside of the designated page box.
        /// </summary>
        protected override void MoveOutsideOfPageBox()
        {
            // A mark that is already outside keeps its current Rect.
            if (IsOutsideOfPageBox())
            {
                return;
            }

            // Recomputes the rectangle from DesignatedPageBox and DefaultMarkSize, not from the
            // box and size given to the constructor.
            Rect = GetPrinterMarkCornerPosition(DesignatedPageBox, GetPage().MediaBox, Position, DefaultMarkSize);
        }

        /// <summary>
        /// Update the rectangle according to position
        /// </summary>
        /// <param name="trimBox">Page box the mark is placed around.</param>
        /// <param name="mediaBox">Media box of the page.</param>
        /// <param name="position">Position of printer's mark.</param>
        /// <param name="markSize">Size of printer's mark.</param>
        private static Rectangle GetPrinterMarkCornerPosition(Rectangle trimBox, Rectangle mediaBox, PrinterMarkCornerPosition position, double markSize)
        {
            // Places the mark in the margin corner next to the chosen box corner. Each side is
            // min(markSize, margin), so a zero margin gives zero size. Example: TopLeft with trim
            // left 36, trim top 756, media left 0, media top 792 and markSize 20 gives
            // (16,756,36,776).
            switch (position)
            {
                case PrinterMarkCornerPosition.TopLeft:
                    {
                        double dx = Math.Min(markSize, trimBox.LowerLeftX - mediaBox.LowerLeftX);
                        double dy = Math.Min(markSize, mediaBox.UpperRightY - trimBox.UpperRightY);
                        return new Rectangle(trimBox.LowerLeftX - dx, trimBox.UpperRightY, trimBox.LowerLeftX, trimBox.UpperRightY + dy, true);
                    }

                case PrinterMarkCornerPosition.TopRight:
                    {
                        double dx = Math.Min(markSize, mediaBox.UpperRightX - trimBox.UpperRightX);
                        double dy = Math.Min(markSize, mediaBox.UpperRightY - trimBox.UpperRightY);
                        return new Rectangle(trimBox.UpperRightX, trimBox.UpperRightY, trimBox.UpperRightX + dx, trimBox.UpperRightY + dy, true);
                    }

                case PrinterMarkCornerPosition.BottomLeft:
                    {
                        double dx = Math.Min(markSize, trimBox.LowerLeftX - mediaBox.LowerLeftX);
                        double dy = Math.Min(markSize, trimBox.LowerLeftY - mediaBox.LowerLeftY);
                        return new Rectangle(trimBox.LowerLeftX - dx, trimBox.LowerLeftY - dy, trimBox.LowerLeftX, trimBox.LowerLeftY, true);
                    }

                case PrinterMarkCornerPosition.BottomRight:
                    {
                        double dx = Math.Min(markSize, mediaBox.UpperRightX - trimBox.UpperRightX);
                        double dy = Math.Min(markSize, trimBox.LowerLeftY - mediaBox.LowerLeftY);
                        return new Rectangle(trimBox.UpperRightX, trimBox.LowerLeftY - dy, trimBox.UpperRightX + dx, trimBox.LowerLeftY, true);
                    }

                default:
                    // Any value outside the four corners throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The common method that generate printers's corner mark content.
        /// </summary>
        /// <param name="context">Appearance context.</param>
        /// <param name="annotation">Annotation.</param>
        /// <returns>List of the view operators.</returns>
        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext context, Annotation annotation)
        {
            Point prevPoint = default(Point); 
            List<Operator> oplist = new List<Operator>()
            {
                new GSave(),
                new SetCMYKColorStroke(1,1,1,1),
                new SetLineWidth(1.25)
            };

            // Pass 0 adds the horizontal segment and pass 1 the vertical one, each as a separate
            // subpath starting with MoveTo.
            for (int i = 0; i < 2; i++)
            {
                Point[] points = GetPointsCornerMark(i > 0);
                var point = points[0];
                prevPoint = point;
                var newPoint = points[1];
                oplist.Add(new MoveTo(prevPoint.X, prevPoint.Y));
                oplist.Add(new LineTo(newPoint.X, newPoint.Y));
            }

            // Strokes both segments in one operation.
            oplist.Add(new ClosePathStroke());

            oplist.Add(new GRestore());

            return oplist;
        }

        /// <summary>
        /// Returns points of corner mark line segment
        /// </summary>
        /// <param name="vertical">Vertical orientation of segment.</param>
        private Point[] GetPointsCornerMark(bool vertical)
        {
            // Points are relative to Rect's lower-left corner and use only its width and height.
            // Each segment starts MarkOffset away from the box corner and runs MarkLineLength
            // outward along the box edge. Example (TopLeft, Width 20, offset 3, length 15):
            // horizontal (17,0)-(2,0), vertical (20,3)-(20,18).
            Point prevPoint, newPoint;
            if (vertical)
            {
                switch (Position)
                {
                    case PrinterMarkCornerPosition.TopLeft:
                        prevPoint = new Point(Rect.Width, MarkOffset);
                        newPoint = new Point(prevPoint.X, prevPoint.Y + MarkLineLength);
                        break;

                    case PrinterMarkCornerPosition.TopRight:
                        prevPoint = new Point(0, MarkOffset);
                        newPoint = new Point(prevPoint.X, prevPoint.Y + MarkLineLength);
                        break;

                    case PrinterMarkCornerPosition.BottomLeft:
                        prevPoint = new Point(Rect.Width, Rect.Height - MarkOffset);
                        newPoint = new Point(prevPoint.X, prevPoint.Y - MarkLineLength);
                        break;

                    case PrinterMarkCornerPosition.BottomRight:
                        prevPoint = new Point(0, Rect.Height - MarkOffset);
                        newPoint = new Point(prevPoint.X, prevPoint.Y - MarkLineLength);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                switch (Position)
                {
                    case PrinterMarkCornerPosition.TopLeft:
                        prevPoint = new Point(Rect.Width - MarkOffset, 0);
                        newPoint = new Point(prevPoint.X - MarkLineLength, prevPoint.Y);
                        break;

                    case PrinterMarkCornerPosition.TopRight:
                        prevPoint = new Point(MarkOffset, 0);
                        newPoint = new Point(prevPoint.X + MarkLineLength, prevPoint.Y);
                        break;

                    case PrinterMarkCornerPosition.BottomLeft:
                        prevPoint = new Point(Rect.Width - MarkOffset, Rect.Height);
                        newPoint = new Point(prevPoint.X - MarkLineLength, prevPoint.Y);
                        break;

                    case PrinterMarkCornerPosition.BottomRight:
                        prevPoint = new Point(MarkOffset, Rect.Height);
                        newPoint = new Point(prevPoint.X + MarkLineLength, prevPoint.Y);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return new Point[] {prevPoint, newPoint};
        }

        /// <summary>
        /// Get length of corner line.
        /// </summary>
        protected abstract double MarkLineLength { get;}

        /// <summary>
        /// Get offset from printers corner.
        /// </summary>
        protected abstract double MarkOffset { get; }

        /// <summary>
        /// Default corner mark size.
        /// </summary>
        protected abstract double DefaultMarkSize { get; }

        /// <summary>
        /// Gets the page box the corner mark is placed around.
        /// </summary>
        protected abstract Rectangle DesignatedPageBox { get; }
    }
}
