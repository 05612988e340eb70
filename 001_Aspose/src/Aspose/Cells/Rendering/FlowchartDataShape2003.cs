/*
 * Renders a parallelogram flowchart shape. GenerateRoundedGraph builds a four-point polygon whose
 * slant direction depends on the shape's LineDrawType. DrawText narrows the text rectangle before
 * handing it to the base class. The outline and the text inset both take their size from the same
 * static ratio, so the cut-in of the slanted sides always equals the text margin.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells;
    using Aspose.Cells.Drawing;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class FlowchartDataShape2003 : BaseShape
    {
        /// <summary>
        /// Fraction of the width that each slanted side cuts in. The outline and the text inset
        /// both use it.
        /// </summary>
        private static float m_RatioForSpWidth = 0.2f;

        internal FlowchartDataShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) : base(g, x, y, shape)
        {
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float x = rectangle.X;
            float y = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            PointF[] points = new PointF[4];
            // Horizontal run of each slanted side. With width 100 this is 20, which gives a top
            // edge from (20,0) to (100,0) and a bottom edge from (0,h) to (80,h) for types 1 and 3
            // at zero offset.
            float num5 = m_RatioForSpWidth * rectangle.Width;
            switch (this._shape.LineDrawType)
            {
                case 1:
                case 3:
                    // Vertices are placed from _offsetX and _offsetY, not from rectangle.X and
                    // rectangle.Y.
                    points[0] = new PointF(num5 + this._offsetX, this._offsetY);
                    points[1] = new PointF(rectangle.Width + this._offsetX, this._offsetY);
                    points[2] = new PointF((rectangle.Width - num5) + this._offsetX, rectangle.Height + this._offsetY);
                    points[3] = new PointF(this._offsetX, rectangle.Height + this._offsetY);
                    break;

                case 2:
                case 4:
                    points[0] = new PointF(this._offsetX, this._offsetY);
                    points[1] = new PointF((rectangle.Width - num5) + this._offsetX, this._offsetY);
                    points[2] = new PointF(rectangle.Width + this._offsetX, rectangle.Height + this._offsetY);
                    points[3] = new PointF(num5 + this._offsetX, rectangle.Height + this._offsetY);
                    break;
            }
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(points);
            return path;
        }

        internal override void DrawText(RectangleF rectText)
        {
            rectText = this.GetInnerRect(rectText);
            base.DrawText(rectText);
        }

        private RectangleF GetInnerRect(RectangleF rectangle)
        {
            // Trims 20% from each side. A 100-wide rectangle at X 0 gives a box from 20 to 80,
            // which stays inside both slanted edges at every height.
            float num = m_RatioForSpWidth * rectangle.Width;
            float x = rectangle.X + num;
            return new RectangleF(x, rectangle.Y, rectangle.Width - (num * 2f), rectangle.Height);
        }
    }
}
