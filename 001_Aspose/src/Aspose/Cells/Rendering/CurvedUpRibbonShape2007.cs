/*
 * Draws a shape made of several paths taken from UtilShape2007.GetCurvedRibbonPath. The
 * constructor first mirrors the graphics transform according to LineDrawType. DrawShapeGraph then
 * fills and strokes those paths and lays out text inside their bounds.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

    internal class CurvedUpRibbonShape2007 : BaseShape
    {
        internal CurvedUpRibbonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
            // Value 1 and any unlisted value keep the current transform. Cases 2–4 reset to the
            // root transform before multiplying, so flips never stack.
            switch (_shape.LineDrawType)
            {
                case 1:
                    break;

                case 2:
                {
                    // Maps (x, y) to (x, H − y), a vertical flip that stays inside the rectangle;
                    // with H = 100, y = 10 becomes 90.
                    Matrix matrix = new Matrix(1f, 0f, 0f, -1f, 0f, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix);
                    break;
                }
                case 3:
                {
                    // Negates both axes and shifts by the width and height, which is a 180° turn
                    // inside the rectangle.
                    Matrix matrix2 = new Matrix(-1f, 0f, 0f, -1f, _shape.ActualRect.Width, _shape.ActualRect.Height);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix2);
                    break;
                }
                case 4:
                {
                    Matrix matrix3 = new Matrix(-1f, 0f, 0f, 1f, _shape.ActualRect.Width, 0f);
                    _graphics.RestoreRootTransorm();
                    _graphics.MultiplyTransform(matrix3);
                    break;
                }
            }
        }

        internal override void DrawShapeGraph()
        {
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(_shape.OriginalRect);
            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, path);
            Brush shadowFillBrush = UtilShape2007.GetShadowFillBrush(_shape.Fill, path);
            // Saved so the antialias setting is undone by the Restore at the end.
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            RectangleF bounds = _shape.OriginalRect;
            if (!_shape.Fill.IsNoFill)
            {
                // Path 0 only supplies bounds. Paths 1–3 take the main fill and paths 4–5 the
                // shadow fill, so at least six paths are needed.
                GraphicsPath[] curvedRibbonPath = UtilShape2007.GetCurvedRibbonPath(_shape, true);
                int index = 1;
                while (index < 4)
                {
                    _graphics.FillPath(fillBrush, curvedRibbonPath[index]);
                    index++;
                }
                _graphics.FillPath(shadowFillBrush, curvedRibbonPath[4]);
                _graphics.FillPath(shadowFillBrush, curvedRibbonPath[5]);
                bounds = curvedRibbonPath[0].GetBounds();
            }
            if (!_shape.Line.IsNoLine)
            {
                // Every path from index 1 onward is stroked.
                GraphicsPath[] pathArray2 = UtilShape2007.GetCurvedRibbonPath(_shape, false);
                int num3 = pathArray2.Length;
                int num4 = 1;
                while (num4 < num3)
                {
                    _graphics.DrawPath(pen, pathArray2[num4]);
                    num4++;
                }
                // When both fill and line are drawn, the outline bounds replace the fill bounds.
                // When neither is drawn, the text uses OriginalRect.
                bounds = pathArray2[0].GetBounds();
            }
            base.DrawText(bounds);
            _graphics.Restore(state);
        }
    }
}
