/*
 * Draws a stacked-pages flowchart figure: a front page with a wavy bottom edge, plus two pages
 * behind it that show one step further up and to the right, then fits the text inside the front
 * page. DrawShapeGraph derives both step sizes from the shape's original size and stores them in
 * the fields. GetInnerRect reads those fields, so it gets zero steps unless DrawShapeGraph has
 * already run. The figure is filled in one pass and outlined in a second, and both passes build
 * the same three outlines in the same order. The graphics state is saved first and restored last,
 * so the antialiasing setting applies only to this shape and its text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Internal.Rendering;


namespace Aspose.Cells.Rendering
{
    internal class FlowchartMultidocumentShape2007 : BaseShape
    {
        /// <summary>
        /// Horizontal step between stacked pages, 7.4% of the original width. It is written by
        /// DrawShapeGraph and later read by GetInnerRect; offseth is the vertical counterpart at
        /// 9.2% of the height.
        /// </summary>
        private float offsetw = 0;
        private float offseth = 0;

        internal FlowchartMultidocumentShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // Example: a 200×100 shape gives offsetw 14.8 and offseth 9.2. The front page then
            // starts 18.4 below the top and is 170.4 wide and 81.6 tall.
            offsetw  = (float)0.074 * _shape.OriginalRect.Width ;
            offseth  = (float)0.092 * _shape.OriginalRect.Height;

            GraphicsState oldState=_graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // The front page keeps the left and bottom of the box and gives up two steps on the
            // right and two steps at the top for the pages behind it.
            RectangleF middleRect = new RectangleF(_offsetX , 
                _offsetY + 2*offseth, _shape.OriginalRect.Width - 2* offsetw, _shape.OriginalRect.Height - 2*offseth);
            GarmenixPen pen = UtilShape2007.GetPen(_shape.Line);

            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(middleRect);
            // The brush is derived from the front page's rectangle path, and the same brush fills
            // all three parts of the figure.
            Brush brush = UtilShape2007.GetFillBrush(_shape.Fill, gp);

            if (!_shape.Fill.IsNoFill)
            {
                //draw middle rect
                GraphicsPath middleGP = new GraphicsPath();
                // The right edge stops at 80% of the height and the left edge at 93%. The Bezier
                // joining them has its control points on the centre line at 80% and 113%, so it
                // bows below both corners and forms the wave.
                PointF[] middlePoints = {
                    new PointF(middleRect.X ,middleRect.Y ),
                    new PointF(middleRect.X + middleRect.Width, middleRect.Y),
                    new PointF(middleRect.X + middleRect.Width, middleRect.Y + 0.8f * middleRect.Height),
                    new PointF(middleRect.X ,  middleRect.Y + 0.93f * middleRect.Height )};

                PointF cp = new PointF(middleRect.X + middleRect.Width / 2, middleRect.Y + middleRect.Height * (float)1.13);
                PointF cp0 = new PointF(middleRect.X + middleRect.Width / 2, middleRect.Y + 0.8f * middleRect.Height);
                middleGP.AddLine(middlePoints[0], middlePoints[1]);
                middleGP.AddLine(middlePoints[1], middlePoints[2]);
                middleGP.AddBezier(middlePoints[2],cp0, cp , middlePoints[3]);
                middleGP.AddLine(middlePoints[3], middlePoints[0]);
                middleGP.CloseFigure();
                _graphics.FillPath(brush, middleGP);
                middleGP.Dispose();

                //draw back rect
                GraphicsPath backGP = new GraphicsPath();
                // Only the L-shaped band of the middle page that stays visible above and to the
                // right of the front page is built here. It runs from offseth down to offseth plus
                // 66% of the height, so it does not overlap the front page.
                PointF[] backPoints ={
                    new PointF(_offsetX + offsetw, _offsetY +2* offseth),
                    new PointF(_offsetX + offsetw, _offsetY + offseth),
                    new PointF(_offsetX + _shape.Width -offsetw, _offsetY + offseth),
                    new PointF(_offsetX + _shape.Width -offsetw, _offsetY + offseth + (float)0.66*_shape.Height),
                    new PointF(_offsetX + _shape.Width -2*offsetw, _offsetY + offseth + (float)0.66*_shape.Height),
                    new PointF(_offsetX + _shape.Width -2*offsetw, _offsetY + 2* offseth)
                                        };
                backGP.AddPolygon(backPoints);
                _graphics.FillPath(brush, backGP);
                backGP.Dispose();

                //draw top rect
                GraphicsPath topGP = new GraphicsPath();
                // The top page's visible band is flush with the top and right edges, starts two
                // steps in from the left and reaches down to 66% of the height. It sits one step
                // beyond the middle band.
                PointF[] topPoints ={
                    new PointF(_offsetX + 2* offsetw, _offsetY +offseth),
                    new PointF(_offsetX + 2* offsetw, _offsetY),
                    new PointF(_offsetX + _shape.Width, _offsetY),
                    new PointF(_offsetX + _shape.Width , _offsetY + (float)0.66 * _shape.Height),
                    new PointF(_offsetX + _shape.Width - offsetw, _offsetY + (float)0.66*_shape.Height),
                    new PointF(_offsetX + _shape.Width - offsetw, _offsetY + offseth)
                                      };
                topGP.AddPolygon(topPoints);
                _graphics.FillPath(brush, topGP);
                topGP.Dispose();
            }

            // The outline pass rebuilds the same three paths after filling, so the strokes are
            // drawn over the fills rather than under them.
            if (!_shape.Line.IsNoLine)
            {
                //draw middle rect
                GraphicsPath middleGP = new GraphicsPath();
                PointF[] middlePoints = {
                    new PointF(middleRect.X ,middleRect.Y ),
                    new PointF(middleRect.X + middleRect.Width, middleRect.Y),
                    new PointF(middleRect.X + middleRect.Width, middleRect.Y + 0.8f * middleRect.Height),
                    new PointF(middleRect.X ,  middleRect.Y + 0.93f * middleRect.Height )};

                PointF cp = new PointF(middleRect.X + middleRect.Width / 2, middleRect.Y + middleRect.Height * (float)1.13);
                PointF cp0 = new PointF(middleRect.X + middleRect.Width / 2, middleRect.Y + 0.8f * middleRect.Height);
                middleGP.AddLine(middlePoints[0], middlePoints[1]);
                middleGP.AddLine(middlePoints[1], middlePoints[2]);
                middleGP.AddBezier(middlePoints[2],cp0, cp , middlePoints[3]);
                middleGP.AddLine(middlePoints[3], middlePoints[0]);
                middleGP.CloseFigure();
                _graphics.DrawPath(pen, middleGP);
                middleGP.Dispose();

                //draw back rect
                GraphicsPath backGP = new GraphicsPath();
                PointF[] backPoints ={
                    new PointF(_offsetX + offsetw, _offsetY +2* offseth),
                    new PointF(_offsetX + offsetw, _offsetY + offseth),
                    new PointF(_offsetX + _shape.Width -offsetw, _offsetY + offseth),
                    new PointF(_offsetX + _shape.Width -offsetw, _offsetY + offseth + (float)0.66*_shape.Height),
                    new PointF(_offsetX + _shape.Width -2*offsetw, _offsetY + offseth + (float)0.66*_shape.Height),
                    new PointF(_offsetX + _shape.Width -2*offsetw, _offsetY + 2* offseth)
                                        };
                backGP.AddPolygon(backPoints);
                _graphics.DrawPath(pen, backGP);
                backGP.Dispose();

                //draw top rect
                GraphicsPath topGP = new GraphicsPath();
                PointF[] topPoints ={
                    new PointF(_offsetX + 2* offsetw, _offsetY +offseth),
                    new PointF(_offsetX + 2* offsetw, _offsetY),
                    new PointF(_offsetX + _shape.Width, _offsetY),
                    new PointF(_offsetX + _shape.Width , _offsetY + (float)0.66 * _shape.Height),
                    new PointF(_offsetX + _shape.Width - offsetw, _offsetY + (float)0.66*_shape.Height),
                    new PointF(_offsetX + _shape.Width - offsetw, _offsetY + offseth)
                                      };
                topGP.AddPolygon(topPoints);
                _graphics.DrawPath(pen, topGP);
                topGP.Dispose();
            }
            // The brush and its bounding path are created even when the shape has no fill, so they
            // are released here after both passes.
            brush.Dispose();
            gp.Dispose();

            // The text is drawn before the state is restored, so it is also rendered with
            // antialiasing.
            base.DrawText();
            _graphics.Restore(oldState);
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y + 2 * offseth;

            // The text area is pushed below both back steps and trimmed to 90% of the height to
            // stay above the wave. Example: a 200×100 area with steps of 14.8 and 9.2 starts 18.4
            // lower and is 170.4 wide and 71.6 tall.
            RectangleF rect = new RectangleF(x, y, rectangle.Width - 2 * offsetw, rectangle.Height * 0.9f - 2 * offseth);
            return rect;
        }

    }
}
