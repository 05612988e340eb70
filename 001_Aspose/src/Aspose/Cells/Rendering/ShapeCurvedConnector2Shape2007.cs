/*
 * Draws a curved connector as a single cubic Bezier curve from the start corner to the end corner
 * of the rectangle. GenerateGraphs defines two guides, taken from the width and height of the
 * rectangle, that serve as control-point coordinates. It has no adjust values or handles, so the
 * shape's stored geometry is never read. DrawShapeGraph uses the constructor offsets with
 * OriginalRect, strokes every element unless the line is off, draws the text, restores the
 * graphics state and disposes every resource it created.
 */
using System.Drawing;

using System.Drawing.Drawing2D;
using Aspose.Cells.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Geom;
using Aspose.Cells.Internal.Rendering;

using Aspose.Cells.Drawing.Autoshapes;
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Renderer for the curved connector made of one Bezier segment.
    /// </summary>
    class ShapeCurvedConnector2Shape2007 : BaseShape
    {
        internal ShapeCurvedConnector2Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        { }

        /// <summary>
        /// drawingShape is not used; the curve depends only on the rectangle.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {
            

            // The two guides pass a trailing true flag, which the guides of the adjustable
            // connectors do not.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] { 
                     
                  }
                , new GeometryGuideEx[] {
                       new GeometryGuideEx("wd2",  GeometryGuideOperationEx.Add, -27273042329602,1, 2, true),
                       new GeometryGuideEx("hd2",  GeometryGuideOperationEx.Add, -27273042329603,1, 2, true),
                }
                , null
                , null
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new PathCommandEx[]{ PathCommandEx.MoveTo,PathCommandEx.CubicBezierTo}
                        ,new long[]{-27273042329608,-27273042329609,-27273042329612,-27273042329609,-27273042329610,-27273042329613,-27273042329610,-27273042329611}
                        ,0
                        ,0
                        ,PathFillModeEx.None
                        ,true
                        ,true)
                }
                , new AdjustmentPoint(-27273042329608, -27273042329609)
                , new AdjustmentPoint(-27273042329610, -27273042329611)
            );

            geo.Preset = ShapeTypeEx.Custom;
            // An empty result skips all drawing and disposal in DrawShapeGraph.
            GraphicsPath[] elements = geo.CreateShapeElements(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            return elements;
        }

        internal override void DrawShapeGraph()
        {


            float x = this._offsetX;
            float y = this._offsetY;

            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;


            // The constructor offsets are always used here; top-level shapes do not get the
            // MindRectangle adjustment.
            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeCurvedConnector2Shape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                // This path supplies only the bounds for GetFillBrush and is disposed after the
                // state is restored.
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(rect);

                Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

                for (int i = 0; i < count; i++)
                {

                    if (!_shape.Line.IsNoLine)
                    {
                        // If IsNoLine is set, the curve is not stroked, but the text is still
                        // drawn below.
                        _graphics.DrawPath(pen, elements[i]);

                    }
                }

                DrawText();

                _graphics.Restore(circle);

                // The brush may be null, so it is disposed only when present.
                if (brush != null)
                    brush.Dispose();
                path.Dispose();
                pen.Dispose();
                for (int i = 0; i < count; i++)
                {
                    elements[i].Dispose();
                }
            }
        }

    }
}
