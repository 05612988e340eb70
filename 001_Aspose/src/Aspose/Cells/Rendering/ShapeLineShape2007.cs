/*
 * Draws a straight line shape. GenerateRoundedGraph builds a single-segment path whose orientation
 * and direction come from the shape's LineDrawType. If the shape is no wider than the line weight
 * it draws a vertical line, if it is no taller it draws a horizontal one, and otherwise it draws a
 * diagonal between the rectangle's corners. DrawShapeGraph calls the base DrawRoundedGraph with
 * the current position and the ActualRect size, but only when the shape has a line.
 */
using System.Drawing.Drawing2D;
namespace Aspose.Cells.Rendering
{
    using GraphicsState = System.Drawing.Drawing2D.GraphicsState;
    using SmoothingMode = System.Drawing.Drawing2D.SmoothingMode;
    using RectangleF = System.Drawing.RectangleF;
    using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
    using PointF = System.Drawing.PointF;
    using Graphics = System.Drawing.Graphics;
    using Aspose.Cells.Internal.Rendering;

    /// <summary>
    /// Renderer for simple line shapes; it overrides only path generation and the top-level draw
    /// call.
    /// </summary>
    internal class ShapeLineShape2007 : BaseShape
	{
        internal ShapeLineShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Returns an empty path when the shape has no line, and one segment otherwise.
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath path = new GraphicsPath();
            if (!_shape.Line.IsNoLine)
            {
                // A shape no wider than the line weight becomes a vertical line at X plus half of
                // rectangle.Right; for example, X 10 and Right 4 give x 12. LineDrawType 1 or 4
                // runs top to bottom; any other value runs bottom to top.
                if (_shape.Width <= _shape.Line.Weight)
                {
                    PointF p1 = new PointF(_shape.X + (rectangle.Right / 2), _shape.Y);
                    PointF p2 = new PointF(_shape.X + (rectangle.Right / 2), _shape.Y + _shape.Height);
                    if (_shape.LineDrawType == 1 || _shape.LineDrawType == 4)
                    {
                        path.AddLine(p1, p2);
                    }
                    else
                    {
                        path.AddLine(p2, p1);
                    }
                }
                else if (_shape.Height <= _shape.Line.Weight)
                {
                    // A shape no taller than the line weight becomes a horizontal line at Y plus
                    // half of rectangle.Bottom. LineDrawType 1 or 2 runs left to right; any other
                    // value runs right to left.
                    PointF p1 = new PointF(_shape.X, _shape.Y + (rectangle.Bottom / 2));
                    PointF p2 = new PointF(_shape.X + _shape.Width, _shape.Y + (rectangle.Bottom / 2));
                    if (_shape.LineDrawType == 1 || _shape.LineDrawType == 2)
                    {
                        path.AddLine(p1, p2);
                    }
                    else
                    {
                        path.AddLine(p2, p1);
                    }
                }
                else
                {
                    PointF leftTop = new PointF(rectangle.X, rectangle.Y);
                    PointF leftBottom = new PointF(rectangle.X, rectangle.Height);
                    PointF rightBottom = new PointF(rectangle.Width, rectangle.Height);
                    PointF rightTop = new PointF(rectangle.Width, rectangle.Y);
                    // Type 1 runs top-left to bottom-right and type 2 bottom-left to top-right;
                    // types 3 and 4 are the same lines reversed. Any other value leaves the path
                    // empty.
                    switch (_shape.LineDrawType)
                    {
                        case 1:
                            path.AddLine(leftTop, rightBottom);
                            break;

                        case 2:
                            path.AddLine(leftBottom, rightTop);
                            break;

                        case 3:
                            path.AddLine(rightBottom, leftTop);
                            break;

                        case 4:
                            path.AddLine(rightTop, leftBottom);
                            break;
                    }
                }
            }
            return path;
        }

        internal override void DrawShapeGraph()
		{
            // A shape with no line draws nothing.
            if (!_shape.Line.IsNoLine)
            {
                DrawRoundedGraph(_graphics, _x, _y, _shape.ActualRect.Width, _shape.ActualRect.Height);
            }
        }
    }
}
