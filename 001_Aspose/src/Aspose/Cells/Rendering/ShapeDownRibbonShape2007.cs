/*
 * Draws a down-ribbon shape from five closed paths produced by GetPath: a rounded centre band, two
 * notched end tails and two small fold pieces. The constructor sets the shape's rotation from its
 * vertical flip flag. DrawShapeGraph builds all five paths, fills the band and tails with the fill
 * brush and the folds with the shadow brush, outlines all five, then draws the text. GetPath
 * recomputes the fold height and band half-width into fields on every call, but only the band call
 * stores the text rectangle that DrawText later uses. GetConnectionPoints is static and works from
 * a bounding rectangle alone.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draw Down Ribbon Shape using DrawingML
    /// </summary>
    internal class ShapeDownRibbonShape2007 : BaseShape
    {
        /// <summary>
        /// Half the width of the centre band; every GetPath call recomputes it.
        /// </summary>
        private float m_width = 0;

        /// <summary>
        /// Height of the fold strip at the top; every GetPath call recomputes it.
        /// </summary>
        private float m_height = 0;

        /// <summary>
        /// Text area; starts at the full shape size and becomes the band interior once GetPath runs
        /// with sign 0.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();

        /// <summary>
        /// create graphics path for Down-Ribbon shape.
        /// </summary>
        internal ShapeDownRibbonShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
            // Overwrites any existing rotation on the shared shape object: 180 when not vertically
            // flipped, 0 when it is.
            if (!_shape.IsVerticalFlipped)
            {
                _shape.Rotation = 180;
            }
            else
            {
                _shape.Rotation = 0;
            }
        }

        /// <summary>
        /// Draw shape.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            float startX = _shape.X;
            float startY = _shape.Y;
            float width = _shape.Width;
            float height = _shape.Height;
            // Gives the brushes their bounds only; each ribbon part has its own path.
            RectangleF rectangle = new RectangleF(startX, startY, width, height);
            GraphicsPath graphicsPath = new GraphicsPath();
            graphicsPath.AddRectangle(rectangle);
            System.Drawing.Brush fillBrush = UtilShape2007.GetFillBrush(_shape.Fill, graphicsPath);
            System.Drawing.Brush shadowFillBrush = UtilShape2007.GetShadowFillBrush(_shape.Fill, graphicsPath);
            var pen = UtilShape2007.GetPen(_shape.Line);
            // Sign 0 is the band, 1 and 2 are the left and right tails, and 3 and 4 are the left
            // and right folds. The sign 0 call also sets mTextRect for DrawText.
            GraphicsPath path = GetPath(startX, startY, width, height, 0);
            GraphicsPath path2 = GetPath(startX, startY, width, height, 1);
            GraphicsPath path3 = GetPath(startX, startY, width, height, 2);
            GraphicsPath path4 = GetPath(startX, startY, width, height, 3);
            GraphicsPath path5 = GetPath(startX, startY, width, height, 4);
            if (!_shape.Fill.IsNoFill)
            {
                // The band is filled first, then the tails, then the folds, so later fills paint
                // over earlier ones where they overlap; the folds use the shadow brush.
                _graphics.FillPath(fillBrush, path);
                _graphics.FillPath(fillBrush, path2);
                _graphics.FillPath(fillBrush, path3);
                _graphics.FillPath(shadowFillBrush, path4);
                _graphics.FillPath(shadowFillBrush, path5);
            }

            // All outlines are stroked after all fills, so no fill covers an outline.
            if (!_shape.Line.IsNoLine)
            {
                _graphics.DrawPath(pen, path);
                _graphics.DrawPath(pen, path2);
                _graphics.DrawPath(pen, path3);
                _graphics.DrawPath(pen, path4);
                _graphics.DrawPath(pen, path5);
            }

            DrawText();
            graphicsPath.Dispose();
            path.Dispose();
            path2.Dispose();
            path3.Dispose();
            path4.Dispose();
            path5.Dispose();
            fillBrush.Dispose();
            shadowFillBrush.Dispose();
            pen.Dispose();
        }

        public GraphicsPath GetPath(float startX, float startY, float width, float height, int sign)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // Both values come from _shape's size, not from the width and height
                    // arguments; DrawShapeGraph passes that same size, so they match there. Fold
                    // height is adjust value 0 over Proportion times the height, and band
                    // half-width is adjust value 1 over Proportion times half the width.
                    m_height = _shape.Height * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0]) / Proportion;
                    m_width = _shape.Width / 2f * System.Convert.ToSingle(_shape.Geometry.AdjustValues[1]) / Proportion;
                }
                else
                {
                    // With fewer than two adjust values, or no geometry, the defaults 16667 and
                    // 50000 are used, scaled by Proportion.
                    m_height = _shape.Height * 16667f / Proportion;
                    m_width = _shape.Width / 2f * 50000f / Proportion;
                }
            }
            else
            {
                m_height = _shape.Height * 16667f / Proportion;
                m_width = _shape.Width / 2f * 50000f / Proportion;
            }

            // Example: width 200, height 120 and adjust ratios 1/6 and 0.5 give m_height 20,
            // m_width 50, tailWidth 50, bodyHeight 100 and foldHeight 20; foldHeight always equals
            // m_height.
            float tailWidth = width / 2f - m_width;
            float bodyHeight = height - m_height;
            float foldHeight = height - bodyHeight;
            // Band: a rectangle from tailWidth to width - tailWidth and from foldHeight to the
            // bottom, with corners rounded by arcs 0.0555 of the width wide and half the fold
            // high.
            if (sign == 0)
            {
                graphicsPath.AddArc(startX + tailWidth, startY + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 180f, -90f);
                graphicsPath.AddLine(startX + tailWidth + 0.0277f * width, startY + foldHeight, startX + width - 0.0277f * width - tailWidth, startY + foldHeight);
                graphicsPath.AddArc(startX + 0.9445f * width - tailWidth, startY + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, -90f);
                graphicsPath.AddLine(startX + width - tailWidth, startY + 3f * foldHeight / 4f, startX + width - tailWidth, startY + height - foldHeight / 4f);
                graphicsPath.AddArc(startX + width - 0.0555f * width - tailWidth, startY + height - foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 0f, 90f);
                graphicsPath.AddLine(startX + width - tailWidth - 0.0277f * width, startY + height, startX + tailWidth + 0.0277f * width, startY + height);
                graphicsPath.AddArc(startX + tailWidth, startY + height - foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, 90f);
                graphicsPath.CloseFigure();
                // With the example numbers this is (startX + 50, startY + 20, 100, 100), the
                // band's full interior.
                mTextRect = new RectangleF(startX + tailWidth, startY + foldHeight, width - 2f * tailWidth, bodyHeight);
            }
            else if (sign == 1)
            {
                // Left tail: it starts at the left edge at bodyHeight, runs in to the band edge
                // and up, curls over the top through two arcs, and returns along the top to the
                // left edge. It then cuts in to a notch at 12.5% of the width and half the body
                // height.
                graphicsPath.AddLine(startX, startY + height - foldHeight, startX + tailWidth, startY + height - foldHeight);
                graphicsPath.AddLine(startX + tailWidth, startY + height - foldHeight, startX + tailWidth, startY + 3f * foldHeight / 4f);
                graphicsPath.AddArc(startX + tailWidth, startY + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 180f, 90f);
                graphicsPath.AddLine(startX + tailWidth + 0.0277f * width, startY + foldHeight / 2f, startX + tailWidth + 0.1f * width, startY + foldHeight / 2f);
                graphicsPath.AddArc(startX + tailWidth + 0.07225f * width, startY, 0.0555f * width, foldHeight / 2f, 90f, -180f);
                graphicsPath.AddLine(startX + tailWidth + 0.1f * width, startY, startX, startY);
                graphicsPath.AddLine(startX, startY, startX + 0.125f * width, startY + bodyHeight / 2f);
                graphicsPath.CloseFigure();
            }
            else if (sign == 2)
            {
                // Right tail: the mirror of sign 1, with its notch at 87.5% of the width.
                graphicsPath.AddLine(startX + width, startY + height - foldHeight, startX + width - tailWidth, startY + height - foldHeight);
                graphicsPath.AddLine(startX + width - tailWidth, startY + height - foldHeight, startX + width - tailWidth, startY + 3f * foldHeight / 4f);
                graphicsPath.AddArc(startX + 0.9445f * width - tailWidth, startY + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 0f, -90f);
                graphicsPath.AddLine(startX + 0.97225f * width - tailWidth, startY + foldHeight / 2f, startX + 0.89995f * width - tailWidth, startY + foldHeight / 2f);
                graphicsPath.AddArc(startX + 0.8722f * width - tailWidth, startY, 0.0555f * width, foldHeight / 2f, 90f, 180f);
                graphicsPath.AddLine(startX + 0.89995f * width - tailWidth, startY, startX + width, startY);
                graphicsPath.AddLine(startX + width, startY, startX + 0.875f * width, startY + bodyHeight / 2f);
                graphicsPath.CloseFigure();
            }
            else if (sign == 3)
            {
                // Left fold: the small piece at the top of the left band edge, beside the tail's
                // curl.
                graphicsPath.AddArc(startX + tailWidth, startY + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, 180f);
                graphicsPath.AddLine(startX + tailWidth + 0.0277f * width, startY + foldHeight / 2f, startX + tailWidth + 0.1f * width, startY + foldHeight / 2f);
                graphicsPath.AddArc(startX + tailWidth + 0.07225f * width, startY, 0.0555f * width, foldHeight / 2f, 90f, -90f);
                graphicsPath.AddLine(startX + tailWidth + 0.12775f * width, startY + foldHeight / 4f, startX + tailWidth + 0.12775f * width, startY + foldHeight);
                graphicsPath.CloseFigure();
            }
            else
            {
                // Any sign other than 0 to 3 gives the right fold.
                graphicsPath.AddArc(startX + 0.9445f * width - tailWidth, startY + foldHeight / 2f, 0.0555f * width, foldHeight / 2f, 90f, -180f);
                graphicsPath.AddLine(startX + 0.97225f * width - tailWidth, startY + foldHeight / 2f, startX + 0.89995f * width - tailWidth, startY + foldHeight / 2f);
                graphicsPath.AddArc(startX + 0.8722f * width - tailWidth, startY, 0.0555f * width, foldHeight / 2f, 90f, 90f);
                graphicsPath.AddLine(startX + 0.8722f * width - tailWidth, startY + foldHeight / 4f, startX + 0.8722f * width - tailWidth, startY + foldHeight);
                graphicsPath.CloseFigure();
            }

            return graphicsPath;
        }

        /// <summary>
        /// Get connection points
        /// </summary>
        internal static PointF[] GetConnectionPoints(RectangleF r, Geometry geometry)
        {
            float width = r.Width;
            float height = r.Height;
            float x = r.X;
            float y = r.Y;
            float right = r.X + width;
            float bottom = r.Y + height;
            float middleX = x + width / 2;
            float middleY = y + height / 2;
            float foldHeight = height * 0.16667f;
            // Only one adjust value is needed here, and it is used directly as a fraction; the
            // default is 0.16667 of the height.
            if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
            {
                foldHeight = height * (float)geometry.ShapeAdjustValues[0].Value;
            }

            // Points are the top centre at the fold, the left and right points 12.77% in from each
            // side halfway down the body, and the bottom centre. For example, (0,0,200,120) with
            // the default gives about (100,20), (25.54,50), (100,120) and (174.46,50).
            PointF[] result = new PointF[4];
            result[0] = new PointF(middleX, y + foldHeight);
            result[1] = new PointF(x + 0.1277f * width, y + (height - foldHeight) / 2);
            result[2] = new PointF(middleX, bottom);
            result[3] = new PointF(right - 0.1277f * width, result[1].Y);
            return result;
        }

        /// <summary>
        /// Draw Text
        /// </summary>
        internal override void DrawText()
        {
            // Uses the band interior from the last GetPath call with sign 0, or the constructor's
            // full-size rect if none has run.
            DrawText(mTextRect);
        }
    }
}
