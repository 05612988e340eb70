/*
 * Renders several legacy autoshapes onto an AbstractGraphics, each as a BaseShape subclass that
 * reads geometry, fill, line, rotation and adjust values from the shape held in _shape. The moon
 * and no-symbol classes describe their outlines as static tables of vertices, segment codes and
 * formula rows in a 21600-unit square. They hand these tables, with the current adjust value, to
 * AutoShapeImp, then draw through AutoShape.Draw. The octagon, oval, parallelogram, plaque and
 * pentagon override GenerateRoundedGraph to return a GraphicsPath built from a rectangle, mostly
 * placed by _offsetX and _offsetY. The rectangle and right brace draw directly before placing
 * text, and several overrides wrap drawing in Save and Restore so smoothing changes end with the
 * call.
 */
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Draws the moon autoshape through the table-driven AutoShape path rather than building a
    /// GraphicsPath itself.
    /// </summary>
    internal class ShapeMoonShape2003 : BaseShape
    {
        /// <summary>
        /// Vertex table in the 21600 by 21600 space passed to AutoShapeImp; entries written as
        /// marker plus a small offset are kept apart from literal coordinates and travel to
        /// AutoShapeImp together with marker itself.
        /// </summary>
        private static readonly Point[] mso_sptMoonVert=
{ 
	new Point( 21600, 0),
	new Point(marker + 3, marker + 4),
	new Point( marker, 5080),
	new Point( marker, 10800),
	new Point( marker, 16520),
	new Point(marker + 3, marker + 5),
	new Point( 21600,21600),
	new Point( 9740, 21600),
    new Point( 0, 16730),
	new Point( 0, 10800),
	new Point( 0, 4870),
	new Point( 9740, 0),
	new Point( 21600, 0)
};

        /// <summary>
        /// Segment codes for the vertex list, passed unchanged to AutoShapeImp.
        /// </summary>
        private static readonly ushort[] mso_sptMoonSegm =
{
	0x2004, 0x6000, 0x8000
};
        /// <summary>
        /// Four connection points, in the same order as the directions in
        /// mso_sptMoonConnectionDirs, which supplies one direction per point.
        /// </summary>
        private static readonly System.Drawing.Point[] mso_sptMoonConnectionPoints =
{
	new Point(21600, 0),
	new Point(0, 10800),
	new Point(21600,21600),
	new Point(marker, 10800)
};

        /// <summary>
        /// Formula rows passed unchanged to AutoShapeImp, which receives the adjust array alongside
        /// them.
        /// </summary>
        private static readonly ShapeCalculationData[] mso_sptMoonCalc =
{
	new ShapeCalculationData(0x2000, 327, 0, 0),
	new ShapeCalculationData(0x8000, 21600, 0, 327), 
    new ShapeCalculationData (0x2001, 1025, 1, 2), 
    new ShapeCalculationData(0x6000, 1026, 327, 0), 
    new ShapeCalculationData(0x2001, 327, 1794, 10000), 
    new ShapeCalculationData (0x8000, 21600, 0, 1028), 
    new ShapeCalculationData(0x2001, 327, 4000, 18900), 
    new ShapeCalculationData( 0x8081, 0, 10800, 1030), 
    new ShapeCalculationData( 0x8082, 0, 10800, 1030), 
    new ShapeCalculationData (0x6000, 1031, 1031, 0), 
    new ShapeCalculationData(0x8000, 21600, 0, 1032),
};
        
        // single Rect
        private static readonly Rect[] mso_sptMoonTextRect =
{
	new Rect(new System.Drawing.Point(marker + 9, marker + 8),new System.Drawing.Point(marker, marker + 10))
};
        /// <summary>
        /// Adjust array handed to AutoShapeImp; as an instance field it is rebuilt on every
        /// DrawShapeGraph call, so one draw's value cannot carry into the next.
        /// </summary>
        private int[] mso_sptDefault10800 = new int[] { 10800 };
        /// <summary>
        /// One direction per entry of mso_sptMoonConnectionPoints, kept in the same order.
        /// </summary>
        private static readonly ConnectionDirection[] mso_sptMoonConnectionDirs =
{
     ConnectionDirection.North,   /* top */
     ConnectionDirection.West,    /* left */
     ConnectionDirection.South,   /* bottom */
     ConnectionDirection.East     /* right */
};
        /// <summary>
        /// Base value that the marker-relative table entries are built from; the same value is also
        /// passed twice to AutoShapeImp.
        /// </summary>
        internal const int marker = int.MinValue;


        internal ShapeMoonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Draws the outline and then the text inside a saved graphics state that is restored at
        /// the end.
        /// </summary>
        internal override void DrawShapeGraph()
        {

            // Casting to int drops fractional position and size, so an X of 10.7 becomes 10 before
            // layout.
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;

            // Float copy of the truncated bounds; AutoShape.Draw receives it as the target
            // rectangle.
            System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height);
            // Saving before changing smoothing lets the Restore at the end undo the antialias
            // setting and anything else changed while drawing.
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);


            int adj = 0x2a30;
            // With no stored adjust value the array falls back to 0x2A30, which is 10800;
            // otherwise the first stored value, converted with Convert.ToInt32, replaces it.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                adj = System.Convert.ToInt32(_shape.Geometry.AdjustValues[0].Value);
                mso_sptDefault10800 = new int[] { adj };
            }
            else
            {
                mso_sptDefault10800 = new int[] { 0x2A30 };
            }
            // Combines the static tables with the current adjust array; the two 21600 arguments
            // give the size of the coordinate space the tables use.
            AutoShapeImp imp = new AutoShapeImp(mso_sptMoonVert, mso_sptMoonSegm, mso_sptMoonCalc, mso_sptDefault10800, mso_sptMoonTextRect, 21600, 21600, marker, marker, mso_sptMoonConnectionPoints, mso_sptMoonConnectionDirs);
            // When the fill is a fill format, the shape's FillColor is set to white before it is
            // read for the AutoShape below.
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = System.Drawing.Color.White;
            }
            // Outline colour and weight come from the line format and the fill colour from the
            // fill; rotation is copied next, and no flip flags are set for this shape.
            AutoShape autoShape = new AutoShape(AutoShapeType2003.Moon, x, y, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            autoShape.Rotation = _shape.Rotation;

            autoShape.Draw(_graphics, _shape, rectangle);
            // Text is drawn after the outline so it sits on top, still inside the saved state.
            base.DrawText();
            _graphics.Restore(state);
        }
    }

    /// <summary>
    /// Draws the no-symbol autoshape through AutoShapeImp like the moon, but also passes the
    /// horizontal and vertical flip flags.
    /// </summary>
    internal class ShapeNoSymbolShape2003 : BaseShape
    {
        /// <summary>
        /// Vertices in the 21600 space; the first two are literal corners and the rest are
        /// marker-relative entries passed on to AutoShapeImp.
        /// </summary>
        private static readonly System.Drawing.Point[] mso_sptNoSmokingVert =
        {
            new Point(0, 0),
            new Point(21600, 21600),
            new Point(marker, marker),
            new Point(marker + 1, marker + 1),
            new Point(marker + 9, marker + 10),
            new Point(marker + 11, marker + 12),
            new Point(marker, marker),
            new Point(marker + 1, marker + 1),
            new Point(marker + 13, marker + 14),
            new Point(marker + 15, marker + 16)
        };

        /// <summary>
        /// Segment codes for the vertex list, passed unchanged to AutoShapeImp.
        /// </summary>
        private static readonly ushort[] mso_sptNoSmokingSegm =
        {
            0xa302, 0xa404,
            0x6000, 0xa404,
            0x6000, 0x8000
        };
        /// <summary>
        /// Adjust array for AutoShapeImp, rebuilt on every draw and reset to 2700 when the shape
        /// stores no adjust value.
        /// </summary>
        private int[] mso_sptDefault2700 = new int[] { 2700 };

        /// <summary>
        /// Eight connection points around the 21600 square; no direction table goes with them in
        /// the AutoShapeImp call below.
        /// </summary>
        private static readonly Point[] mso_sptEllipseConnectionPoints =
        {
            new Point(10800, 0),
            new Point(3160, 3160),
            new Point(0, 10800),
            new Point(3160, 18440),
            new Point(10800, 21600),
            new Point ( 18440, 18440),
            new Point(21600, 10800),
            new Point(18440,  3160)
        };

        /// <summary>
        /// Formula rows passed unchanged to AutoShapeImp with the adjust array.
        /// </summary>
        private static readonly ShapeCalculationData[] mso_sptNoSmokingCalc = 
        {
            new ShapeCalculationData(0x2000, 327, 0, 0),
            new ShapeCalculationData(0x8000, 21600, 0, 327),
            new ShapeCalculationData(0x8000, 10800, 0, 327),
            new ShapeCalculationData(0x2001, 327, 1, 2),
            new ShapeCalculationData(0xa080, 1027, 0, 1026),
            new ShapeCalculationData(0x8000, 10800, 0, 1027),
            new ShapeCalculationData(0x4000, 10800,1027, 0),
            new ShapeCalculationData(0x8000, 10800, 0, 1028),
            new ShapeCalculationData(0x4000, 10800, 1028, 0),
            new ShapeCalculationData(0x6081, 1029, 1031, 450),
            new ShapeCalculationData(0x6082, 1029, 1031, 450),
            new ShapeCalculationData(0x6081, 1029, 1032, 450),
            new ShapeCalculationData(0x6082, 1029, 1032, 450),
            new ShapeCalculationData(0x6081, 1030, 1032, 450),
            new ShapeCalculationData(0x6082, 1030, 1032, 450),
            new ShapeCalculationData(0x6081, 1030, 1031, 450),
            new ShapeCalculationData(0x6082, 1030, 1031, 450)
        };

        /// <summary>
        /// Single text rectangle in the 21600 space, passed to AutoShapeImp.
        /// </summary>
        private static readonly Rect[] mso_sptEllipseTextRect = 
        {
            new Rect(3200, 3200, 18400, 18400)
        };
		internal const int marker =	int.MinValue;

        internal ShapeNoSymbolShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            :
            base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Same sequence as the moon: truncate bounds, save state, build the adjust array, draw the
        /// outline, draw text, restore.
        /// </summary>
        internal override void DrawShapeGraph()
        {
            int x = (int)_shape.X;
            int y = (int)_shape.Y;
            int width = (int)_shape.Width;
            int height = (int)_shape.Height;

            System.Drawing.RectangleF rectangle = new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height);
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);


            int adj = 0x2a30;
            // The first stored adjust value replaces the default; without one the array is reset
            // to 2700 so an earlier draw's value does not linger.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                adj = System.Convert.ToInt32(_shape.Geometry.AdjustValues[0].Value);
                mso_sptDefault2700 = new int[] { adj };
            }
            else
            {
                mso_sptDefault2700 = new int[] { 2700 };
            }


            // Same construction as the moon but with ten arguments, leaving out a
            // connection-direction table.
            AutoShapeImp imp = new AutoShapeImp(mso_sptNoSmokingVert, mso_sptNoSmokingSegm, mso_sptNoSmokingCalc, mso_sptDefault2700, mso_sptEllipseTextRect, 21600, 21600, marker, marker, mso_sptEllipseConnectionPoints);
            if (_shape.Fill.IsFillFormat)
            {
                _shape.Fill.FillColor = System.Drawing.Color.White;
            }

            AutoShape autoShape = new AutoShape(AutoShapeType2003.NoSymbol, x, y, width, height, _shape.Line.ForeColor, _shape.Line.Weight, _shape.Fill.FillColor, imp);
            autoShape.Rotation = _shape.Rotation;
            // Flip flags are handed to AutoShape along with the rotation before Draw is called.
            autoShape.FlipHorizontal = _shape.IsHorizonalFlipped;
            autoShape.FlipVertical = _shape.IsVerticalFlipped;
            autoShape.Draw(_graphics, _shape, rectangle);
            base.DrawText();
            _graphics.Restore(state);
        }
    }

    /// <summary>
    /// Octagon made by cutting the four corners of the bounds at 45 degrees; the cut length comes
    /// from the first adjust value or from 30% of the shorter side.
    /// </summary>
    internal class ShapeOctagonShape2003 : BaseShape
    {
        internal ShapeOctagonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) :
            base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            float bl;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // The cut scales the shorter side by the adjust value over Proportion. With no
                // adjust value, 200x100 bounds give bl = 100 * 0.3 = 30.
                bl = System.Math.Min(rectangle.Width, rectangle.Height) * (System.Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion);
            }
            else
            {
                bl = System.Math.Min(rectangle.Width, rectangle.Height) * 0.3f;
            }

            // A zero or negative cut leaves no corners to remove, so the plain rectangle is
            // returned; that branch is placed by the rectangle's own X and Y, while the octagon
            // below is placed by _offsetX and _offsetY.
            if (bl <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }

            // Vertices run clockwise from the left end of the top edge. For 200x100 with bl 30 and
            // zero offsets they are (30,0), (170,0), (200,30), (200,70), (170,100), (30,100),
            // (0,70), (0,30).
            System.Drawing.PointF[] points = new System.Drawing.PointF[8];
            points[0] = new PointF(bl + _offsetX, _offsetY);
            points[1] = new PointF(rectangle.Width - bl + _offsetX, _offsetY);
            points[2] = new PointF(rectangle.Width + _offsetX, bl + _offsetY);
            points[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height - bl + _offsetY);
            points[4] = new PointF(rectangle.Width - bl + _offsetX, rectangle.Height + _offsetY);
            points[5] = new PointF(bl + _offsetX, rectangle.Height + _offsetY);
            points[6] = new PointF(_offsetX, rectangle.Height - bl + _offsetY);
            points[7] = new PointF(_offsetX, bl + _offsetY);

            // Eight consecutive lines end back at points[0]; CloseFigure then marks the figure
            // closed for filling and stroking.
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[5]);
            path.AddLine(points[5], points[6]);
            path.AddLine(points[6], points[7]);
            path.AddLine(points[7], points[0]);
            path.CloseFigure();
            return path;
        }
    }

    /// <summary>
    /// Oval drawn as the ellipse inscribed in the given rectangle.
    /// </summary>
    internal class ShapeOvalShape2003 : BaseShape
    {
        internal ShapeOvalShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        /// <summary>
        ///  return the graphic path
        /// </summary>
        /// <param name="rectangle">Shape's rectangle</param>
        /// <returns></returns>
        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // Unlike the polygon shapes in this file, the ellipse is placed by rectangle.X and
            // rectangle.Y, not by _offsetX and _offsetY.
            path.AddEllipse(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            return path;
        }
    }

    /// <summary>
    /// Parallelogram whose top and bottom edges are shifted by an inset from the first adjust
    /// value; LineDrawType picks which way it leans, and DrawText narrows the text area.
    /// </summary>
    internal class ShapeParallelogramShape2003 : BaseShape
    {
        internal ShapeParallelogramShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            :
            base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
        {

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            float value_;
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                // The inset is a fraction of the width, width times the adjust value over
                // Proportion; without an adjust value the fraction is 5496 over Proportion.
                value_ = System.Convert.ToSingle(rectangle.Width * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion);
            }
            else
            {
                value_ = System.Convert.ToSingle(rectangle.Width * (5496F / Proportion));
            }
            // A zero or negative inset gives the plain rectangle, placed by the rectangle's own X
            // and Y.
            if (value_ <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }
            // For any LineDrawType other than 1 to 4, all four points keep their default (0,0).
            System.Drawing.PointF[] points = new System.Drawing.PointF[4];
            switch (_shape.LineDrawType)
            {
                // Types 1 and 3 push the top edge right and the bottom edge left. Width 200,
                // height 80, inset 40 and zero offsets give (40,0), (200,0), (160,80), (0,80).
                case 0x01:
                case 0x03:
                    {
                        points[0] = new PointF(value_ + _offsetX, _offsetY);
                        points[1] = new PointF(rectangle.Width + _offsetX, _offsetY);
                        points[2] = new PointF(rectangle.Width - value_ + _offsetX, rectangle.Height + _offsetY);
                        points[3] = new PointF(_offsetX, rectangle.Height + _offsetY);
                    }
                    break;
                // Types 2 and 4 lean the other way: the same numbers give (0,0), (160,0),
                // (200,80), (40,80).
                case 0x02:
                case 0x04:
                    {
                        points[0] = new PointF(_offsetX, _offsetY);
                        points[1] = new PointF(rectangle.Width - value_ + _offsetX, _offsetY);
                        points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height + _offsetY);
                        points[3] = new PointF(value_ + _offsetX, rectangle.Height + _offsetY);
                    }
                    break;
            }
            // Four lines return to points[0] before CloseFigure, so the figure is one closed
            // quadrilateral.
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[0]);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Places text inside the slanted shape by trimming a quarter of the width on the side
        /// named by the horizontal alignment, then applying the text frame margins.
        /// </summary>
        internal override void DrawText()
        {
            _graphics.RestoreRootTransorm();
            // Starts from OriginalRect; when a line is drawn the area is inset by half the line
            // weight on every side, so weight 2 turns a 200x80 box into 198x78 shifted by 1.
            System.Drawing.RectangleF rectangle = _shape.OriginalRect;


            if (!_shape.Line.IsNoLine)
            {
                //Bug 32056
                rectangle.Inflate(-_shape.Line.Weight / 2f, -_shape.Line.Weight / 2f);
            }

            //Bug 22738
            float deltaWidth = _shape.OriginalRect.Width / 4;
            // deltaM is an extra offset based on font size, added only when the matching margin
            // truncates to 0. Width 200 gives deltaWidth 50; left alignment with a 0.4 left margin
            // truncates to 0, so X moves by deltaM plus 50, then by 0.4 more below.
            float deltaM = UtilShape2003.GetTextOffSetWidth(_shape.Font.Size);
            // Bug 22580
            if (_shape.TextHorizontalAlignment == TextAlignmentType.Left ||
               _shape.TextHorizontalAlignment == TextAlignmentType.Top)
            {
                if ((int)_shape.TextFrame.LeftMargin == 0)
                {
                    rectangle.X += deltaM;
                }
                // Left and Top alignments move X right without reducing Width, so the area keeps
                // its full width.
                rectangle.X += deltaWidth;
            }
            else if (_shape.TextHorizontalAlignment == TextAlignmentType.Bottom ||
                    _shape.TextHorizontalAlignment == TextAlignmentType.Right)
            {
                // Right and Bottom alignments shrink Width instead, pulling the right edge in
                // while X stays put.
                if ((int)_shape.TextFrame.RightMargin == 0)
                {
                    rectangle.Width -= deltaM;
                }
                rectangle.Width -= deltaWidth;
            }

            // The left and top margins shift the origin for every alignment; width and height are
            // not reduced by them.
            rectangle.X += _shape.TextFrame.LeftMargin;
            rectangle.Y += _shape.TextFrame.TopMargin;

            // A text that is only a newline draws nothing; any other text goes to
            // UtilShape2003.DrawText.
            if (_shape.Text.Equals("\n"))
            {
            }
            else
            {
                UtilShape2003.DrawText(_graphics, _shape, rectangle, _shape.Text, _shape.TextOrientation, _shape.Font, _shape.FontColor, _shape.TextHorizontalAlignment, _shape.TextVerticalAlignment);
            }
        }
    }

    /// <summary>
    /// Plaque: a rectangle whose four corners are scooped by inward quarter arcs centred on the
    /// corners.
    /// </summary>
    internal class ShapePlaqueShape2003 : BaseShape
    {
        internal ShapePlaqueShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
        {

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.PointF[] points = new System.Drawing.PointF[8];
            float x;
            float value = 0;
            // The corner radius is the first adjust value over Proportion applied to the shorter
            // side; without one it is 13% of the height, so 100x60 bounds give 7.8.
            if (_shape.Geometry.AdjustValues.Count > 0)
            {
                //PowerPoint101.pptm Bug 43238/43340/43344
                value = System.Convert.ToSingle(System.Math.Min(rectangle.Width, rectangle.Height) * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion);
            }
            else
            {
                value = System.Convert.ToSingle(rectangle.Height * 0.13f);
            }

            // A zero or negative radius returns the plain rectangle, placed by its own X and Y.
            if (value <= 0)
            {
                path.AddRectangle(rectangle);
                path.CloseFigure();
                return path;
            }

            // x is the arc diameter, so every arc box is a square of side 2 * value.
            x = value * 2F;

            System.Drawing.SizeF sizeF = new System.Drawing.SizeF(x, x);
            // Moving the origin to minus value plus the offsets centres the arc box on the
            // top-left corner. Width and Height are unchanged, so rectangle.Right and
            // rectangle.Bottom later centre the box on the right and bottom corners in the same
            // way.
            rectangle.X = -value + _offsetX;
            rectangle.Y = -value + _offsetY;
            System.Drawing.RectangleF arcRect = new System.Drawing.RectangleF(rectangle.Location, sizeF);

            // Edge endpoints, each inset by value from a corner. For 100x60 with value 7.8 and
            // zero offsets, the top edge runs from (7.8,0) to (92.2,0) and the right edge from
            // (100,7.8) to (100,52.2).
            points[0] = new PointF(value + _offsetX, _offsetY);
            points[1] = new PointF(rectangle.Width - value + _offsetX, _offsetY);
            points[2] = new PointF(rectangle.Width + _offsetX, value + _offsetY);
            points[3] = new PointF(rectangle.Width + _offsetX, rectangle.Height - value + _offsetY);
            points[4] = new PointF(rectangle.Width - value + _offsetX, rectangle.Height + _offsetY);
            points[5] = new PointF(value + _offsetX, rectangle.Height + _offsetY);
            points[6] = new PointF(_offsetX, rectangle.Height - value + _offsetY);
            points[7] = new PointF(_offsetX, value + _offsetY);

            path.AddLine(points[6], points[7]);
            // With the box centred on the corner, starting at 90 degrees and sweeping -90 runs
            // from points[7] to points[0] and curves into the shape; each later arc likewise joins
            // the end of one edge to the start of the next.
            path.AddArc(arcRect, 90f, -90);//The start angle, Begin on left side
            path.AddLine(points[0], points[1]);
            //move to next corner (top right)
            arcRect.X = rectangle.Right;
            // The centre is now the top-right corner; the arc runs from points[1] at 180 degrees
            // to points[2] at 90.
            path.AddArc(arcRect, 180f, -90);
            path.AddLine(points[2], points[3]);
            //Move to next corner (bottom right)
            arcRect.Y = rectangle.Bottom;
            // Bottom-right corner: 270 down to 180 degrees joins points[3] to points[4].
            path.AddArc(arcRect, 270f, -90);
            path.AddLine(points[4], points[5]);
            //move to next corner (bottom left)
            arcRect.X = rectangle.Left;
            // Bottom-left corner: 360 down to 270 degrees joins points[5] to points[6].
            path.AddArc(arcRect, 360f, -90);
            // The left edge is added again in place of CloseFigure, so the figure starts and ends
            // on the same segment and no CloseFigure is called on this path.
            path.AddLine(points[6], points[7]);
            return path;
        }
    }

    /// <summary>
    /// Rectangle drawn directly with FillRectangle and DrawRectangle, followed by text placed under
    /// the shape's combined flip and rotation.
    /// </summary>
    internal class ShapeRectangleShape2003 : BaseShape
    {
        internal ShapeRectangleShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape) :
            base(g, x, y, shape)
        {
        }

        /// <summary>
        /// Fills and then outlines; each step is skipped when the shape has no fill or no line.
        /// </summary>
        private static void DrawRectangleBase(AbstractGraphics g, BaseShapeDrawing shape)
        {
            if (!shape.Fill.IsNoFill)
            {
                // The path only gives GetFillBrush the fill bounds; the brush and the path are
                // both disposed right after filling.
                System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
                gp.AddRectangle(shape.OriginalRect);
                System.Drawing.Brush brush = UtilShape2003.GetFillBrush(shape.Fill, gp);
                g.FillRectangle(brush, shape.OriginalRect);
                brush.Dispose();
                gp.Dispose();
            }

            if (!shape.Line.IsNoLine)
            {
                ArrowheadStyleType lineBeginHead = shape.Line.BeginheadStyle;
                ArrowheadStyleType lineEndHead = shape.Line.EndheadStyle;
                // GetPen reads the line with no arrowheads set; the original styles are put back
                // after drawing, so the line format is left as it was.
                shape.Line.BeginheadStyle = ArrowheadStyleType.None;
                shape.Line.EndheadStyle = ArrowheadStyleType.None;
                Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2003.GetPen((shape.Line));
                // The outline uses X, Y, Width and Height, while the fill above uses OriginalRect.
                g.DrawRectangle(pen, shape.X, shape.Y, shape.Width, shape.Height);
                shape.Line.BeginheadStyle = lineBeginHead;
                shape.Line.EndheadStyle = lineEndHead;
            }
        }

        internal override void DrawShapeGraph()
        {
            DrawRectangleBase(_graphics, _shape);
            // Copy of OriginalRect used as the text area and as the basis of the centre for flip
            // and rotation.
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(_shape.OriginalRect.Location, _shape.OriginalRect.Size);

            bool hFlip = _shape.IsHorizonalFlipped;
            bool vFlip = _shape.IsVerticalFlipped;
            // Flips combine by XOR up the chain of group ancestors, so an even number of flips
            // cancels out; a horizontally flipped shape in one horizontally flipped group ends
            // with hFlip false.
            if (!_shape.IsRenderAlone)
            {
                Aspose.Cells.Drawing.GroupShape group = _shape.SourceShape.ShapeParent as Aspose.Cells.Drawing.GroupShape;
                while (group != null)
                {
                    hFlip ^= group.IsFlippedHorizontally;
                    vFlip ^= group.IsFlippedVertically;
                    group = group.ShapeParent as Aspose.Cells.Drawing.GroupShape;
                }
            }
            float midX = rect.X + rect.Width / 2;
            float midY = rect.Y + rect.Height / 2;

            int flipType = UtilShape2007.GetFlipType(hFlip, vFlip);
            // The flip walk above depends on IsRenderAlone, while this rotation walk depends on
            // IsInGroup; each ancestor group's RotationAngle is added, so 30 on the shape in a
            // group rotated 15 gives 45.
            double rotation = _shape.Rotation;
            //Bug 44879/51121
            if (_shape.IsInGroup)
            {
                Aspose.Cells.Drawing.GroupShape group = _shape.SourceShape.ShapeParent as Aspose.Cells.Drawing.GroupShape;
                while (group != null)
                {
                    rotation += group.RotationAngle;
                    group = group.ShapeParent as Aspose.Cells.Drawing.GroupShape;
                }
            }
            // Only flip types 2 and 4 mirror; any other value gets rotation alone.
            switch (flipType)
            {
                default:
                    {
                        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                        matrix.RotateAt((float)rotation, new System.Drawing.PointF(midX, midY));
                        _graphics.MultiplyTransform(matrix);
                    }
                    break;
                case 2:
                case 4:
                    {
                        // The matrix (-1,0,0,1,2*midX,0) maps x to 2*midX minus x, mirroring about
                        // the vertical centre line; with midX 50, x = 10 goes to 90.
                        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(-1, 0, 0, 1, midX * 2, 0);
                        // RotateAt prepends by default, so a point is rotated about the centre
                        // first and then mirrored.
                        matrix.RotateAt((float)rotation, new System.Drawing.PointF(midX, midY));
                        _graphics.MultiplyTransform(matrix);
                    }
                    break;
            }
            // The transform affects only the text, because the rectangle was drawn above before
            // any matrix was applied.
            base.DrawText(rect);
        }
    }

    /// <summary>
    /// Pentagon fitted to the bounds with fixed proportions; LineDrawType picks a point-up or
    /// point-down layout.
    /// </summary>
    internal class ShapeRegularPentagonShape2003 : BaseShape
    {
        internal ShapeRegularPentagonShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            :
            base(g, x, y, shape)
        {
        }

        internal override System.Drawing.Drawing2D.GraphicsPath GenerateRoundedGraph(System.Drawing.RectangleF rectangle)
        {

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.PointF[] points = new System.Drawing.PointF[5];
            // For any LineDrawType other than 1 to 4, all five points keep their default (0,0).
            switch (_shape.LineDrawType)
            {
                case 1:
                case 4:
                    {
                        // Point-up layout: the apex is at mid-width, the side vertices sit 0.38 of
                        // the height down, and the base vertices are 0.19 of the width in from
                        // each side. 100x100 gives (50,0), (100,38), (81,100), (19,100), (0,38).
                        points[0] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY);
                        points[1] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 - rectangle.Height / 2 * 0.24F + _offsetY);
                        points[2] = new PointF(rectangle.Width / 2 + rectangle.Width / 2 * 0.62F + _offsetX, rectangle.Height + _offsetY);
                        points[3] = new PointF(rectangle.Width / 2 - rectangle.Width / 2 * 0.62F + _offsetX, rectangle.Height + _offsetY);
                        points[4] = new PointF(_offsetX, rectangle.Height / 2 - rectangle.Height / 2 * 0.24F + _offsetY);
                    }
                    break;
                case 2:
                case 3:
                    {

                        // Point-down mirror: 100x100 gives (19,0), (81,0), (100,62), (50,100),
                        // (0,62).
                        points[0] = new PointF(_offsetX + rectangle.Width / 2 * 0.38F, _offsetY);
                        points[1] = new PointF(rectangle.Width / 2 + rectangle.Width / 2 * 0.62F + _offsetX, _offsetY);
                        points[2] = new PointF(rectangle.Width + _offsetX, rectangle.Height / 2 + rectangle.Height / 2 * 0.24f + _offsetY);
                        points[3] = new PointF(rectangle.Width / 2 + _offsetX, _offsetY + rectangle.Height);
                        points[4] = new PointF(_offsetX, rectangle.Height / 2 + rectangle.Height / 2f * 0.24F + _offsetY);
                    }
                    break;
            }
            path.AddLine(points[0], points[1]);
            path.AddLine(points[1], points[2]);
            path.AddLine(points[2], points[3]);
            path.AddLine(points[3], points[4]);
            path.AddLine(points[4], points[0]);
            path.CloseFigure();
            return path;
        }
    }

    /// <summary>
    /// Right brace drawn from quarter arcs and vertical lines within the width; value1 is the curl
    /// height and value2 the distance from the top to the middle point.
    /// </summary>
    internal class ShapeRightBraceShape2003 : BaseShape
    {
        internal ShapeRightBraceShape2003(AbstractGraphics g, float x, float y, ShapeShape2003 shape)
            : base(g, x, y, shape)
        {
        }

        internal override void DrawShapeGraph()
        {
            // The origin comes from _x and _y, while the size comes from OriginalRect.
            float x = _x;
            float y = _y;
            float width = _shape.OriginalRect.Width;
            float height = _shape.OriginalRect.Height;
            System.Drawing.Drawing2D.GraphicsState state = _graphics.Save();
            _graphics.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
            System.Drawing.RectangleF rect = new System.Drawing.RectangleF(x, y, width, height);
            System.Drawing.Brush fillBrush = UtilShape2003.GetFillBrush(_shape.Fill, rect);
            Aspose.Cells.Internal.Rendering.GarmenixPen pen = UtilShape2003.GetPen(_shape.Line);

            // With no adjust values and height 120, value1 is 12 (a tenth) and value2 is 60 (3/6,
            // i.e. half).
            float value1 = 0;
            float value2 = 0;
            // Bug 34894
            if (_shape.Geometry.AdjustValues.Count == 2)
            {
                // With two adjust values, the first sets the curl and the second sets the middle
                // point, each as a fraction of the height over Proportion.
                value1 = height * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / (Proportion * 1.0F);
                value2 = height * System.Convert.ToSingle(_shape.Geometry.AdjustValues[1].Value) / Proportion;
            }
            else if (_shape.Geometry.AdjustValues.Count == 1)
            {
                // A single adjust value is routed by its ID: 327 sets value1, 328 sets value2, and
                // whichever value it does not match keeps its default; any other ID leaves both at
                // their defaults.
                if (_shape.Geometry.AdjustValues[0].ID == 327)
                {
                    value1 = height * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / (Proportion * 1.0F);
                }
                else
                {
                    value1 = height / 10F;
                }

                if (_shape.Geometry.AdjustValues[0].ID == 328)
                {
                    value2 = height * System.Convert.ToSingle(_shape.Geometry.AdjustValues[0].Value) / Proportion;
                }
                else
                {
                    value2 = 3 * height / 6F;
                }
            }
            else
            {
                value1 = height / 10F;
                value2 = 3 * height / 6F;
            }
            // Absolute values turn negative adjusts positive, so -12 becomes 12 before the arcs
            // are sized.
            value1 = System.Math.Abs(value1);
            value2 = System.Math.Abs(value2);
            // Types 1 and 2 put the tip at the right edge, x + width; types 3 and 4 mirror it to
            // x. Any other type draws no brace, only the text.
            switch (_shape.LineDrawType)
            {
                case 0x01:
                case 0x02:
                    {
                        // This branch fills or strokes only when width and value1 are both
                        // positive.
                        if (!_shape.Fill.IsNoFill && width > 0 && value1 > 0)
                        {
                            // Path order: a top arc from (x, y) to (x + width/2, y + value1), a
                            // line down the spine, two arcs meeting at the tip (x + width, y +
                            // value2), a line down, and a bottom arc ending at (x, y + height);
                            // CloseFigure then joins that end back to (x, y).
                            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                            //style 1top left point
                            path.AddArc(x - width / 2, y, width, 2 * value1, 270, 90);
                            path.AddLine(x + width / 2, y + value1, x + width / 2, y + value2 - value1);
                            //style 1 bottom left point
                            path.AddArc(x + width / 2, y + value2 - 2 * value1, width, 2 * value1, 180, -90);
                            path.AddArc(x + width / 2, y + value2, width, 2 * value1, 270, -90);
                            path.AddLine(x + width / 2, y + value2 + value1, x + width / 2, y + height - value1);
                            //style 1 bottom right point
                            path.AddArc(x - width / 2, y + height - 2 * value1, width, 2 * value1, 0, 90f);
                            path.CloseFigure();
                            _graphics.FillPath(fillBrush, path);
                        }

                        // The outline is stroked piece by piece rather than from the fill path, so
                        // the closing chord that CloseFigure adds from bottom to top is never
                        // drawn.
                        if (!_shape.Line.IsNoLine && width > 0 && value1 > 0)
                        {
                            //style 1 top left point
                            _graphics.DrawArc(pen, x - width / 2, y, width, 2 * value1, 270, 90);
                            //style 1 bottom left point
                            _graphics.DrawArc(pen, x + width / 2, y + value2 - 2 * value1, width, 2 * value1, 180, -90);
                            _graphics.DrawArc(pen, x + width / 2, y + value2, width, 2 * value1, 270, -90);
                            //style 1 bottom right point
                            _graphics.DrawArc(pen, x - width / 2, y + height - 2 * value1, width, 2 * value1, 0, 90); 
                            _graphics.DrawLine(pen, x + width / 2, y + value1, x + width / 2, y + value2 - value1);
                            _graphics.DrawLine(pen, x + width / 2, y + value2 + value1, x + width / 2, y + height - value1);
                        }
                    }
                    break;
                case 0x03:
                case 0x04:
                    {
                        // Unlike types 1 and 2, these branches have no check on width or value1.
                        if (!_shape.Fill.IsNoFill)
                        {
                            // Mirrored path: a top arc from (x + width, y) to the spine at x +
                            // width/2, tip arcs meeting at (x, y + value2), and a bottom arc
                            // ending at (x + width, y + height).
                            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                            //style 2 top left point
                            path.AddArc(x + width / 2, y, width, 2 * value1, 270, -90);
                            path.AddLine(x + width / 2, y + value1, x + width / 2, y + value2 - value1);
                            //style 2 left bottom point ("M" is representd the imaginary, it is neither begin nor end )
                            path.AddArc(x - width / 2, y + value2 - 2 * value1, width, 2 * value1, 0, 90);
                            path.AddArc(x - width / 2, y + value2, width, 2 * value1, 270, 90);
                            path.AddLine(x + width / 2, y + value2 + value1, x + width / 2, y + height - value1);
                            path.AddArc(x + width / 2, y + height - 2 * value1, width, 2 * value1, 180, -90);
                            path.CloseFigure();
                            _graphics.FillPath(fillBrush, path);
                        }

                        // Stroked as separate arcs and lines for the same reason as above, so the
                        // closing chord is not drawn.
                        if (!_shape.Line.IsNoLine)
                        {
                            _graphics.DrawArc(pen, x + width / 2, y, width, 2 * value1, 270, -90);
                            _graphics.DrawArc(pen, x - width / 2, y + value2 - 2 * value1, width, 2 * value1, 0, 90);
                            _graphics.DrawArc(pen, x - width / 2, y + value2, width, 2 * value1, 270, 90);
                            _graphics.DrawArc(pen, x + width / 2, y + height - 2 * value1, width, 2 * value1, 180, -90);
                            // Bug 15197
                            _graphics.DrawLine(pen, x + width / 2, y + value1, x + width / 2, y + value2 - value1);
                            _graphics.DrawLine(pen, x + width / 2, y + value2 + value1, x + width / 2, y + height - value1); 
                        }
                    }
                    break;
            }
            // Text is drawn after the brace, then Restore undoes the smoothing change.
            base.DrawText();
            _graphics.Restore(state);
        }
    }
}
