/*
 * Renders a curved down-ribbon shape. The constructor mirrors the graphics according to the
 * shape's line draw type. DrawShapeGraph fills and outlines the ribbon pieces returned by
 * UtilShape2007.GetCurvedRibbonPath, then draws the text inside the bounds of the first returned
 * path. All drawing runs inside a saved graphics state, so the antialiasing switch is undone when
 * it finishes.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class CurvedDownRibbonShape2007 : BaseShape
    {
        internal CurvedDownRibbonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
            // Values 2 to 4 reset to the root transform before mirroring, so the flip is applied
            // relative to the root and not stacked on an earlier transform; 1 and any other value
            // leave the transform untouched.
            switch (_shape.LineDrawType)
            {
                case 1:
                    break;
                case 2:
                    {
                        // Vertical mirror: y becomes Height - y, so with a height of 50 a point at
                        // y=10 moves to y=40 and x is unchanged.
                        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(1, 0, 0, -1, 0, _shape.ActualRect.Height);
                        _graphics.RestoreRootTransorm();
                        _graphics.MultiplyTransform(matrix);
                    }

                    break;
                case 3:
                    {
                        // Mirrors both axes, so in a 100×50 rect the point (10, 10) maps to (90,
                        // 40).
                        System.Drawing.Drawing2D.Matrix matrix2 = new System.Drawing.Drawing2D.Matrix(-1, 0, 0, -1, _shape.ActualRect.Width, _shape.ActualRect.Height);
                        _graphics.RestoreRootTransorm();
                        _graphics.MultiplyTransform(matrix2);
                    }

                    break;
                case 4:
                    {
                        // Horizontal mirror: x becomes Width - x.
                        System.Drawing.Drawing2D.Matrix matrix3 = new System.Drawing.Drawing2D.Matrix(-1, 0, 0, 1, _shape.ActualRect.Width, 0);
                        _graphics.RestoreRootTransorm();
                        _graphics.MultiplyTransform(matrix3);
                    }

                    break;
            }
        }

        internal override void DrawShapeGraph()
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            // This rectangle only gives the brushes their bounds; the visible ribbon comes from
            // the curved-ribbon paths.
            graphicsPath.AddRectangle(_shape.OriginalRect);
            Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, graphicsPath);
            Brush shadowFillBrush = UtilShape2007.GetShadowFillBrush(_shape.Fill, graphicsPath);
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            var pen = UtilShape2007.GetPen(_shape.Line);
            System.Drawing.RectangleF textRect = _shape.OriginalRect;
            if (!_shape.Fill.IsNoFill)
            {
                // Index 0 is used only for the text bounds, 1 to 3 take the main fill and 4 and 5
                // the shadow fill, so this array must hold at least six paths.
                System.Drawing.Drawing2D.GraphicsPath[] curvedRibbonPath = UtilShape2007.GetCurvedRibbonPath(_shape, isFill: true);
                int pathCount = curvedRibbonPath.Length;
                for (int i = 1; i < 4; i++)
                {
                    _graphics.FillPath(fillBrush, curvedRibbonPath[i]);
                }

                _graphics.FillPath(shadowFillBrush, curvedRibbonPath[4]);
                _graphics.FillPath(shadowFillBrush, curvedRibbonPath[5]);
                textRect = curvedRibbonPath[0].GetBounds();
                foreach (System.Drawing.Drawing2D.GraphicsPath fillPath in curvedRibbonPath)
                {
                    fillPath?.Dispose();
                }
            }

            if (!_shape.Line.IsNoLine)
            {
                System.Drawing.Drawing2D.GraphicsPath[] curvedRibbonPath2 = UtilShape2007.GetCurvedRibbonPath(_shape, isFill: false);
                int lineCount = curvedRibbonPath2.Length;
                for (int j = 1; j < lineCount; j++)
                {
                    _graphics.DrawPath(pen, curvedRibbonPath2[j]);
                }

                // When both fill and outline are drawn, these bounds replace the fill-path bounds;
                // with neither drawn, the text falls back to OriginalRect.
                textRect = curvedRibbonPath2[0].GetBounds();
                foreach (System.Drawing.Drawing2D.GraphicsPath linePath in curvedRibbonPath2)
                {
                    linePath?.Dispose();
                }
            }

            // Text is drawn before Restore, so it gets the same antialiasing as the ribbon.
            DrawText(textRect);
            _graphics.Restore(state);
            fillBrush?.Dispose();
            shadowFillBrush?.Dispose();
            pen.Dispose();
            graphicsPath.Dispose();
        }
    }
}
