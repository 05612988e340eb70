using System;
using System.Drawing;
using System.Globalization;

namespace DraneZo
{
    /// <summary>
    /// Represent a rectangle
    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        double urx, ury, llx, lly;
        bool empty;

        /// <summary>
        /// When doswap is false, inverted corners throw. When doswap is true, they are reordered
        /// instead. The fields are assigned before Swap because Swap works only on the fields.
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool empty, bool doswap)
        {
            if (!doswap)
            {
                if (llx > urx)
                {
                    throw new ArgumentException(ResourceStrings.GetString(936951511));
                }
                
                if (lly > ury)
                {
                    throw new ArgumentException(ResourceStrings.GetString(936951437));
                }
            }

            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
            this.empty = empty;
            if (doswap)
                Swap();
        }

        /// <summary>
        /// Every caller of Empty gets this same instance. The coordinate setters are public, so
        /// changing it changes Empty everywhere.
        /// </summary>
        private static Rectangle _empty = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// Gets rectangle width
        /// </summary>
        public double Width
        {
            get
            {
                // Math.Abs keeps the width non-negative when the corners are inverted. For
                // example, LLX 10 and URX 4 give 6.
                return Math.Abs(URX - LLX);
            }
        }
        /// <summary>
        /// Gets rectangle height
        /// </summary>
        public double Height
        {
            get
            {
                return Math.Abs(URY - LLY);
            }
        }
        /// <summary>
        /// Gets or sets horisontal coordonate of the lower left rectangle
        /// </summary>
        public double LLX
        {
            get
            {
                return llx;
            }
            // Setters do no validation or reordering, so LLX may exceed URX after a set. Width and
            // Height still stay non-negative.
            set
            {
                llx = value;
            }
        }
        /// <summary>
        /// Gets or sets vertical coordonate of the lower left rectangle.
        /// </summary>
        public double LLY
        {
            get
            {
                return lly;
            }
            set
            {
                lly = value;
            }
        }
        /// <summary>
        /// Gets or sets horisontal coordonate of the upper right rectangle.
        /// </summary>
        public double URX
        {
            get
            {
                return urx;
            }
            set
            {
                urx = value;
            }
        }
        /// <summary>
        /// Gets or sets vertical coordonate of the upper right rectangle.
        /// </summary>
        public double URY
        {
            get
            {
                return ury;
            }
            set
            {
                ury = value;
            }
        }

        /// <summary>
        /// Swaps left/right or top/bottom edges if they are mismatched.
        /// </summary>
        private void Swap()
        {
            double tmp = 0;

            if (llx > urx)
            {
                tmp = llx;
                llx = urx;
                urx = tmp;
            }

            if (lly > ury)
            {
                tmp = lly;
                lly = ury;
                ury = tmp;
            }
        }

        /// <summary>
        /// Converts DraneZo.Rectangle to System.Drawing.Rectangle.
        /// </summary>
        /// <returns>Converted rectangle of type System.Drawing.Rectangle.</returns>
        public System.Drawing.Rectangle ToRect()
        {
            // Each value is truncated toward zero separately. For example, LLX 0.6 and URX 10.5
            // give X 0 and Width 9 (9.9 truncated), so the right edge becomes 9, not 10.5.
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);

        }
        /// <summary>
        /// Converts DraneZo.Rectangle to System.Drawing.RectangleF.
        /// </summary>
        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }
        /// <summary>
        /// Converts System.Drawing.Rectangle to DraneZo.Rectangle. 
        /// </summary>
        /// <param name="src">Source rectangle of type System.Drawing.Rectangle.</param>
        /// <returns>Converted rectangle of type DraneZo.Rectangle.</returns>
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Top is used directly as the lower y, with no flip between the y-down and y-up axis
            // conventions.
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }
        /// <summary>
        /// Converts System.Drawing.RectangleF to DraneZo.Rectangle. 
        /// </summary>
        /// <param name="src">Source rectangle of type System.Drawing.RectangleF.</param>
        /// <returns>Converted rectangle of type DraneZo.Rectangle.</returns>
        public static Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        internal DirectPdfArray ToPdfArray(INodeBase owner)
        {
            return new DirectPdfArray(owner, new IDocumentObject[] { new PdfNumber(llx), new PdfNumber(lly), new PdfNumber(urx), new PdfNumber(ury) });
        }

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            // Invariant culture keeps the decimal separator fixed whatever the thread culture is.
            return string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(936599535), llx, lly, urx, ury);
        }

        internal string FormatCoordinates()
        {
            return llx.ToString(ResourceStrings.GetString(936951483), CultureInfo.InvariantCulture) + ResourceStrings.GetString(936670917) + lly.ToString(ResourceStrings.GetString(936951483), CultureInfo.InvariantCulture) + ResourceStrings.GetString(936670917) + urx.ToString(ResourceStrings.GetString(936951483), CultureInfo.InvariantCulture) + ResourceStrings.GetString(936670917) + ury.ToString(ResourceStrings.GetString(936951483), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parse Rectangle from string
        /// </summary>
        /// <param name="value">String, containing rectangle.</param>
        /// <returns>Parsed rectangle.</returns>
        public static Rectangle Parse(string value)
        {
            double x1, y1;
            CultureInfo culture = CultureInfo.InvariantCulture;
            try
            {
                // Invariant culture makes '.' the decimal separator. A null value, fewer than four
                // parts or a bad number all end up as PdfException. Parts after the fourth are
                // ignored.
                string[] strs = value.Split(',');
                x1 = double.Parse(strs[0], culture);
                y1 = double.Parse(strs[1], culture);
                double x2 = double.Parse(strs[2], culture);
                double y2 = double.Parse(strs[3], culture);
                return new Rectangle(x1, y1, x2, y2, true);
            }
            catch (Exception)
            { throw new PdfException(ResourceStrings.GetString(936951473)); }
        }
        /// <summary>
        /// Get empty rectangle
        /// </summary>
        public static Rectangle Empty
        {
            get
            {
                return _empty;
            }
        }

        /// <summary>
        /// Get a rectangle in the left bottom corner which width and height equal to 0.
        /// </summary>
        public static Rectangle Trivial
        {
            get
            {
                // Unlike Empty, a new instance is created on each call, so callers may modify it.
                return new Rectangle(0, 0, 0, 0, true);
            }
        }

        /// <summary>
        /// Gets value indicating if rectangle's width and height is equal to 0.
        /// </summary>
        public bool IsTrivial
        {
            get
            {
                // Exact comparison with zero, whereas IsPoint uses a tolerance.
                if (LLX == 0 && LLY == 0 && URX == 0 && URY == 0)
                    return true;
                return false;
            }
        }
        /// <summary>
        ///  Gets value indicating if the rectangle is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return empty;
            }
        }
        /// <summary>
        /// Gets the value indicating if rectangle is a geometric point.
        /// </summary>
        public bool IsPoint
        {
            get
            {
                if (DictionaryHelper.AreClose(LLX, URX) && DictionaryHelper.AreClose(LLY, URY))
                    return true;

                return false;
            }
        }
        /// <summary>
        /// Compares two rectangle for equality by strict.
        /// </summary>
        /// <param name="other">Rectangle to compare.</param>
        /// <returns>Flag indicating equality.</returns>
        public bool Equals(Rectangle other)
        {
            // Comparison is exact with no tolerance, and the empty flag is not compared. A null
            // argument throws NullReferenceException.
            if (LLX != other.LLX || LLY != other.LLY ||
                URX != other.URX || URY != other.URY)
                return false;

            return true;
        }
        /// <summary>
        /// Compares two rectangle for equality with the specified precision.
        /// </summary>
        /// <param name="other">Rectangle to compare.</param>
        /// <param name="delta">Precision delta.</param>
        /// <returns>Flag indicating equality.</returns>
        public bool NearEquals(Rectangle other, double delta)
        {
            // Each difference must be strictly below delta, so a delta of 0 never matches.
            if ((Math.Abs(LLX - other.LLX) < delta) && 
                (Math.Abs(LLY - other.LLY) < delta) && 
                (Math.Abs(URX - other.URX) < delta) && 
                (Math.Abs(URY - other.URY) < delta))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns rectangle that contains intersection of the current rectangle and argument's one.
        /// </summary>
        /// <param name="otherRect">Rectangle that need to be finded intersection with.</param>
        /// <returns>Rectangle that contains intersection.</returns>
        public Rectangle Intersect(Rectangle otherRect)
        {
            double segLeftStart = LLX > otherRect.LLX ? LLX : otherRect.LLX;
            double segRightEnd = URX < otherRect.URX ? URX : otherRect.URX;
            // Using <= means rectangles that only touch still intersect. For example, x ranges
            // [0,10] and [10,20] give a zero-width result at x 10. Null means there is no overlap.
            if (segLeftStart <= segRightEnd)
            {
                double segDownStart = LLY > otherRect.LLY ? LLY : otherRect.LLY;
                double segUpEnd = URY < otherRect.URY ? URY : otherRect.URY;
                if (segDownStart <= segUpEnd)
                {
                    return new Rectangle(segLeftStart, segDownStart, segRightEnd, segUpEnd, true);
                }
            }
            return null;
        }
        /// <summary>
        /// Returns rectangle that contains current and argument's one.
        /// </summary>
        /// <param name="otherRect">Rectangle that we'll join with.</param>
        /// <returns>Rectangle that contains current and argument's one.</returns>
        public Rectangle Join(Rectangle otherRect)
        {
            // A null argument returns this same instance, not a copy.
            if (otherRect == null)
                return this;

            otherRect.Swap();
            double newLeft = Math.Min(LLX, otherRect.LLX);
            double newRight = Math.Max(URX, otherRect.URX);
            double newDown = Math.Min(LLY, otherRect.LLY);
            double newUp = Math.Max(URY, otherRect.URY);
            Rectangle res = new Rectangle(newLeft, newDown, newRight, newUp, true);
            return res;
        }
        /// <summary>
        /// Reduces the current rectangle to its intersection with the argument.
        /// </summary>
        /// <param name="rect">Rectangle to intersect with.</param>
        internal void IntersectWith(Rectangle rect)
        {
            llx = Math.Max(LLX, rect.LLX);
            urx = Math.Min(URX, rect.URX);
            lly = Math.Max(LLY, rect.LLY);
            ury = Math.Min(URY, rect.URY);
            // Swap restores LLX <= URX and LLY <= URY after the clamping.
            Swap();
        }
        /// <summary>
        /// Checks if the rectangle intersects the specified rectangle.
        /// </summary>
        /// <param name="otherRect">Rectangle specified</param>
        /// <returns>Check result.</returns>
        public bool IsIntersect(Rectangle otherRect)
        {
            // The edges are closed, so rectangles that share only an edge or a corner count as
            // intersecting.
            if (LLX > otherRect.URX)
                return false;
            if (URX < otherRect.LLX)
                return false;
            if (LLY > otherRect.URY || URY < otherRect.LLY)
                return false;
            return true;
        }
        /// <summary>
        /// Gets value indicating if rectangle contains point with specified coordinates.
        /// </summary>
        /// <param name="point">Point coordinates to check containance.</param>
        /// <param name="inclusive">Flag indicating mode of containance calculation.</param>
        /// <returns>The result of containance calculation.</returns>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
            {
                if (point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY)
                    return true;
                return false;
            }
            else
            {
                return (point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY);
            }
        }
        /// <summary>
        /// Gets value indicating if rectangle contains the line bounded by two points specified by their coordinates.
        /// </summary>
        /// <param name="x1">X-coordonate of the first point.</param>
        /// <param name="y1">Y-coordonate of the first point.</param>
        /// <param name="x2">X-coordonate of the second point.</param>
        /// <param name="y2">Y-coordonate of the second point.</param>
        /// <returns>The result of containance calculation.</returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            if (ContainsPoint(x1, y1) && ContainsPoint(x2, y2))
                return true;
            return false;
        }
        /// <summary>
        /// Gets value indicating if rectangle contains the point specified by its' coordinates.
        /// </summary>
        /// <param name="x">X-coordinate of the point.</param>
        /// <param name="y">Y-coordinate of the point.</param>
        /// <returns>Containance result.</returns>
        public bool ContainsPoint(double x, double y)
        {
            // The edges are open, so a point on the boundary is outside. This matches
            // Contains(Point) with inclusive false.
            if (x > LLX && x < URX)
                if (y > LLY && y < URY)
                    return true;
            return false;
        }
        /// <summary>
        /// Returns the coordinates of the rectangle center.
        /// </summary>
        /// <returns>Coordinates of the rectangle center. </returns>
        public Point Center()
        {
            return new Point((LLX + URX) / 2, (LLY + URY) / 2);
        }

        /// <summary>
        /// The angle is used directly with Math.Cos and Math.Sin, so it is in radians, unlike
        /// GetRotatedBounds, which takes degrees. The four corners of rect are tested after
        /// rotating rect about its own lower-left corner.
        /// </summary>
        internal bool ContainsRotated(Rectangle rect, double angle)
        {
            // This normalizes the current rectangle in place before testing, so the edge
            // comparisons in Contains hold even if the setters left the corners inverted.
            Swap();
            
            // Angles that AngleHelper.IsNear treats as zero within 0.0001 take the axis-aligned
            // path, skipping the trigonometry.
            if (!AngleHelper.IsNear(angle, 0, 0.0001))
            {
                if (!Contains(rect.LLX, rect.LLY))
                    return false;
                double x = rect.LLX, y = rect.LLY;
                double nX = x + rect.Width * Math.Cos(angle) - rect.Height * Math.Sin(angle);
                double nY = y + rect.Width * Math.Sin(angle) + rect.Height * Math.Cos(angle);
                if (!Contains(nX, nY))
                    return false;
                nX = x + rect.Width * Math.Cos(angle);
                nY = y + rect.Width * Math.Sin(angle);
                if (!Contains(nX, nY))
                    return false;
                nX = x - rect.Height * Math.Sin(angle);
                nY = y + rect.Height * Math.Cos(angle);
                if (!Contains(nX, nY))
                    return false;

                return true;
            }
            else
            {
                return ContainsRect(rect);
            }
        }

        internal bool ContainsRect(Rectangle rect)
        {
            if (Contains(rect.URX, rect.URY) && Contains(rect.URX, rect.LLY)
                && Contains(rect.LLX, rect.URY) && Contains(rect.LLX, rect.LLY))
                return true;
            return false;
        }
        
        /// <summary>
        /// Half-open test: left and bottom edges count as inside, right and top edges do not.
        /// ContainsRect therefore returns false for a rectangle equal to this one, because its URX
        /// is not less than URX.
        /// </summary>
        private bool Contains(double x, double y)
        {
            if (x >= LLX && x < URX)
                if (y >= LLY && y < URY)
                    return true;
            return false;
        }
        /// <summary>
        /// Modifies the angle of the rectangle.
        /// </summary>
        /// <param name="angle">Angle of rotation.</param>
        public void Rotate(Rotation angle)
        {
            // Swapping x with y keeps each lower value below its upper value. For example,
            // (10,20,30,60) becomes (20,10,60,30): width 40 becomes height 40. Rotations of 0 and
            // 180 leave the rectangle unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double tmp = llx;
                llx = lly;
                lly = tmp;
                tmp = urx;
                urx = ury;
                ury = tmp;
            }
        }
        /// <summary>
        /// Modifies the angle of the rectangle.
        /// </summary>
        /// <param name="angle">Angle of rotation.</param>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(936951391), ResourceStrings.GetString(936951380));
            // The range check accepts 0 through 360 inclusive. Both the centre and the new corners
            // are rounded to two decimals.
            double rAngle = (angle * Math.PI) / 180;
            double width, height;
            double oldCX = Math.Round((llx + urx) / 2, 2);
            double oldCY = Math.Round((lly + ury) / 2, 2);
            height = Height;
            width = Width;
            // Nothing reorders the corners afterwards. Width and Height use Math.Abs, so they stay
            // non-negative either way.
            llx = Math.Round(oldCX + (width / 2) * Math.Cos(rAngle) + (height / 2) * Math.Sin(rAngle), 2);
            lly = Math.Round(oldCY - (height / 2) * Math.Cos(rAngle) + (width / 2) * Math.Sin(rAngle), 2);
            urx = Math.Round(oldCX - (width / 2) * Math.Cos(rAngle) - (height / 2) * Math.Sin(rAngle), 2);
            ury = Math.Round(oldCY + (height / 2) * Math.Cos(rAngle) - (width / 2) * Math.Sin(rAngle), 2);
        }
        /// <summary>
        /// Returns a copy of the rectangle.
        /// </summary>
        /// <returns>Copy of the rectangle.</returns>
        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }
        /// <summary>
        /// Gets array consisted of the 4 corner points of the rectangle.
        /// </summary>
        /// <returns>Corner points of the rectangle.</returns>
        public Point[] ToPoints()
        {
            // Corners run lower-left, upper-left, upper-right, lower-right. Callers that index the
            // array depend on this order.
            Point[] points = new Point[4];
            points[0] = new Point(LLX, LLY);
            points[1] = new Point(LLX, URY);
            points[2] = new Point(URX, URY);
            points[3] = new Point(URX, LLY);
            return points;
        }

        /// <summary>
        /// Defines a rectangle from the bounds of the first non-null item of the specified set.
        /// </summary>
        /// <param name="results">Set of items providing bounds.</param>
        /// <returns>Rectangle defined by the bounds of the first non-null item.</returns>
        internal static Rectangle FromBounds(IPropertyCollection[] results)
        {
            // An empty array, or one with only nulls, yields Trivial. A null array throws.
            IPropertyCollection first = null;
            foreach (IPropertyCollection task in results)
            {
                if (task != null)
                {
                    first = task;
                    break;
                }
            }
            if (first == null)
            {
                return Rectangle.Trivial;
            }
            double firstX = first.GetMinWidth(), firstY = first.GetMaxWidth();
            // Taking the min and max of each pair orders the corners whichever value is larger.
            double newLLX = Math.Min(firstX, first.GetMinHeight()), newLLY = Math.Min(firstY, first.GetMaxHeight());
            double newURX = Math.Max(firstX, first.GetMinHeight()), newURY = Math.Max(firstY, first.GetMaxHeight());
            return new Rectangle(newLLX, newLLY, newURX, newURY, true);
        }
        /// <summary>
        /// Defines a rectangle which is bound the specified quadrangle defined by the set of 4 points.
        /// </summary>
        /// <param name="arr">Points which forms the quadrangle.</param>
        /// <returns>Rectangle which is bound the specified quadrangle.</returns>
        internal static Rectangle FromPoints(Point[] arr)
        {
            // An empty array yields Trivial. The result starts as a degenerate rectangle at the
            // first point and grows: (3,5) and (1,9) give (1,5,3,9).
            if (arr.Length == 0)
            {
                return Rectangle.Trivial;
            }

            Rectangle res = new Rectangle(arr[0].X, arr[0].Y, arr[0].X, arr[0].Y, true);
            for (int i = 1; i < arr.Length; i++)
            {
                if (arr[i].X < res.LLX)
                    res.LLX = arr[i].X;
                if (arr[i].X > res.URX)
                    res.URX = arr[i].X;
                if (arr[i].Y < res.LLY)
                    res.LLY = arr[i].Y;
                if (arr[i].Y > res.URY)
                    res.URY = arr[i].Y;
            }
            return res;
        }
        /// <summary>
        /// Defines an area of the rectangle.
        /// </summary>
        /// <returns>Rectangle's area (width * height).</returns>
        internal double Area()
        {
            double area = Width * Height;
            return area;
        }
        /// <summary>
        /// Moves the rectangle by specified translation parallel to the coordinate axes.
        /// </summary>
        /// <param name="dx">Translation parallel to the Ox axis.</param>
        /// <param name="dy">Translation parallel to the Oy axis.</param>
        public void MoveBy(double dx, double dy)
        {
            // Nothing is clamped or reordered here. Width and Height are unchanged.
            llx = llx + dx;
            lly = lly + dy;
            urx = urx + dx;
            ury = ury + dy;
        }
        /// <summary>
        /// Sets four rectangle's coordinate points in range of [-32768;32767].
        /// </summary>
        internal void ClampCoordinates()
        {
            // Clamping is monotonic, so corners that are ordered stay ordered. NaN fails both
            // comparisons and passes through unchanged. For example, -40000 becomes -32768.
            llx = Correct(llx);
            lly = Correct(lly);
            urx = Correct(urx);
            ury = Correct(ury);
        }
        /// <summary>
        /// Corrects input coordinate in the range -32768 to 32767. If value exceeds the bounds it will be changed
        /// to the closest bound value.
        /// </summary>
        /// <param name="value">Coordinate`s value.</param>
        /// <returns>Value corrected to the range.</returns>
        private double Correct(double value)
        {
            // The bounds are asymmetric, matching the signed 16-bit integer range.
            if (value < -32768d)
            {
                return -32768.0;
            }
            if (value > 32767.0)
            {
                return 32767.0;
            }
            return value;
        }

        internal Rectangle GetRotatedBounds(double angle)
        {
            // The angle is in degrees. The result is the axis-aligned box of the corners rotated
            // about the centre. For example, a 10 by 20 rectangle at 90 degrees gives 20 by 10
            // around the same centre.
            double angleRotate = angle * Math.PI / 180;
            var point = Center();
            var width = Width;
            var height = Height;
            // Starting from the extreme values lets the first corner set both the min and the max.
            double minX = double.MaxValue, minY = double.MaxValue;
            double maxX = double.MinValue, maxY = double.MinValue;

            MinMax(-width / 2, -height / 2, angleRotate, point, ref minX, ref minY, ref maxX, ref maxY);
            MinMax(+width / 2, -height / 2, angleRotate, point, ref minX, ref minY, ref maxX, ref maxY);
            MinMax(+width / 2, +height / 2, angleRotate, point, ref minX, ref minY, ref maxX, ref maxY);
            MinMax(-width / 2, +height / 2, angleRotate, point, ref minX, ref minY, ref maxX, ref maxY);
          
            return new Rectangle(minX, minY, maxX, maxY, true);
        }

        private static void MinMax(double x, double y, double angle, Point point, ref double minX, ref double minY, ref double maxX, ref double maxY)
        {
            // Rotates the offset from the centre counter-clockwise in y-up coordinates, then moves
            // it back by the centre.
            var p = new Point(x * Math.Cos(angle) - y * Math.Sin(angle), x * Math.Sin(angle) + y * Math.Cos(angle));
            p.X += point.X;
            p.Y += point.Y;
            minX = Math.Min(minX, p.X);
            minY = Math.Min(minY, p.Y);
            maxX = Math.Max(maxX, p.X);
            maxY = Math.Max(maxY, p.Y);
        }

    }
}
