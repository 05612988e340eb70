/*
 * Draws a group of legacy drawing shapes as BaseShape subclasses, and each class takes one of two
 * routes. Some override GenerateRoundedGraph and return a GDI+ GraphicsPath outline built from the
 * shape's size, its LineDrawType and its first adjust value. Others override DrawShapeGraph and
 * paint the shape themselves. The bracket, sun and bent-arrow classes copy the adjust values into
 * an instance array and hand static vertex, segment, formula, text-rectangle and connection
 * tables, written on a 21600-unit grid, to AutoShapeImp, then draw through AutoShape. Every
 * DrawShapeGraph here saves the graphics state, turns on anti-aliasing, draws, calls DrawText and
 * restores the state, so the text is drawn under the same smoothing.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Right bracket drawn through the table-driven AutoShape route; between draws only the first
    /// adjust value changes, and all other geometry comes from the static tables below.
    /// </summary>
    internal class ShapeRightBracketShape2003 : BaseShape
    {
        /// <summary>
        /// Equals int.MinValue. It is passed to AutoShapeImp twice, and offsets from it (marker + 1
        /// to marker + 4) stand in the vertex and text-rectangle tables next to plain grid
        /// coordinates.
        /// </summary>
        internal const int marker = (int)(-2147483648); //unchecked equivalent
        /// <summary>
        /// An instance field rather than a static one, because DrawShapeGraph replaces it on every
        /// call with either the shape's first adjust value or 1800, and each bracket object keeps
        /// its own copy.
        /// </summary>
        private int[] mso_sptDefault1800 = { 1800 };
        /// <summary>
        /// Vertex list on the 0 to 21600 grid. The same eight points appear twice, and the first
        /// run ends with an extra (0,0). The four points on the right edge (x 21600) take their y
        /// from marker offsets instead of constants.
        /// </summary>
        static Point[] mso_sptRightBracketVert = new Point[]{
                                                                                                            new Point(0, 0),
                                                                                                            new Point(10800, 0),
                                                                                                            new Point(21600, marker + 3),
                                                                                                            new Point(21600, marker + 1),
                                                                                                            new Point(21600, marker + 2),
                                                                                                            new Point(21600, marker + 4),
                                                                                                            new Point(10800, 21600),
                                                                                                            new Point(0, 21600),
                                                                                                            new Point(0, 0),
                                                                                                            new Point(0, 0),
                                                                                                            new Point(10800, 0),
                                                                                                            new Point(21600, marker + 3),
                                                                                                            new Point(21600, marker + 1),
                                                                                                            new Point(21600, marker + 2),
                                                                                                            new Point(21600, marker + 4),
                                                                                                            new Point(10800, 21600),
                                                                                                            new Point(0, 21600)
                                                                                                        };
        static ushort[] mso_sptBracketSegm = new ushort[]
                                                                                    {
                                                                                        0x2001, 0x0001, 0x2001, 0x0001, 0x6000, 0x8014,
                                                                                        0x2001, 0x0001, 0x2001, 0x8000
                                                                                    };
        /// <summary>
        /// Three connection points in grid units: the top-left corner, the bottom-left corner and
        /// the middle of the right edge.
        /// </summary>
        static Point[] mso_sptRightBracketConnectionPoints = new Point[]{                                                         
                                                                         new Point (0 , 0),                                                         
                                                                         new Point (0 , 21600),
                                                                         new Point (21600 , 10800),
                                                                                                                 
                                                                             };
        static ShapeCalculationData[] mso_sptBracketCalc = new ShapeCalculationData[]
                                                                               {
                                                                                   new ShapeCalculationData (0x2001, 0x147, 1, 2),
                                                                                   new ShapeCalculationData(0x2000, 0x147, 0, 0),
                                                                                   new ShapeCalculationData (0x8000, 21600, 0, 0x147),
                                                                                   new ShapeCalculationData (0x2000, 0x400, 0, 0),
                                                                                   new ShapeCalculationData (0x8000, 21600, 0, 0x400)
                                                                               };
        /// <summary>
        /// One text rectangle running from x 0 to 15150. Its top and bottom use the same marker + 3
        /// and marker + 4 entries as two of the right-edge vertices.
        /// </summary>
        static Rect[] mso_sptRightBracketTextRect = new Rect[] { new Rect(new Point(0, marker + 3), new Point(15150, marker + 4)) };


        internal ShapeRightBracketShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override void DrawShapeGraph()
        {
            // The float bounds are truncated to int, so a shape at X 10.9 with width 50.7 is drawn
            // from 10 with width 50. The same truncated values feed both the AutoShape constructor
            // and the rect handed to Draw.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;

            RectangleF rect = new RectangleF(x, y, width, height);
            // The state is saved before anti-aliasing is switched on and restored only after
            // DrawText. The smoothing change therefore also covers the text and does not carry
            // over to whatever is drawn next on this graphics object.
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            int nAdjustVal = 0;
            // Only entry 0 is read. The cast to AgdShape throws if the entry is another type, and
            // Convert.ToInt32 rounds a fractional value and throws when the value lies outside int
            // range.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                nAdjustVal = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                mso_sptDefault1800 = new int[] { nAdjustVal };
            }
            else
            {
                // With no adjust values the array is reset to 1800, so a value stored by an
                // earlier draw of the same object is not reused.
                mso_sptDefault1800 = new int[] { 1800 };
            }

            // The two 21600 arguments match the extent of the tables, whose coordinates run from 0
            // to 21600. The instance array passed here must already hold this draw's adjust value,
            // which is why it is rebuilt above first.
            AutoShapeImp imp = new AutoShapeImp(mso_sptRightBracketVert, mso_sptBracketSegm, mso_sptBracketCalc, mso_sptDefault1800,
                mso_sptRightBracketTextRect, 21600, 21600, marker, marker, mso_sptRightBracketConnectionPoints);
            // When IsFillFormat is true, white is written into _shape.Fill.FillColor, and that
            // white is what the AutoShape constructor below receives as its fill colour.
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = Color.White;
            }
            // The line colour and weight come straight from _shape.Line. Rotation is copied onto
            // the AutoShape before Draw, so it is in place when the shape is drawn into rect.
            AutoShape autoshape = new AutoShape(AutoShapeType2003.RightBracket, x, y, width, height,
                _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            autoshape.Rotation = _shape.Rotation;
            autoshape.Draw(_graphics, _shape, rect);
            DrawText();
            _graphics.Restore(state);
        }

    }

    /// <summary>
    /// Right triangle returned as a closed three-point path; the corner that holds the right angle
    /// depends on LineDrawType.
    /// </summary>
    internal class ShapeRightTriangleShape2003 : BaseShape
    {
        internal ShapeRightTriangleShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            GraphicsPath graphpath = new GraphicsPath();
            PointF[] points = new PointF[3];
            // The points are placed from _offsetX/_offsetY, and only rectangle.Width and Height
            // are used, so rectangle.X and Y have no effect. The right angle sits bottom-left for
            // LeftTops, top-left for RightTops, top-right for LeftBottoms and bottom-right for
            // RightBottoms. With offsets 0 and size 40x30, LeftTops gives (0,0), (40,30), (0,30).
            // Any other LineDrawType leaves all three points at (0,0), so the path collapses to a
            // point.
            switch (_shape.LineDrawType)
            {
                case ShapeShape2003.LeftTops:
                    points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;

                case ShapeShape2003.RightTops:
                    points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;
                case ShapeShape2003.LeftBottoms:
                    points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    break;
                case ShapeShape2003.RightBottoms:
                    points[0] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;
            }

            // The three lines are added in point order and CloseFigure marks the figure closed, so
            // the last vertex gets a proper join instead of two open line ends.
            graphpath.AddLine(points[0], points[1]);
            graphpath.AddLine(points[1], points[2]);
            graphpath.AddLine(points[2], points[0]);
            graphpath.CloseFigure();

            return graphpath;
        }
    }

    /// <summary>
    /// Rectangle with four equal circular corners, whose radius is taken from the first adjust
    /// value relative to the shorter side.
    /// </summary>
    internal class ShapeRoundedRectangleShape2003 : BaseShape
    {
        internal ShapeRoundedRectangleShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float dia, round;
            GraphicsPath graphpath = new GraphicsPath();
            //shape's geometry was parsed;
            if (_shape.Geometry != null)
            {
                if (_shape.Geometry.AdjustValues.Count > 0)
                {
                    // The adjust value is read as a fraction of Proportion and multiplied by the
                    // shorter side. A value equal to Proportion therefore gives a radius as large
                    // as the shorter side itself.
                    round = Math.Min(rectangle.Width, rectangle.Height) * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
                }
                else
                {
                    // For example, a 100 by 50 rectangle gets a radius of 50 * 0.2 = 10 and corner
                    // ellipses 20 wide.
                    round = Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
                }
            }
            else
            {
                round = Math.Min(rectangle.Width, rectangle.Height) * 0.2f;
            }

            //no round corner.
            if (round <= 0f)
            {
                // A zero or negative radius gives a plain rectangle. This happens with an adjust
                // value of 0 or below, or with a rectangle that has a zero-length side.
                graphpath.AddRectangle(rectangle);
                graphpath.CloseFigure();
                return graphpath;
            }
            // Each corner is a quarter of a circle with diameter dia. For a 100 by 50 rectangle at
            // (0,0) with radius 10, the corner boxes are at (0,0), (80,0), (80,30) and (0,30),
            // each 20 by 20.
            dia = 2f * round;
            SizeF ellSize = new SizeF(dia, dia);
            RectangleF ellRect = new RectangleF(rectangle.Location, ellSize);

            // The corners are added clockwise from the top-left (180 to 270 degrees). Each later
            // AddArc shifts one coordinate of the shared ellipse box. GraphicsPath joins each arc
            // to the previous one with a straight line, so the top, right and bottom edges come
            // from those joins. CloseFigure adds the left edge.
            graphpath.AddArc(ellRect, 180f, 90f);

            ellRect.X = rectangle.Right - dia;
            graphpath.AddArc(ellRect, 270, 90);

            ellRect.Y = rectangle.Bottom - dia;
            graphpath.AddArc(ellRect, 0, 90);

            ellRect.X = rectangle.Left;
            graphpath.AddArc(ellRect, 90, 90);

            graphpath.CloseFigure();

            return graphpath;
        }
    }

    /// <summary>
    /// Smiley face painted directly: a filled face ellipse, two filled eyes, and a mouth that is a
    /// frown arc, a smile arc or a straight line depending on the first adjust value.
    /// </summary>
    internal class ShapeSmileFaceShape2003 : BaseShape
    {
        internal ShapeSmileFaceShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override void DrawShapeGraph()
        {
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);

            // The face ellipse is placed at _x, _y with the OriginalRect size. The eyes and mouth
            // are positioned from _shape.X/_shape.Y plus _offset instead.
            RectangleF rect = new RectangleF(_x, _y,
                _shape.OriginalRect.Width, _shape.OriginalRect.Height);
            // mouthPath holds the outer face ellipse and only shapes the fill brush. mouthPen
            // outlines the face and the eyes, and it also draws the mouth.
            GraphicsPath mouthPath = new GraphicsPath();
            mouthPath.AddEllipse(rect);
            Brush mouthBrush = UtilShape2003.GetFillBrush(_shape.Fill, mouthPath);
            GarmenixPen mouthPen = UtilShape2003.GetPen(_shape.Line);
            _graphics.FillEllipse(mouthBrush, rect);
            _graphics.DrawEllipse(mouthPen, rect);

            GraphicsPath lefteyePath = new GraphicsPath();
            // The left eye box starts at 30% of the width and 30% of the height and is 10% by 10%
            // in size. The right eye uses 60% of the width. For OriginalRect 90 by 100, the left
            // eye is at X+27, Y+30 and the right eye at X+54, Y+30, both 9 by 10 before _offset is
            // added.
            lefteyePath.AddEllipse(_shape.X + _shape.OriginalRect.Width * 0.3f + _offset,
                _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset,
                _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            Brush lefteyeBrush = null;
            // Both branches pass 0.8f and 0 to GetFillBrush. They differ only in the area the
            // brush is built for: the eye path when IsFillFormat is true, otherwise the whole face
            // rectangle.
            if (_shape.Fill.IsFillFormat)
            {
                lefteyeBrush = UtilShape2003.GetFillBrush(_shape.Fill, lefteyePath, 0.8f, 0);
            }
            else
            {
                lefteyeBrush = UtilShape2003.GetFillBrush(_shape.Fill, rect, 0.8f, 0);
            }
            // The eye box is written out again for the path, the fill and the outline. Moving an
            // eye means changing all three copies, or the fill and outline will drift apart.
            _graphics.FillEllipse(lefteyeBrush,
                _shape.X + _shape.OriginalRect.Width * 0.3f + _offset,
                _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset,
                _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            _graphics.DrawEllipse(mouthPen,
                _shape.X + _shape.OriginalRect.Width * 0.3f + _offset,
                _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset,
                _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            

            GraphicsPath righteyePath = new GraphicsPath();
            righteyePath.AddEllipse(_shape.X + _shape.OriginalRect.Width * 0.6f + _offset,
                _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset,
                _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            Brush righteyeBrush = null;
            if (_shape.Fill.IsFillFormat)
            {
                righteyeBrush = UtilShape2003.GetFillBrush(_shape.Fill, righteyePath, 0.8f, 0);
            }
            else
            {
                righteyeBrush = UtilShape2003.GetFillBrush(_shape.Fill, rect, 0.8f, 0);
            }
            _graphics.FillEllipse(righteyeBrush,
                _shape.X + _shape.OriginalRect.Width * 0.6f + _offset,
                _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset,
                _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);
            _graphics.DrawEllipse(mouthPen,
                _shape.X + _shape.OriginalRect.Width * 0.6f + _offset,
                _shape.Y + _shape.OriginalRect.Height * 0.3f + _offset,
                _shape.OriginalRect.Width * 0.1f, _shape.OriginalRect.Height * 0.1f);

            // The mouth band starts at 2/9 of the width and 7/10 of the height, and it spans 5/9
            // of the width and 1/10 of the height. For 90 by 100 that gives startX 20, startY 70,
            // width 50, height 10, and a centre line at y 75.
            float startX = 2f * _shape.OriginalRect.Width / 9;
            float startY = 7f * _shape.OriginalRect.Height / 10;
            float width = 5f * _shape.OriginalRect.Width / 9;
            float height = 1f * _shape.OriginalRect.Height / 10;
            float mouthValue = 0, deta = 0, stAngle = 0;
            float absmouthValue;
            // 16473 is the straight-mouth point. Each 1888 units away from it bends the mouth by
            // one band height: values below give a negative mouthValue, values above a positive
            // one. For example, 18361 gives +10 with height 10. With no adjust value, the mouth
            // bends by half a band height.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                float value = Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                if (value < 16473f)
                {
                    mouthValue = -((16473f - value) / 1888f) * height;
                }
                else if (value == 16473f)
                {
                    mouthValue = 0f;
                }
                else
                {
                    mouthValue = ((value - 16473f) / 1888f) * height;
                }
            }
            else
            {
                mouthValue = 0.5f * height;
            }
            absmouthValue = Math.Abs(mouthValue);
           
            // deta is the radius of a circle whose arc spans the mouth width with a rise of 2 *
            // |mouthValue|, using r = a + w²/(16a). With a = 5 and w = 50, deta = (400 + 2500) /
            // 16 / 5 = 36.25 and stAngle = asin(25 / 36.25) ≈ 43.6°. At zero both stay 0, and the
            // straight-line branch below is taken instead.
            if (absmouthValue != 0)
            {
                deta = (16 * absmouthValue * absmouthValue + width * width) / 16 / absmouthValue;
                stAngle = Convert.ToSingle(180 * Math.Asin((width / 2) / deta) / Math.PI);
            }
            if (mouthValue < 0)
            {
                // Negative case: the circle's box has its top at centre line − a, and the arc is
                // centred on 270°, which is the top of the circle in y-down coordinates. Its
                // middle sits a above the centre line and its ends a below it, so it bulges
                // upward.
                _graphics.DrawArc(mouthPen,
                    startX + width / 2 - deta + _offset + _shape.X,
                    startY + height / 2 - absmouthValue + _offset + _shape.Y,
                    2 * deta, 2 * deta, 270 - stAngle, 2 * stAngle);
            }
            else if (mouthValue > 0)
            {
                // Positive case: the box is placed so the circle's bottom sits at centre line + a,
                // and the arc is centred on 90°. In the example, the bottom is at 80, the box top
                // at 80 − 72.5 = 7.5, and the ends rise to y 70.
                _graphics.DrawArc(mouthPen,
                    startX + width / 2 - deta + _offset + _shape.X,
                    startY + height / 2 + absmouthValue - 2 * deta + _offset + _shape.Y,
                    2 * deta, 2 * deta, 90 - stAngle, 2 * stAngle);
            }
            else//draw a line
            {
                // At exactly zero bend, the mouth is a horizontal line across the band centre from
                // startX to startX + width.
                _graphics.DrawLine(mouthPen,
                    startX + _offset + _shape.X, startY + height / 2 + _offset + _shape.Y,
                    startX + width + _offset + _shape.X,
                    startY + height / 2 + _offset + _shape.Y);
            }
            // The brushes, pen and paths are released here, before DrawText. None of them is
            // passed to DrawText.
            mouthBrush.Dispose();
            lefteyeBrush.Dispose();
            righteyeBrush.Dispose();
            mouthPen.Dispose();
            mouthPath.Dispose();
            lefteyePath.Dispose();
            righteyePath.Dispose();
            DrawText();
            _graphics.Restore(state);
        }

    }

    /// <summary>
    /// Sun drawn through the same AutoShape route as the bracket, using its own vertex, segment,
    /// formula and text tables and one adjust value with a default of 5400.
    /// </summary>
    internal class ShapeSunShape2003 : BaseShape
    {

        /// <summary>
        /// Equals int.MinValue. It is passed twice to AutoShapeImp, and offsets from it up to
        /// marker + 53 fill almost every vertex and both text-rectangle corners.
        /// </summary>
        internal const int marker = (int)(-2147483648); //unchecked equivalent
        static Point[] mso_sptSunVert = new Point[]{
                 new Point(0, 0x2a30), 
                 new Point(marker+4, marker+8), 
                 new Point(marker+4, marker+9), 
                 new Point(marker+10, marker+11), 
                 new Point(marker+12, marker+13), 
                 new Point(marker+14, marker+15), 
                 new Point(marker+16, marker+17), 
                 new Point(marker+18, marker+19), 
                 new Point(marker+20, marker+21), 
                 new Point(marker+22, marker+23), 
                 new Point(marker+24, marker+25), 
                 new Point(marker+26, marker+27), 
                 new Point(marker+28, marker+29), 
                 new Point(marker+30, marker+31), 
                 new Point(marker+32, marker+33), 
                 new Point(marker+34, marker+35), 
                 new Point(marker+36, marker+37), 
                 new Point(marker+38, marker+39), 
                 new Point(marker+40, marker+41), 
                 new Point(marker+42, marker+43), 
                 new Point(marker+44, marker+45), 
                 new Point(marker+46, marker+47), 
                 new Point(marker+48, marker+49), 
                 new Point(marker+50, marker+51), 
                 new Point(marker, marker), 
                 new Point(marker+1, marker+1)
            };
        static ushort[] mso_sptSunSegm = new ushort[]{ 0x2, 0x6000, 0x8000, 0x2, 0x6000, 0x8000, 0x2, 0x6000, 0x8000, 0x2, 0x6000, 0x8000, 0x2, 0x6000, 0x8000, 0x2, 0x6000, 
                                                 0x8000, 0x2, 0x6000, 0x8000, 0x2, 0x6000, 0x8000, 0xa302, 0x6000, 0x8000 };
        static Rect[] mso_sptSunTextRect = new Rect[] { new Rect(new Point(marker + 52, marker + 52), new Point(marker + 53, marker + 53)) };
        /// <summary>
        /// Four connection points at the middles of the top, left, bottom and right edges of the
        /// 21600 grid.
        /// </summary>
        static Point[] mso_sptStandardConnectionPoints = new Point[]{
                                                                         new Point ( 10800 , 0 ),
                                                                         new Point ( 0 , 10800 ),
                                                                         new Point ( 10800 , 21600 ),
                                                                         new Point ( 21600 , 10800 )
                                                                             };
        static ShapeCalculationData[] mso_sptSunCalc = new ShapeCalculationData[]
                                               {
                                                   new ShapeCalculationData ( 0x2000 , 0x147 , 0 , 0 ),
                                                   new ShapeCalculationData ( 0x8000 , 0x5460 , 0 , 0x147 ),
                                                   new ShapeCalculationData ( 0x2000 , 0x147 , 0 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x2001 , 0x0402 , 0x13d8 , 0x1d01 ),
                                                   new ShapeCalculationData ( 0x2000 , 0x0403 , 0x9ec , 0 ),
                                                   new ShapeCalculationData ( 0x8000 , 0x278d , 0 , 0x147 ),
                                                   new ShapeCalculationData ( 0x2001 , 0x0405 , 0x848 , 0x1d01 ),
                                                   new ShapeCalculationData ( 0x2000 , 0x0406 , 0xd2 , 0 ),
                                                   new ShapeCalculationData ( 0x4000 , 0x2a30 , 0x0407 , 0 ),
                                                   new ShapeCalculationData ( 0x8000 , 0x2a30 , 0 , 0x0407 ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0x384 ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0x384 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0x384 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0x384 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0x384 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0x384 ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0x546 ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0x546 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0x546 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0x546 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0x546 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0x546 ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0x708 ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0x708 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0x708 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0x708 ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0x708 ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0x708 ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0x8ca ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0x8ca ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0x8ca ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0x8ca ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0x8ca ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0x8ca ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0xa8c ),
                                                   new ShapeCalculationData ( 0x81 , 0 , 0x2a30 , 0xc4e ),
                                                   new ShapeCalculationData ( 0x82 , 0 , 0x2a30 , 0xc4e ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0408 , 0xc4e ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0408 , 0xc4e ),
                                                   new ShapeCalculationData ( 0x6081 , 0x0404 , 0x0409 , 0xc4e ),
                                                   new ShapeCalculationData ( 0x6082 , 0x0404 , 0x0409 , 0xc4e ),
                                                   new ShapeCalculationData ( 0x2081 , 0x0147 , 0x2a30 , 0x1c2 ),
                                                   new ShapeCalculationData ( 0x2081 , 0x0147 , 0x2a30 , 0x8ca )
                                                                               };
        /// <summary>
        /// An instance field, replaced on each DrawShapeGraph call with the shape's first adjust
        /// value or 5400, so every sun object keeps its own value.
        /// </summary>
        private int[] mso_sptDefault5400 = {5400};

        internal ShapeSunShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape):base(g,x,y,shape)
        {
        }
        internal override void DrawShapeGraph()
        {
            // The float bounds are truncated to int, and the same values feed both the AutoShape
            // constructor and the rect passed to Draw.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int) _shape.Width;
            int height = (int) _shape.Height;
            
            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            int nAdjustVal = 0;
            // Only entry 0 is read and converted with Convert.ToInt32, which rounds fractions and
            // throws outside int range. An empty list resets the array to 5400, so a value from a
            // previous draw is not kept.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                nAdjustVal = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                mso_sptDefault5400 = new int[] { nAdjustVal };
            }
            else
            {
                mso_sptDefault5400 = new int[] { 5400 };
            }

            AutoShapeImp imp = new AutoShapeImp(mso_sptSunVert, mso_sptSunSegm, mso_sptSunCalc, mso_sptDefault5400,
                mso_sptSunTextRect, 21600, 21600, marker, marker, mso_sptStandardConnectionPoints);
            // When IsFillFormat is true, _shape.Fill.FillColor is set to white, and that white is
            // the fill colour the AutoShape receives. Rotation is set before Draw, and DrawText
            // runs before the saved state is restored.
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = Color.White;
            }
            AutoShape autoshape = new AutoShape(AutoShapeType2003.Sun, x, y, width, height,
                _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            autoshape.Rotation = _shape.Rotation;
            autoshape.Draw(_graphics, _shape, rect);

            DrawText();
            _graphics.Restore(state);
        }
    }

    /// <summary>
    /// Trapezoid returned as a four-point polygon. Both slanted sides are inset by the same
    /// horizontal offset, so the shape stays symmetric.
    /// </summary>
    internal class ShapeTrapezoidShape2003 : BaseShape
    {
        internal ShapeTrapezoidShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            // This class reads rectangle.X and Y directly, while the two triangle classes in this
            // file position their points from _offsetX/_offsetY.
            float left = rectangle.X;
            float top = rectangle.Y;
            float width = rectangle.Width;
            float height = rectangle.Height;
            PointF[] points = new PointF[4];
            float offset = 0.0f;
            // The offset is the width multiplied by the adjust value divided by Proportion.
            // Without an adjust value, 5507 is used in its place. An offset above half the width
            // makes the inset corners pass each other, and the polygon crosses itself.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                offset = rectangle.Width * (Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion);
            }
            else
            {
                offset = rectangle.Width * (5507f / Proportion);
            }
            // LeftTops and RightBottoms keep the full top edge and inset the bottom. RightTops and
            // LeftBottoms inset the top instead. For width 100 with offset 20, LeftTops gives
            // (0,0), (100,0), (80,h), (20,h). Any other LineDrawType leaves all four points at
            // (0,0).
            switch (_shape.LineDrawType)
            {
                case ShapeShape2003.LeftTops:
                case ShapeShape2003.RightBottoms:
                    points[0] = new PointF(left, top);
                    points[1] = new PointF(left + width, top);
                    points[2] = new PointF(left + width - offset, top + height);
                    points[3] = new PointF(left + offset, top + height);
                    break;

                case ShapeShape2003.RightTops:
                case ShapeShape2003.LeftBottoms:
                    points[0] = new PointF(left + offset, top);
                    points[1] = new PointF(left + width - offset, top);
                    points[2] = new PointF(left + width, top + height);
                    points[3] = new PointF(left, top + height);
                    break;

            }
            // AddPolygon adds an already closed figure, so no CloseFigure call is needed here.
            GraphicsPath path = new GraphicsPath();
            path.AddPolygon(points);
            return path;
        }
    }

    /// <summary>
    /// Triangle whose point sits on the top or bottom edge at a horizontal position taken from the
    /// first adjust value. It also shrinks its text area so the text fits inside the sloped sides.
    /// </summary>
    internal class ShapeTriangleShape2003 : BaseShape
    {
        internal ShapeTriangleShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override GraphicsPath GenerateRoundedGraph(RectangleF rectangle)
        {
            float left;
            GraphicsPath graphpath = new GraphicsPath();
            PointF[] points = new PointF[3];
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // left is the apex x, measured from _offsetX, as a share of the width (adjust
                // value / Proportion). Without an adjust value, the apex sits in the middle of the
                // width.
                left = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
            }
            else
            {
                left = rectangle.Width / 2f;
            }

            // LeftTops and RightBottoms put the apex on the top edge with the base along the
            // bottom. RightTops and LeftBottoms flip this: a flat top, with the apex on the bottom
            // edge. Other values leave all points at (0,0).
            switch (_shape.LineDrawType)
            {
                case ShapeShape2003.LeftTops:
                case ShapeShape2003.RightBottoms:
                    points[0] = new PointF(left + _offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;

                case ShapeShape2003.RightTops:
                case ShapeShape2003.LeftBottoms:
                    points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[2] = new PointF(left + _offsetX, rectangle.Height + _offsetY);
                    break;
            }

            graphpath.AddLine(points[0], points[1]);
            graphpath.AddLine(points[1], points[2]);
            graphpath.AddLine(points[2], points[0]);
            graphpath.CloseFigure();
            return graphpath;
        }
        //find the most big contained rectangle
        internal override void DrawText(RectangleF rectText)
        {
            // The incoming text rectangle is replaced by one that fits inside the triangle before
            // the base class lays out the text.
            rectText = GetInnerRect(rectText);
            base.DrawText(rectText);
        }
        /// <summary>
        /// Repeats the vertex logic from GenerateRoundedGraph, so the two must change together.
        /// Only the size of the passed rectangle is used; its position comes from
        /// _offsetX/_offsetY.
        /// </summary>
        RectangleF GetInnerRect(RectangleF rectangle)
        {
            float left;
            PointF[] points = new PointF[3];
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                left = rectangle.Width * Convert.ToSingle(((AgdShape)_shape.Geometry.AdjustValues[0]).Value) / Proportion;
            }
            else
            {
                left = rectangle.Width / 2f;
            }

            switch (_shape.LineDrawType)
            {
                case ShapeShape2003.LeftTops:
                case ShapeShape2003.RightBottoms:
                    points[0] = new PointF(left + _offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                    points[2] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    break;

                case ShapeShape2003.RightTops:
                case ShapeShape2003.LeftBottoms:
                    points[0] = new PointF(_offsetX, _offsetY);
                    points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                    points[2] = new PointF(left + _offsetX, rectangle.Height + _offsetY);
                    break;
            }
            // The result is half the width and half the height. Its x is the midpoint between the
            // apex and the base corner at points[2]. Its y is the midpoint of points[0] and
            // points[1]. For LeftTops with a size of 100 by 80 and the apex at 50, it spans
            // (25,40) to (75,80). That matches the triangle's width of 25 to 75 at y 40, so all
            // four corners stay inside.
            float x = (points[2].X + points[0].X) / 2;
            float y = (points[1].Y + points[0].Y) / 2;
            float width = rectangle.Width / 2;
            float height = rectangle.Height / 2;
            RectangleF rect = new RectangleF(x, y, width, height);
            return rect;
        }
    }

    /// <summary>
    /// Bent arrow drawn through the AutoShape route, using two adjust values that are picked from
    /// the shape's list by their IDs.
    /// </summary>
    internal class ShapeBentArrowShape2003 : BaseShape
    {

        /// <summary>
        /// Equals int.MinValue. It is passed twice to AutoShapeImp, and its offsets appear in the
        /// vertex, text-rectangle and connection-point tables.
        /// </summary>
        internal const int marker = (int)(-2147483648); //unchecked equivalent
        /// <summary>
        /// Starts as 15100 and 2900. It is replaced only when the shape has adjust values, so an
        /// empty list reuses whatever this object stored on an earlier draw.
        /// </summary>
        int[] mso_sptBentArrowDefault = new int[] { 15100, 2900 };
        static Point[] mso_sptBentArrowVert = new Point[]{
                 new Point(0, 21600), 
                 new Point(0, 0x2f80), 
                 new Point(12427, marker+1), 
                 new Point(marker, marker+1), 
                 new Point(marker, 0), 
                 new Point(21600, 0x17bf), 
                 new Point(marker, 0x2f7e), 
                 new Point(marker, marker+2), 
                 new Point(12427, marker+2), 
                 new Point(marker+4, 0x2f80), 
                 new Point(marker+4, 21600)
            };
        static ushort[] mso_sptBentArrowSegm = new ushort[]{ 0x1, 0xa801, 0x6, 0xa701, 0x1, 0x6000, 0x8000 };
        /// <summary>
        /// This Rect is built from four separate ints, unlike the two-point form in the other
        /// classes. Its values mix the fixed 12427 with marker offsets 1, 2 and 5.
        /// </summary>
        static Rect[] mso_sptBentArrowTextRect = new Rect[] { new Rect(12427, marker + 1, marker + 5, marker + 2) };
        /// <summary>
        /// Four connection points. They pair in order with the four entries of
        /// mso_sptBentArrowConnectionDirections, so the two arrays must keep the same length and
        /// order.
        /// </summary>
        static Point[] mso_sptBentArrowConnectionPoints = new Point[]{
                                                                         new Point ( marker , 0 ),
                                                                         new Point ( marker , 0x2f7e ),
                                                                         new Point ( marker+3 , 21600 ),
                                                                         new Point ( 21600 , 0x17bf )
                                                                             };
        static ShapeCalculationData[] mso_sptBentArrowCalc = new ShapeCalculationData[]
                                                    {
                                                        new ShapeCalculationData ( 0x2000 , 0x147 , 0 , 0 ),
                                                        new ShapeCalculationData ( 0x2000 , 0x0148 , 0 , 0 ),
                                                        new ShapeCalculationData ( 0x8000 , 0x2f7e , 0 , 0x0148 ),
                                                        new ShapeCalculationData ( 0x8000 , 0x17bf , 0 , 0x0148 ),
                                                        new ShapeCalculationData ( 0x2001 , 0x0403 , 0x2 , 1 ),
                                                        new ShapeCalculationData ( 0x8000 , 21600 , 0 , 0x0406 ),
                                                        new ShapeCalculationData ( 0x6000 , 0x0408 , 0x0407 , 0x17bf ),
                                                        new ShapeCalculationData ( 0x8000 , 0x17bf , 0 , 0x0148 ),
                                                        new ShapeCalculationData ( 0x8000 , 21600 , 0 , 0x147 )
                                                    };

        internal ShapeBentArrowShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }
        internal override void DrawShapeGraph()
        {
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;

            RectangleF rect = new RectangleF(x, y, width, height);
            GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            int nAdjustVal = 0; int nAdjust2Val = 0;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // Two entries: IDs 327 and 328 supply both values. 327 with 329 keeps the first
                // value and uses 2100 for the second. 328 with 329 uses 15100 and takes entry 0
                // for the second value. One entry: ID 327 sets the first value and ID 328 sets the
                // second, and the other gets its fixed default. Three or more entries give 15100
                // and 2100.
                switch (_shape.Geometry.AdjustValues.Count)
                {
                    case 2:
                        if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 &&
                            ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 328)
                        {
                            nAdjustVal = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            nAdjust2Val = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[1]).Value);
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327 &&
                            ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                        {
                            nAdjustVal = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            nAdjust2Val = 2100;
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328 &&
                            ((AgdShape)_shape.Geometry.AdjustValues[1]).ID == 329)
                        {
                            nAdjustVal = 15100;
                            nAdjust2Val = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                        }
                        break;
                    case 1:
                        if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 327)
                        {
                            nAdjustVal = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                            nAdjust2Val = 2100;
                        }
                        else if (((AgdShape)_shape.Geometry.AdjustValues[0]).ID == 328)
                        {
                            nAdjustVal = 15100;
                            nAdjust2Val = Convert.ToInt32(((AgdShape)_shape.Geometry.AdjustValues[0]).Value);
                        }
                        break;
                    default:
                        nAdjustVal = 15100;
                        nAdjust2Val = 2100;
                        break;
                }

                // Any ID pair or single ID not listed above leaves both values at their initial 0,
                // and {0, 0} is stored.
                mso_sptBentArrowDefault = new int[] { nAdjustVal, nAdjust2Val };
            }

            // This call also passes the connection directions, which the bracket and sun classes
            // do not. Truncated bounds, the white fill when IsFillFormat is true, rotation and the
            // state restore after DrawText all follow the same steps as in those classes.
            AutoShapeImp imp = new AutoShapeImp(mso_sptBentArrowVert, mso_sptBentArrowSegm, mso_sptBentArrowCalc, mso_sptBentArrowDefault,
                mso_sptBentArrowTextRect, 21600, 21600, marker, marker, mso_sptBentArrowConnectionPoints,mso_sptBentArrowConnectionDirections);
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = Color.White;
            }
            AutoShape autoshape = new AutoShape(AutoShapeType2003.BentArrow, x, y, width, height,
                _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            autoshape.Rotation = _shape.Rotation;
            autoshape.Draw(_graphics, _shape, rect);
            DrawText();
            _graphics.Restore(state);
        }
        /// <summary>
        /// Declared after DrawShapeGraph, but as a static field it is initialised before any
        /// instance is built. Its North, South, South and East entries line up one-to-one with the
        /// connection points.
        /// </summary>
        static readonly ConnectionDirection[] mso_sptBentArrowConnectionDirections = new ConnectionDirection[]{
                                                                                        ConnectionDirection.North,
                                                                                        ConnectionDirection.South,
                                                                                        ConnectionDirection.South,
                                                                                        ConnectionDirection.East
                                                                                    };

    }

}
