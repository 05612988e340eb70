/*
 * Builds an ellipse outline with a square tail at one corner, the corner picked by LineDrawType,
 * and places text in the ellipse's inner rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;

using SkiaSharp;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartSequentialAccessStorageShape2003 : BaseShape
    {
        internal FlowchartSequentialAccessStorageShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float w = rectangle.Width;
            float h = rectangle.Height;
            GraphicsPath path = new GraphicsPath();
            // The pivot is the ellipse point at 315°, or its mirror found by flipping the signs on
            // cos and sin. With x = y = 0 and w = h = 100, the pivots are (85.4, 85.4) for 1,
            // (85.4, 14.6) for 2, (14.6, 14.6) for 3 and (14.6, 85.4) for 4.
            double _xPivot, _yPivot;
            switch (_shape.LineDrawType)
            {
                case 1:
                    // Case 1 runs the arc 300° counterclockwise from the lower right. The tail
                    // then goes along the bottom from the centre to the right edge, up to the
                    // pivot height, and back left to the pivot, which is where the arc starts.
                    path.AddArc(x, y, w, h, 45f, -300f);
                    _xPivot = x + w / 2 + w / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    _yPivot = y + h / 2 - h / 2 * Math.Sin(ShapeMath.ToRadians(315));
                    path.AddLine(x + w / 2, y + h, x + w, y + h);
                    path.AddLine(x + w, y + h, x + w, (float)_yPivot);
                    path.AddLine(x + w, (float)_yPivot, (float)_xPivot, (float)_yPivot);
                    break;

                case 2:
                    // Case 2 is case 1 flipped top to bottom: the arc starts at the upper right
                    // and the tail runs along the top.
                    path.AddArc(x, y, w, h, -45f, 300f);
                    _xPivot = x + w / 2 + w / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    _yPivot = y + h / 2 + h / 2 * Math.Sin(ShapeMath.ToRadians(315));
                    path.AddLine(x + w / 2, y, x + w, y);
                    path.AddLine(x + w, y, x + w, (float)_yPivot);
                    path.AddLine(x + w, (float)_yPivot, (float)_xPivot, (float)_yPivot);
                    break;

                case 3:
                    // Cases 3 and 4 put the tail on the left, at the top and bottom corner
                    // respectively. It runs from the pivot out to the left edge and along to the
                    // middle of that edge. Any other value returns an empty path.
                    path.AddArc(x, y, w, h, 270, 300);
                    _xPivot = x + w / 2 - w / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    _yPivot = y + h / 2 + h / 2 * Math.Sin(ShapeMath.ToRadians(315));
                    path.AddLine((float)_xPivot, (float)_yPivot, x, (float)_yPivot);
                    path.AddLine(x, (float)_yPivot, x, y);
                    path.AddLine(x, y, x + w / 2, y);
                    break;

                case 4:
                    path.AddArc(x, y, w, h, 90, -300);
                    _xPivot = x + w / 2 - w / 2 * Math.Cos(ShapeMath.ToRadians(315));
                    _yPivot = y + h / 2 - h / 2 * Math.Sin(ShapeMath.ToRadians(315));
                    path.AddLine((float)_xPivot, (float)_yPivot, x, (float)_yPivot);
                    path.AddLine(x, (float)_yPivot, x, y + h);
                    path.AddLine(x, y + h, x + w / 2, y + h);
                    break;
            }
            return path;
        }
        internal override void DrawText(RectangleF rectText)
        {
            rectText = ShapeHelperShape2003.GetInnerRectOfEllipse(rectText);
            base.DrawText(rectText);
        }
    }
}
