/*
 * Renders a rectangular callout with a triangular tail. GenerateGraphs turns the shape's first two
 * adjust values into a tail tip position and builds two paths: the callout outline (body plus
 * tail) and the body rectangle alone. GenerateRoundedGraph keeps the outline for drawing and
 * stores the bounds of the body path in mTextRect, which DrawText then uses as the text area,
 * mirroring it horizontally for broken or curved line types. GetConnectionPoints separately
 * returns the four edge midpoints and the tail tip for connectors.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRectangularCalloutShape2007 : BaseShape
    {
        /// <summary>
        /// Text area. The constructor sets it to the draw origin with the shape's original size,
        /// and GenerateRoundedGraph replaces it with the body bounds; if GenerateRoundedGraph never
        /// runs, DrawText uses the constructor's value.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();
        internal ShapeRectangularCalloutShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape)
            : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // GenerateGraphs always returns two paths, so the branch below runs on every call from
            // here.
            GraphicsPath[] paths = GenerateGraphs(_shape, rectangle);
            if (paths.Length > 1)
            {
                // Only the bounds of the body path are kept. The path is disposed right away,
                // while paths[0] is returned, so the caller owns it.
                mTextRect = PalDrawingUtil.GetGraphicsPathBounds(paths[1]);
                paths[1].Dispose();
            }
            return paths[0];
        }

        internal static GraphicsPath[] GenerateGraphs(BaseShapeDrawing drawingShape, RectangleF rectangle)
        {
            GraphicsPath[] graphicsPaths = new GraphicsPath[2];
            GraphicsPath path = graphicsPaths[0] = new GraphicsPath();
            GraphicsPath path2 = graphicsPaths[1] = new GraphicsPath();

            float RectWidth = 0;
            float RectHeight = 0;
            float AdjValue1 = 0;
            float AdjValue2 = 0;
            // Polygon vertices: the tail tip, the two points where the tail meets a body edge, and
            // the four body corners, in outline order.
            PointF[] points = new PointF[7];
            float proportion = ShapeUtil.GetProportion(drawingShape.Is03);

            // Both adjust values come from the geometry only when it has at least two; otherwise
            // the same built-in defaults are used as when there is no geometry.
            if (drawingShape.Geometry != null)
            {
                if (drawingShape.Geometry.AdjustValues.Count > 1)
                {
                    AdjValue1 = Convert.ToSingle(drawingShape.Geometry.AdjustValues[0]);
                    AdjValue2 = Convert.ToSingle(drawingShape.Geometry.AdjustValues[1]);
                }
                else
                {
                    AdjValue1 = -20473;
                    AdjValue2 = 61957;
                }
            }
            else
            {
                AdjValue1 = -20473;
                AdjValue2 = 61957;
            }

            // These are the tip's offsets from the body's top-left corner: half the size plus the
            // scaled adjust value. For example, with width 100 and |AdjValue1/proportion| = 0.2,
            // RectWidth = 50 + 20 = 70.
            RectWidth = rectangle.Width / 2 + rectangle.Width * Math.Abs(AdjValue1 / proportion);
            RectHeight = rectangle.Height / 2 + rectangle.Height * Math.Abs(AdjValue2 / proportion);

            // If the tip lies within the body, for example when both adjust values are zero
            // (offsets W/2 and H/2), there is no tail and both paths are just the rectangle.
            if (RectWidth <= rectangle.Width && RectHeight <= rectangle.Height)
            {
                path.AddRectangle(rectangle);
                path2.AddRectangle(rectangle);
                return graphicsPaths;
            }

            // atan(W/H) in degrees, so 90 - defaultAngle equals atan(H/W), the slope of the body's
            // diagonal. These values split the full circle into eight sectors, one for each body
            // edge half.
            float defaultAngle = (float)(Math.Atan(rectangle.Width / rectangle.Height) * 180 / Math.PI);
            float RectAngle = 0;
            // The adjust value signs pick the quadrant, with y growing downward: 0 points right,
            // 90 down, 180 left, 270 up. For example, W=100, H=50, offsets 70 and 60, both signs
            // positive: RectAngle = atan(60/70) ≈ 40.6, above 90 - defaultAngle ≈ 26.6, so the
            // bottom-edge branch is taken.
            if (AdjValue1 > 0 && AdjValue2 > 0)
            {
                RectAngle = (float)(Math.Atan(RectHeight / RectWidth) * 180 / Math.PI);
            }
            else if (AdjValue1 <= 0 && AdjValue2 > 0)
            {
                RectAngle = 180 - (float)(Math.Atan(RectHeight / RectWidth) * 180 / Math.PI);
            }
            else if (AdjValue1 < 0 && AdjValue2 <= 0)
            {
                RectAngle = 180 + (float)(Math.Atan(RectHeight / RectWidth) * 180 / Math.PI);
            }
            else
            {
                RectAngle = 360 - (float)(Math.Atan(RectHeight / RectWidth) * 180 / Math.PI);
            }

            if (RectAngle >= 0 && RectAngle <= 90 - defaultAngle)
            {
                // Tip is right of the diagonal, so the tail leaves the right edge between 58% and
                // 83% of its height.
                points[0] = new PointF(rectangle.X + RectWidth, rectangle.Y + RectHeight);
                points[1] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height * 0.83f);
                points[2] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                points[3] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
                points[4] = new PointF(rectangle.X, rectangle.Y);
                points[5] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                points[6] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height * 0.58f);
                // In every branch path2 is the whole input rectangle (top-left corner to
                // bottom-right corner), so the text area never includes the tail.
                path2.AddRectangle(new RectangleF(points[4].X, points[4].Y, points[2].X - points[4].X, points[2].Y - points[4].Y));
            }
            else if (RectAngle >= (90 - defaultAngle) && RectAngle <= 90)
            {
                // Tail leaves the bottom edge between 58% and 83% of the width; the tip is right
                // of the center.
                points[0] = new PointF(rectangle.X + RectWidth, rectangle.Y + RectHeight);
                points[1] = new PointF(rectangle.X + rectangle.Width * 0.58f, rectangle.Y + rectangle.Height);
                points[2] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
                points[3] = new PointF(rectangle.X, rectangle.Y);
                points[4] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                points[5] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                points[6] = new PointF(rectangle.X + rectangle.Width * 0.83f, rectangle.Y + rectangle.Height);
                path2.AddRectangle(new RectangleF(points[3].X, points[3].Y, points[5].X - points[3].X, points[5].Y - points[3].Y));
            }
            else if (RectAngle > 90 && RectAngle <= 90 + defaultAngle)
            {
                // Negative horizontal adjust value: the tip is mirrored left of the center, and
                // the tail leaves the bottom edge between 17% and 42% of the width.
                points[0] = new PointF(rectangle.X + rectangle.Width - RectWidth, RectHeight + rectangle.Y);
                points[1] = new PointF(0.17f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                points[2] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                points[3] = new PointF(rectangle.X, rectangle.Y);
                points[4] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                points[5] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                points[6] = new PointF(0.42f * rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                path2.AddRectangle(new RectangleF(points[3].X, points[3].Y, points[5].X - points[3].X, points[5].Y - points[3].Y));
            }
            else if (RectAngle >= (90 + defaultAngle) && RectAngle <= 180)
            {
                // Tail leaves the left edge between 58% and 83% of the height; spaceWidth is how
                // far the tip lies beyond the body's width.
                float spaceWidth = RectWidth - rectangle.Width;
                points[0] = new PointF(rectangle.X - spaceWidth, rectangle.Y + RectHeight);
                points[1] = new PointF(rectangle.X, rectangle.Height * 0.58f + rectangle.Y);
                points[2] = new PointF(rectangle.X, rectangle.Y);
                points[3] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                points[4] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                points[5] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                points[6] = new PointF(rectangle.X, rectangle.Height * 0.83f + rectangle.Y);
                path2.AddRectangle(new RectangleF(points[2].X, points[2].Y, points[4].X - points[2].X, points[4].Y - points[2].Y));
            }
            else if (RectAngle > 180 && RectAngle <= 180 + (90 - defaultAngle))
            {

                // Tail leaves the left edge between 17% and 42% of the height; the tip is mirrored
                // above the center.
                float spaceWidth = RectWidth - rectangle.Width;
                points[0] = new PointF(rectangle.X - spaceWidth, rectangle.Height - RectHeight + rectangle.Y);
                points[1] = new PointF(rectangle.X, rectangle.Height * 0.17f + rectangle.Y);
                points[2] = new PointF(rectangle.X, rectangle.Y);
                points[3] = new PointF(rectangle.X + rectangle.Width, rectangle.Y);
                points[4] = new PointF(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
                points[5] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                points[6] = new PointF(rectangle.X, rectangle.Height * 0.42f + rectangle.Y);
                path2.AddRectangle(new RectangleF(points[2].X, points[2].Y, points[4].X - points[2].X, points[4].Y - points[2].Y));
            }
            else if (RectAngle >= 180 + (90 - defaultAngle) && RectAngle <= 270)
            {
                float spaceHeight = RectHeight - rectangle.Height;
                // Tail leaves the top edge between 17% and 42% of the width; spaceHeight is how
                // far the tip lies beyond the body's height, placed above the top.
                points[0] = new PointF(rectangle.X + rectangle.Width - RectWidth, rectangle.Y - spaceHeight);
                points[1] = new PointF(0.42f * rectangle.Width + rectangle.X, rectangle.Y);
                points[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                points[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Y + rectangle.Height);
                points[4] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
                points[5] = new PointF(rectangle.X, rectangle.Y);
                points[6] = new PointF(rectangle.Width * 0.17f + rectangle.X, rectangle.Y);
                path2.AddRectangle(new RectangleF(points[5].X, points[5].Y, points[3].X - points[5].X, points[3].Y - points[5].Y));
            }
            else if (RectAngle > 270 && RectAngle <= 270 + defaultAngle)
            {
                float spaceHeight = RectHeight - rectangle.Height;
                // Tail leaves the top edge between 58% and 83% of the width, with the tip right of
                // the center.
                points[0] = new PointF(rectangle.X + RectWidth, rectangle.Y - spaceHeight);
                points[1] = new PointF(0.83f * rectangle.Width + rectangle.X, rectangle.Y);
                points[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                points[3] = new PointF(rectangle.Width + rectangle.X, rectangle.Y + rectangle.Height);
                points[4] = new PointF(rectangle.X, rectangle.Y + rectangle.Height);
                points[5] = new PointF(rectangle.X, rectangle.Y);
                points[6] = new PointF(0.58f * rectangle.Width + rectangle.X, rectangle.Y);
                path2.AddRectangle(new RectangleF(points[5].X, points[5].Y, points[3].X - points[5].X, points[3].Y - points[5].Y));
            }
            else if (RectAngle >= 270 + defaultAngle && RectAngle <= 360)
            {
                float spaceWidth = RectWidth - rectangle.Width;
                // Tail leaves the right edge between 17% and 42% of the height, with the tip above
                // the center.
                points[0] = new PointF(rectangle.X + RectWidth, rectangle.Y + rectangle.Height - RectHeight);
                points[1] = new PointF(rectangle.Width + rectangle.X, 0.42f * rectangle.Height + rectangle.Y);
                points[2] = new PointF(rectangle.Width + rectangle.X, rectangle.Height + rectangle.Y);
                points[3] = new PointF(rectangle.X, rectangle.Height + rectangle.Y);
                points[4] = new PointF(rectangle.X, rectangle.Y);
                points[5] = new PointF(rectangle.Width + rectangle.X, rectangle.Y);
                points[6] = new PointF(rectangle.Width + rectangle.X, rectangle.Height * 0.17f + rectangle.Y);
                path2.AddRectangle(new RectangleF(points[4].X, points[4].Y, points[2].X - points[4].X, points[2].Y - points[4].Y));
            }
            // The seven points trace the tip, the tail's base on one edge, the four corners, and
            // the tail's base again, forming one closed outline.
            path.AddPolygon(points);
            path.CloseFigure();
            return graphicsPaths;
        }

        internal override void DrawText()
        {
            // For Broken and Curve line types the text is mirrored horizontally before drawing.
            switch (_shape.LineDrawType)
            {
                case Aspose.Cells.Drawing.LineDrawType.Broken:
                case Aspose.Cells.Drawing.LineDrawType.Curve:
                    float centerX = mTextRect.X + mTextRect.Width / 2;
                    // Maps x to 2*centerX - x, reflecting about the vertical line through the text
                    // area's center, so the text stays inside mTextRect.
                    Matrix matrix = new Matrix(-1, 0, 0, 1, centerX * 2, 0);
                    _graphics.MultiplyTransform(matrix);
                    break;
            }
            base.DrawText(mTextRect);
        }

        internal static PointF[] GetConnectionPoints(RectangleF r, Aspose.Cells.Drawing.Geometry geometry)
        {
            float width = r.Width;
            float height = r.Height;
            float left = r.X;
            float top = r.Y;
            float right = r.X + width;
            float bottom = r.Y + height;
            float cx = left + width / 2;
            float cy = top + height / 2;
            // Default tip offsets from the center as fractions of the size. For example, width 100
            // and height 50 give adjX = -20.473 and adjY ≈ 30.98.
            float adjX = width * -0.20473f;
            float adjY = height * 0.61957f;

            // Both shape adjust values are needed; each is used directly as a fraction of width or
            // height.
            if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
            {
                adjX = (float)(width * (float)geometry.ShapeAdjustValues[0].Value);
                adjY = (float)(height * (float)geometry.ShapeAdjustValues[1].Value);
            }

            PointF[] points = new PointF[5];
            // Connection points in order: top, left, bottom and right edge midpoints, then the
            // tail tip.
            points[0] = new PointF(cx, top);
            points[1] = new PointF(left, cy);
            points[2] = new PointF(cx, bottom);
            points[3] = new PointF(right, cy);
            points[4] = new PointF(cx + adjX, cy + adjY);
            return points;
        }


    }
}
