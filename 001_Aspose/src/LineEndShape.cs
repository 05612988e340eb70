/*
 * Draws a shape as one straight line whose ends may be pulled inward to leave room for open
 * arrowheads. The outline handle supplies the arrow kind at each end, and that kind sets the size
 * of the inset. Zero width or zero height picks a vertical or horizontal line, and buci.xau picks
 * which end starts. Sloped lines also store the endpoints actually drawn in buci.xbd and buci.xbe.
 */
using System;
using System.Drawing;

internal class LineEndShape : ShapeBase
{
    internal LineEndShape(RenderContext style, float width, float height, ShapeRenderer2 north)
        : base(style, width, height, north)
    {
    }
    internal override void DrawShape()
    {
        // Nothing is drawn when bera() on the outline handle is true.
        if (!buci.GetRightHandle().bera())
        {
            LinePen pen = BrushFactory2.CreateLinePen(buci.GetRightHandle());

            double offsetTop, offsetbtm;

            double length = buci.GetRightHandle().berj();

            offsetTop = 0d;

            // Only ArrowKind.Open moves the start end, by 0.6 of berj(); every other kind, listed
            // or not, leaves offsetTop at 0, and with berj() = 5 an open start is inset by about
            // 3.
            switch (buci.GetRightHandle().berk())
            {
                case ArrowKind.Triangle:
                case ArrowKind.Stealth:
                    offsetTop = 0d;
                    break;
                case ArrowKind.Open:
                    offsetTop = length * 0.6f;
                    break;
                case ArrowKind.Oval:
                    offsetTop = 0d;
                    break;
                case ArrowKind.Diamond:
                    offsetTop = 0d;
                    break;
            }

            offsetbtm = 0d;

            // The end inset follows the same rule, using the kind from bern().
            switch (buci.GetRightHandle().bern())
            {
                case ArrowKind.Triangle:
                case ArrowKind.Stealth:
                    offsetbtm = 0d;
                    break;
                case ArrowKind.Open:
                    offsetbtm = length * 0.6f;
                    break;
                case ArrowKind.Oval:
                    offsetbtm = 0d;
                    break;
                case ArrowKind.Diamond:
                    offsetbtm = 0d;
                    break;
            }

            // Zero width gives a vertical line through the horizontal centre of the bounds, from
            // the top of GetBounds() down to the bottom of GetRectangle().
            if (buci.GetWidth() == 0)
            {
                RectangleF topR = buci.GetBounds();
                PointF fromPoint = new PointF(topR.X + topR.Width / 2, topR.Y);
                RectangleF bottomR = buci.GetBounds();
                RectangleF bottomtxtRect = buci.GetRectangle();
                PointF toPoint = new PointF(bottomR.X + bottomR.Width / 2, bottomtxtRect.Bottom);
                // For xau 1 or 4 the line runs top to bottom, with the start inset at the top; any
                // other xau runs bottom to top, and the start inset then moves the bottom end.
                if (buci.xau == 1 || buci.xau == 4)
                {
                    fromPoint.Y += (float)offsetTop;
                    toPoint.Y -= (float)offsetbtm;
                    buce.DrawLine(pen, fromPoint, toPoint);
                }
                else
                {
                    toPoint.Y -= (float)offsetTop;
                    fromPoint.Y += (float)offsetbtm;
                    buce.DrawLine(pen, toPoint, fromPoint);
                }
            }
            else if (buci.GetHeight() == 0)
            {
                // Zero height gives a horizontal line at the vertical centre of the bounds, from
                // GetLeft() to GetLeft() + GetWidth().
                float left = buci.GetLeft();
                float top = buci.GetTop();
                RectangleF topE = buci.GetBounds();
                PointF fromPoint = new PointF(left, top + topE.Height / 2);
                float right = buci.GetLeft() + buci.GetWidth();
                float top2 = buci.GetTop();
                RectangleF bottomE = buci.GetBounds();
                PointF toPoint = new PointF(right, top2 + bottomE.Height / 2);
                // xau 1 or 2 draws left to right; otherwise the line runs right to left, and the
                // start inset comes off the right end.
                if (buci.xau == 1 || buci.xau == 2)
                {
                    fromPoint.X += (float)offsetTop;
                    toPoint.X -= (float)offsetbtm;
                    buce.DrawLine(pen, fromPoint, toPoint);
                }
                else
                {
                    toPoint.X -= (float)offsetTop;
                    fromPoint.X += (float)offsetbtm;
                    buce.DrawLine(pen, toPoint, fromPoint);
                }
            }
            else
            {
                // Insets are projected along the diagonal: with width 30 and height 40 the length
                // is 50, so an inset of 10 moves a point 6 across and 8 vertically.
                double v1 = Math.Sqrt(Math.Pow(buci.GetWidth(), 2) + Math.Pow(buci.GetHeight(), 2));

                double topXoff = buci.GetWidth() * offsetTop / v1;
                double topYoff = buci.GetHeight() * offsetTop / v1;

                double bottomXoff = buci.GetWidth() * offsetbtm / v1;
                double bottomYoff = buci.GetHeight() * offsetbtm / v1;

                RectangleF bounds = buci.GetBounds();
                PointF topLeft = new PointF(bounds.X, bounds.Y);
                bounds = buci.GetBounds();
                PointF bottomLeft = new PointF(bounds.X, bounds.Y + buci.GetHeight());
                bounds = buci.GetBounds();
                PointF bottomRight = new PointF(bounds.X + buci.GetWidth(), bounds.Y + buci.GetHeight());
                bounds = buci.GetBounds();
                PointF topRight = new PointF(bounds.X + buci.GetWidth(), bounds.Y);

                // xau 1 runs top-left to bottom-right, 2 bottom-left to top-right, 3 bottom-right
                // to top-left, and any other value top-right to bottom-left; the start moves
                // toward the end by the start inset, and the end moves toward the start by the end
                // inset.
                if (buci.xau == 1)
                {
                    topLeft.X += (float)topXoff;
                    topLeft.Y += (float)topYoff;

                    bottomRight.X -= (float)bottomXoff;
                    bottomRight.Y -= (float)bottomYoff;
                    buce.DrawLine(pen, topLeft, bottomRight);
                    buci.xbd = topLeft;
                    buci.xbe = bottomRight;
                }
                else if (buci.xau == 2)
                {
                    bottomLeft.X += (float)topXoff;
                    bottomLeft.Y -= (float)topYoff;

                    topRight.X -= (float)bottomXoff;
                    topRight.Y += (float)bottomYoff;
                    buce.DrawLine(pen, bottomLeft, topRight);
                    buci.xbd = bottomLeft;
                    buci.xbe = topRight;
                }
                else if (buci.xau == 3)
                {
                    bottomRight.X -= (float)topXoff;
                    bottomRight.Y -= (float)topYoff;

                    topLeft.X += (float)bottomXoff;
                    topLeft.Y += (float)bottomYoff;
                    buce.DrawLine(pen, bottomRight, topLeft);
                    buci.xbd = bottomRight;
                    buci.xbe = topLeft;
                }
                else
                {
                    topRight.X -= (float)topXoff;
                    topRight.Y += (float)topYoff;

                    bottomLeft.X += (float)bottomXoff;
                    bottomLeft.Y -= (float)bottomYoff;
                    buce.DrawLine(pen, topRight, bottomLeft);
                    buci.xbd = topRight;
                    buci.xbe = bottomLeft;
                }
            }
        }
    }
}
