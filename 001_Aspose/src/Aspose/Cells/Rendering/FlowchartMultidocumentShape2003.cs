/*
 * Draws a stack of three pages: a front page with a wavy bottom, plus L-shaped strips of a middle
 * and a back page showing above it and to its right. DrawShapeGraph stores the page-step offsets
 * in fields, fills the three outlines when there is a fill, strokes them when there is a line,
 * then draws text. GetInnerRect reads the same fields, so text placement depends on DrawShapeGraph
 * having set them first; otherwise both offsets are zero.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    internal class FlowchartMultidocumentShape2003 : BaseShape
    {
        /// <summary>
        /// Step between pages: 7.4% of the original width and 9.2% of the original height,
        /// recomputed on each DrawShapeGraph call.
        /// </summary>
        private float offsetw = 0;
        private float offseth = 0;
        internal FlowchartMultidocumentShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, (BaseShapeDrawing)shape)
        {

        }
        internal override void DrawShapeGraph()
        {
            offsetw = 0.074f * _shape.OriginalRect.Width;
            offseth = 0.092f * _shape.OriginalRect.Height;
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            // The front page sits at the left, two vertical steps down, and is shrunk by two steps
            // in each direction. For a 200 by 100 shape at offset (0, 0), offsetw = 14.8, offseth
            // = 9.2 and rFront is (0, 18.4, 170.4, 81.6).
            RectangleF rFront = new RectangleF(_offsetX, _offsetY + offseth * 2, _shape.OriginalRect.Width - 2 * offsetw, _shape.OriginalRect.Height - 2 * offseth);

            GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);
            GraphicsPath graph10 = new GraphicsPath();
            graph10.AddRectangle(_shape.OriginalRect);
            // One brush, made from a path of the whole original rectangle, is shared by all three
            // fills. The brush and that path are disposed only after the state is restored.
            Brush brush = (Brush)UtilShape2003.GetFillBrush(_shape.Fill, graph10);

            if (!_shape.Fill.IsNoFill)
            {
                GraphicsPath graph = new GraphicsPath();
                // Front outline: the top edge, the right side down to 80% of the page height, then
                // a Bezier back to the left side at 93%. The control points at mid-width, at 80%
                // and 113% of the height, pull the curve below the page into a wave.
                PointF[] pts = new PointF[]{
			        new PointF(rFront.X, rFront.Y),
        			new PointF(rFront.X+rFront.Width, rFront.Y),
		        	new PointF(rFront.X+rFront.Width, rFront.Y+0.8f*rFront.Height),
			        new PointF(rFront.X, rFront.Y+0.93f*rFront.Height)
        		};

                PointF pt3 = new PointF(rFront.X + rFront.Width / 2, rFront.Y + rFront.Height * 1.13f);
                PointF pt2 = new PointF(rFront.X + rFront.Width / 2, rFront.Y + 0.8f * rFront.Height);

                graph.AddLine(pts[0], pts[1]);
                graph.AddLine(pts[1], pts[2]);
                graph.AddBezier(pts[2], pt2, pt3, pts[3]);
                graph.AddLine(pts[3], pts[0]);
                graph.CloseFigure();
                _graphics.FillPath(brush, graph);
                graph.Dispose();

                // Middle page strip: a band one to two vertical steps above the front page, joined
                // to a band one to two horizontal steps to its right that reaches down 66% of the
                // shape height. Only this exposed L is filled, not a whole page.
                GraphicsPath graph2 = new GraphicsPath();
                PointF[] pts2 = new PointF[]
        		{
			        new PointF(_offsetX+offsetw, _offsetY+offseth*2),
        			new PointF(_offsetX+offsetw, _offsetY+offseth),
        			new PointF(_offsetX+_shape.Width-offsetw, _offsetY+offseth),
        			new PointF(_offsetX+_shape.Width-offsetw, _offsetY+offseth+0.66f*_shape.Height),
        			new PointF(_offsetX+_shape.Width-2*offsetw, _offsetY+offseth+0.66f*_shape.Height),
                    new PointF(_offsetX+_shape.Width-2*offsetw, _offsetY+2*offseth)
        		};
                graph2.AddPolygon(pts2);
                _graphics.FillPath(brush, graph2);
                graph2.Dispose();

                // Back page strip: the same L moved up and right by one more step, reaching the
                // top edge and the full width.
                GraphicsPath graph3 = new GraphicsPath();
                PointF[] pts3 = new PointF[]
        		{
			        new PointF(_offsetX+2*offsetw, _offsetY+offseth),
        			new PointF(_offsetX+2*offsetw, _offsetY),
        			new PointF(_offsetX+_shape.Width, _offsetY),
        			new PointF(_offsetX+_shape.Width, _offsetY+0.66f*_shape.Height),
        			new PointF(_offsetX+_shape.Width-offsetw, _offsetY+0.66f*_shape.Height),
                    new PointF(_offsetX+_shape.Width-offsetw, _offsetY+offseth)
        		};
                graph3.AddPolygon(pts3);
                _graphics.FillPath(brush, graph3);
                graph3.Dispose();
            }
            if (!_shape.Line.IsNoLine)
            {
                // The outlines repeat the fill geometry point for point. Change both blocks
                // together, or the strokes will not match the filled areas.
                GraphicsPath graph = new GraphicsPath();
                PointF[] pts = new PointF[]{
			        new PointF(rFront.X, rFront.Y),
        			new PointF(rFront.X+rFront.Width, rFront.Y),
		        	new PointF(rFront.X+rFront.Width, rFront.Y+0.8f*rFront.Height),
			        new PointF(rFront.X, rFront.Y+0.93f*rFront.Height)
        		};

                PointF pt3 = new PointF(rFront.X + rFront.Width / 2, rFront.Y + rFront.Height * 1.13f);
                PointF pt2 = new PointF(rFront.X + rFront.Width / 2, rFront.Y + 0.8f * rFront.Height);

                graph.AddLine(pts[0], pts[1]);
                graph.AddLine(pts[1], pts[2]);
                graph.AddBezier(pts[2], pt2, pt3, pts[3]);
                graph.AddLine(pts[3], pts[0]);
                graph.CloseFigure();
                _graphics.DrawPath(pen, graph);
                graph.Dispose();

                GraphicsPath graph2 = new GraphicsPath();
                PointF[] pts2 = new PointF[]
        		{
			        new PointF(_offsetX+offsetw, _offsetY+offseth*2),
        			new PointF(_offsetX+offsetw, _offsetY+offseth),
        			new PointF(_offsetX+_shape.Width-offsetw, _offsetY+offseth),
        			new PointF(_offsetX+_shape.Width-offsetw, _offsetY+offseth+0.66f*_shape.Height),
        			new PointF(_offsetX+_shape.Width-2*offsetw, _offsetY+offseth+0.66f*_shape.Height),
                    new PointF(_offsetX+_shape.Width-2*offsetw, _offsetY+2*offseth)
        		};
                graph2.AddPolygon(pts2);
                _graphics.DrawPath(pen, graph2);
                graph2.Dispose();

                GraphicsPath graph3 = new GraphicsPath();
                PointF[] pts3 = new PointF[]
        		{
			        new PointF(_offsetX+2*offsetw, _offsetY+offseth),
        			new PointF(_offsetX+2*offsetw, _offsetY),
        			new PointF(_offsetX+_shape.Width, _offsetY),
        			new PointF(_offsetX+_shape.Width, _offsetY+0.66f*_shape.Height),
        			new PointF(_offsetX+_shape.Width-offsetw, _offsetY+0.66f*_shape.Height),
                    new PointF(_offsetX+_shape.Width-offsetw, _offsetY+offseth)
        		};
                graph3.AddPolygon(pts3);
                _graphics.DrawPath(pen, graph3);
                graph3.Dispose();
            }
            DrawText();
            _graphics.Restore(state);
            brush.Dispose();
            graph10.Dispose();
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        /// <summary>
        /// Text area is the front page without its wavy bottom: the same left edge, the two-step
        /// top inset and the narrower width, with height set to 90% of the rectangle less two
        /// steps. For (0, 0, 200, 100) with the offsets above, this is (0, 18.4, 170.4, 71.6).
        /// </summary>
        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y + offseth * 2;
            RectangleF rect1 = new RectangleF(x, y, rectangle.Width - 2 * offsetw, rectangle.Height * 0.9f - 2 * offseth);
            return rect1;
        }
    }
}
