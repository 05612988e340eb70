/*
 * Builds a rectangle outline with one rounded corner, and the smaller rectangle its text is laid
 * out in. GenerateRoundedGraph and GetInnerRect work out the radius the same way: the shorter side
 * is scaled by the first adjust value over Proportion, or by a fixed 0.16. Both use LineDrawType
 * to pick the corner: 1 is top-right, 2 bottom-right, 3 bottom-left and 4 top-left. TextRect
 * passes the inner rectangle to text layout, which trims the two sides that meet the rounded
 * corner.
 */
using Aspose.Cells;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRoundSingleCornerRectangleShape2007 : BaseShape
    {
        internal ShapeRoundSingleCornerRectangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Returns one closed figure made of a quarter-circle arc at the chosen corner and straight
        /// edges around the other three corners. GDI+ joins each added arc or line to the end of
        /// the previous segment in the figure. Each case therefore adds only the pieces those joins
        /// and CloseFigure do not supply.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float radius = 0f;
            float diameter = 0f;

            GraphicsPath path = new GraphicsPath();

            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 0)
                {                   
                    // Only index 0 of the adjust values is read, so any further values have no
                    // effect on the radius.
                    radius = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[0])) / Proportion;
                }
                else
                {
                    // Default when the geometry carries no adjust values: for example, a 100 by 60
                    // rectangle gives 60 * 0.16 = 9.6.
                    radius = Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                }
            }
            else
            {
                radius = Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
            }

            // A zero or negative radius, such as one from a zero or negative adjust value, gives
            // the plain rectangle with no arc.
            if (radius <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }

            // The arc box is a square with side 2 * radius, so a 90-degree sweep traces a quarter
            // circle of that radius (radius 9.6 gives a 19.2 square). The box starts at the
            // top-left corner, and each case moves it to its own corner.
            diameter = radius * 2f;
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(rectangle.Location, sizeF);
            PointF[] point = new PointF[5];

            if (radius != 0f)
            {
                // For any value other than 1 to 4, no segment is added before CloseFigure.
                switch (this._shape.LineDrawType)
                {
                    case 1:
                        point[0] = new PointF(rectangle.X, rectangle.Y);
                        point[1] = new PointF(rectangle.Right - radius, rectangle.Y);
                        point[2] = new PointF(rectangle.Right, radius + rectangle.Y);
                        point[3] = new PointF(rectangle.Right, rectangle.Bottom);
                        point[4] = new PointF(rectangle.X, rectangle.Bottom);
                        // Top-right: the box sits flush with the right edge, and the 270 to 360
                        // degree sweep runs from the top edge down onto the right edge. The join
                        // to point[3] draws the right edge, and CloseFigure draws the top edge
                        // back to the arc start.
                        arc.X = rectangle.Right - diameter;
                        path.AddArc(arc, 270f, 90f);
                        path.AddLine(point[3], point[4]);
                        path.AddLine(point[4], point[0]);
                        break;
                    case 2:
                        point[0] = new PointF(rectangle.X, rectangle.Y);
                        point[1] = new PointF(rectangle.Right, rectangle.Y);
                        point[2] = new PointF(rectangle.Right, rectangle.Bottom - radius);
                        point[3] = new PointF(rectangle.Right - radius, rectangle.Bottom);
                        point[4] = new PointF(rectangle.X, rectangle.Bottom);
                        path.AddLine(point[0], point[1]);
                        // Bottom-right: the top edge comes first. The join to the arc start forms
                        // the right edge, the 0 to 90 degree sweep turns the corner, and the join
                        // to point[4] forms the bottom edge.
                        arc.X = rectangle.Right - diameter;
                        arc.Y = rectangle.Bottom - diameter;
                        path.AddArc(arc, 0f, 90f);
                        path.AddLine(point[4], point[0]);
                        break;
                    case 3:
                        point[0] = new PointF(rectangle.X, rectangle.Y);
                        point[1] = new PointF(rectangle.Right, rectangle.Y);
                        point[2] = new PointF(rectangle.Right, rectangle.Bottom);
                        point[3] = new PointF(rectangle.Right - radius, rectangle.Bottom);
                        point[4] = new PointF(rectangle.X, rectangle.Bottom - radius);
                        path.AddLine(point[0], point[1]);
                        path.AddLine(point[1], point[2]);
                        arc.X = rectangle.Right - diameter;
                        arc.Y = rectangle.Bottom - diameter;
                        // The box ends up at the bottom-left, because Y is aligned to the bottom
                        // and X is set to the left edge last. The 90 to 180 degree sweep then runs
                        // from the bottom edge up onto the left edge, and CloseFigure draws the
                        // left edge.
                        arc.X = rectangle.Left;
                        path.AddArc(arc, 90f, 90f);
                        break;
                    case 4:
                        point[0] = new PointF(radius + rectangle.X, rectangle.Y);
                        point[1] = new PointF(rectangle.Right, rectangle.Y);
                        point[2] = new PointF(rectangle.Right, rectangle.Bottom);
                        point[3] = new PointF(rectangle.X, rectangle.Bottom);
                        point[4] = new PointF(rectangle.X, radius + rectangle.Y);
                        // Top-left: the box stays at the rectangle's location, and the 180 to 270
                        // degree sweep ends on the top edge. The join to point[1] completes that
                        // edge, and CloseFigure draws the left edge.
                        path.AddArc(arc, 180f, 90f);
                        path.AddLine(point[1], point[2]);
                        path.AddLine(point[2], point[3]);
                        break;
                    default:
                        break;
                }
            }

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The incoming rectangle is ignored; the text area is always derived from the shape's
        /// OriginalRect.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            rectText = this.GetInnerRect(this._shape.OriginalRect);
            return rectText;
        }

        /// <summary>
        /// Computes the radius exactly as GenerateRoundedGraph does, but from the rectangle passed
        /// in here.
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float radius = 0f;

            if (this._shape.Geometry != null)
            {
                if (this._shape.Geometry.AdjustValues.Count > 0)
                {
                    radius = (Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(this._shape.Geometry.AdjustValues[0])) / Proportion;
                }
                else
                {
                    radius = Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
                }
            }
            else
            {
                radius = Math.Min(rectangle.Width, rectangle.Height) * 0.16f;
            }

            if (radius <= 0)
            {
                return rectangle;
            }

            RectangleF rectF = new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
            // Each inset is a third of the radius and applies only to the two sides that meet the
            // rounded corner; a radius of 9.6 gives 3.2.
            float calculate = radius / 3f;
            float leftInset = 0f;
            float topInset = 0f;
            float rightInset = 0f;
            float bottomInset = 0f;

            switch (this._shape.LineDrawType)
            {
                case 1:
                    topInset = calculate;
                    rightInset = calculate;
                    break;
                case 2:
                    rightInset = calculate;
                    bottomInset = calculate;
                    break;
                case 3:
                    leftInset = calculate;
                    bottomInset = calculate;
                    break;
                case 4:
                    leftInset = calculate;
                    topInset = calculate;
                    break;
                default:
                    break;
            }

            // For LineDrawType 1 on a 100 by 60 box at (0,0), a radius of 9.6 trims the top and
            // right by 3.2, giving (0, 3.2, 96.8, 56.8). Any other LineDrawType leaves every inset
            // at zero and returns an unchanged copy.
            rectF.X += leftInset;
            rectF.Width -= leftInset;
            rectF.Width -= rightInset;
            rectF.Y += topInset;
            rectF.Height -= topInset;
            rectF.Height -= bottomInset;
            return rectF;
        }
    }
}
