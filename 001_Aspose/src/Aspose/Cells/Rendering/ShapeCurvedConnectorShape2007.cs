/*
 * Draws a curved connector made of two cubic Bezier segments whose meeting point is controlled by
 * one adjust value. GenerateGraphs reads that value from the geometry or uses the default 50000,
 * and shrinks it sharply for tall, very narrow shapes. It then builds the guides and path and
 * turns them into GraphicsPath elements. DrawShapeGraph places the rectangle by the constructor
 * offsets, strokes the elements, draws the text and restores the graphics state. The generated
 * paths are disposed even when the result is empty.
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
    /// Renderer for the curved connector made of two Bezier segments.
    /// </summary>
    class ShapeCurvedConnectorShape2007 : BaseShape
    {
        internal ShapeCurvedConnectorShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        { }

        /// <summary>
        /// adj1 sets the horizontal position where the two curves meet, as a share of the width on
        /// the 100000 scale.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {
            long adj1 = 0;
            #region 


            if (drawingShape.Geometry != null)
            {
                // The first stored value is used when at least one exists; otherwise the default
                // is used.
                if (drawingShape.Geometry.AdjustValues.Count > 0)
                {
                    adj1 = Convert.ToInt64(drawingShape.Geometry.AdjustValues[0]);
                   
                }
                else
                {                    
                    adj1 = 50000;
                }
            }
            else
            {                
                adj1 = 50000;
            }

            // For a shape taller than it is wide whose source width is below 1, adj1 is divided by
            // 20000 with integer division. Example: 50000 becomes 2, and 30000 becomes 1.
            if (drawingShape.Width < drawingShape.Height && drawingShape.SourceShape.Width < 1)
            {
                adj1 = adj1 / 20000;
            }

            // The hd4 guide carries the trailing true flag. y3 is computed as three quarters of a
            // dimension, using the factors 3 and 4.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] { 
                      new AdjustValueEx("adj1",  adj1)
                  }
                , new GeometryGuideEx[] {
                       new GeometryGuideEx("x2",  GeometryGuideOperationEx.Add, -27273042329602, 27273042316901, 100000 ),
                       new GeometryGuideEx("x1",  GeometryGuideOperationEx.Mul, -27273042329608, -27273042329612, 2),
                       new GeometryGuideEx("x3",  GeometryGuideOperationEx.Mul, -27273042329610, -27273042329612, 2),
                       new GeometryGuideEx("y3",  GeometryGuideOperationEx.Add, -27273042329603, 3, 4  ),
                       new GeometryGuideEx("hd4",  GeometryGuideOperationEx.Add, -27273042329603, 1, 4, true )

                       
                }
                , null
                , new AdjustHandle[] { 
                      new AdjustHandle(false,27273042316901 , -2147483647, 2147483647, 9223372036854775807, 9223372036854775807, 9223372036854775807, -27273042329612, -27273042329607 )
                }
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new PathCommandEx[]{ PathCommandEx.MoveTo, PathCommandEx.CubicBezierTo, PathCommandEx.CubicBezierTo }
                        ,new long[]{-27273042329608,-27273042329609,-27273042329613,-27273042329609,-27273042329612,-27273042329616,-27273042329612,-27273042329607, -27273042329612,-27273042329615,-27273042329614,-27273042329611,-27273042329610,-27273042329611}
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
            // The elements are returned in the coordinates of the rectangle that was passed in.
            GraphicsPath[] elements = geo.CreateShapeElements(rectangle.X, rectangle.Y,rectangle.Width,rectangle.Height);

            #endregion


            return elements;
        }

        internal override void DrawShapeGraph()
        {


            float x = this._offsetX;
            float y = this._offsetY;

            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;


            // The constructor offsets are used as given, with no special case for top-level
            // shapes.
            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeCurvedConnectorShape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(rect);

                Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

                for (int i = 0; i < count; i++)
                {

                    if (!_shape.Line.IsNoLine)
                    {
                        _graphics.DrawPath(pen, elements[i]);

                    }
                }

                DrawText();

                _graphics.Restore(circle);

                // The brush may be null and is disposed only when GetFillBrush returned one.
                if (brush != null)
                    brush.Dispose();
                path.Dispose();
                pen.Dispose();
            }

            // This loop runs outside the count check, so it also runs when the array is empty, and
            // it skips null entries.
            foreach (GraphicsPath element in elements)
            {
                if (element != null)
                    element.Dispose();
            }
        }

    }
}
