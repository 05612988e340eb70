/*
 * Models an axis-aligned rectangle stored as a lower-left corner (LLX, LLY) and an upper-right
 * corner (URX, URY), plus an empty flag fixed at construction. It converts to and from
 * System.Drawing rectangles, a four-number operand sequence and an invariant-culture string, and
 * offers overlap, union, containment, rotation and bounding-box helpers. Intersect, Join, Clone
 * and the factories return new instances. The setters, Normalize, IntersectWith, both Rotate
 * overloads, MoveBy and ClampCoordinates change this instance in place. Most comparisons assume
 * LLX <= URX and LLY <= URY, but the setters and Rotate(int) can leave the corners reversed.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo
{
    public sealed partial class Rectangle : ICloneable
    {
        private double _llx;
        private double _lly;
        private double _urx;
        private double _ury;
        /// <summary>
        /// Set only by the constructor; the setters and in-place operations never update it, so it
        /// can disagree with the coordinates.
        /// </summary>
        private bool _isEmpty;

        /// <summary>
        /// With normalizeCoordinates false, reversed corners throw and equal ones are allowed, e.g.
        /// (3, 0, 3, 5). With it true, corners are stored as given and then swapped into order, so
        /// (5, 0, 1, 2) becomes (1, 0, 5, 2).
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool normalizeCoordinates)
        {
            if (!normalizeCoordinates)
            {
                if (llx > urx)
                {
                    throw new ArgumentException("llx > urx");
                }

                if (lly > ury)
                {
                    throw new ArgumentException("lly > ury");
                }
            }

            _llx = llx;
            _lly = lly;
            _urx = urx;
            _ury = ury;
            _isEmpty = isEmpty;

            if (normalizeCoordinates)
            {
                Normalize();
            }
        }

        /// <summary>
        /// Empty rectangle. Shouldn't be changed as some caller codes presumes that this is eternal value. Usefull for many times used callbacks to avoid unnecessary allocations.
        /// </summary>
        private static readonly Rectangle emptyRect = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// Math.Abs keeps the size non-negative even when the corners are reversed: LLX 5 and URX 2
        /// give 3.
        /// </summary>
        public double Width => Math.Abs(URX - LLX);
        public double Height => Math.Abs(URY - LLY);

        // Lower left x coordinate
        public double LLX { get => _llx; set => _llx = value; }

        // Lower left y coordinate
        public double LLY { get => _lly; set => _lly = value; }

        // Upper right x coordinate
        public double URX { get => _urx; set => _urx = value; }

        // Upper right y coordinate
        public double URY { get => _ury; set => _ury = value; }

        /// <summary>
        /// Normalize rectangle
        /// </summary>
        private void Normalize()
        {
            // Takes per-axis minimum and maximum before writing, so (5, 1, 2, 4) becomes (2, 1, 5,
            // 4); ordered input is unchanged.
            double minX = Math.Min(_llx, _urx);
            double minY = Math.Min(_lly, _ury);
            double maxX = Math.Max(_llx, _urx);
            double maxY = Math.Max(_lly, _ury);

            _llx = minX;
            _lly = minY;
            _urx = maxX;
            _ury = maxY;
        }

        /// <summary>
        /// Convert rectangle to System.Drawing.Rectangle
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Rectangle ToRect()
        {
            // The casts truncate toward zero, so LLX 1.7 becomes 1 and a width of 2.9 becomes 2;
            // LLX and LLY become the drawing rectangle's X and Y.
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }
        
        internal RectangleF ToRectF()
        {
            return new RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }

        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Left and Top become the lower-left corner, and the far corner is Left + Width, Top +
            // Height; no axis is flipped.
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        public static Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        internal OperandSequence ToPdfObject(IContentNode2 owner)
        {
            // Operands are written in the order llx, lly, urx, ury, each as a NumberObject.
            return new OperandSequence(owner, new IPage[] { new NumberObject(_llx), new NumberObject(_lly), new NumberObject(_urx), new NumberObject(_ury) });
        }

        public override string ToString()
        {
            // Invariant culture keeps the decimal point a period, so commas only separate values
            // and the output can be read back by Parse.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", _llx, _lly, _urx, _ury);
        }

        public static Rectangle Parse(string value)
        {
            double lx, ly;
            var invariant = CultureInfo.InvariantCulture;

            try
            {
                // Splitting on ',' leaves a leading space in each later part, which double.Parse's
                // default style accepts; parts after the fourth are ignored.
                var split = value.Split(',');
                lx = double.Parse(split[0], invariant);
                ly = double.Parse(split[1], invariant);
                var ux = double.Parse(split[2], invariant);
                var uy = double.Parse(split[3], invariant);

                return new Rectangle(lx, ly, ux, uy, true);
            }
            catch (Exception)
            {
                // Any failure, such as a null value, fewer than four parts or a non-number, is
                // reported as the same PdfException and the cause is dropped.
                throw new PdfException("Can't parse MediaBox: wrong format");
            }
        }

        /// <summary>
        /// Static rect object with empty data. Shouldn't be changed as some caller codes presumes that this is eternal value. Usefull for many times used callbacks to avoid unnecessary allocations.
        /// </summary>
        public static Rectangle Empty
        {
            get
            {
                // Returns the same shared instance on every call, while Trivial allocates a new
                // zeroed rectangle each time.
                return emptyRect;
            }
        }

        /// <summary>
        /// New rectangle with all coordinates equal to zero.
        /// </summary>
        public static Rectangle Trivial { get { return new Rectangle(0, 0, 0, 0, true); } }

        /// <summary>
        /// Is the rectangle empty (0, 0, 0, 0)
        /// </summary>
        public bool IsTrivial { get { if (LLX == 0 && LLY == 0 && URX == 0 && URY == 0) return true; else return false; } }

        /// <summary>
        /// Is the rectangle definitely empty?
        /// </summary>
        public bool IsEmpty { get { return _isEmpty; } }

        /// <summary>
        /// Is the rectangle a point (width and height are zero?)
        /// </summary>
        public bool IsPoint
        {
            // Uses DoubleComparer.AreEqual rather than exact ==, unlike IsTrivial and Equals.
            get { return DoubleComparer.AreEqual(LLX, URX) && DoubleComparer.AreEqual(LLY, URY); }
        }

        /// <summary>
        /// Check is rectangle is equal to other?
        /// </summary>
        /// <param name="other">Second rectangle</param>
        /// <returns>True if rectangles are equals</returns>
        public bool Equals(Rectangle other)
        {
            // Exact comparison of all four coordinates; the empty flag is ignored, and a null
            // other throws NullReferenceException.
            if (this.LLX == other.LLX && this.LLY == other.LLY && this.URX == other.URX && this.URY == other.URY)
                return true;

            return false;
        }
        public bool NearEquals(Rectangle other, double delta)
        {
            // Uses strict less-than, so a delta of 0 always returns false, even for identical
            // rectangles.
            if ((Math.Abs(this.LLX - other.LLX) < delta) && (Math.Abs(this.LLY - other.LLY) < delta) && (Math.Abs(this.URX - other.URX) < delta) && (Math.Abs(this.URY - other.URY) < delta))
                return true;

            return false;
        }
        /// <summary>
        /// Overlaps the intervals [a, b] and [c, d]: (0, 5, 3, 8) gives [3, 5], while (0, 2, 3, 8)
        /// gives null because 3 &gt; 2.
        /// </summary>
        private double[] MinMax(double a, double b, double c, double d)
        {
            double _min = Math.Max(a, c);
            double _max = Math.Min(b, d);

            if (_min > _max)
            {
                return null;
            }
            else
            {
                return new double[2] { _min, _max };
            }
        }
        /// <summary>
        /// Edges that only touch still produce a result: (0, 0, 2, 2) and (2, 1, 4, 3) give the
        /// zero-width (2, 1, 2, 2). Null is returned only when the rectangles are apart on an axis.
        /// </summary>
        public Rectangle Intersect(Rectangle otherRect)
        {
            double _lx = LLX > otherRect.LLX ? LLX : otherRect.LLX;
            double _rx = URX < otherRect.URX ? URX : otherRect.URX;
            if (_lx <= _rx)
            {
                double _ly = LLY > otherRect.LLY ? LLY : otherRect.LLY;
                double _ry = URY < otherRect.URY ? URY : otherRect.URY;
                if (_ly <= _ry)
                {
                    return new Rectangle(_lx, _ly, _rx, _ry, true);
                }
            }
            return null;
        }
        public Rectangle Join(Rectangle otherRect)
        {
            // Returns this same instance, not a copy.
            if (otherRect == null)
                return this;

            // Reorders the argument's own coordinates as a side effect; this rectangle is not
            // normalized.
            otherRect.Normalize();

            var llx = Math.Min(LLX, otherRect.LLX);
            var urx = Math.Max(URX, otherRect.URX);
            var lly = Math.Min(LLY, otherRect.LLY);
            var ury = Math.Max(URY, otherRect.URY);

            return new Rectangle(llx, lly, urx, ury, true);
        }

        /// <summary>
        /// Shrinks this rectangle in place and does not touch the empty flag. If there is no
        /// overlap, Normalize reorders the crossed bounds: x ranges [0, 1] and [3, 4] leave LLX 1
        /// and URX 3.
        /// </summary>
        internal void IntersectWith(Rectangle otherRect)
        {
            _llx = Math.Max(LLX, otherRect.LLX);
            _urx = Math.Min(URX, otherRect.URX);
            _lly = Math.Max(LLY, otherRect.LLY);
            _ury = Math.Min(URY, otherRect.URY);

            Normalize();
        }

        public bool IsIntersect(Rectangle otherRect)
        {
            // Comparisons are inclusive, so rectangles sharing only an edge or a corner count as
            // intersecting.
            if (LLX > otherRect.URX || URX < otherRect.LLX)
                return false;
            if (LLY > otherRect.URY || URY < otherRect.LLY)
                return false;

            return true;
        }

        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
                return (point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY);

            // By default a point on the border is outside; inclusive makes the border count.
            return (point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY);
        }

        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Because a rectangle is convex, having both endpoints strictly inside means the whole
            // segment is inside.
            if (ContainsPoint(x1, y1) && ContainsPoint(x2, y2))
                return true;

            return false;
        }

        public bool ContainsPoint(double x, double y)
        {
            if ((x > LLX && x < URX) && (y > LLY && y < URY))
                return true;

            return false;
        }
        public Point Center()
        {
            return new Point((LLX + URX) / 2, (LLY + URY) / 2);
        }

        /// <summary>
        /// Normalizes this rectangle first, since in_rect relies on LLX &lt;= URX and LLY &lt;=
        /// URY.
        /// </summary>
        internal bool ContainsRectangle(Rectangle parent, double degree)
        {
            Normalize();

            // Any degree within 0.0001 of zero takes the axis-aligned path at the end.
            if (!NumberParser.AreEqual(degree, 0, 0.0001))
            {
                if (!in_rect(parent.LLX, parent.LLY))
                    return false;

                // Despite the names, width and height hold the lower-left corner, which is the
                // pivot of the rotation. Math.Cos and Math.Sin take radians.
                double width = parent.LLX;
                double height = parent.LLY;
                // The corner diagonally opposite the pivot. For parent (0, 0, 2, 1) at degree π/2
                // this is (-1, 2).
                double px = width
                        + parent.Width * Math.Cos(degree)
                        - parent.Height * Math.Sin(degree);
                double py = height
                        + parent.Width * Math.Sin(degree)
                        + parent.Height * Math.Cos(degree);
                if (
                        !in_rect(px, py))
                    return false;
                // The corner at the end of the rotated width edge; (0, 2) in the π/2 example.
                px = width + parent.Width * Math.Cos(degree);
                py = height + parent.Width * Math.Sin(degree);
                if (!in_rect(px, py))
                    return false;
                // The corner at the end of the rotated height edge; (-1, 0) in the π/2 example.
                px = width - parent.Height * Math.Sin(degree);
                py = height + parent.Height * Math.Cos(degree);
                if (!in_rect(px, py))
                    return false;

                return true;
            }

            return ContainsRectangle(parent);
        }

        internal bool ContainsRectangle(Rectangle parent)
        {
            // Each corner goes through the half-open in_rect test, so a parent equal to this
            // rectangle fails because URX < URX is false.
            if (!in_rect(parent.URX, parent.URY))
                return false;
            if (!in_rect(parent.URX, parent.LLY))
                return false;

            if (!in_rect(parent.LLX, parent.URY))
                return false;

            if (!in_rect(parent.LLX, parent.LLY))
                return false;

            return true;
        }

        private bool in_rect(double x, double y)
        {
            // Includes the left and lower edges but excludes the right and upper ones.
            if (x >= LLX && x < URX)
                if (y >= LLY && y < URY)
                    return true;
            return false;
        }

        /// <summary>
        /// Rotate Rectangle (90', 270')
        /// </summary>
        public void Rotate(Rotation angle)
        {
            // Swaps x and y of both corners, transposing the rectangle. Any other Rotation value
            // leaves it unchanged.
            if (angle == Rotation.on90 ||
                angle == Rotation.on270)
            {
                var temp = _llx;
                _llx = _lly;
                _lly = temp;

                temp = _urx;
                _urx = _ury;
                _ury = temp;
            }
        }

        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
            {
                throw new ArgumentOutOfRangeException("angle", "This value can't be lower then 0 or greater than 360");
            }

            // The angle is taken in degrees, 0 to 360 inclusive, and converted to radians.
            var corner = angle * Math.PI / 180;

            var cx = Math.Round((_llx + _urx) / 2, 2);
            var cy = Math.Round((_lly + _ury) / 2, 2);
            var w = this.Width;
            var h = this.Height;

            // Corners are rebuilt around the center, rounded to two decimals. Rectangle (0, 0, 4,
            // 2) at 90 gives (3, 3, 1, -1), which swaps the extents but is not normalized. At 0 it
            // gives (4, 0, 0, 2), with the x values reversed.
            _llx = Math.Round(cx + w / 2 * Math.Cos(corner) + h / 2 * Math.Sin(corner), 2);
            _lly = Math.Round(cy - h / 2 * Math.Cos(corner) + w / 2 * Math.Sin(corner), 2);
            _urx = Math.Round(cx - w / 2 * Math.Cos(corner) - h / 2 * Math.Sin(corner), 2);
            _ury = Math.Round(cy + h / 2 * Math.Cos(corner) - w / 2 * Math.Sin(corner), 2);
        }

        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }

        /// <summary>
        /// Corner points of the rectangle
        /// </summary>
        /// <returns></returns>
        public Point[] ToPoints()
        {
            // Corners run lower-left, upper-left, upper-right, lower-right, so consecutive points
            // share an edge.
            return new Point[] { new Point(LLX, LLY), new Point(LLX, URY), new Point(URX, URY), new Point(URX, LLY) };
        }

        internal static Rectangle FromBounds(IBoundedValues[] vls)
        {
            IBoundedValues vRef = null;
            // Only the first non-null entry is used; later entries are ignored.
            foreach (var value in vls)
            {
                if (value != null)
                {
                    vRef = value;
                    break;
                }
            }
            // An empty array or one holding only nulls gives a new zero rectangle; a null array
            // throws in the foreach.
            if (vRef == null)
                return Trivial;
            var xmin = vRef.GetLeft();
            var ymin = vRef.GetTop();
            var xmax = vRef.GetRight();
            var ymax = vRef.GetBottom();
            // Min and Max order the corners whichever of top or bottom is numerically larger.
            return new Rectangle(Math.Min(xmin, xmax), Math.Min(ymin, ymax), Math.Max(xmin, xmax), Math.Max(ymin, ymax),
                                true);
        }

        /// <summary>
        /// the bounds of points
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        internal static Rectangle FromPoints(Point[] pts)
        {
            if (pts.Length == 0)
            {
                return Trivial;
            }
            // Starts as a zero-size box at the first point and grows on each axis: points (1, 5)
            // and (3, 2) give (1, 2, 3, 5).
            Rectangle outRect = new Rectangle(pts[0].X, pts[0].Y, pts[0].X,
                                       pts[0].Y, true);
            for (int i = 1; i < pts.Length; i++)
            {
                var x = pts[i].X;
                var y = pts[i].Y;
                if (x < outRect.LLX)
                {
                    outRect.LLX = x;
                }
                if (x > outRect.URX)
                {
                    outRect.URX = x;
                }
                if (y < outRect.LLY)
                {
                    outRect.LLY = y;
                }
                if (y > outRect.URY)
                {
                    outRect.URY = y;
                }
            }
            return outRect;
        }

        internal double Area()
        {
            // Uses the absolute Width and Height, so the result is never negative.
            return Width * Height;
        }

        public void MoveBy(double dx, double dy)
        {
            // Shifts both corners equally, so the size and the empty flag are unchanged.
            _llx += dx;
            _lly += dy;
            _urx += dx;
            _ury += dy;
        }

        internal void ClampCoordinates()
        {
            _llx = ClampToShortRange(_llx);
            _lly = ClampToShortRange(_lly);
            _urx = ClampToShortRange(_urx);
            _ury = ClampToShortRange(_ury);
        }

        private double ClampToShortRange(double x)
        {
            // Limits values to -32768 through 32767; 40000 becomes 32767. NaN fails both tests and
            // is returned unchanged.
            if (x < short.MinValue) return short.MinValue;
            if (x > short.MaxValue) return short.MaxValue;
            return x;
        }
    }
}
