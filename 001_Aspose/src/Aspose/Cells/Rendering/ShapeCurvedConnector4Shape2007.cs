/*
 * Draws a curved connector made of three cubic Bezier segments that form an S-shaped path. The
 * bend positions come from two adjust values, read from the shape's geometry or set to defaults.
 * GenerateGraphs derives the control points through a chain of guides and turns the geometry into
 * GraphicsPath elements. DrawShapeGraph positions the rectangle from the constructor offsets,
 * strokes each element unless the line is off, draws the text and then restores the graphics
 * state. Every path, the brush and the pen are disposed only when at least one element was
 * produced.
 */
using System;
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
    /// Renderer for the curved connector made of three Bezier segments.
    /// </summary>
    class ShapeCurvedConnector4Shape2007 : BaseShape
    {
        internal ShapeCurvedConnector4Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        { }

        /// <summary>
        /// adj1 moves the middle of the S horizontally and adj2 moves it vertically, as shown by
        /// the handles below.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {

            

            long adj1 = 0;
            long adj2 = 0;
            #region 
           

            // Without a geometry or stored values, both default to 50000 on the 100000 scale.
            // Stored values are used once two exist, as index 1 is read too.
            if (drawingShape.Geometry != null)
            {
                if (drawingShape.Geometry.AdjustValues.Count > 1)
                {
                    // Both values go through Convert.ToInt64, so fractional values are rounded and
                    // values that cannot be converted throw.
                    adj1 = Convert.ToInt64(drawingShape.Geometry.AdjustValues[0]);
                    adj2 = Convert.ToInt64(drawingShape.Geometry.AdjustValues[1]);
                   
                }
                else
                {
                    adj1 = 50000;
                    adj2 = 50000;
                }
            }
            else
            {
                adj1 = 50000;
                adj2 = 50000;
               
            }
           

            // x2 and y4 are computed first from the adjust values, and the guides after them build
            // on those results, so the list must keep this order.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] { 
                     new AdjustValueEx("adj1",  adj1),
                     new AdjustValueEx("adj2",  adj2)
                  }
                , new GeometryGuideEx[] {
                       new GeometryGuideEx("x2",  GeometryGuideOperationEx.Add, -27273042329602, 27273042316901, 100000 ),
                       new GeometryGuideEx("x1",  GeometryGuideOperationEx.Mul, -27273042329608, -27273042329612, 2),
                       new GeometryGuideEx("x3",  GeometryGuideOperationEx.Mul, -27273042329610, -27273042329612, 2),
                       new GeometryGuideEx("x4",  GeometryGuideOperationEx.Mul, -27273042329612, -27273042329614, 2),
                       new GeometryGuideEx("x5",  GeometryGuideOperationEx.Mul, -27273042329614, -27273042329610, 2),                       
                       new GeometryGuideEx("y4",  GeometryGuideOperationEx.Add, -27273042329603, 27273042316902, 100000 ),
                       new GeometryGuideEx("y1",  GeometryGuideOperationEx.Mul, -27273042329609, -27273042329617, 2),
                       new GeometryGuideEx("y2",  GeometryGuideOperationEx.Mul, -27273042329609, -27273042329618, 2),
                       new GeometryGuideEx("y3",  GeometryGuideOperationEx.Mul, -27273042329618, -27273042329617, 2),
                       new GeometryGuideEx("y5",  GeometryGuideOperationEx.Mul, -27273042329611, -27273042329617, 2)

                }
                , null
                , new AdjustHandle[] { 
                     new AdjustHandle(false,27273042316901 , -2147483647, 2147483647, 9223372036854775807, 9223372036854775807, 9223372036854775807, -27273042329612, -27273042329618 )
                    ,new AdjustHandle(false,9223372036854775807 , 9223372036854775807, 9223372036854775807, 27273042316902, -2147483647, 2147483647, -27273042329614, -27273042329617 )
                }
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new PathCommandEx[]{ PathCommandEx.MoveTo,PathCommandEx.CubicBezierTo,PathCommandEx.CubicBezierTo,PathCommandEx.CubicBezierTo }
                        ,new long[]{-27273042329608,-27273042329609,-27273042329613,-27273042329609,-27273042329612,-27273042329619,-27273042329612,-27273042329618,-27273042329612,-27273042329620,-27273042329615,-27273042329617,-27273042329614,-27273042329617,-27273042329616,-27273042329617,-27273042329610,-27273042329621 ,-27273042329610,-27273042329611}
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
            // The same rectangle is used for the bounds of the fill brush in DrawShapeGraph.
            GraphicsPath[] elements = geo.CreateShapeElements(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);


            #endregion

            return elements;
        }

        internal override void DrawShapeGraph()
        {


            float x = this._offsetX;
            float y = this._offsetY;

            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;




            // No MindRectangle adjustment is applied here, so top-level and grouped shapes are
            // both placed by the constructor offsets.
            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeCurvedConnector4Shape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(rect);

                // GetFillBrush may return null, so the brush is disposed only when present.
                Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

                for (int i = 0; i < count; i++)
                {

                    // IsNoLine is checked for each element, but it turns off the stroke for all of
                    // them at once.
                    if (!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawPath(pen, elements[i]);

                    }
                }

                DrawText();

                _graphics.Restore(circle);

                // Disposal happens after Restore, so the graphics object no longer needs these
                // resources.
                path.Dispose();
                if (brush != null)
                    brush.Dispose();
                pen.Dispose();
                for (int i = 0; i < count; i++)
                {
                    elements[i].Dispose();
                }
            }
        }

    }
}
