/*
 * Builds the outline of a block arrow inside a given rectangle, pointing right for LineDrawType 1
 * or 2 and left for 3 or 4. Up to two adjust values set w, the shaft length (ID 327), and the gap
 * that fixes h, the shaft thickness; missing values fall back to built-in constants. When h
 * collapses, it returns an open T of lines or a plain triangle instead of the seven-corner
 * polygon.
 */
using Aspose.Cells.Shapes;
using System;
using Aspose.Cells.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRightArrowShape2003 : BaseShape
    {
        #region Constructors
        internal ShapeRightArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        #endregion

        #region Override Methods

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // Placeholder values only; every branch of the switch below assigns both.
            float h = (float)1;
            float w = (float)1;
            PointF[] points = new PointF[7];
            GraphicsPath path = new GraphicsPath();

            #region Modify default shape attributes

            // w is the distance from the base of the arrow to where the head begins. h is the
            // shaft thickness: the height minus twice the scaled gap above and below the shaft.
            switch (this._shape.Geometry.AdjustValues.Count)
            {
                // With two values the IDs are not checked: the first is taken as w and the second
                // as the gap.
                case 2:
                    w = Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Width;
                    h = rectangle.Height - 2 * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[1]).Value) / Proportion * rectangle.Height);

                    break;
                case 1:
                    // With one value, ID 327 sets w, and any other ID is treated as the gap that
                    // sets h.
                    if (((AgdShape)this._shape.Geometry.AdjustValues[0]).ID == 327)
                    {
                        w = Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Width;
                        h = rectangle.Height - 2 * (rectangle.Height * (5047f / Proportion));
                    }
                    else
                    {
                        w = (rectangle.Width * (16136f / Proportion));
                        h = rectangle.Height - 2 * (Convert.ToSingle(((AgdShape)this._shape.Geometry.AdjustValues[0]).Value) / Proportion * rectangle.Height);
                    }

                    break;
                default:
                    h = rectangle.Height - 2 * (rectangle.Height * (5047f / Proportion));
                    w = (rectangle.Width * (16136f / Proportion));
                    break;
            }
            #endregion

            // A shaft with no thickness that reaches the full width. Three separate lines are
            // added without closing the figure: one from the left midpoint to the right midpoint,
            // then the right edge from top to bottom.
            if (h <= 0 && w == rectangle.Width)
            {
                points[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                points[1] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                points[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                points[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                path.AddLine(points[0], points[2]);
                path.AddLine(points[1], points[2]);
                path.AddLine(points[2], points[3]);
                return path;
            }
            else if (h <= 0 && w <= 0)
            {
                bool tipLeft = this._shape.LineDrawType == 3 || this._shape.LineDrawType == 4;
                float tipX = tipLeft ? rectangle.X : rectangle.Width + rectangle.X;
                float baseX = tipLeft ? rectangle.Width + rectangle.X : rectangle.X;
                points[0] = new PointF(baseX, rectangle.Y);
                points[1] = new PointF(tipX, rectangle.Height / 2 + rectangle.Y);
                points[2] = new PointF(baseX, rectangle.Height + rectangle.Y);

                path.AddLine(points[0], points[1]);
                path.AddLine(points[1], points[2]);
                path.AddLine(points[2], points[0]);
                return path;

            }

            // Seven corners walk the outline. For rectangle (0,0,100,60) with w 70 and h 20, the
            // shaft edges sit 20 from the top and bottom. Types 1 and 2 give (0,20), (70,20),
            // (70,0), (100,30), (70,60), (70,40), (0,40).
            switch (this._shape.LineDrawType)
            {
                case 1:
                    points[0] = new PointF(rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[1] = new PointF(w + rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[2] = new PointF(w + rectangle.X, rectangle.Y);
                    points[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                    points[4] = new PointF(w + rectangle.X, rectangle.Height + rectangle.Y);
                    points[5] = new PointF(w + rectangle.X, rectangle.Height - (rectangle.Height - h) / 2 + rectangle.Y);
                    points[6] = new PointF(rectangle.X, rectangle.Height - (rectangle.Height - h) / 2 + rectangle.Y);

                    break;
                case 2:
                    points[0] = new PointF(rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[1] = new PointF(w + rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[2] = new PointF(w + rectangle.X, rectangle.Y);
                    points[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Height / 2 + rectangle.Y);
                    points[4] = new PointF(w + rectangle.X, rectangle.Height + rectangle.Y);
                    points[5] = new PointF(w + rectangle.X, rectangle.Height - (rectangle.Height - h) / 2 + rectangle.Y);
                    points[6] = new PointF(rectangle.X, rectangle.Height - (rectangle.Height - h) / 2 + rectangle.Y);

                    break;
                // Mirror image, with w still the shaft length but measured from the right edge.
                // The same numbers give (0,30), (30,0), (30,20), (100,20), (100,40), (30,40),
                // (30,60).
                case 3:
                    points[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                    points[1] = new PointF(rectangle.Width - w + rectangle.X, rectangle.Y);
                    points[2] = new PointF(rectangle.Width - w + rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[3] = new PointF(rectangle.Width + rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[4] = new PointF(rectangle.Width + rectangle.X, (rectangle.Height - h) / 2 + h + rectangle.Y);
                    points[5] = new PointF(rectangle.Width - w + rectangle.X, rectangle.Height - (rectangle.Height - h) / 2 + rectangle.Y);
                    points[6] = new PointF(rectangle.Width - w + rectangle.X, rectangle.Height + rectangle.Y);
                    break;

                case 4:
                    points[0] = new PointF(rectangle.X, rectangle.Height / 2 + rectangle.Y);
                    points[1] = new PointF(rectangle.Width - w + rectangle.X, rectangle.Y);
                    points[2] = new PointF(rectangle.Width - w + rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[3] = new PointF(rectangle.Width + rectangle.X, (rectangle.Height - h) / 2 + rectangle.Y);
                    points[4] = new PointF(rectangle.Width + rectangle.X, (rectangle.Height - h) / 2 + h + rectangle.Y);
                    points[5] = new PointF(rectangle.Width - w + rectangle.X, rectangle.Height - (rectangle.Height - h) / 2 + rectangle.Y);
                    points[6] = new PointF(rectangle.Width - w + rectangle.X, rectangle.Height + rectangle.Y);
                    break;
            }

            // Joins the seven points in order and closes the figure. If no case above matched,
            // every point still holds its default (0,0).
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[5]);
            path.AddLine(points[5], points[6]);
            path.AddLine(points[6], points[0]);
            path.CloseFigure();

            return path;
        }
        #endregion
    }
}
