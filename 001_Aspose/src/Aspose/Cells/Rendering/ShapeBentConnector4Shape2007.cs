/*
 * Draws a bent connector with two bends as a four-segment polyline whose bend positions come from
 * two adjust values. GenerateGraphs reads those values from the shape's geometry or falls back to
 * defaults, then derives the bend coordinates through guides and turns the result into
 * GraphicsPath elements. DrawShapeGraph works out the rectangle in the same way as the other
 * connectors, strokes each element and then draws the text between a save and a restore of the
 * graphics state. CenterPoint is overridden so that the centre used for rotation reflects this
 * connector's bounds.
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
    /// Renderer for the bent connector with four segments.
    /// </summary>
    class ShapeBentConnector4Shape2007 : BaseShape
    {
        internal ShapeBentConnector4Shape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }


        /// <summary>
        /// Returns the centre point used for this connector. When the shape is rotated, the
        /// vertical centre is scaled by how the stroked original height compares with the bounds
        /// that UtilShape2007 reports.
        /// </summary>
        protected override PointF CenterPoint(BaseShapeDrawing frame)
        {
            float cX, cY;
           
            RectangleF rectOrg = UtilShape2007.GetbentConnector4(frame);
            // Example: Rotation 30, OriginalRect.Height 100, line weight 2 and rectOrg.Height 120
            // give (100 + 8) / 120 = 0.9. With no rotation the ratio stays at 1.
            float ratio = frame.Rotation == 0 ? 1 : (frame.OriginalRect.Height + this._shape.Line.Weight * 4) / rectOrg.Height;

            // For a 45 to 135 degree rotation the width and height are swapped and the ratio is
            // not applied.
            if (frame.IsRotation45_135)
            {
                cX = frame.ActualRect.X + frame.ActualRect.Height / 2;
                cY = frame.ActualRect.Y + frame.ActualRect.Width / 2;
            }
            else
            {
                cX = frame.ActualRect.X + frame.ActualRect.Width / 2;
                cY = frame.ActualRect.Y + frame.ActualRect.Height * ratio / 2;
            }

            return new PointF(cX, cY);

        }




        /// <summary>
        /// Both bends are controlled by adj1 and adj2 on the 100000 scale, and the handles tie each
        /// value to one axis.
        /// </summary>
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing shape, RectangleF rectangle)
        {



            long adj1 = 0;
            long adj2 = 0;
            #region 





            // Without a geometry or stored adjust values, both default to 50000, half of the
            // 100000 scale, which puts the bends midway. Stored values are used once two exist,
            // because index 1 is read too.
            if (shape.Geometry != null)
            {
                if (shape.Geometry.AdjustValues.Count > 1)
                {
                    // Convert.ToInt64 rounds a fractional stored value to the nearest integer, and
                    // it throws if the value cannot be converted.
                    adj1 = Convert.ToInt64(shape.Geometry.AdjustValues[0]);
                    adj2 = Convert.ToInt64(shape.Geometry.AdjustValues[1]);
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


            // The four guides compute the bend coordinates from the adjust values, and the path's
            // ten coordinates give five points, one for each move or line command.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] {
                      new AdjustValueEx("adj1", adj1),
                      new AdjustValueEx("adj2", adj2)
                  }
                , new GeometryGuideEx[] {
                     new GeometryGuideEx("x1",  GeometryGuideOperationEx.Add, -27273042329602, 27273042316901, 100000 ),
                     new GeometryGuideEx("x2",  GeometryGuideOperationEx.Mul, -27273042329612, -27273042329610, 2 ),
                     new GeometryGuideEx("y2",  GeometryGuideOperationEx.Add, -27273042329603, 27273042316902, 100000 ),
                     new GeometryGuideEx("y1",  GeometryGuideOperationEx.Mul, -27273042329609, -27273042329614, 2 )
                }
                , null
                , new AdjustHandle[] { 
                     new AdjustHandle(false,27273042316901 , -2147483647, 2147483647, 9223372036854775807, 9223372036854775807, 9223372036854775807, -27273042329612, -27273042329615 )
                    ,new AdjustHandle(false,9223372036854775807 , 9223372036854775807, 9223372036854775807, 27273042316902, -2147483647, 2147483647, -27273042329613, -27273042329614 )
                }
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new PathCommandEx[]{ PathCommandEx.MoveTo,PathCommandEx.LineTo,PathCommandEx.LineTo,PathCommandEx.LineTo,PathCommandEx.LineTo}
                        ,new long[]{-27273042329608,-27273042329609,-27273042329612,-27273042329609,-27273042329612,-27273042329614,-27273042329610,-27273042329614,-27273042329610,-27273042329611,}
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
            // The elements come back in the coordinates of the rectangle passed in, so an offset
            // in rectangle.X or rectangle.Y moves the whole connector.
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

            // Only shapes outside a group or chart are moved to their negated MindRectangle
            // origin; grouped or chart shapes keep their offsets.
            if (!_shape.IsInGroup && !_shape.IsInChart)
            {
                x = -_shape.MindRectangle.X;
                y = -_shape.MindRectangle.Y;
            }


            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeBentConnector4Shape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

                // This rectangle path only gives GetFillBrush its bounds. It is disposed together
                // with the brush.
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(rect);

                Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, path);
                // The pen is created even when IsNoLine is set, so it is always disposed below.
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

                path.Dispose();
                pen.Dispose();
                // GetFillBrush may return null, so the brush is disposed only when one was
                // created.
                if (brush != null)
                {
                    brush.Dispose();
                }
                for (int i = 0; i < count; i++)
                {
                    elements[i].Dispose();
                }
            }
        }

    }
}
