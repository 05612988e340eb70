/*
 * Builds the outline of a double-wave shape. The result is one closed figure whose top and bottom
 * edges are each two S-shaped Bezier segments, with the straight joins between them forming the
 * sides. GetPath derives the wave height and horizontal offset from the geometry adjust values. It
 * picks one of four layouts from the flip flags and the sign of the offset, and it stores the text
 * rectangle between the waves in mTextRect as a side effect. TextRect returns that stored
 * rectangle, and GetConnectionPoints computes four attachment points on its own from a bounding
 * rectangle.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draw Double Wave Shape using DrawingML
    /// </summary>
    internal class ShapeDoubleWaveShape2007 : BaseShape
    {
        /// <summary>
        /// Text area; holds the constructor's full-size rect until GetPath overwrites it.
        /// </summary>
        private RectangleF mTextRect = new RectangleF();

        /// <summary>
        /// create double wave shape.
        /// </summary>
        internal ShapeDoubleWaveShape2007(AbstractGraphics g, float x, float y, ShapeShape2007 shape) : base(g, x, y, shape)
        {
            mTextRect = new RectangleF(x, y, shape.OriginalRect.Width, shape.OriginalRect.Height);
        }

        /// <summary>
        /// Generate the graphics path of the shape
        /// </summary>
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // Ignores the rectangle argument and uses the shape's own position and size.
            float startX = _shape.X;
            float startY = _shape.Y;
            float width = _shape.Width;
            float height = _shape.Height;
            return GetPath(startX, startY, width, height);

        }


        public GraphicsPath GetPath(float startX, float startY, float width, float height)
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            float waveHeight;
            float offset;
            // Both adjust values are needed. With fewer than two, or no geometry, the wave height
            // defaults to 6.52% of the height and the offset to zero; for example, height 100 and
            // width 200 give waveHeight 6.52 and offset 0.
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 1)
                {
                    // Both values are scaled by Proportion. Value 0 sets the wave height as a
                    // share of the height and value 1 sets the offset as a share of the width; the
                    // offset may be negative.
                    waveHeight = System.Convert.ToSingle(_shape.Geometry.AdjustValues[0]) * height / Proportion;
                    offset = System.Convert.ToSingle(_shape.Geometry.AdjustValues[1]) * width / Proportion;
                }
                else
                {
                    waveHeight = 6520f * height / 100000f;
                    offset = 0f * width / 100000f;
                }
            }
            else
            {
                waveHeight = 6520f * height / 100000f;
                offset = 0f * width / 100000f;
            }
            // Each wave spans the width less twice the offset's magnitude. For example, width 200
            // with offset -10 gives 180, leaving a 20-unit shift between the top and bottom waves.
            float waveWidth = width - 2f * System.Math.Abs(offset);
            // Equal flip flags (both set or neither) use the unmirrored layouts; differing flags
            // swap which wave carries the shift.
            if (_shape.IsHorizonalFlipped == _shape.IsVerticalFlipped)
            {
                // For a non-negative offset, the top wave runs from startX to startX + waveWidth
                // and the bottom wave runs back from the right edge to startX + 2|offset|.
                if (offset >= 0f)
                {
                    // Each Bezier starts and ends one waveHeight below the edge, with control
                    // points at -2 and +4 waveHeights, giving one S-curve over half the wave
                    // width. GraphicsPath joins consecutive segments with straight lines, and
                    // those lines form the right side.
                    graphicsPath.AddBezier(startX, startY + waveHeight, startX + waveWidth / 4f, startY - 2f * waveHeight, startX + 1f * waveWidth / 4f, startY + 4f * waveHeight, startX + waveWidth / 2f, startY + waveHeight);
                    graphicsPath.AddBezier(startX + 1f * waveWidth / 2f, startY + waveHeight, startX + 1f * waveWidth / 2f + waveWidth / 4f, startY - 2f * waveHeight, startX + 1f * waveWidth / 2f + 1f * waveWidth / 4f, startY + 4f * waveHeight, startX + waveWidth, startY + waveHeight);
                    graphicsPath.AddBezier(startX + width, startY + height - waveHeight, startX + 2f * System.Math.Abs(offset) + 3f * waveWidth / 4f, startY + height + 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + 3f * waveWidth / 4f, startY + height - 4f * waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 2f, startY + height - waveHeight);
                    graphicsPath.AddBezier(startX + 2f * System.Math.Abs(offset) + waveWidth / 2f, startY + height - waveHeight, startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 4f, startY + height + 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 4f, startY + height - 4f * waveHeight, startX + 2f * System.Math.Abs(offset), startY + height - waveHeight);
                    // Closes the left side, from the last bottom point back to the first top
                    // point.
                    graphicsPath.CloseFigure();
                    // Text sits between the waves, inset by 2 waveHeights at top and bottom:
                    // height 100 with waveHeight 6.52 gives y + 13.04 and height 73.92. The x
                    // matches the top wave's start.
                    mTextRect = new RectangleF(startX, startY + waveHeight * 2f, waveWidth, height - waveHeight * 4f);
                }
                else
                {
                    // For a negative offset, the top wave is shifted right by 2|offset| and the
                    // bottom wave runs back from startX + waveWidth to startX.
                    graphicsPath.AddBezier(startX + 2f * System.Math.Abs(offset), startY + waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 4f, startY - 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 4f, startY + 4f * waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 2f, startY + waveHeight);
                    graphicsPath.AddBezier(startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 2f, startY + waveHeight, startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 2f + waveWidth / 4f, startY - 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 2f + 1f * waveWidth / 4f, startY + 4f * waveHeight, startX + width, startY + waveHeight);
                    graphicsPath.AddBezier(startX + waveWidth, startY + height - waveHeight, startX + 3f * waveWidth / 4f, startY + height + 2f * waveHeight, startX + 3f * waveWidth / 4f, startY + height - 4f * waveHeight, startX + waveWidth / 2f, startY + height - waveHeight);
                    graphicsPath.AddBezier(startX + waveWidth / 2f, startY + height - waveHeight, startX + 1f * waveWidth / 4f, startY + height + 2f * waveHeight, startX + 1f * waveWidth / 4f, startY + height - 4f * waveHeight, startX, startY + height - waveHeight);
                    graphicsPath.CloseFigure();
                    mTextRect = new RectangleF(startX + 2f * System.Math.Abs(offset), startY + waveHeight * 2f, waveWidth, height - waveHeight * 4f);
                }
            }
            else if (offset >= 0f)
            {
                // Flips differ and the offset is non-negative: the top wave runs right to left
                // from the right edge and carries the shift, while the bottom wave runs left to
                // right from startX.
                graphicsPath.AddBezier(startX + width, startY + waveHeight, startX + 2f * System.Math.Abs(offset) + 3f * waveWidth / 4f, startY - 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + 3f * waveWidth / 4f, startY + 4f * waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 2f, startY + waveHeight);
                graphicsPath.AddBezier(startX + 2f * System.Math.Abs(offset) + 1f * waveWidth / 2f, startY + waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 4f, startY - 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 4f, startY + 4f * waveHeight, startX + 2f * System.Math.Abs(offset), startY + waveHeight);
                graphicsPath.AddBezier(startX, startY + height - waveHeight, startX + waveWidth / 4f, startY + height + 2f * waveHeight, startX + waveWidth / 4f, startY + height - 4f * waveHeight, startX + waveWidth / 2f, startY + height - waveHeight);
                graphicsPath.AddBezier(startX + waveWidth / 2f, startY + height - waveHeight, startX + 3f * waveWidth / 4f, startY + height + 2f * waveHeight, startX + 3f * waveWidth / 4f, startY + height - 4f * waveHeight, startX + waveWidth, startY + height - waveHeight);
                graphicsPath.CloseFigure();
                mTextRect = new RectangleF(startX + 2f * System.Math.Abs(offset), startY + waveHeight * 2f, waveWidth, height - waveHeight * 4f);
            }
            else
            {
                // Flips differ and the offset is negative: the top wave runs right to left ending
                // at startX, and the bottom wave carries the 2|offset| shift.
                graphicsPath.AddBezier(startX + waveWidth, startY + waveHeight, startX + 3f * waveWidth / 4f, startY - 2f * waveHeight, startX + 3f * waveWidth / 4f, startY + 4f * waveHeight, startX + waveWidth / 2f, startY + waveHeight);
                graphicsPath.AddBezier(startX + waveWidth / 2f, startY + waveHeight, startX + waveWidth / 4f, startY - 2f * waveHeight, startX + waveWidth / 4f, startY + 4f * waveHeight, startX, startY + waveHeight);
                graphicsPath.AddBezier(startX + 2f * System.Math.Abs(offset), startY + height - waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 4f, startY + height + 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 4f, startY + height - 4f * waveHeight, startX + 2f * System.Math.Abs(offset) + waveWidth / 2f, startY + height - waveHeight);
                graphicsPath.AddBezier(startX + 2f * System.Math.Abs(offset) + waveWidth / 2f, startY + height - waveHeight, startX + 2f * System.Math.Abs(offset) + 3f * waveWidth / 4f, startY + height + 2f * waveHeight, startX + 2f * System.Math.Abs(offset) + 3f * waveWidth / 4f, startY + height - 4f * waveHeight, startX + width, startY + height - waveHeight);
                graphicsPath.CloseFigure();
                mTextRect = new RectangleF(startX, startY + waveHeight * 2f, waveWidth, height - waveHeight * 4f);
            }

            return graphicsPath;
        }

        /// <summary>
        /// Ignores the argument and returns the rectangle stored by the latest GetPath call, or the
        /// constructor's rectangle if none has run.
        /// </summary>
        internal override RectangleF TextRect(RectangleF rectText)
        {
            return mTextRect;
        }

        /// <summary>
        /// get connection point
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
            float waveHeight = height * 0.0652f;
            float offset = 0;
            // Unlike GetPath, the adjust values are used directly as fractions, and only when at
            // least two exist.
            if (geometry != null && geometry.ShapeAdjustValues.Count > 1)
            {
                waveHeight = height * (float)geometry.ShapeAdjustValues[0].Value;
                offset = width * (float)geometry.ShapeAdjustValues[1].Value;
            }

            // Points run top, left, bottom, right, with the top/bottom pair and the left/right
            // pair moved by the offset in opposite directions. For example, (0,0,200,100) with
            // defaults yields (100,6.52), (0,50), (100,93.48) and (200,50).
            PointF[] result = new PointF[4];
            result[0] = new PointF(middleX + offset, y + waveHeight);
            result[1] = new PointF(x + offset, middleY);
            result[2] = new PointF(middleX - offset, bottom - waveHeight);
            result[3] = new PointF(right - offset, middleY);
            return result;
        }
    }
}
