/*
 * Holds an axis-aligned rectangle as four double coordinates plus an empty flag, and converts it
 * to and from System.Drawing rectangles, PDF number arrays, PDF strings and comma-separated text.
 * Geometry helpers build on those coordinates: intersection, union, containment tests, rotation
 * and bounding boxes of rotated or scattered points. Some methods return new instances, while
 * others change this instance in place (SetIntersection, Rotate, MoveBy, ClampToShortRange). Swap
 * is the shared step that reorders coordinates so each low value is not above its high value. Join
 * and IsRotatedInside call Swap on an existing rectangle, so they can reorder the argument or this
 * instance as a side effect.
 */
using System;
using System.Linq;
using System.Drawing;

namespace DraneZo
{
    /// <summary>
    /// Represents a simple rectangle
    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        /// <summary>
        /// _llx/_urx bound the x range and _lly/_ury the y range; the public setters write them
        /// directly with no ordering check, so the two values of a pair can end up inverted.
        /// </summary>
        private double _llx;
        private double _lly;
        private double _urx;
        private double _ury;
        /// <summary>
        /// Only set by the constructor and read by IsEmpty; it is independent of the coordinate
        /// values.
        /// </summary>
        private bool _isEmpty;

        /// <summary>
        /// With swap false, inverted pairs are rejected by throwing ArgumentException; with swap
        /// true, no check runs and Swap reorders them instead, so (5, 0, 1, 2) becomes llx 1, urx
        /// 5.
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool swap)
        {
            if (!swap)
            {
                if (llx > urx)
                {
                    throw new ArgumentException("rectangle: urx must be greater or equal llx.");
                }
                if (lly > ury)
                {
                    throw new ArgumentException("rectangle: ury must be greater or equal lly.");
                }
            }
            _llx = llx;
            _lly = lly;
            _urx = urx;
            _ury = ury;
            _isEmpty = isEmpty;

            if (swap)
            {
                Swap();
            }
        }
        /// <summary>
        /// Built with swap true, so validation is skipped; the all-zero values need no reordering.
        /// </summary>
        private static Rectangle _empty = new Rectangle(0.0, 0.0, 0.0, 0.0, true, true);

        /// <summary>
        /// Math.Abs keeps the result non-negative even when setters or Rotate(int) have left URX
        /// below LLX.
        /// </summary>
        public double Width
        {
            get
            {
                return Math.Abs(URX - LLX);
            }
        }

        public double Height
        {
            get
            {
                return Math.Abs(URY - LLY);
            }
        }

        public double LLX
        {
            get { return _llx; }
            set
            {
                _llx = value;
            }
        }

        public double LLY
        {
            get { return _lly; }
            set
            {
                _lly = value;
            }
        }

        public double URX
        {
            get { return _urx; }
            set
            {
                _urx = value;
            }
        }

        public double URY
        {
            get { return _ury; }
            set
            {
                _ury = value;
            }
        }

        /// <summary>
        /// Exchanges each pair whose low value exceeds its high value, so after a call LLX &lt;=
        /// URX and LLY &lt;= URY; pairs already in order are untouched.
        /// </summary>
        private void Swap()
        {
            double temp = 0.0;
            if (_llx > _urx)
            {
                temp = _llx;
                _llx = _urx;
                _urx = temp;
            }

            if (_lly > _ury)
            {
                temp = _lly;
                _lly = _ury;
                _ury = temp;
            }
        }

        /// <summary>
        /// The int casts truncate toward zero, so LLX 1.7 becomes 1 and a Width of 3.9 becomes 3.
        /// </summary>
        public System.Drawing.Rectangle ToRect()
        {
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }

        internal RectangleF ToRectangleF()
        {
            return new RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }

        /// <summary>
        /// Converts from origin-plus-size to corner form: Left 10, Width 5 gives LLX 10 and URX 15.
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
        /// Emits the four coordinates as CosNumberObject values in the order llx, lly, urx, ury,
        /// and wraps them with the owner document.
        /// </summary>
        internal AnnotationsChangedNotice ToPdfArray(IDocumentContext ownerDoc)
        {
            IDocumentContext oc = ownerDoc;
            var array = new INode2[]{
                        new CosNumberObject(_llx), 
                        new CosNumberObject(_lly),
                        new CosNumberObject(_urx),
                        new CosNumberObject(_ury)
                    };
            return new AnnotationsChangedNotice(oc, array);
        }

        /// <summary>
        /// The invariant culture keeps '.' as the decimal separator whatever the thread culture is.
        /// </summary>
        public override string ToString()
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}, {1}, {2}, {3}]", _llx, _lly, _urx, _ury);
        }
        /// <summary>
        /// "0.###" rounds to at most three decimals and drops trailing zeros, so 1.23456 prints as
        /// "1.235" and 10.50 as "10.5"; the values are separated by single spaces.
        /// </summary>
        internal string ToPdfString()
        {
            return _llx.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " " +
                _lly.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " " +
                _urx.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " " +
                _ury.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Any failure while parsing becomes a PdfException, whether from a null string, fewer than
        /// four comma-separated parts or a bad number; parts beyond the fourth are ignored.
        /// </summary>
        public static Rectangle Parse(string value)
        {
            try
            {
                System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.InvariantCulture;
                var parts = value.Split(',');
                double llx = double.Parse(parts[0], cultureInfo);
                double lly = double.Parse(parts[1], cultureInfo);
                double width = double.Parse(parts[2], cultureInfo);
                double height = double.Parse(parts[3], cultureInfo);
                return new Rectangle(llx, lly, width, height, true);
            }
            catch (Exception)
            {
                throw new PdfException("Bad rectangle string representation. Must be in the form \"llx,lly,width,height\" (example: \"0,0,595.4,841.7\")");
            }         
        }

        #region Attributes

        /// <summary>
        /// Returns the same shared instance on every call.
        /// </summary>
        public static Rectangle Empty
        {
            get
            {
                return _empty;
            }
        }

        /// <summary>
        /// Unlike Empty, builds a new instance each time.
        /// </summary>
        public static Rectangle Trivial
        {
            get
            {
                return new Rectangle(0.0, 0.0, 0.0, 0.0, true);
            }
        }

        /// <summary>
        /// Exact comparison with zero; a tiny nonzero coordinate makes this false.
        /// </summary>
        public bool IsTrivial
        {
            get
            {
                return (LLX == 0.0) && (LLY == 0.0) && (URX == 0.0) && (URY == 0.0);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _isEmpty;
            }
        }

        public bool IsPoint
        {
            get
            {
                return (StreamUtil.chtk(LLX, URX) && StreamUtil.chtk(LLY, URY));
            }
        }

        #endregion

        #region Methods

        public bool Equals(Rectangle other)
        {
            return (LLX == other.LLX) && (LLY == other.LLY) && (URX == other.URX) && (URY == other.URY);
        }

        /// <summary>
        /// The test is strict: a delta of 0 always gives false, and with a delta of 0.01,
        /// coordinates that differ by 0.005 pass.
        /// </summary>
        public bool NearEquals(Rectangle other, double delta)
        {
            return (Math.Abs(LLX - other.LLX) < delta)
                && (Math.Abs(LLY - other.LLY) < delta)
                && (Math.Abs(URX - other.URX) < delta)
                && (Math.Abs(URY - other.URY) < delta);
        }

        /// <summary>
        /// Overlap of the intervals [u1,u2] and [v1,v2], or null when they are disjoint; [0,5] and
        /// [3,8] give [3,5], and touching intervals give a zero-length result.
        /// </summary>
        private double[] Intersect(double u1, double u2, double v1, double v2)
        {
            var result = new double[2];
            double lower = Math.Max(u1, v1);
            double higher = Math.Min(u2, v2);

            if (lower > higher)
                return null;

            result[0] = lower;
            result[1] = higher;

            return result;
        }

        /// <summary>
        /// Overlaps x first and checks y only when x overlaps; (0,0,10,10) with (5,5,20,20) gives
        /// (5,5,10,10). Shared edges yield a zero-width or zero-height rectangle rather than null.
        /// </summary>
        public Rectangle Intersect(Rectangle otherRect)
        {
            double l1 = LLX > otherRect.LLX ? LLX : otherRect.LLX;
            double r1 = URX < otherRect.URX ? URX : otherRect.URX;

            if (l1 <= r1)
            {
                double l2 = LLY > otherRect.LLY ? LLY : otherRect.LLY;
                double r2 = URY < otherRect.URY ? URY : otherRect.URY;
                if (l2 <= r2)
                {
                    return new Rectangle(l1, l2, r1, r2, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns this itself, not a copy, when otherRect is null.
        /// </summary>
        public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
            {
                return this;
            }
            // Reorders otherRect in place before taking the bounding box, so the caller's
            // rectangle can change; this instance is not reordered.
            otherRect.Swap();

            double llx = Math.Min(LLX, otherRect.LLX);
            double lly = Math.Min(LLY, otherRect.LLY);
            double urx = Math.Max(URX, otherRect.URX);
            double ury = Math.Max(URY, otherRect.URY);

            return new Rectangle(llx, lly, urx, ury, true);
        }

        /// <summary>
        /// Overwrites this instance's coordinates. With no overlap the highs fall below the lows
        /// and Swap reorders them, so (0,0,2,2) with (5,5,8,8) becomes (2,2,5,5), the gap between
        /// the two rectangles.
        /// </summary>
        internal void SetIntersection(Rectangle bbox)
        {
            _llx = Math.Max(LLX, bbox.LLX);
            _urx = Math.Min(URX, bbox.URX);
            _lly = Math.Max(LLY, bbox.LLY);
            _ury = Math.Min(URY, bbox.URY);

            Swap();
        }


        /// <summary>
        /// Edges are inclusive, so rectangles that only touch count as intersecting.
        /// </summary>
        public bool IsIntersect(Rectangle otherRect)
        {
            if (LLX > otherRect.URX ||
                URX < otherRect.LLX ||
                LLY > otherRect.URY ||
                URY < otherRect.LLY)
                return false;
            return true;
        }

        /// <summary>
        /// With inclusive false, points on the border are outside; with true, they are inside.
        /// </summary>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
            {
                return point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY;
            }
            return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
        }

        /// <summary>
        /// Both endpoints must lie strictly inside; since a rectangle is convex, the whole segment
        /// then lies inside too.
        /// </summary>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            if (ContainsPoint(x1, y1) && ContainsPoint(x2, y2))
                return true;

            return false;
        }

        public bool ContainsPoint(double x, double y)
        {
            if (x > LLX && x < URX && y > LLY && y < URY)
                return true;
            return false;
        }

        public Point Center()
        {
            return new Point((LLX + URX) / 2, (LLY + URY) / 2);
        }

        /// <summary>
        /// Reorders this instance in place first, so the half-open tests below compare against
        /// ordered bounds.
        /// </summary>
        internal bool IsRotatedInside(Rectangle bRect, double angle)
        {
            this.Swap();

            bool result;
            // When AngleMath.evep(angle, 0.0, 0.0001) is false, the four corners of bRect are
            // rotated by angle (radians) about its lower-left corner and each is tested in turn,
            // returning false at the first one outside.
            if (!AngleMath.evep(angle, 0.0, 0.0001))
            {
                result = ContainsPointHalfOpen(bRect.LLX, bRect.LLY);
                if (!result)
                    return false;

                var pX = bRect.LLX;
                var pY = bRect.LLY;

                // The corner across from the pivot: for angle π/2, pivot (1,1), width 4 and height
                // 2, this gives (1 - 2, 1 + 4) = (-1, 5).
                var x = pX + bRect.Width * Math.Cos(angle) - bRect.Height * Math.Sin(angle);
                var y = pY + bRect.Width * Math.Sin(angle) + bRect.Height * Math.Cos(angle);
                result = ContainsPointHalfOpen(x, y);
                if (!result)
                    return false;

                x = pX + bRect.Width * Math.Cos(angle);
                y = pY + bRect.Width * Math.Sin(angle);
                result = ContainsPointHalfOpen(x, y);
                if (!result)
                    return false;

                x = pX - bRect.Height * Math.Sin(angle);
                y = pY + bRect.Height * Math.Cos(angle);
                result = ContainsPointHalfOpen(x, y);
                if (!result)
                    return false;

                return true;
            }

            result = IsInside(bRect);
            return result;
        }

        /// <summary>
        /// All four corners must pass the half-open test, so a bRect sharing this rectangle's right
        /// or top edge is not inside: (0,0,10,10) within itself fails because 10 &lt; 10 is false.
        /// </summary>
        internal bool IsInside(Rectangle bRect)
        {
            bool isInside = ContainsPointHalfOpen(bRect.URX, bRect.URY)
                && ContainsPointHalfOpen(bRect.URX, bRect.LLY)
                && ContainsPointHalfOpen(bRect.LLX, bRect.URY)
                && ContainsPointHalfOpen(bRect.LLX, bRect.LLY);

            return isInside;
        }

        /// <summary>
        /// Lower edges are included and upper edges excluded.
        /// </summary>
        private bool ContainsPointHalfOpen(double x, double y)
        {
            if (x >= LLX && x < URX && y >= LLY && y < URY)
                return true;
            return false;
        }


        /// <summary>
        /// Rotates specified rectangle
        /// </summary>
        /// <param name="angle">Pointer to rotation enumeration</param>
        public void Rotate(Rotation angle)
        {
            // Exchanges the x and y coordinates of each corner: (0,0,100,50) becomes (0,0,50,100).
            // Other Rotation values leave the rectangle unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double temp = _llx;
                _llx = _lly;
                _lly = temp;

                temp = _urx;
                _urx = _ury;
                _ury = temp;
            }
        }

        /// <summary>
        /// Both 0 and 360 are accepted.
        /// </summary>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
                throw new ArgumentOutOfRangeException("angle", "Angle value must between 0 and 360");

            double rad = angle * Math.PI / 180;
            double wid, hei;

            // The centre is rounded to two decimals before the corners are rebuilt from it.
            double cX = Math.Round((_llx + _urx) / 2, 2);
            double cY = Math.Round((_lly + _ury) / 2, 2);
            hei = Height;
            wid = Width;

            // The corners are not reordered afterwards: angle 0 on (0,0,10,4) gives centre (5,2)
            // and result (10,0,0,4), with llx above urx. Width and Height still report 10 and 4
            // because they use Math.Abs.
            _llx = Math.Round(cX + wid / 2 * Math.Cos(rad) + hei / 2 * Math.Sin(rad), 2);
            _lly = Math.Round(cY - hei / 2 * Math.Cos(rad) + wid / 2 * Math.Sin(rad), 2);
            _urx = Math.Round(cX - wid / 2 * Math.Cos(rad) - hei / 2 * Math.Sin(rad), 2);
            _ury = Math.Round(cY + hei / 2 * Math.Cos(rad) - wid / 2 * Math.Sin(rad), 2);
        }

        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }

        public Point[] ToPoints()
        {
            return new[] {
                new Point(LLX, LLY),
                new Point(LLX, URY),
                new Point(URX, URY),
                new Point(URX, LLY)
            };
        }

        /// <summary>
        /// Only the first non-null element is used and the rest are ignored; an array that is empty
        /// or holds only nulls yields a new Trivial rectangle.
        /// </summary>
        internal static Rectangle FromBoundsSources(IMetricSeries[] ll)
        {
            var item = ll.FirstOrDefault(x => x != null);
            if (item == null)
                return Trivial;

            double x1 = item.GetMin();
            double x2 = item.GetMax();
            double y1 = item.__nb37979695f4397548afcde66();
            double y2 = item.__n402abf3efaf150a28c09ea57();
            return new Rectangle(
                    Math.Min(x1, y1),
                    Math.Min(x2, y2),
                    Math.Max(x1, y1),
                    Math.Max(x2, y2),
                    true);
        }

        /// <summary>
        /// Starts from a zero-size rectangle at the first point and widens it with each further
        /// point: (1,5) and (3,2) give (1,2,3,5). An empty array yields Trivial.
        /// </summary>
        internal static Rectangle FromPoints(Point[] ll)
        {
            if (ll.Length == 0)
                return Trivial;
            var result = new Rectangle(ll[0].X, ll[0].Y, ll[0].X, ll[0].Y, true);
            for (int i = 1; i < ll.Length; i++)
            {
                if (ll[i].X < result.LLX)
                {
                    result.LLX = ll[i].X;
                }
                if (ll[i].X > result.URX)
                {
                    result.URX = ll[i].X;
                }
                if (ll[i].Y < result.LLY)
                {
                    result.LLY = ll[i].Y;
                }
                if (ll[i].Y > result.URY)
                {
                    result.URY = ll[i].Y;
                }
            }
            return result;
        }

        /// <summary>
        /// Never negative, since Width and Height use Math.Abs.
        /// </summary>
        internal double Area() => Width * Height;

        /// <summary>
        /// Moves every coordinate by the same offset, so the size stays the same.
        /// </summary>
        public void MoveBy(double dx, double dy)
        {
            _llx += dx;
            _lly += dy;
            _urx += dx;
            _ury += dy;
        }

        /// <summary>
        /// Clamps each coordinate to the Int16 range, -32768 to 32767, in place.
        /// </summary>
        internal void ClampToShortRange()
        {
            _llx = Truncate(_llx);
            _lly = Truncate(_lly);
            _urx = Truncate(_urx);
            _ury = Truncate(_ury);
        }

        /// <summary>
        /// Values inside the range keep their fractional part, so 1.5 stays 1.5 while 40000 becomes
        /// 32767. NaN fails both comparisons and is returned as NaN.
        /// </summary>
        private double Truncate(double value)
        {
            if (value < (double)Int16.MinValue)
                return (double)Int16.MinValue;
            if (value > (double)Int16.MaxValue)
                return (double)Int16.MaxValue;
            return (double)value;
        }

        /// <summary>
        /// Rotates the four corners about the centre and returns the axis-aligned box around them;
        /// a 10 by 4 rectangle at 90 degrees becomes a 4 by 10 box with the same centre.
        /// </summary>
        internal Rectangle GetRotatedBounds(double angleInDegrees)
        {
            var angle = angleInDegrees * Math.PI / 180;
            var center = this.Center();
            var width = Width;
            var height = Height;
            // The minimums start at Double.MaxValue and the maximums at Double.MinValue, the most
            // negative double, so the first corner sets all four bounds.
            var rect = new RotationBounds()
            {
                angle = angle,
                center = center,
                MinX = Double.MaxValue,
                MinY = Double.MaxValue,
                MaxX = Double.MinValue,
                MaxY = Double.MinValue,
            };
            RotatePoint(-width / 2, -height / 2, ref rect);
            RotatePoint(width / 2, -height / 2, ref rect);
            RotatePoint(width / 2, height / 2, ref rect);
            RotatePoint(-width / 2, height / 2, ref rect);
            return new Rectangle(rect.MinX, rect.MinY, rect.MaxX, rect.MaxY, true);
        }

        /// <summary>
        /// Rotates the offset (x, y) from the centre by rc.angle and widens the running bounds. rc
        /// is passed by ref because it is a struct: without ref, the updates would go to a copy and
        /// be lost.
        /// </summary>
        static void RotatePoint(double x, double y, ref RotationBounds rc)
        {
            double dx = (x * Math.Cos(rc.angle) - y * Math.Sin(rc.angle));
            double dy = (x * Math.Sin(rc.angle) + y * Math.Cos(rc.angle));
            var newX = rc.center.X + dx;
            var newY = rc.center.Y + dy;
            rc.MinX = Math.Min(rc.MinX, newX);
            rc.MinY = Math.Min(rc.MinY, newY);
            rc.MaxX = Math.Max(rc.MaxX, newX);
            rc.MaxY = Math.Max(rc.MaxY, newY);
        }

        /// <summary>
        /// Accumulator for GetRotatedBounds: angle is in radians, center is the pivot, and the
        /// Min/Max fields hold the running bounds. LayoutKind.Auto lets the runtime choose the
        /// field order.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        struct RotationBounds
        {
            public double angle;
            public Point center;
            public double MinX, MinY, MaxX, MaxY;
        };

        #endregion
    }
}
