/*
 * Draws a right triangle in one of four orientations chosen by LineDrawType, places the text in a
 * fixed-proportion box near the right angle, and provides six connection points for the
 * bottom-left layout.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRightTriangleShape2007:BaseShape
    {
        internal ShapeRightTriangleShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath gp = new GraphicsPath();
            PointF[] triangle = new PointF[3];
            // The right angle sits at the bottom-left in case 1, top-left in case 2, top-right in
            // case 3 and bottom-right in case 4; other values leave all three points at (0,0). For
            // 100 by 80 with zero offsets, case 1 gives (0,0), (100,80), (0,80).
            switch (_shape.LineDrawType)
            {
                case 1:      
                    triangle[0] = new PointF(_offsetX, _offsetY);
                    triangle[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    triangle[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;
                        
                case 2:
                    triangle[0] = new PointF(_offsetX , _offsetY );
                    triangle[1] = new PointF(rectangle.Width + _offsetX, _offsetY );
                    triangle[2] = new PointF(_offsetX  , rectangle.Height + _offsetY );
                    break;
                case 3:
                    triangle[0] = new PointF(_offsetX , _offsetY );
                    triangle[1] = new PointF(rectangle.Width + _offsetX , _offsetY );
                    triangle[2] = new PointF(rectangle.Width + _offsetX , rectangle.Height + _offsetY + 0.0f );
                break;
                case 4 : 
                    triangle[0] = new PointF(rectangle.Width + _offsetX , _offsetY );
                    triangle[1] = new PointF(rectangle.Width + _offsetX , rectangle.Height + _offsetY + 0.0f );
                    triangle[2] = new PointF(_offsetX , rectangle.Height + _offsetY );
                    break;
            }
            // The three edges are added in vertex order and then closed.
            gp.AddLine(triangle[0], triangle[1]);
            gp.AddLine(triangle[1], triangle[2]);
            gp.AddLine(triangle[2], triangle[0]);
            gp.CloseFigure();
            return gp;
        }
        internal override RectangleF TextRect(RectangleF rectText)
        {
            PointF[] triangle = new PointF[3];
            // Sizes come from the shape's own dimensions and positions from _offsetX/_offsetY. The
            // incoming rectText's position and size are replaced, and base.TextRect is not
            // applied.
            RectangleF br = new RectangleF(_x, _y, _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            // Every case gives a box half the width and 30% of the height. Its origin moves by 10%
            // or 40% of the width and by 10% or 60% of the height, toward the right-angle corner.
            // For 100 by 80 in case 1, the box is at (10,48) from the offsets with a size of 50 by
            // 24. Any other value returns rectText unchanged.
            switch (_shape.LineDrawType)
            {
                case 1:       
                    triangle[0] = new PointF(_offsetX, _offsetY);
                    triangle[1] = new PointF(br.Width + _offsetX, br.Height + _offsetY);
                    triangle[2] = new PointF(_offsetX, br.Height + _offsetY);
                    rectText.X = triangle[0].X + br.Width * 0.10f;
                    rectText.Y = triangle[0].Y + br.Height * 0.6f;
                    rectText.Width = br.Width * 0.5f;
                    rectText.Height = br.Height * 0.3f;
                    break;
                case 2:                      
                    triangle[0] = new PointF(_offsetX, _offsetY);
                    triangle[1] = new PointF(br.Width + _offsetX, _offsetY);
                    triangle[2] = new PointF(_offsetX, br.Height + _offsetY);
                    rectText.X = triangle[0].X + br.Width * 0.1f;
                    rectText.Y = triangle[0].Y + br.Height * 0.1f;
                    rectText.Width = br.Width * 0.5f;
                    rectText.Height = br.Height * 0.3f;
                    break;
                case 3:
                    triangle[0] = new PointF(_offsetX, _offsetY);
                    triangle[1] = new PointF(br.Width + _offsetX, _offsetY);
                    triangle[2] = new PointF(br.Width + _offsetX, br.Height + _offsetY + 0.0f);
                    rectText.X = triangle[0].X + br.Width * 0.4f;
                    rectText.Y = triangle[0].Y + br.Height * 0.1f;
                    rectText.Width = br.Width * 0.5f;
                    rectText.Height = br.Height * 0.3f;
                    break;
                case 4:
                    triangle[0] = new PointF(br.Width + _offsetX, _offsetY);
                    triangle[1] = new PointF(br.Width + _offsetX, br.Height + _offsetY + 0.0f);
                    triangle[2] = new PointF(_offsetX, br.Height + _offsetY);
                    rectText.X = triangle[2].X + br.Width * 0.4f;
                    rectText.Y = triangle[0].Y + br.Height * 0.6f;
                    rectText.Width = br.Width * 0.5f;
                    rectText.Height = br.Height * 0.3f;
                    break;
            }

            return rectText;
        }
        internal static PointF[] GetConnectionPoints(RectangleF r)
        {
            float x1 = r.X;
            float y1 = r.Y;
            float x2 = r.X + r.Width;
            float y2 = r.Y + r.Height;

            float cx = x1 + r.Width / 2;
            float cy = y1 + r.Height / 2;

            // The points are the three corners of the case 1 layout (top-left, bottom-left,
            // bottom-right), the midpoints of its two legs, and the centre, which is the midpoint
            // of the hypotenuse. They do not change with LineDrawType. For 100 by 80 at the origin
            // they are (0,0), (0,40), (0,80), (50,80), (100,80), (50,40).
            PointF[] pPts = new PointF[6];
            pPts[0] = new PointF(x1, y1);
            pPts[1] = new PointF(x1, cy);
            pPts[2] = new PointF(x1, y2);
            pPts[3] = new PointF(cx, y2);
            pPts[4] = new PointF(x2, y2);
            pPts[5] = new PointF(cx, cy);
            return pPts;
        }
    }
}
