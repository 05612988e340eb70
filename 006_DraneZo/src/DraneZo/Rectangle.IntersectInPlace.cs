/*
 * An axis-aligned rectangle in double precision, stored as a lower-left and an upper-right corner,
 * with conversions to and from System.Drawing rectangles, PDF number arrays and comma-separated
 * text. It supports intersection, union, overlap and containment tests, rotation and bounding
 * boxes of point sets. Instances are mutable. The setters and IntersectInPlace, both Rotate
 * overloads, MoveBy and ClampToShortRange change fields in place, and Join and ContainsRotated can
 * normalize a rectangle as a side effect. Intersect, Join, Clone, GetRotatedBounds and the factory
 * methods return new instances. Most tests assume lower-left is not greater than upper-right,
 * which Normalize restores but the setters do not enforce.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
namespace DraneZo
{
    public sealed partial class Rectangle : ICloneable
    {
        /// <summary>
        /// A single shared instance: Empty returns this same object on every call, so moving or
        /// resizing what Empty returns changes it for all callers. Trivial builds a fresh all-zero
        /// rectangle each time.
        /// </summary>
        static Rectangle emptyRectangle = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// The four corner coordinates; the public setters write them directly with no ordering
        /// check or normalization.
        /// </summary>
        private double lowerLeftX;

        private double lowerLeftY;

        private double upperRightX;

        private double upperRightY;

        /// <summary>
        /// Set from the constructor's allowEmpty argument and exposed unchanged by IsEmpty; no
        /// other member here writes it.
        /// </summary>
        private bool isEmpty;

        /// <summary>
        /// With normalize false, reversed coordinates are rejected with ArgumentException: for
        /// example llx 5 and urx 3 throw. With normalize true, they are swapped afterwards, so (5,
        /// 0, 3, 2) becomes (3, 0, 5, 2).
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool allowEmpty, bool normalize)
        {
            if (!normalize)
            {
                if (llx > urx)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844443838));
                }

                if (lly > ury)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844443800));
                }
            }

            this.lowerLeftX = llx;
            this.lowerLeftY = lly;
            this.upperRightX = urx;
            this.upperRightY = ury;
            this.isEmpty = allowEmpty;
            if (normalize)
            {
                this.Normalize();
            }
        }

        public double Width
        {
            get
            {
                // The absolute value keeps the width non-negative even when the corners are out of
                // order.
                return System.Math.Abs(UpperRightX - LowerLeftX);
            }
        }

        public double Height
        {
            get
            {
                return System.Math.Abs(UpperRightY - LowerLeftY);
            }
        }

        public double LowerLeftX
        {
            get
            {
                return this.lowerLeftX;
            }

            set
            {
                this.lowerLeftX = value;
            }
        }

        public double LowerLeftY
        {
            get
            {
                return this.lowerLeftY;
            }

            set
            {
                this.lowerLeftY = value;
            }
        }

        public double UpperRightX
        {
            get
            {
                return this.upperRightX;
            }

            set
            {
                this.upperRightX = value;
            }
        }

        public double UpperRightY
        {
            get
            {
                return this.upperRightY;
            }

            set
            {
                this.upperRightY = value;
            }
        }

        /// <summary>
        /// Swaps each axis independently so that lower-left is not greater than upper-right. For
        /// example, (4, 1, 2, 3) becomes (2, 1, 4, 3), with Y left as is.
        /// </summary>
        private void Normalize()
        {
            double d = 0;
            if (this.lowerLeftX > this.upperRightX)
            {
                d = this.lowerLeftX;
                this.lowerLeftX = this.upperRightX;
                this.upperRightX = d;
            }

            if (this.lowerLeftY > this.upperRightY)
            {
                d = this.lowerLeftY;
                this.lowerLeftY = this.upperRightY;
                this.upperRightY = d;
            }
        }

        public System.Drawing.Rectangle ToRect()
        {
            // The int casts truncate toward zero, so a lower-left X of 2.7 with a width of 3.9
            // gives X 2 and width 3.
            return new System.Drawing.Rectangle((int)this.LowerLeftX, (int)this.LowerLeftY, (int)this.Width, (int)this.Height);
        }

        internal System.Drawing.RectangleF ToRectF()
        {
            return new RectangleF((float)this.LowerLeftX, (float)this.LowerLeftY, (float)this.Width, (float)this.Height);
        }

        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Left and Top become the lower-left corner, and Left plus Width and Top plus Height
            // become the upper-right corner.
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        public static Rectangle FromRect(RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        internal PdfArray2 ToPdfArray(INodeContainer context)
        {
            INodeContainer v = (INodeContainer)context;
            // The array order is lower-left X, lower-left Y, upper-right X, upper-right Y, the
            // same order Parse and FormatCoordinates use.
            return new PdfArray2(v, new PdfObject[] { new PdfNumber(this.lowerLeftX), new PdfNumber(this.lowerLeftY), new PdfNumber(this.upperRightX), new PdfNumber(this.upperRightY) });
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-845075710), this.lowerLeftX, this.lowerLeftY, this.upperRightX, this.upperRightY);
        }

        internal string FormatCoordinates()
        {
            // Every coordinate is formatted with the same format string and invariant culture and
            // joined with the same separator, so the output does not depend on the current
            // culture.
            return this.lowerLeftX.ToString(StringTable5.Lookup(-844443874), System.Globalization.CultureInfo.InvariantCulture) + StringTable5.Lookup(-844758424) + this.lowerLeftY.ToString(StringTable5.Lookup(-844443874), System.Globalization.CultureInfo.InvariantCulture) + StringTable5.Lookup(-844758424) + this.upperRightX.ToString(StringTable5.Lookup(-844443874), System.Globalization.CultureInfo.InvariantCulture) + StringTable5.Lookup(-844758424) + this.upperRightY.ToString(StringTable5.Lookup(-844443874), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the first four comma-separated fields as invariant-culture doubles and ignores any
        /// further fields. A null string, fewer than four fields or a field that is not a number is
        /// caught and rethrown as PdfException.
        /// </summary>
        public static Rectangle Parse(string value)
        {
            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                string[] values = value.Split(',');
                double llx = double.Parse(values[0], cultureInfo);
                double lly = double.Parse(values[1], cultureInfo);
                double urx = double.Parse(values[2], cultureInfo);
                double ury = double.Parse(values[3], cultureInfo);
                return new Rectangle(llx, lly, urx, ury, true);
            }
            catch (Exception)
            {
                throw new PdfException(StringTable5.Lookup(-844443868));
            }
        }

        public static Rectangle Empty
        {
            get
            {
                return emptyRectangle;
            }
        }

        public static Rectangle Trivial
        {
            get
            {
                return new Rectangle(0, 0, 0, 0, true);
            }
        }

        public bool IsTrivial
        {
            get
            {
                // An exact comparison with zero, so a value such as 1e-12 in any coordinate makes
                // it false.
                if
                (this.LowerLeftX == 0 && this.LowerLeftY == 0 && this.UpperRightX == 0 && this.UpperRightY == 0)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.isEmpty;
            }
        }

        public bool IsPoint
        {
            get
            {
                // True when both width and height are zero within the tolerance of
                // PdfUtilities.AreDoublesEqual.
                return PdfUtilities.AreDoublesEqual(this.LowerLeftX, this.UpperRightX) && PdfUtilities.AreDoublesEqual(this.LowerLeftY, this.UpperRightY);
            }
        }

        public bool Equals(Rectangle other)
        {
            // Compares all four coordinates exactly, with no tolerance.
            if (this.LowerLeftX == other.LowerLeftX && this.LowerLeftY == other.LowerLeftY && this.UpperRightX == other.UpperRightX)
            {
                return this.UpperRightY == other.UpperRightY;
            }

            return false;
        }

        public bool NearEquals(Rectangle other, double delta)
        {
            // Each difference must be strictly less than delta, so a delta of zero never matches,
            // even for identical rectangles.
            if (System.Math.Abs(this.LowerLeftX - other.LowerLeftX) < delta && System.Math.Abs(this.LowerLeftY - other.LowerLeftY) < delta && System.Math.Abs(this.UpperRightX - other.UpperRightX) < delta)
            {
                return System.Math.Abs(this.UpperRightY - other.UpperRightY) < delta;
            }

            return false;
        }

        /// <summary>
        /// Overlap of the ranges [a1, b1] and [a2, b2]. For example, (0, 4, 2, 6) gives {2, 4},
        /// while (0, 1, 2, 3) gives null because 2 is greater than 1.
        /// </summary>
        private double[] IntersectRange(double a1, double b1, double a2, double b2)
        {
            double low = System.Math.Max(a1, a2);
            double high = System.Math.Min(b1, b2);
            if (low > high)
            {
                return null;
            }

            return new double[] { low, high };
        }

        /// <summary>
        /// Returns null when the rectangles do not overlap on either axis. Touching edges still
        /// give a result of zero width: X ranges 0..10 and 10..20 give 10..10. For X ranges 0..10
        /// and 5..20, the result runs from 5 to 10.
        /// </summary>
        public Rectangle Intersect(Rectangle otherRect)
        {
            double ll = this.LowerLeftX > otherRect.LowerLeftX ? this.LowerLeftX : otherRect.LowerLeftX;
            double ur = this.UpperRightX < otherRect.UpperRightX ? this.UpperRightX : otherRect.UpperRightX;
            if (ll <= ur)
            {
                double llY = this.LowerLeftY > otherRect.LowerLeftY ? this.LowerLeftY : otherRect.LowerLeftY;
                double ury = this.UpperRightY < otherRect.UpperRightY ? this.UpperRightY : otherRect.UpperRightY;
                if (llY <= ury)
                {
                    return new Rectangle(ll, llY, ur, ury, true);
                }
            }

            return null;
        }

        public Rectangle Join(Rectangle otherRect)
        {
            // A null argument returns this same instance, not a copy.
            if (otherRect == null)
            {
                return this;
            }

            // Normalizes the argument in place, so the caller's rectangle may have its corners
            // swapped. The receiver is not normalized.
            otherRect.Normalize();
            double llx = System.Math.Min(this.LowerLeftX, otherRect.LowerLeftX);
            double urx = System.Math.Max(this.UpperRightX, otherRect.UpperRightX);
            double lly = System.Math.Min(this.LowerLeftY, otherRect.LowerLeftY);
            double ury = System.Math.Max(this.UpperRightY, otherRect.UpperRightY);
            return new Rectangle(llx, lly, urx, ury, true);
        }

        /// <summary>
        /// Clips this rectangle to bBoxParent per axis. When the two do not overlap, Normalize
        /// swaps the crossed values. For X 0..2 against 5..8, the intermediate result is 5..2,
        /// which becomes 2..5, the gap between them.
        /// </summary>
        internal void IntersectInPlace(Rectangle bBoxParent)
        {
            this.lowerLeftX = System.Math.Max(this.LowerLeftX, bBoxParent.LowerLeftX);
            this.upperRightX = System.Math.Min(this.UpperRightX, bBoxParent.UpperRightX);
            this.lowerLeftY = System.Math.Max(this.LowerLeftY, bBoxParent.LowerLeftY);
            this.upperRightY = System.Math.Min(this.UpperRightY, bBoxParent.UpperRightY);
            this.Normalize();
        }

        /// <summary>
        /// Edges count as overlapping: X ranges 0..5 and 5..9 return true.
        /// </summary>
        public bool IsIntersect(Rectangle otherRect)
        {
            if (this.LowerLeftX > otherRect.UpperRightX || this.UpperRightX < otherRect.LowerLeftX)
            {
                return false;
            }

            if (this.LowerLeftY > otherRect.UpperRightY || this.UpperRightY < otherRect.LowerLeftY)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// By default a point on an edge is outside. With inclusive true, the edges count as
        /// inside.
        /// </summary>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
            {
                if (point.X >= this.LowerLeftX && point.X <= this.UpperRightX && point.Y >= this.LowerLeftY)
                {
                    return point.Y <= this.UpperRightY;
                }

                return false;
            }

            return point.X > this.LowerLeftX && point.X < this.UpperRightX && point.Y > this.LowerLeftY && point.Y < this.UpperRightY;
        }

        /// <summary>
        /// Both endpoints must lie strictly inside. Because the rectangle is convex, the whole
        /// segment then lies inside as well.
        /// </summary>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            if (this.ContainsPoint(x1, y1))
            {
                return this.ContainsPoint(x2, y2);
            }

            return false;
        }

        public bool ContainsPoint(double x, double y)
        {
            if (x > this.LowerLeftX && x < this.UpperRightX && y > this.LowerLeftY)
            {
                return y < this.UpperRightY;
            }

            return false;
        }

        public Point Center()
        {
            return new Point((this.LowerLeftX + this.UpperRightX) / 2d, (this.LowerLeftY + this.UpperRightY) / 2d);
        }

        /// <summary>
        /// Normalizes this rectangle in place first. If rotation, passed to Cos and Sin, differs
        /// from zero by more than 0.0001, bBox is rotated about its own lower-left corner. Its four
        /// corners are then the origin, the rotated far corner (width, height), the rotated (width,
        /// 0) and the rotated (0, height), and each must pass ContainsCorner. Otherwise the
        /// axis-aligned overload is used.
        /// </summary>
        internal bool ContainsRotated(Rectangle bBox, double rotation)
        {
            this.Normalize();
            if (!MathHelper.AreClose(rotation, 0, 0.0001))
            {
                if (!this.ContainsCorner(bBox.LowerLeftX, bBox.LowerLeftY))
                {
                    return false;
                }

                double originX = bBox.LowerLeftX;
                double originY = bBox.LowerLeftY;
                double num = originX + bBox.Width * System.Math.Cos(rotation) - bBox.Height * System.Math.Sin(rotation);
                double num2 = originY + bBox.Width * System.Math.Sin(rotation) + bBox.Height * System.Math.Cos(rotation);
                if (!this.ContainsCorner(num, num2))
                {
                    return false;
                }

                num = originX + bBox.Width * System.Math.Cos(rotation);
                num2 = originY + bBox.Width * System.Math.Sin(rotation);
                if (!this.ContainsCorner(num, num2))
                {
                    return false;
                }

                num = originX - bBox.Height * System.Math.Sin(rotation);
                num2 = originY + bBox.Height * System.Math.Cos(rotation);
                if (!this.ContainsCorner(num, num2))
                {
                    return false;
                }

                return true;
            }

            return this.ContainsRotated(bBox);
        }

        internal bool ContainsRotated(Rectangle bBox)
        {
            // All four corners of bBox must pass ContainsCorner.
            if (this.ContainsCorner(bBox.UpperRightX, bBox.UpperRightY) && this.ContainsCorner(bBox.UpperRightX, bBox.LowerLeftY) && this.ContainsCorner(bBox.LowerLeftX, bBox.UpperRightY))
            {
                return this.ContainsCorner(bBox.LowerLeftX, bBox.LowerLeftY);
            }

            return false;
        }

        /// <summary>
        /// A half-open test: the lower edges count as inside and the upper edges do not. For a
        /// rectangle 0..10, x = 0 passes and x = 10 fails.
        /// </summary>
        private bool ContainsCorner(double x, double y)
        {
            if (x >= this.LowerLeftX && x < this.UpperRightX)
            {
                return y >= this.LowerLeftY && y < this.UpperRightY;
            }

            return false;
        }

        /// <summary>
        /// Only on90 and on270 change anything: they swap X with Y for both corners. Every other
        /// value leaves the rectangle unchanged.
        /// </summary>
        public void Rotate(Rotation angle)
        {
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double d = this.lowerLeftX;
                this.lowerLeftX = this.lowerLeftY;
                this.lowerLeftY = d;
                d = this.upperRightX;
                this.upperRightX = this.upperRightY;
                this.upperRightY = d;
            }
        }

        /// <summary>
        /// Angles outside 0 to 360 degrees throw. The angle is converted to radians, so 90 becomes
        /// about 1.5708. The new corners are computed from the center and the half-sizes and
        /// rounded to two decimals, so repeated calls can drift by rounding.
        /// </summary>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
            {
                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844443846), StringTable5.Lookup(-844443697));
            }

            double num = (double)angle * 3.141592653589793 / 180d;
            double height;
            double width;
            // The center is rounded to two decimals before the corners are computed from it.
            double num2 = System.Math.Round((lowerLeftX + upperRightX) / 2d, 2);
            double num3 = System.Math.Round((lowerLeftY + upperRightY) / 2d, 2);

            // Width and Height are read before any field is overwritten, because the assignments
            // below change the values they depend on.
            height = this.Height;
            width = this.Width;
            lowerLeftX = System.Math.Round(num2 + width / 2d * System.Math.Cos(num) + height / 2d * System.Math.Sin(num), 2);
            lowerLeftY = System.Math.Round(num3 - height / 2d * System.Math.Cos(num) + width / 2d * System.Math.Sin(num), 2);
            upperRightX = System.Math.Round(num2 - width / 2d * System.Math.Cos(num) - height / 2d * System.Math.Sin(num), 2);
            upperRightY = System.Math.Round(num3 + height / 2d * System.Math.Cos(num) - width / 2d * System.Math.Sin(num), 2);
        }

        public object Clone()
        {
            return new Rectangle(this.LowerLeftX, this.LowerLeftY, this.UpperRightX, this.UpperRightY, true);
        }

        /// <summary>
        /// The corners are listed as lower-left, upper-left, upper-right, then lower-right, which
        /// is clockwise when Y points up.
        /// </summary>
        public Point[] ToPoints()
        {
            return new Point[] { new Point(this.LowerLeftX, this.LowerLeftY), new Point(this.LowerLeftX, this.UpperRightY), new Point(this.UpperRightX, this.UpperRightY), new Point(this.UpperRightX, this.LowerLeftY) };
        }

        /// <summary>
        /// Finds the first non-null entry and builds a normalized rectangle from its Cyan, Magenta,
        /// Yellow and Black values, using Min and Max so either order works. An array with no
        /// non-null entries yields Trivial.
        /// </summary>
        internal static Rectangle BoundsOf(IRectangleNode[] points)
        {
            IRectangleNode firstPoint = null;
            foreach (var item in points)
            {
                if (item != null)
                {
                    firstPoint = item;
                    break;
                }
            }
            if (firstPoint == null)
            {
                return Trivial;
            }
            double minX = firstPoint.Cyan();
            double minY = firstPoint.Magenta();
            double maxX = firstPoint.Yellow();
            double maxY = firstPoint.Black();

            return new Rectangle(System.Math.Min(minX, maxX), System.Math.Min(minY, maxY), System.Math.Max(minX, maxX), System.Math.Max(minY, maxY), true);
        }

        /// <summary>
        /// Starts from a zero-size box at the first point and widens it per point. For example, (1,
        /// 5) and (3, 2) give 1, 2, 3, 5. An empty array yields Trivial.
        /// </summary>
        internal static Rectangle FromPoints(Point[] pPoint)
        {
            if (pPoint.Length == 0)
            {
                return Trivial;
            }
            else
            {
                Rectangle bBox = new Rectangle(pPoint[0].X, pPoint[0].Y, pPoint[0].X, pPoint[0].Y, true);
                for (int i = 1; i < pPoint.Length; i++)
                {
                    if (pPoint[i].X < bBox.LowerLeftX)
                        bBox.LowerLeftX = pPoint[i].X;
                    if (pPoint[i].X > bBox.UpperRightX)
                        bBox.UpperRightX = pPoint[i].X;
                    if (pPoint[i].Y < bBox.LowerLeftY)
                        bBox.LowerLeftY = pPoint[i].Y;
                    if (pPoint[i].Y > bBox.UpperRightY)
                        bBox.UpperRightY = pPoint[i].Y;
                }

                return bBox;
            }
        }

        internal double Area()
        {
            // Uses the absolute Width and Height, so the area is never negative.
            return this.Width * this.Height;
        }

        /// <summary>
        /// Shifts both corners by the same amount, so the width and height stay the same.
        /// </summary>
        public void MoveBy(double dx, double dy)
        {
            lowerLeftX += dx;
            lowerLeftY += dy;
            upperRightX += dx;
            upperRightY += dy;
        }

        internal void ClampToShortRange()
        {
            lowerLeftX = ClampToShort(lowerLeftX);
            lowerLeftY = ClampToShort(lowerLeftY);
            upperRightX = ClampToShort(upperRightX);
            upperRightY = ClampToShort(upperRightY);
        }

        /// <summary>
        /// Limits a value to the range of a 16-bit signed integer: 40000 becomes 32767 and -50000
        /// becomes -32768. Fractions inside the range are kept.
        /// </summary>
        private double ClampToShort(double value)
        {
            if (value < -32768)
                return -32768;
            if (value > 32767)
                return 32767;
            return value;
        }

        /// <summary>
        /// Rotates the four corners by a degrees about the center and returns their axis-aligned
        /// bounding box. For a 10 by 4 rectangle at 90 degrees, the corner (5, 2) maps to (-2, 5),
        /// giving a 4 by 10 box about the same center.
        /// </summary>
        internal Rectangle GetRotatedBounds(double a)
        {
            RotatedBounds v;
            v.Radians = a * 3.141592653589793 / 180;

            v.Center = Center();
            double w = Width;
            double h = Height;

            // The bounds start at the extreme double values, so the first corner included replaces
            // them.
            v.MinX = double.MaxValue;
            v.MinY = double.MaxValue;
            v.MaxX = double.MinValue;
            v.MaxY = double.MinValue;

            IncludeRotatedCorner(-w / 2, -h / 2, ref v);
            IncludeRotatedCorner(w / 2, -h / 2, ref v);
            IncludeRotatedCorner(w / 2, h / 2, ref v);
            IncludeRotatedCorner(-w / 2, h / 2, ref v);

            return new Rectangle(v.MinX, v.MinY, v.MaxX, v.MaxY, true);
        }

        /// <summary>
        /// Applies the standard 2D rotation to the corner offset (x, y), adds the center, and
        /// widens the running bounds. The bounds are passed by ref so that the four calls
        /// accumulate into one struct.
        /// </summary>
        private static void IncludeRotatedCorner(double x, double y, ref RotatedBounds d)
        {
            double num = x * System.Math.Cos(d.Radians) - y * System.Math.Sin(d.Radians);
            double num2 = x * System.Math.Sin(d.Radians) + y * System.Math.Cos(d.Radians);
            double x2 = d.Center.X + num;
            double y2 = d.Center.Y + num2;
            d.MinX = System.Math.Min(d.MinX, x2);
            d.MinY = System.Math.Min(d.MinY, y2);
            d.MaxX = System.Math.Max(d.MaxX, x2);
            d.MaxY = System.Math.Max(d.MaxY, y2);
        }

        /// <summary>
        /// Carries the angle, the center and the running bounds shared by the corner calls in
        /// GetRotatedBounds. LayoutKind.Auto lets the runtime order its fields.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct RotatedBounds
        {
            public double Radians;

            public Point Center;

            public double MinX;

            public double MinY;

            public double MaxX;

            public double MaxY;
        }
    }
}
