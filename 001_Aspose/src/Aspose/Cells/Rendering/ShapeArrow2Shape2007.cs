/*
 * Draws a shape as a stroked outline built from a fixed custom geometry that holds one
 * move-to/line-to path. The origin depends on whether the shape is grouped, and the geometry is
 * laid over the shape's original size. Each resulting path is stroked unless the line is turned
 * off, and then the text is drawn. Finally the graphics state is restored and the pen, brush and
 * paths are disposed.
 */
using Aspose.Cells;
using Aspose.Cells.Internal.Rendering;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeArrow2Shape2007 : BaseShape
    {

        internal ShapeArrow2Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // No adjust values or guides are supplied, so the path's two commands take their four
            // coordinates and both adjustment points straight from the constants given here. The
            // path fill mode is None, and this method only strokes.
            Geometry2D geometry2d = new Geometry2D(
                    new AdjustValueEx[] { },
                    new GeometryGuideEx[] { },
                    null,
                    null,
                    new PathEx[]{new PathEx(
                        new PathCommandEx[]{PathCommandEx.MoveTo,
                            PathCommandEx.LineTo
                        },
                        new long[]{-27273042329608,
                            -27273042329609,
                            -27273042329610,
                            -27273042329611
                        },
                        0,
                        0,
                        PathFillModeEx.None,
                        true,
                        true
                    )},
                    new AdjustmentPoint(-27273042329608, -27273042329609),
                    new AdjustmentPoint(-27273042329610, -27273042329611)
                );
            geometry2d.Preset = ShapeTypeEx.Custom;
            float x = 0;
            float y = 0;
            // An ungrouped shape is shifted by the negative MindRectangle origin, so it draws from
            // its own bounds; a grouped shape uses the offsets held by the base class.
            if (!_shape.IsInGroup)
            {
                x = -_shape.MindRectangle.X;
                y = -_shape.MindRectangle.Y;
            }
            else
            {
                x = _offsetX;
                y = _offsetY;
            }
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            RectangleF rect = new RectangleF(x, y, width, height);
            // The state is saved before antialiasing is switched on, so the Restore call below
            // puts the caller's smoothing back.
            GraphicsState gs = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);
            System.Drawing.Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
            // draw geometry
            GraphicsPath[] paths = geometry2d.CreateShapeElements(
                    rect.X,
                    rect.Y,
                    rect.Width,
                    rect.Height);
            int pCount = paths.Length;
            // With no paths there is nothing to stroke, and the text is not drawn either.
            if (pCount == 0)
            {
                return;
            }

            for (int i = 0; i < pCount; i++)
            {
                // When the shape has no line, the loop draws nothing.
                if (!_shape.Line.IsNoLine)
                {
                    _graphics.DrawPath(pen, paths[i]);
                }
            }
            // draw text
            DrawText();
            _graphics.Restore(gs);
            path.Dispose();
            pen.Dispose();
            if (brush != null)
            {
                brush.Dispose();
            }
            // The paths are disposed only after all drawing that uses them is done.
            for (int i = 0; i < pCount; i++)
            {
                paths[i].Dispose();
            }
        }
    }
}
