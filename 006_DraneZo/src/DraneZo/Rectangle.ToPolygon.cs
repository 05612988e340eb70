/*
 * Models an axis-aligned rectangle by its lower-left and upper-right corners, with conversions,
 * parsing, containment, intersection, union, rotation and bounding-box helpers. The constructor
 * either validates that the corners are already ordered or normalises them through Sort. Sort is
 * also run again by IntersectWith and IsRotatedInside on this instance, and by Join on its
 * argument, before work that relies on the lower-left corner holding the minima. The public
 * setters, MoveBy, both Rotate overloads and ClampAllToShortRange change the four fields in place
 * without re-sorting, so Width and Height take absolute differences to stay non-negative.
 * Containment comes in three strictness levels: strict (ContainsPoint, ContainsLine, Contains with
 * inclusive false), fully inclusive (Contains with inclusive true), and a private half-open test
 * used by IsInside and IsRotatedInside.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace DraneZo
{
    /// <summary>
    /// Represents a rectangle with specific width and height.
    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        /// <summary>
        /// Corner coordinates; once Sort has run, llx is at most urx and lly is at most ury, but
        /// the setters can later break that order.
        /// </summary>
        private double llx;
        private double lly;
        private double urx;
        private double ury;
        /// <summary>
        /// Kept separately from the coordinates, so IsEmpty reports this flag rather than anything
        /// derived from the corners.
        /// </summary>
        private bool isEmpty;
        #region Constructor

        /// <summary>
        /// With sortCoords false the corners must already be ordered or an ArgumentException is
        /// thrown; with sortCoords true any order is accepted and Sort swaps them afterwards.
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool sortCoords)
        {
            if (!sortCoords)
            {
                if (llx > urx)
                    throw new ArgumentException(ResourceStrings.GetString(1336113130));
                if (lly > ury)
                    throw new ArgumentException(ResourceStrings.GetString(1336113072));
            }
            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
            this.isEmpty = isEmpty;
            // The fields are assigned first so that Sort can read and reorder them in place.
            if (sortCoords)
                Sort();
        }
        #endregion

        #region Static Method and Properties
        /// <summary>
        /// Built with sortCoords true, so no ordering check runs; the same instance is handed out
        /// by Empty on every call.
        /// </summary>
        static private Rectangle _emptyRectangle = new Rectangle(0, 0, 0, 0, true, true);

        #endregion

        #region Public Properties

        #region GenericRectangle Properties

        /// <summary>
        /// Width
        /// </summary>
        public double Width
        {
            get
            {                
                // Math.Abs keeps the result non-negative even when the setters or Rotate have left
                // the upper-right corner below the lower-left one.
                return Math.Abs(UpperRightX - LowerLeftX);
            }
        }

        /// <summary>
        /// Height
        /// </summary>
        public double Height
        {
            get
            {
                return Math.Abs(UpperRightY - LowerLeftY);
            }
        }

        /// <summary>
        /// The lower-left x of the rectangle 
        /// </summary>
        public double LowerLeftX
        {
            get
            {
                return this.llx;
            }
            // The setters do not re-sort, so assigning a value above UpperRightX leaves the
            // corners reversed until something calls Sort.
            set
            {
                this.llx = value;
            }
        }

        /// <summary>
        /// The lower-left y of the rectangle 
        /// </summary>
        public double LowerLeftY
        {
            get
            {
                return this.lly;
            }
            set
            {
                this.lly = value;
            }
        }

        /// <summary>
        /// The upper-right x of the rectangle 
        /// </summary>
        public double UpperRightX
        {
            get
            {
                return this.urx;
            }
            set
            {
                this.urx = value;
            }
        }

        /// <summary>
        /// The upper-right y of the rectangle 
        /// </summary>
        public double UpperRightY
        {
            get
            {
                return this.ury;
            }
            set
            {
                this.ury = value;
            }
        }
        #endregion

        /// <summary>
        /// Normalises the corners so the lower-left corner holds both minima; for example (10, 0,
        /// 2, 5) becomes (2, 0, 10, 5).
        /// </summary>
        private void Sort()
        {
            // All four results go into locals before any field is overwritten; writing llx first
            // would feed the new value into the Max for urx.
            double llx = Math.Min(this.llx, this.urx);
            double lly = Math.Min(this.lly, this.ury);
            double urx = Math.Max(this.llx, this.urx);
            double ury = Math.Max(this.lly, this.ury);
            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
        }

        /// <summary>
        /// Convert type from DraneZo.Rectangle to System.Drawing.Rectangle
        /// </summary>
        /// <example>
        ///  <code language="cs">System.Drawing.Rectangle r = pageSize.ToRect();</code>
        /// </example>
        /// <returns>System.Drawing.Rectangle </returns>
        public System.Drawing.Rectangle ToRect()
        {
            // The int casts truncate toward zero, so a lower-left x of 10.7 becomes 10 and a width
            // of 3.9 becomes 3.
            return new System.Drawing.Rectangle((int)LowerLeftX, (int)LowerLeftY, (int)Width, (int)Height);
        }

        /// <summary>
        /// Convert type from DraneZo.Rectangle to System.Drawing.RectangleF
        /// </summary>
        /// <returns>System.Drawing.RectangleF </returns>
        internal System.Drawing.RectangleF ToRectF()
        {
            // The float casts can lose precision on coordinates that need more than about seven
            // significant digits.
            return new System.Drawing.RectangleF((float)LowerLeftX, (float)LowerLeftY, (float)Width, (float)Height);
        }

        /// <summary>
        /// Convert type from System.Drawing.Rectangle to DraneZo.Rectangle
        /// </summary>
        /// <example>
        ///  <code language="cs">Rectangle r = Rectangle.FromRect(System.Drawing.Rectangle.Empty);</code>
        /// </example>
        /// <returns>DraneZo.Rectangle</returns>
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // System.Drawing's Top is its Y, so the result spans (X, Y) to (X + Width, Y +
            // Height).
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Convert type from System.Drawing.RectangleF to DraneZo.Rectangle
        /// </summary>
        /// <returns>DraneZo.Rectangle</returns>
        public static Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Creates the rectangle operator with the four coordinates of this rectangle as operands.
        /// </summary>
        /// <param name="context">The context of the operator.</param>
        internal Re ToPolygon(IElementContext context)
        {
            IElementContext gs = context;
            Rectangle rect = this;
            INode3[] operands = new INode3[4];
            // The operands are the corner coordinates in the order llx, lly, urx, ury, not an
            // origin with width and height.
            operands[0] = new PdfNumber(rect.llx);
            operands[1] = new PdfNumber(rect.lly);
            operands[2] = new PdfNumber(urx);
            operands[3] = new PdfNumber(ury);
            Re result = new Re(gs, operands);
            return result;
        }

        /// <summary>
        /// Converts the specified string representation of a rectangle to an equivalent Rectangle object.
        /// </summary>
        public static Rectangle Parse(string value)
        {
            try
            {
                // Expects comma-separated numbers parsed with the invariant culture, so decimals
                // must use a dot; "1.5,2,3,4" gives a lower-left x of 1.5, and parts after the
                // fourth are ignored.
                string[] parts = value.Split(',');
                var llx = double.Parse(parts[0], CultureInfo.InvariantCulture);
                var lly = double.Parse(parts[1], CultureInfo.InvariantCulture);
                var urx = double.Parse(parts[2], CultureInfo.InvariantCulture);
                var ury = double.Parse(parts[3], CultureInfo.InvariantCulture);
                return new Rectangle(llx, lly, urx, ury, true);
            }
            catch (Exception)
            {
                // A null string, fewer than four parts or an unparsable number all end up here and
                // are reported as a PdfException.
                throw new PdfException(ResourceStrings.GetString(1336112972));
            }
        }

        /// <summary>
        /// Represents Rectangle with Width and Height set to zero.
        /// </summary>
        public static Rectangle Empty
        {
            get
            {
                // Returns the shared instance, so any change made through its setters, MoveBy or
                // Rotate is seen by every caller of Empty.
                return _emptyRectangle;
            }
        }
        /// <summary>
        /// Represents Rectangle with LowerLeftX, LowerLeftY, UpperRightX, UpperRightY set to zero.
        /// </summary>
        public static Rectangle Trivial
        {
            get
            {
                // Unlike Empty, a new instance is created on each call.
                return new Rectangle(0, 0, 0, 0, true);
            }
        }

        /// <summary>
        /// Gets whether Rectangle is Trivial = LowerLeftX == 0 &amp;&amp; LowerLeftY == 0 &amp;&amp; UpperRightX == 0 &amp;&amp; UpperRightY == 0
        /// </summary>
        public bool IsTrivial
        {
            get
            {
                // Uses exact comparisons, so a coordinate of 1e-12 already makes the rectangle
                // non-trivial.
                return (LowerLeftX == 0 && LowerLeftY == 0 && UpperRightX == 0 && UpperRightY == 0);
            }
        }

        /// <summary>
        /// Gets whether Rectangle empty or not
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
        }

        /// <summary>
        /// Gets whether Rectangle is Point
        /// </summary>
        public bool IsPoint
        {
            get
            {
                // Compares through DoubleComparer.AreEqual rather than ==, so the test can match
                // corners that differ by rounding.
                if (DoubleComparer.AreEqual(LowerLeftX, UpperRightX))
                    return DoubleComparer.AreEqual(LowerLeftY, UpperRightY);
                else
                    return false;
            }
        }
        /// <summary>
        /// Compares two Rectangle objects. The result specifies whether the values of the LowerLeftX, LowerLeftY, UpperRightX and UpperRightY are equal.
        /// </summary>   
        public bool Equals(Rectangle other)
        {
            // Uses exact comparisons of all four coordinates; compare NearEquals for a tolerance.
            if (LowerLeftX == other.LowerLeftX)
                if (LowerLeftY == other.LowerLeftY)
                    if (UpperRightX == other.UpperRightX)
                        return (UpperRightY == other.UpperRightY);
            return false;
        }

        /// <summary>
        /// Indicates whether points rectangle is equal to a specified Rectangle with specified delta.
        /// </summary>   
        public bool NearEquals(Rectangle other, double delta)
        {
            // Each difference must be strictly below delta; with delta 0.01, differences of 0.005
            // pass, and with delta 0 the result is false for every input.
            if (Math.Abs(LowerLeftX - other.LowerLeftX) < delta)
                if (Math.Abs(LowerLeftY - other.LowerLeftY) < delta)
                    if (Math.Abs(UpperRightX - other.UpperRightX) < delta)
                        if (Math.Abs(UpperRightY - other.UpperRightY) < delta)
                            return true;
            return false;
        }

        private double[] GetIntersection(double l0, double h0, double l1, double h1)
        {
            double l = Math.Max(l0, l1);
            double h = Math.Min(h0, h1);

            if (l > h)
                return null;
            return new double[] { l, h };
        }

        /// <summary>
        /// Rectangle intersection.
        /// </summary>   
        public Rectangle Intersect(Rectangle otherRect)
        {            
            // The overlap takes the larger lower bound and the smaller upper bound; (0,0,10,10)
            // and (5,5,20,20) give (5,5,10,10).
            double llx = LowerLeftX > otherRect.LowerLeftX ? LowerLeftX : otherRect.LowerLeftX;
            double urx = UpperRightX < otherRect.UpperRightX ? UpperRightX : otherRect.UpperRightX;
            // Uses <= so rectangles that only touch yield a zero-width or zero-height result;
            // (0,0,10,10) and (10,0,20,10) give (10,0,10,10).
            if (llx <= urx)
            {
                double lly = LowerLeftY > otherRect.LowerLeftY ? LowerLeftY : otherRect.LowerLeftY;
                double ury = UpperRightY < otherRect.UpperRightY ? UpperRightY : otherRect.UpperRightY;
                if (lly <= ury)
                    return new Rectangle(llx, lly, urx, ury, true);
            }
            // Disjoint rectangles produce null rather than Empty, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Rectangle join.
        /// </summary>   
        public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
                return this;

            // Sorts the argument in place so its lower-left holds the minima; the caller's
            // rectangle is modified by this call.
            otherRect.Sort();
            double llx = Math.Min(LowerLeftX, otherRect.LowerLeftX);
            double urx = Math.Max(UpperRightX, otherRect.UpperRightX);
            double lly = Math.Min(LowerLeftY, otherRect.LowerLeftY);
            double ury = Math.Max(UpperRightY, otherRect.UpperRightY);
            return new Rectangle(llx, lly, urx, ury, true);
        }

        /// <summary>
        /// Overwrites this rectangle with the overlap; nothing is returned and no null case exists.
        /// </summary>
        internal void IntersectWith(Rectangle otherRect)
        {
            llx = Math.Max(LowerLeftX, otherRect.LowerLeftX);
            urx = Math.Min(UpperRightX, otherRect.UpperRightX);
            lly = Math.Max(LowerLeftY, otherRect.LowerLeftY);
            ury = Math.Min(UpperRightY, otherRect.UpperRightY);
            // When the rectangles are disjoint the bounds cross and Sort swaps them; (0,0,10,10)
            // with (20,0,30,10) becomes (10,0,20,10), the gap between them.
            Sort();
        }

        /// <summary>
        /// Check rectangles interception.
        /// </summary>   
        public bool IsIntersect(Rectangle otherRect)
        {
            // The comparisons are strict, so rectangles that only share an edge or a corner count
            // as intersecting.
            if (LowerLeftX > otherRect.UpperRightX || UpperRightX < otherRect.LowerLeftX)
                return false;
            if (LowerLeftY > otherRect.UpperRightY || UpperRightY < otherRect.LowerLeftY)
                return false;
            return true;
        }

        /// <summary>
        /// Returns true if a point is contained by the rectangle.
        /// </summary>   
        public bool Contains(Point point, bool inclusive = false)
        {
            // Inclusive mode accepts points on the border; the default accepts interior points
            // only.
            if (inclusive)
            {
                if ((point.X >= LowerLeftX) && (point.X <= UpperRightX) && (point.Y >= LowerLeftY) && (point.Y <= UpperRightY))
                    return true;

                return false;
            }
            else
                return (point.X > LowerLeftX) && (point.X < UpperRightX) && (point.Y > LowerLeftY) && (point.Y < UpperRightY);
        }

        /// <summary>
        /// Returns true if a line is contained by the rectangle.
        /// </summary>   
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Since a rectangle is convex, having both endpoints strictly inside means the whole
            // segment lies inside.
            if (ContainsPoint(x1, y1))
            {
                return ContainsPoint(x2, y2);
            }
            return false;
        }

        /// <summary>
        /// Returns true if a point is contained by the rectangle.
        /// </summary>   
        public bool ContainsPoint(double x, double y)
        {
            if ((x > LowerLeftX) && (x < UpperRightX) && (y > LowerLeftY) && (y < UpperRightY))
                return true;
            return false;
        }

        /// <summary>
        /// The centre point of the rectangle
        /// </summary>
        public Point Center()
        {
            return new Point((LowerLeftX + UpperRightX) / 2.0, (LowerLeftY + UpperRightY) / 2.0);
        }

        /// <summary>
        /// alpha is in radians; the check rotates rect about its own lower-left corner and tests
        /// its four corners against this rectangle, which is sorted first.
        /// </summary>
        internal bool IsRotatedInside(Rectangle rect, double alpha)
        {
            Sort();
            // Angles within 0.0001 of zero fall back to the unrotated corner test.
            if (!HexConverter.NearlyEqual(alpha, 0.0, 0.0001))
            {
                // Each corner is checked with the half-open private Contains and the method
                // returns at the first miss.
                if (!Contains(rect.LowerLeftX, rect.LowerLeftY))
                    return false;
                double x1 = rect.LowerLeftX;
                double y1 = rect.LowerLeftY;
                // This is the corner opposite the anchor: the width vector (cos, sin) plus the
                // height vector (-sin, cos), each scaled.
                double x2 = x1 + rect.Width * Math.Cos(alpha) - rect.Height * Math.Sin(alpha);
                double y2 = y1 + rect.Width * Math.Sin(alpha) + rect.Height * Math.Cos(alpha);
                if (!Contains(x2, y2))
                    return false;
                x2 = x1 + rect.Width * Math.Cos(alpha);
                y2 = y1 + rect.Width * Math.Sin(alpha);
                if (!Contains(x2, y2))
                    return false;
                x2 = x1 - rect.Height * Math.Sin(alpha);
                y2 = y1 + rect.Height * Math.Cos(alpha);
                if (!Contains(x2, y2))
                    return false;
                return true;
            }
            else
                return IsInside(rect);
        }

        internal bool IsInside(Rectangle rect)
        {
            // Because the private test excludes the upper edges, a rect equal to this one is not
            // inside; for this (0,0,10,10), rect (0,0,10,10) fails on x = 10.
            if (Contains(rect.UpperRightX, rect.UpperRightY) && Contains(rect.UpperRightX, rect.LowerLeftY) && Contains(rect.LowerLeftX, rect.UpperRightY))
                return Contains(rect.LowerLeftX, rect.LowerLeftY);
            return false;
        }
        /// <summary>
        /// Half-open test: lower edges are included and upper edges are excluded.
        /// </summary>
        private bool Contains(double x, double y)
        {
            if (x >= LowerLeftX && x < UpperRightX)
                if (y >= LowerLeftY && y < UpperRightY)
                    return true;
            return false;
        }

        /// <summary>
        /// Rotate rectangle.
        /// </summary>   
        public void Rotate(Rotation angle)
        {
            // For quarter turns the x and y of each corner are swapped, so (0,0,100,50) becomes
            // (0,0,50,100); any other Rotation value leaves the rectangle unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double temp = this.llx;
                this.llx = this.lly;
                this.lly = temp;
                temp = this.urx;
                this.urx = this.ury;
                this.ury = temp;
            }
        }
        /// <summary>
        /// Rotate rectangle.
        /// </summary>   
        public void Rotate(int angle)
        {
            // Only 0 to 360 degrees inclusive are accepted; the degrees are converted to radians
            // for Math.Cos and Math.Sin.
            if (angle < 0 || angle > 360)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(1336112994), ResourceStrings.GetString(1336113001));
            double alpha = angle * Math.PI / 180.0;

            double width, height;
            // The centre is rounded to two decimals, and each new corner below is rounded to two
            // decimals as well.
            double cx = Math.Round((this.llx + this.urx) / 2.0, 2);
            double cy = Math.Round((this.lly + this.ury) / 2.0, 2);

            //calculate new size
            height = this.Height;
            width = this.Width;

            // The new corners are the centre offset by the half-width and half-height rotated by
            // alpha, using the width and height taken before any field changes.
            this.llx = Math.Round(cx + (width / 2) * Math.Cos(alpha) + (height / 2) * Math.Sin(alpha), 2);
            this.lly = Math.Round(cy - (height / 2) * Math.Cos(alpha) + (width / 2) * Math.Sin(alpha), 2);
            this.urx = Math.Round(cx - (width / 2) * Math.Cos(alpha) - (height / 2) * Math.Sin(alpha), 2);
            this.ury = Math.Round(cy + (height / 2) * Math.Cos(alpha) - (width / 2) * Math.Sin(alpha), 2);
        }
        /// <summary>
        /// Returns a copy of this Rectangle object.
        /// </summary>   
        public object Clone()
        {
            return new Rectangle(LowerLeftX, LowerLeftY, UpperRightX, UpperRightY, true);
        }

        /// <summary>
        /// Returns the four points of the rectangle
        /// </summary>
        public Point[] ToPoints()
        {
            // Corner order is lower-left, upper-left, upper-right, lower-right.
            Point[] points = new Point[4];
            points[0] = new Point(LowerLeftX, LowerLeftY);
            points[1] = new Point(LowerLeftX, UpperRightY);
            points[2] = new Point(UpperRightX, UpperRightY);
            points[3] = new Point(UpperRightX, LowerLeftY);
            return points;
        }

        /// <summary>
        /// Makes a rectangle from the bounds of the first box that is not null.
        /// </summary>
        internal static Rectangle FromBoundsOf(IBox[] boxes)
        {
            IBox box = null;
            // Only the first non-null box is used; a null array throws from the foreach.
            foreach (IBox b in boxes)
                if (b != null)
                {
                    box = b;
                    break;
                }
            // An empty array or one holding only nulls gives a new trivial rectangle.
            if (box == null)
                return Rectangle.Trivial;
            double left = box.GetLeft();
            double top = box.GetTop();
            double right = box.GetRight();
            double bottom = box.GetBottom();
            // Min and Max order each pair, so it does not matter whether top is numerically above
            // or below bottom.
            return new Rectangle(Math.Min(left, right), Math.Min(top, bottom), Math.Max(left, right), Math.Max(top, bottom), true);
        }

        internal static Rectangle FromPoints(Point[] points)
        {
            if (points.Length == 0)
                return Rectangle.Trivial;
            // Seeds the bounds with the first point as a zero-size rectangle and widens them per
            // point; (3,1) then (1,4) gives (1,1,3,4).
            Rectangle rect = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
            for (int i = 1; i < points.Length; i++)
            {
                if (points[i].X < rect.LowerLeftX)
                    rect.LowerLeftX = points[i].X;
                if (points[i].X > rect.UpperRightX)
                    rect.UpperRightX = points[i].X;
                if (points[i].Y < rect.LowerLeftY)
                    rect.LowerLeftY = points[i].Y;
                if (points[i].Y > rect.UpperRightY)
                    rect.UpperRightY = points[i].Y;
            }
            return rect;
        }

        /// <summary>
        /// Width and Height are absolute values, so the area is never negative.
        /// </summary>
        internal double Area()
        {
            return Width * Height;
        }

        /// <summary>
        /// Moves the rectangle by the specified offset.
        /// </summary>
        /// <param name="dx">The horizontal offset.</param>
        /// <param name="dy">The vertical offset.</param>
        public void MoveBy(double dx, double dy)
        {
            // Moving all four coordinates by the same amounts keeps their order, so no Sort is
            // needed.
            llx += dx;
            lly += dy;
            urx += dx;
            ury += dy;
        }

        internal void ClampAllToShortRange()
        {
            llx = ClampToShortRange(llx);
            lly = ClampToShortRange(lly);
            urx = ClampToShortRange(urx);
            ury = ClampToShortRange(ury);
        }

        /// <summary>
        /// Limits a value to the 16-bit signed range; 40000 becomes 32767, and two coordinates both
        /// beyond a limit collapse to the same value.
        /// </summary>
        private double ClampToShortRange(double value)
        {
            if (value < -32768.0)
                return -32768.0;

            if (value > 32767.0)
                return 32767.0;

            return value;
        }

        /// <summary>
        /// Accumulator passed by ref to PutVertexInDimensionSet for each vertex; LayoutKind.Auto
        /// lets the runtime choose the field layout.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct RotatedBounds
        {
            public double AngleInRadian;
            public Point Centre;
            public double MinX;
            public double MinY;
            public double MaxX;
            public double MaxY;
        }

        /// <summary>
        /// angle is in degrees; the corners are rotated about the centre and the axis-aligned box
        /// around them is returned, so (0,0,100,50) at 90 degrees gives about (25,-25,75,75).
        /// </summary>
        internal Rectangle RotatedBoundingBox(double angle)
        {
            double width;
            double height;

            RotatedBounds gs = new RotatedBounds();
            gs.AngleInRadian = angle * Math.PI / 180.0;
            gs.Centre = Center();
            width = Width;
            height = Height;
            // The minima start at MaxValue and the maxima at MinValue, so the first vertex
            // replaces all four.
            gs.MinX = double.MaxValue;
            gs.MinY = double.MaxValue;
            gs.MaxX = double.MinValue;
            gs.MaxY = double.MinValue;
            // The four corners are given relative to the centre, so the rotation turns the
            // rectangle about its centre.
            PutVertexInDimensionSet(-width / 2.0, -height / 2.0, ref gs);
            PutVertexInDimensionSet(width / 2.0, -height / 2.0, ref gs);
            PutVertexInDimensionSet(width / 2.0, height / 2.0, ref gs);
            PutVertexInDimensionSet(-width / 2.0, height / 2.0, ref gs);
            return new Rectangle(gs.MinX, gs.MinY, gs.MaxX, gs.MaxY, true);
        }
        /// <summary>
        /// Rotates (x, y) counterclockwise by the angle about the origin, moves it to the centre
        /// and widens the running bounds.
        /// </summary>
        private static void PutVertexInDimensionSet(double x, double y, ref RotatedBounds gs)
        {
            // Cos of pi/2 is not exactly zero in double precision, so quarter-turn results can
            // carry tiny rounding errors.
            double newX = x * Math.Cos(gs.AngleInRadian) - y * Math.Sin(gs.AngleInRadian);
            double newY = x * Math.Sin(gs.AngleInRadian) + y * Math.Cos(gs.AngleInRadian);
            double X = gs.Centre.X + newX;
            double Y = gs.Centre.Y + newY;
            gs.MinX = Math.Min(gs.MinX, X);
            gs.MinY = Math.Min(gs.MinY, Y);
            gs.MaxX = Math.Max(gs.MaxX, X);
            gs.MaxY = Math.Max(gs.MaxY, Y);
        }
        #endregion
    }// End class
}// End Namespace
