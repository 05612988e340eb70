/*
 * Draws an elbow connector as three line segments whose vertical middle leg is placed by one
 * adjust value. CalcAdj reads that value from the shape's geometry, with a default of 50000, and
 * GenerateGraphs turns it into a guide, a handle and an unfilled path. DrawShapeGraph chooses the
 * origin depending on whether the shape is top level, falls back to a width from the client anchor
 * when OriginalRect has none, and strokes each element. It then draws the text and restores the
 * graphics state before disposing the pen and the paths.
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
    /// Renderer for the elbow connector with three segments.
    /// </summary>
    class ShapeElbowConnectorShape2007 : BaseShape
    {
        internal ShapeElbowConnectorShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        { }


        /// <summary>
        /// Returns the first stored adjust value, or 50000 when there is no geometry or no stored
        /// value.
        /// </summary>
        static long CalcAdj(BaseShapeDrawing drawingShape)
        {
            long adj1 = 50000;
            if (drawingShape.Geometry != null)
            {
                if (drawingShape.Geometry.AdjustValues.Count > 0)
                {
                    // Convert.ToInt64 rounds a fractional value and throws on a value that cannot
                    // be converted.
                    adj1 = Convert.ToInt64(drawingShape.Geometry.AdjustValues[0]);
                }
            }            

            return adj1;
        }
        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {

            // mulVal is the 100000 divisor of the x1 guide, so adj1 = 50000 puts the middle leg at
            // half the width.
            long adj1 = CalcAdj(drawingShape);
            int mulVal = 100000;

            // The one handle moves adj1 along x only. The path's eight coordinates give four
            // points for one move and three lines.
            Geometry2D geo = new Geometry2D(
                  new AdjustValueEx[] {
                      new AdjustValueEx("adj1",  adj1)
                }
                , new GeometryGuideEx[] {
                       new GeometryGuideEx("x1",  GeometryGuideOperationEx.Add, -27273042329602, 27273042316901, mulVal )
                }
                , null
                , new AdjustHandle[] {
                      new AdjustHandle(false,27273042316901 , -2147483647, 2147483647, 9223372036854775807, 9223372036854775807, 9223372036854775807, -27273042329612, -27273042329607 )
                }
                , new Aspose.Cells.Drawing.Geom.PathEx[]
                {
                    new PathEx( new Aspose.Cells.Drawing.Geom.PathCommandEx[]{ PathCommandEx.MoveTo,PathCommandEx.LineTo,PathCommandEx.LineTo,PathCommandEx.LineTo }
                        ,new long[]{-27273042329608,-27273042329609,-27273042329612,-27273042329609, -27273042329612,-27273042329611,-27273042329610,-27273042329611}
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
            // An empty array from this call makes DrawShapeGraph skip all drawing and disposal.
            GraphicsPath[] elements = geo.CreateShapeElements(rectangle.X, rectangle.Y,rectangle.Width,rectangle.Height);

            return elements;
        }

        internal override void DrawShapeGraph()
        {
            

            float x = 0;
            float y = 0;
            // A top-level shape starts at its MindRectangle origin negated, and a grouped or chart
            // shape starts at the constructor offsets.
            if (!_shape.IsInGroup && !_shape.IsInChart)
            {
                x = -_shape.MindRectangle.X;
                y = -_shape.MindRectangle.Y;
            }
            else
            {
                x = this._offsetX;
                y = this._offsetY;
            }
            float w = this._shape.OriginalRect.Width;
            float h = this._shape.OriginalRect.Height;
            // A zero width would flatten the horizontal run, so the width is taken from the source
            // shape's client anchor instead. Passing true asks
            // GetShapeWidthOrHeightFromClientAnchor for the width.
            if(w == 0)
                w = (float)UtilShape2007.GetShapeWidthOrHeightFromClientAnchor(_shape.SourceShape, true);
           


            RectangleF rect = new RectangleF(x, y, w, h);
            GraphicsPath[] elements = ShapeElbowConnectorShape2007.GenerateGraphs(_shape, rect);

            int count = elements.Length;

            if (count > 0)
            {
                // The state saved here is restored after DrawText, which undoes the antialias
                // setting.
                GraphicsState circle = this._graphics.Save();

                _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

               
                GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);
                long adj1 = CalcAdj(_shape);
            

                for (int i = 0; i < count; i++)
                {

                    if (!_shape.Line.IsNoLine)
                    {
                        // Each element is stroked with the same pen, and nothing is filled.
                        _graphics.DrawPath(pen, elements[i]);

                    }
                }

                DrawText();

                _graphics.Restore(circle);

                // The pen and paths are disposed only inside the count check, since they exist
                // only when elements were produced.
                pen.Dispose();
                for (int i = 0; i < count; i++)
                {
                    elements[i].Dispose();
                }
            }
        }

    }
}
