/*
 * Draws a bent connector as an unfilled polyline of one move and two line segments, with no adjust
 * values or guides. DrawShapeGraph works out the drawing rectangle and hands it to GenerateGraphs,
 * which turns the geometry into GraphicsPath elements. Each element is stroked with the shape's
 * pen unless the line is turned off, then the text is drawn. Graphics state is saved before
 * drawing and restored after, and every path and the pen are disposed at the end.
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
    /// Renderer for the two-segment bent connector; all drawing happens in DrawShapeGraph through
    /// the base class fields _graphics, _shape and the offsets.
    /// </summary>
    class ShapeBentConnector2Shape2007 : BaseShape
    {
        internal ShapeBentConnector2Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }
        /// <summary>
        /// Builds a fixed geometry, so the result depends only on the rectangle; drawingShape is
        /// not read here.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {
            // The six path coordinates form three points, one for each command, and the path is
            // left unfilled.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] { }
                , new GeometryGuideEx[] { }
                , null
                , null
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new PathCommandEx[]{ PathCommandEx.MoveTo,PathCommandEx.LineTo,PathCommandEx.LineTo}
                        ,new long[]{-27273042329608,-27273042329609,-27273042329610,-27273042329609,-27273042329610,-27273042329611}
                        ,0
                        ,0
                        ,PathFillModeEx.None
                        ,true
                        ,true)
                }
                , new AdjustmentPoint(-27273042329608, -27273042329609)
                , new AdjustmentPoint(-27273042329610, -27273042329611)
            );

            // The preset is marked Custom, so the path list given above defines the outline.
            geo.Preset = ShapeTypeEx.Custom;
            GraphicsPath[] elements = geo.CreateShapeElements(rectangle.X,rectangle.Y,rectangle.Width,rectangle.Height);

            return elements;
        }

        /// <summary>
        /// Only the outline and the text are drawn; no fill brush is made for this connector.
        /// </summary>
        internal override void DrawShapeGraph()
        {


            float x = this._offsetX;
            float y = this._offsetY;

            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;

            // A top-level shape is drawn at its MindRectangle origin negated, while grouped or
            // chart shapes keep the offsets passed to the constructor.
            if (!_shape.IsInGroup && !_shape.IsInChart)
            {
                x = -_shape.MindRectangle.X;
                y = -_shape.MindRectangle.Y;
            }


            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeBentConnector2Shape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                // The saved state is restored after DrawText, so the antialias setting does not
                // reach later shapes.
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

                for (int i = 0; i < count; i++)
                {

                    // With IsNoLine set, no segment is stroked, but the text is still drawn.
                    if (!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawPath(pen, elements[i]);

                    }
                }

                DrawText();

                _graphics.Restore(circle);

                // The pen and every generated path are disposed only when at least one element was
                // produced.
                pen.Dispose();
                for (int i = 0; i < count; i++)
                {
                    elements[i].Dispose();
                }
            }
        }

    }
}
