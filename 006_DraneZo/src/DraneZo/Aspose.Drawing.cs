/*
 * Holds an axis-aligned rectangle as lower-left and upper-right corners in doubles and provides
 * geometry on it. It converts to and from System.Drawing rectangles, PDF number arrays and
 * comma-separated text, and tests intersection, union, containment and rotation. It also builds
 * rectangles from points or bounded items. Some methods change this instance in place (MoveBy,
 * Rotate, IntersectWith, RoundCoordinates), while others (Intersect, Join, RotatedBoundingBox)
 * return new instances. The private Normalize step reorders corners so the lower-left holds the
 * minima, and several paths call it before comparing edges.
 */
using System;

namespace DraneZo
{
    public sealed partial class Rectangle : ICloneable
    {
        private double _coordinateLLX;
        private double _coordinateLLY;
        private double _coordinateURX;
        private double _coordinateURY;
        /// <summary>
        /// Set only by the constructor and read by IsEmpty; it is independent of the coordinate
        /// values, so a rectangle with non-zero size can still carry this flag.
        /// </summary>
        private bool _isEmpty;

        /// <summary>
        /// With normalize false, reversed corners are rejected, but equal edges pass, so zero-width
        /// or zero-height rectangles are allowed. With normalize true, no check runs and Normalize
        /// swaps any reversed pair after the fields are stored.
        /// </summary>
        private Rectangle(double lowerLeftX, double lowerLeftY, double upperRightX, double upperRightY, bool isEmpty, bool normalize)
        {
            if (!normalize)
            {
                if (lowerLeftX > upperRightX)
                {
                    throw new ArgumentException(ResourceStrings.GetString(8688836));
                }
                if (lowerLeftY > upperRightY)
                {
                    throw new ArgumentException(ResourceStrings.GetString(8688786));
                }
            }
            _coordinateLLX = lowerLeftX;
            _coordinateLLY = lowerLeftY;
            _coordinateURX = upperRightX;
            _coordinateURY = upperRightY;
            _isEmpty = isEmpty;
            if (normalize)
            {
                Normalize();
            }
        }

        /// <summary>
        /// One shared instance is returned by every Empty call, unlike Trivial, which builds a
        /// fresh object each time.
        /// </summary>
        private static Rectangle _empty = new Rectangle(0.0, 0.0, 0.0, 0.0, true, true);

        /// <summary>
        /// Math.Abs keeps Width and Height non-negative even when corners are unordered, for
        /// example after Rotate(int), which does not renormalize.
        /// </summary>
        public double Width { get { return Math.Abs(URX - LLX); } }

        public double Height { get { return Math.Abs(URY - LLY); } }

        public double LLX { get { return _coordinateLLX; } set { _coordinateLLX = value; } }

        public double LLY { get { return _coordinateLLY; } set { _coordinateLLY = value; } }

        public double URX { get { return _coordinateURX; } set { _coordinateURX = value; } }

        public double URY { get { return _coordinateURY; } set { _coordinateURY = value; } }

        /// <summary>
        /// Reorders each axis so the lower-left holds the minimum and the upper-right the maximum;
        /// for example LLX=5, URX=2 becomes LLX=2, URX=5.
        /// </summary>
        private void Normalize()
        {
            double minX = Math.Min(_coordinateLLX, _coordinateURX);
            double minY = Math.Min(_coordinateLLY, _coordinateURY);
            double maxX = Math.Max(_coordinateLLX, _coordinateURX);
            double maxY = Math.Max(_coordinateLLY, _coordinateURY);
            _coordinateLLX = minX;
            _coordinateLLY = minY;
            _coordinateURX = maxX;
            _coordinateURY = maxY;
        }

        /// <summary>
        /// The int casts truncate toward zero, so LLX 1.7 and Width 2.9 become X 1 and Width 2.
        /// </summary>
        public System.Drawing.Rectangle ToRect()
        {
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }

        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }

        /// <summary>
        /// The source's Left and Top become the lower-left corner, and the opposite corner is
        /// Left+Width and Top+Height; no vertical flip is applied.
        /// </summary>
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        public static Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Writes the raw fields in the order LLX, LLY, URX, URY, so the array reflects whatever
        /// ordering the corners currently have.
        /// </summary>
        internal PdfArray ToPdfArray(PdfContext owner)
        {
            PdfContext ownerAsObject = owner;
            var arrayOfElements = new PdfObject[4];
            arrayOfElements[0] = new PdfNumber(_coordinateLLX);
            arrayOfElements[1] = new PdfNumber(_coordinateLLY);
            arrayOfElements[2] = new PdfNumber(_coordinateURX);
            arrayOfElements[3] = new PdfNumber(_coordinateURY);
            return new PdfArray(ownerAsObject, arrayOfElements);
        }

        /// <summary>
        /// Expects four comma-separated numbers in invariant-culture format, for example
        /// "1.5,2,10,20" gives LL (1.5,2) and UR (10,20). Parts after the fourth are ignored.
        /// </summary>
        public static Rectangle Parse(string value)
        {
            double x = default(double), y = default(double);
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            // Any failure, such as null input, fewer than four parts or an unparsable number, is
            // caught and rethrown as a PdfException, so callers see a single exception type.
            try
            {
                var tempStorage = value.Split(',');
                x = System.Double.Parse(tempStorage[0], culture);
                y = System.Double.Parse(tempStorage[1], culture);
                var urx = System.Double.Parse(tempStorage[2], culture);
                var ury = System.Double.Parse(tempStorage[3], culture);
                return new Rectangle(x, y, urx, ury, true);
            }
            catch (Exception)
            {
                throw new PdfException(ResourceStrings.GetString(8690534));
            }
        }

        public static Rectangle Empty { get { return _empty; } }

        /// <summary>
        /// A new instance is made per call, so callers may change it without affecting other users.
        /// </summary>
        public static Rectangle Trivial { get { return new Rectangle(0.0, 0.0, 0.0, 0.0, true); } }

        /// <summary>
        /// Uses exact comparison with 0.0, so a tiny value such as 1e-12 in any coordinate makes
        /// this false.
        /// </summary>
        public bool IsTrivial
        {
            get
            {
                if (LLX == 0.0)
                    if (LLY == 0.0)
                        if (URX == 0.0)
                            if (URY == 0.0)
                                return true;
                return false;
            }
        }

        public bool IsEmpty { get { return _isEmpty; } }

        /// <summary>
        /// Unlike IsTrivial, this compares through FloatingPointUtils.AreEqual rather than with
        /// exact equality.
        /// </summary>
        public bool IsPoint { get { return FloatingPointUtils.AreEqual(LLX, URX) && FloatingPointUtils.AreEqual(LLY, URY); } }

        /// <summary>
        /// Compares all four coordinates exactly; NearEquals is the tolerant alternative.
        /// </summary>
        public bool Equals(Rectangle other)
        {
            if (LLX == other.LLX)
                if (LLY == other.LLY)
                    if (URX == other.URX)
                        if (URY == other.URY)
                            return true;
            return false;
        }

        /// <summary>
        /// Each difference must be strictly below delta, so a delta of zero always yields false.
        /// </summary>
        public bool NearEquals(Rectangle other, double delta)
        {
            if (Math.Abs(LLX - other.LLX) < delta)
                if (Math.Abs(LLY - other.LLY) < delta)
                    if (Math.Abs(URX - other.URX) < delta)
                        if (Math.Abs(URY - other.URY) < delta)
                            return true;
            return false;
        }

        /// <summary>
        /// Takes the larger lower edge and the smaller upper edge on each axis and returns null
        /// once they cross. Touching edges give a zero-width result: [0,10] and [10,20] on X yield
        /// LLX=URX=10. For example, X ranges [0,10] and [5,20] give [5,10].
        /// </summary>
        public Rectangle Intersect(Rectangle otherRect)
        {
            var horizPair = otherRect.LLX > LLX ? otherRect.LLX : LLX;
            var horizPair2 = otherRect.URX < URX ? otherRect.URX : URX;
            if (horizPair > horizPair2) return null;
            else
            {
                var vertPair = otherRect.LLY > LLY ? otherRect.LLY : LLY;
                var vertPair2 = otherRect.URY < URY ? otherRect.URY : URY;
                if (vertPair > vertPair2) return null;
                return new Rectangle(horizPair, vertPair, horizPair2, vertPair2, true);
            }
        }

        /// <summary>
        /// A null argument returns this instance itself, not a copy. The argument is normalized in
        /// place before use, but this instance is not, so the result assumes this rectangle is
        /// already ordered.
        /// </summary>
        public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null) return this;
            otherRect.Normalize();
            var minx = Math.Min(LLX, otherRect.LLX);
            var maxx = Math.Max(URX, otherRect.URX);
            var miny = Math.Min(LLY, otherRect.LLY);
            var maxy = Math.Max(URY, otherRect.URY);
            return new Rectangle(minx, miny, maxx, maxy, true);
        }

        /// <summary>
        /// Clips this instance in place against pageRect. The trailing Normalize keeps lower-left
        /// at the minima even when clipping leaves edges crossed.
        /// </summary>
        internal void IntersectWith(Rectangle pageRect)
        {
            LLX = Math.Max(LLX, pageRect.LLX);
            URX = Math.Min(URX, pageRect.URX);
            LLY = Math.Max(LLY, pageRect.LLY);
            URY = Math.Min(URY, pageRect.URY);
            Normalize();
        }

        /// <summary>
        /// Uses strict comparisons, so rectangles that only share an edge or corner count as
        /// intersecting.
        /// </summary>
        public bool IsIntersect(Rectangle otherRect)
        {
            if (LLX > otherRect.URX || URX < otherRect.LLX)
                return false;
            if (LLY > otherRect.URY || URY < otherRect.LLY)
                return false;
            return true;
        }

        /// <summary>
        /// The inclusive flag decides whether points on the border count; the default excludes
        /// them.
        /// </summary>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
                return point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY;
            return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
        }

        /// <summary>
        /// Both endpoints must lie strictly inside. Because the rectangle is convex, the whole
        /// segment then lies inside too.
        /// </summary>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            if (ContainsPoint(x1, y1))
                return ContainsPoint(x2, y2);
            return false;
        }

        public bool ContainsPoint(double x, double y)
        {
            if (x > LLX)
                if (x < URX)
                    if (y > LLY)
                        if (y < URY)
                            return true;
            return false;
        }

        public Point Center()
        {
            return new Point((LLX + URX) / 2.0, (LLY + URY) / 2.0);
        }

        /// <summary>
        /// Normalizes this instance first because ContainsCheckPoint assumes ordered edges. The
        /// angle is in radians here and is passed straight to Math.Cos and Math.Sin, not converted
        /// from degrees.
        /// </summary>
        internal bool ContainsRotated(Rectangle rect, double angle)
        {
            Normalize();
            // An angle that AngleComparer treats as zero within 0.0001 falls through to the plain
            // axis-aligned corner test.
            if (!AngleComparer.AreEqual(angle, 0.0, 0.0001))
            {
                // Checks four corners of rect rotated about its own lower-left corner: the pivot
                // itself, the far corner, the corner along the width, and the corner along the
                // height. Any corner outside fails fast.
                if (!ContainsCheckPoint(rect.LLX, rect.LLY))
                    return false;
                var x0 = rect.LLX;
                var y0 = rect.LLY;
                var x1 = x0 + rect.Width * Math.Cos(angle) - rect.Height * Math.Sin(angle);
                var y1 = y0 + rect.Width * Math.Sin(angle) + rect.Height * Math.Cos(angle);
                if (!ContainsCheckPoint(x1, y1))
                    return false;
                x1 = x0 + rect.Width * Math.Cos(angle);
                y1 = y0 + rect.Width * Math.Sin(angle);
                if (!ContainsCheckPoint(x1, y1))
                    return false;
                x1 = x0 - rect.Height * Math.Sin(angle);
                y1 = y0 + rect.Height * Math.Cos(angle);
                if (!ContainsCheckPoint(x1, y1))
                    return false;
                return true;
            }
            return ContainsRectangle(rect);
        }

        /// <summary>
        /// Uses the half-open test of ContainsCheckPoint, so a rectangle identical to this one
        /// fails because its upper-right corner sits on the excluded upper edge.
        /// </summary>
        internal bool ContainsRectangle(Rectangle rect)
        {
            if (ContainsCheckPoint(rect.URX, rect.URY))
                if (ContainsCheckPoint(rect.URX, rect.LLY))
                    if (ContainsCheckPoint(rect.LLX, rect.URY))
                        if (ContainsCheckPoint(rect.LLX, rect.LLY))
                            return true;
            return false;
        }

        /// <summary>
        /// Lower edges are inclusive and upper edges exclusive, so the point (LLX, LLY) is inside
        /// but (URX, URY) is not.
        /// </summary>
        private bool ContainsCheckPoint(double x, double y)
        {
            if (x >= LLX)
                if (x < URX)
                    if (y >= LLY)
                        if (y < URY)
                            return true;
            return false;
        }

        /// <summary>
        /// Only quarter turns of 90 or 270 change anything, and they swap X with Y for both
        /// corners. Other Rotation values return without change.
        /// </summary>
        public void Rotate(Rotation angle)
        {
            if (angle != Rotation.on90 && angle != Rotation.on270)
                return;
            var temp = _coordinateLLX;
            _coordinateLLX = _coordinateLLY;
            _coordinateLLY = temp;
            temp = _coordinateURX;
            _coordinateURX = _coordinateURY;
            _coordinateURY = temp;
            return;
        }

        /// <summary>
        /// Accepts degrees from 0 to 360 inclusive and throws ArgumentOutOfRangeException outside
        /// that range.
        /// </summary>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(8690508),
                    ResourceStrings.GetString(8690489));
            }
            double angleRadian = angle * Math.PI / 180;
            // The center is rounded to two decimals before the corners are rebuilt, so it can
            // shift slightly from the true midpoint.
            var centerX = System.Math.Round(((LLX + URX) / 2.0), 2);
            var centerY = System.Math.Round(((LLY + URY) / 2.0), 2);
            var height = Height;
            var width = Width;
            // Each corner is the rounded center plus or minus half-width and half-height terms
            // weighted by the angle's cosine and sine, rounded to two decimals. Normalize is not
            // called, so corner order is not restored.
            LLX = System.Math.Round(centerX + (width / 2) * Math.Cos(angleRadian) + (height / 2) * Math.Sin(angleRadian), 2);
            LLY = System.Math.Round(centerY - (height / 2) * Math.Cos(angleRadian) + (width / 2) * Math.Sin(angleRadian), 2);
            URX = System.Math.Round(centerX - (width / 2) * Math.Cos(angleRadian) - (height / 2) * Math.Sin(angleRadian), 2);
            URY = System.Math.Round(centerY + (height / 2) * Math.Cos(angleRadian) - (width / 2) * Math.Sin(angleRadian), 2);
        }

        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }

        /// <summary>
        /// Returns the corners in the order LL, (LLX,URY), UR, (URX,LLY), walking around the
        /// rectangle without crossing a diagonal.
        /// </summary>
        public Point[] ToPoints()
        {
            var result = new Point[4];
            result[0] = new Point(LLX, LLY);
            result[1] = new Point(LLX, URY);
            result[2] = new Point(URX, URY);
            result[3] = new Point(URX, LLY);
            return result;
        }

        /// <summary>
        /// Only the first non-null item is used, and later items are not read. A null-only or empty
        /// array yields a fresh Trivial rectangle.
        /// </summary>
        internal static Rectangle FromItems(BoundedItem[] items)
        {
            BoundedItem item = null;
            for (int i = 0; i < items.Length; ++i)
            {
                if (items[i] != null)
                {
                    item = items[i];
                    break;
                }
            }
            if (item == null)
                return Trivial;

            {
                var itemLLX = item.GetPoint0X();
                {
                    var itemLLY = item.GetPoint0Y();
                    {
                        var itemURX = item.GetPoint3X();
                        {
                            var itemURY = item.GetPoint3Y();
                            // Point0 and Point3 are sorted with Min and Max, so the result is
                            // ordered whichever way the item's corners run.
                            return new Rectangle(Math.Min(itemLLX, itemURX), Math.Min(itemLLY, itemURY), Math.Max(itemLLX, itemURX), Math.Max(itemLLY, itemURY), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts with a degenerate rectangle at the first point and widens it per point. For
        /// example, (3,1) then (0,4) gives LL (0,1) and UR (3,4). An empty array returns Trivial.
        /// </summary>
        internal static Rectangle FromPoints(Point[] p)
        {
            if (p.Length == 0)
                return Trivial;
            var r = new Rectangle(p[0].X, p[0].Y, p[0].X, p[0].Y, true);
            for (int i = 1; i < p.Length; i++)
            {
                if (p[i].X < r.LLX)
                    r.LLX = p[i].X;
                if (p[i].X > r.URX)
                    r.URX = p[i].X;
                if (p[i].Y < r.LLY)
                    r.LLY = p[i].Y;
                if (p[i].Y > r.URY)
                    r.URY = p[i].Y;
            }
            return r;
        }

        internal double Area()
        {
            return Width * Height;
        }

        /// <summary>
        /// Translates all four coordinates by the same offsets, so Width and Height stay unchanged.
        /// </summary>
        public void MoveBy(double dx, double dy)
        {
            LLX += dx;
            LLY += dy;
            URX += dx;
            URY += dy;
        }

        /// <summary>
        /// Clamps each coordinate into the signed 16-bit range -32768 to 32767; fractional parts
        /// are kept, not rounded.
        /// </summary>
        internal void RoundCoordinates()
        {
            LLX = NormalizeNoFloatingX(LLX);
            LLY = NormalizeNoFloatingX(LLY);
            URX = NormalizeNoFloatingX(URX);
            URY = NormalizeNoFloatingX(URY);
        }

        double NormalizeNoFloatingX(double num)
        {
            if (num < -32768)
                return -32768;
            if (num > 32767)
                return 32767;
            return num;
        }

        /// <summary>
        /// Takes degrees and converts them to radians. It rotates the four corners about the center
        /// and returns their axis-aligned bounds. For example, a 4 by 2 rectangle at 90 degrees
        /// gives a 2 by 4 box with the same center.
        /// </summary>
        internal Rectangle RotatedBoundingBox(double angle)
        {
            angle = angle * Math.PI / 180.0;
            double height = 0;
            var center = Center();
            height = Height;
            double width = Width;
            // The min and max seeds start at the opposite extremes, so the first DeltaOffset call
            // overwrites all four.
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;
            DeltaOffset(-width / 2.0, -height / 2.0, ref minX, ref minY, ref maxX, ref maxY, angle, center);
            DeltaOffset(width / 2.0, -height / 2.0, ref minX, ref minY, ref maxX, ref maxY, angle, center);
            DeltaOffset(width / 2.0, height / 2.0, ref minX, ref minY, ref maxX, ref maxY, angle, center);
            DeltaOffset(-width / 2.0, height / 2.0, ref minX, ref minY, ref maxX, ref maxY, angle, center);
            return new Rectangle(minX, minY, maxX, maxY, true);
        }

        /// <summary>
        /// Applies the standard 2D rotation matrix to the offset (dx, dy), adds the center, and
        /// widens the running bounds held by the ref arguments to include that point.
        /// </summary>
        private static void DeltaOffset(double dx, double dy, ref double minX, ref double minY, ref double maxX, ref double maxY, double angle, Point center)
        {
            double ddx = dx * Math.Cos(angle) - dy * Math.Sin(angle);
            double ddy = dx * Math.Sin(angle) + dy * Math.Cos(angle);
            double x = center.X + ddx;
            double y = center.Y + ddy;
            minX = Math.Min(minX, x);
            minY = Math.Min(minY, y);
            maxX = Math.Max(maxX, x);
            maxY = Math.Max(maxY, y);
        }
    }
}
