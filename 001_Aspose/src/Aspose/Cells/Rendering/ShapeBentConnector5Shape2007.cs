/*
 * Draws a bent connector with three bends as a five-segment polyline, using three adjust values
 * that are either stored in the shape's geometry or taken from fixed defaults. GenerateGraphs
 * guards against a zero-height rectangle, then builds guides, handles and the path, and turns them
 * into GraphicsPath elements. Unlike the two- and four-segment bent connectors, DrawShapeGraph
 * always uses the offsets passed to the constructor and never the MindRectangle origin. Each
 * element is stroked unless the line is off, the text is drawn, the graphics state is restored,
 * and then every resource is disposed.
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
    /// Renderer for the bent connector with five segments.
    /// </summary>
    class ShapeBentConnector5Shape2007 : BaseShape
    {
        internal ShapeBentConnector5Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// adj1 and adj3 place the two vertical legs and adj2 places the horizontal run; each
        /// handle moves one of them along one axis.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing shape, RectangleF rectangle)
        {



            long adj1 = 0;
            long adj2 = 0;
            long adj3 = 0;

            #region 
            // When fewer than three values are stored, the fixed defaults below are used for all
            // three values. Once three are stored, indexes 0 to 2 are read.
            if (shape.Geometry != null)
            {
                if (shape.Geometry.AdjustValues.Count > 2)
                {
                    adj1 = Convert.ToInt64(shape.Geometry.AdjustValues[0]);
                    adj2 = Convert.ToInt64(shape.Geometry.AdjustValues[1]);
                    adj3 = Convert.ToInt64(shape.Geometry.AdjustValues[2]);
                  
                }
                else
                {
                    adj1 = -25532;
                    adj2 = -670584;
                    adj3 = 75000;
                }
            }
            else
            {
                adj1 = -25532;
                adj2 = -670584;
                adj3 = 75000;
            }

            

            // A zero-height rectangle is drawn with height 1, and adj2 is raised to at least
            // -6530. Example: the default -670584 becomes -6530, while a stored -3000 stays as it
            // is.
            if(rectangle.Height == 0)
            {
                // RectangleF is a struct passed by value, so this change affects only the local
                // copy given to CreateShapeElements, not the caller's rectangle.
                rectangle.Height = 1;
                if (adj2 < -6530)
                {
                    adj2 = -6530;
                }
            }



            // There are six guides, and the twelve path coordinates make six points for one move
            // and five lines.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] {
                      new AdjustValueEx("adj1", adj1),
                      new AdjustValueEx("adj2", adj2),
                      new AdjustValueEx("adj3", adj3)
                  }
                , new GeometryGuideEx[] {
                    
                     new GeometryGuideEx("x1",  GeometryGuideOperationEx.Add, -27273042329602, 27273042316901, 100000 ),
                     new GeometryGuideEx("x3",  GeometryGuideOperationEx.Add, -27273042329602, 27273042316903, 100000 ),
                     new GeometryGuideEx("x2",  GeometryGuideOperationEx.Mul, -27273042329612, -27273042329613, 2 ),
                     new GeometryGuideEx("y2",  GeometryGuideOperationEx.Add, -27273042329603, 27273042316902, 100000 ),
                     new GeometryGuideEx("y1",  GeometryGuideOperationEx.Mul, -27273042329609, -27273042329615, 2 ),
                     new GeometryGuideEx("y3",  GeometryGuideOperationEx.Mul, -27273042329611, -27273042329615, 2 )
                }
                , null
                , new AdjustHandle[] { 
                     new AdjustHandle(false,27273042316901 , -2147483647, 2147483647, 9223372036854775807, 9223372036854775807, 9223372036854775807, -27273042329612, -27273042329616 )
                    ,new AdjustHandle(false,9223372036854775807 , 9223372036854775807, 9223372036854775807, 27273042316902, -2147483647, 2147483647, -27273042329614, -27273042329615 )
                    ,new AdjustHandle(false,27273042316903 , -2147483647, 2147483647, 9223372036854775807, 9223372036854775807, 9223372036854775807, -27273042329613, -27273042329617 )
                }
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new PathCommandEx[]{ PathCommandEx.MoveTo,PathCommandEx.LineTo,PathCommandEx.LineTo,PathCommandEx.LineTo,PathCommandEx.LineTo,PathCommandEx.LineTo}
                        ,new long[]{-27273042329608,-27273042329609,-27273042329612,-27273042329609,-27273042329612,-27273042329615,-27273042329613,-27273042329615,-27273042329613,-27273042329611,-27273042329610,-27273042329611,}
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
            // Guides such as y1 and y3 depend on y2, so changing the guide order or names can
            // change where the segments fall.
            GraphicsPath[] elements = geo.CreateShapeElements(rectangle.X, rectangle.Y,rectangle.Width,rectangle.Height);

            #endregion


            return elements;
        }

        /// <summary>
        /// The rectangle comes straight from _offsetX, _offsetY and OriginalRect, with no special
        /// case for top-level shapes.
        /// </summary>
        internal override void DrawShapeGraph()
        {

        
            float x = this._offsetX;
            float y = this._offsetY;

            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;

         

            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeBentConnector5Shape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(rect);

                // GetFillBrush may return null, which is why the disposal below checks for it.
                Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

                for (int i = 0; i < count; i++)
                {

                    if (!_shape.Line.IsNoLine)
                    {                       
                        // Each element is stroked with the same pen, in the order
                        // CreateShapeElements returns them.
                        _graphics.DrawPath(pen, elements[i]);
                    }
                }

                DrawText();

                // The state is restored before disposal, so no drawing call uses a disposed pen or
                // path.
                _graphics.Restore(circle);
                if (brush != null) brush.Dispose();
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
