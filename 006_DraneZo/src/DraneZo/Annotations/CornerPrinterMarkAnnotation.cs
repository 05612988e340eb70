/*
 * Lays out and draws a printer mark placed at one corner of a page box, taking the space between
 * that box and the media box. Subclasses give the page box, default size, line length and offset.
 * A shared static helper turns a corner into a rectangle, clamped to the space free on each side.
 * The constructor and the Position setter both run UpdateLayout, which rebuilds the rectangle only
 * when the mark overlaps the page box. The drawn mark is two stroked lines, one horizontal and one
 * vertical, set in from the mark's inner edges.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    public abstract class CornerPrinterMarkAnnotation : PrinterMarkAnnotation
    {
        /// <summary>
        /// Holds the corner chosen in the constructor or the Position setter; it selects the branch
        /// in both the rectangle helper and the line-point helper.
        /// </summary>
        private PrinterMarkCornerPosition position;

        /// <summary>
        /// Length of each of the two mark lines, measured from its start point.
        /// </summary>
        protected abstract double MarkLineLength { get; }

        /// <summary>
        /// Distance by which each line's start point is moved in from the rectangle edge that faces
        /// the page box.
        /// </summary>
        protected abstract double MarkOffset { get; }

        protected abstract double DefaultMarkSize { get; }

        /// <summary>
        /// The page box the mark is placed around; the Position setter and MoveOutsideOfPageBox use
        /// it, while the constructor uses its pageBox argument.
        /// </summary>
        protected abstract Rectangle DesignatedPageBox { get; }

        /// <summary>
        /// The base constructor runs before any field is set, so the rectangle comes from the
        /// static helper with the position and size passed in as arguments.
        /// </summary>
        protected CornerPrinterMarkAnnotation(Page page, PrinterMarkCornerPosition position, double markSize, Rectangle pageBox)
            : base(page, GenerateMarkRect(pageBox, page.MediaBox, position, markSize))
        {
            this.position = position;
            UpdateLayout();
        }


        /// <summary>
        /// Position of the printer mark annotation
        /// </summary>
        public PrinterMarkCornerPosition Position
        {
            get => position;
            set
            {
                var changed = position != value;
                position = value;
                // Changing the position moves the mark to the new corner; the layout is then
                // recomputed.
                if (changed)
                    Rect = GenerateMarkRect(DesignatedPageBox, GetPage().MediaBox, position, DefaultMarkSize);
                // Runs even when the corner is unchanged, so the setter can also be used to force
                // a new layout.
                UpdateLayout();
            }
        }

        /// <summary>
        /// The mark is moved off the page box before the base layout runs, so the base step sees
        /// the final rectangle.
        /// </summary>
        internal override void UpdateLayout()
        {
            MoveOutsideOfPageBox();
            base.UpdateLayout();
        }

        protected override void MoveOutsideOfPageBox()
        {
            // A mark that is already outside the page box keeps its rectangle, even if it sits at
            // a different corner.
            if (IsOutsideOfPageBox())
                return;
            Rect = GenerateMarkRect(DesignatedPageBox, GetPage().MediaBox, Position, DefaultMarkSize);
        }

        /// <summary>
        /// Example for TopLeft: page box LLX 36 and URY 756, media 0,0,612,792, size 20. The width
        /// is min(20, 36) and the height is min(20, 36), both 20. The result is 16,756,36,776,
        /// which touches the box corner and stays inside the media.
        /// </summary>
        private static Rectangle GenerateMarkRect(
            Rectangle designatedPageBox, Rectangle parentPageSize, PrinterMarkCornerPosition position, double markSize)
        {
            switch (position)
            {
                case PrinterMarkCornerPosition.TopLeft:
                    {
                        var mesW = Math.Min(markSize, designatedPageBox.LLX - parentPageSize.LLX);
                        var mesH = Math.Min(markSize, parentPageSize.URY - designatedPageBox.URY);
                        return new Rectangle(designatedPageBox.LLX - mesW, designatedPageBox.URY, designatedPageBox.LLX, designatedPageBox.URY + mesH, true);
                    }

                case PrinterMarkCornerPosition.TopRight:
                    {
                        var mesW = Math.Min(markSize, parentPageSize.URX - designatedPageBox.URX);
                        var mesH = Math.Min(markSize, parentPageSize.URY - designatedPageBox.URY);
                        return new Rectangle(designatedPageBox.URX, designatedPageBox.URY, designatedPageBox.URX + mesW, designatedPageBox.URY + mesH, true);
                    }

                case PrinterMarkCornerPosition.BottomLeft:
                    {
                        var mesW = Math.Min(markSize, designatedPageBox.LLX - parentPageSize.LLX);
                        var mesH = Math.Min(markSize, designatedPageBox.LLY - parentPageSize.LLY);
                        return new Rectangle(designatedPageBox.LLX - mesW, designatedPageBox.LLY - mesH, designatedPageBox.LLX, designatedPageBox.LLY, true);
                    }

                case PrinterMarkCornerPosition.BottomRight:
                    {
                        var mesW = Math.Min(markSize, parentPageSize.URX - designatedPageBox.URX);
                        var mesH = Math.Min(markSize, designatedPageBox.LLY - parentPageSize.LLY);
                        return new Rectangle(designatedPageBox.URX, designatedPageBox.LLY - mesH, designatedPageBox.URX + mesW, designatedPageBox.LLY, true);
                    }

                default:
                    // Any value outside the four defined corners is rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Both lines use width 1.25 and CMYK 1,1,1,1, full amounts of all four inks. The first
        /// pass of the loop builds the horizontal line and the second builds the vertical line, and
        /// a single stroke paints both.
        /// </summary>
        internal override List<Operator> BuildMarkOperators(Annotation.AnnotationContext appearanceType, Annotation annotation)
        {
            var commands = new List<Operator>
                           {
                               new Operators.GSave(),
                               new Operators.SetCMYKColorStroke(1, 1, 1, 1),
                               new Operators.SetLineWidth(1.25)
                           };

            Point curPoint = default;
            for (int i = 0; i < 2; i++)
            {
                var markPoints = GetMarkLinePoints(i > 0);
                curPoint = markPoints[0];
                Point end = markPoints[1];
                commands.Add(new Operators.MoveTo(curPoint.X, curPoint.Y));
                commands.Add(new Operators.LineTo(end.X, end.Y));
            }

            commands.Add(new Operators.ClosePathStroke());
            commands.Add(new Operators.GRestore());
            return commands;

        }

        /// <summary>
        /// Coordinates are measured from the mark rectangle's own lower-left corner, using only
        /// Rect.Width and Rect.Height. Example for TopLeft with a 20 by 20 mark, offset 3 and
        /// length 15: the vertical line runs from (20, 3) to (20, 18), and the horizontal line from
        /// (17, 0) to (2, 0).
        /// </summary>
        private Point[] GetMarkLinePoints(bool isVertical)
        {
            Point start, end;
            if (isVertical)
            {
                switch (Position)
                {
                    case PrinterMarkCornerPosition.TopLeft:
                        start = new Point(Rect.Width, MarkOffset);
                        end = new Point(start.X, start.Y + MarkLineLength);
                        break;
                    case PrinterMarkCornerPosition.TopRight:
                        start = new Point(0, MarkOffset);
                        end = new Point(start.X, start.Y + MarkLineLength);
                        break;
                    case PrinterMarkCornerPosition.BottomLeft:
                        start = new Point(Rect.Width, Rect.Height - MarkOffset);
                        end = new Point(start.X, start.Y - MarkLineLength);
                        break;
                    case PrinterMarkCornerPosition.BottomRight:
                        start = new Point(0, Rect.Height - MarkOffset);
                        end = new Point(start.X, start.Y - MarkLineLength);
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
                        start = new Point(Rect.Width - MarkOffset, 0);
                        end = new Point(start.X - MarkLineLength, start.Y);
                        break;
                    case PrinterMarkCornerPosition.TopRight:
                        start = new Point(MarkOffset, 0);
                        end = new Point(start.X + MarkLineLength, start.Y);
                        break;
                    case PrinterMarkCornerPosition.BottomLeft:
                        start = new Point(Rect.Width - MarkOffset, Rect.Height);
                        end = new Point(start.X - MarkLineLength, start.Y);
                        break;
                    case PrinterMarkCornerPosition.BottomRight:
                        start = new Point(MarkOffset, Rect.Height);
                        end = new Point(start.X + MarkLineLength, start.Y);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            // Always two points: the start first, then the end.
            return [start, end];
        }
    }
}
