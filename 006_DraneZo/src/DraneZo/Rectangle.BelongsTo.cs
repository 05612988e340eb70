using System;
using System.Globalization;

namespace DraneZo
{
    /// <summary>
    /// Specifies border or bounds. Bounds are the area of page which is visible in viewer.
    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        #region fields

        /// <summary>
        /// After construction the corners satisfy llx &lt;= urx and lly &lt;= ury. The setters and
        /// Rotate(int) can break that, and so can a reversed input.
        /// </summary>
        private double llx;
        private double lly;
        private double urx;
        private double ury;
        /// <summary>
        /// This flag is set only by the constructor. No property or method changes it afterwards.
        /// </summary>
        private bool isEmpty;

        #endregion

        #region constructor

        /// <summary>
        /// Main constructor. Takes true coordinates of rectangle.
        /// </summary>
        /// <param name="x1">The X-coordinate of the lower-left corner of this Rectangle.</param>
        /// <param name="y1">The Y-coordinate of the lower-left corner of this Rectangle.</param>
        /// <param name="x2">The X-coordinate of the upper-right corner of this Rectangle.</param>
        /// <param name="y2">The Y-coordinate of the upper-right corner of this Rectangle.</param>
        /// <param name="isEmpty">Determines whether the Rectangle is empty.</param>
        /// <param name="doNotChange">Determines whether the coordinates must be changed or taken from arguments as they are.</param>
        private Rectangle(double x1, double y1, double x2, double y2, bool isEmpty, bool doNotChange)
        {

            // Only callers that ask for the coordinates to be checked get an exception for
            // reversed corners. With doNotChange set, reversed corners are accepted and then put
            // in order by Normalize.
            if (!doNotChange)
            {
                if (x1 > x2)
                {
                    throw new System.ArgumentException("Incorrect values: x1 > x2");
                }
                if (y1 > y2)
                {
                    throw new System.ArgumentException("Incorrect values : y1 > y2");
                }
            }

            this.llx = x1;
            this.lly = y1;
            this.urx = x2;
            this.ury = y2;
            this.isEmpty = isEmpty;

            if (doNotChange) //To swap if needed, when we receive this properties with PdfBBox
            {
                Normalize();
            }
        }

        /// <summary>
        /// Rectancle with all coordinates equal to 0.
        /// </summary>
        private static Rectangle empty = new Rectangle(0, 0, 0, 0, true, true);

        #endregion

        #region Properties

        /// <summary>
        /// Gets Width = Math.Abs(URX - LLX).
        /// </summary>
        public double Width
        {
            get
            {
                // Math.Abs keeps the size non-negative even when the corners have been left
                // unordered by the setters or by Rotate.
                return System.Math.Abs(URX - LLX);
            }
        }

        /// <summary>
        /// Gets Height = Math.Abs(URY - LLY).
        /// </summary>
        public double Height
        {
            get
            {
                return System.Math.Abs(URY - LLY);
            }
        }


        /// <summary>
        /// The X-coordinate of the lower-left corner of this Rectangle.
        /// </summary>
        public double LLX 
        {
            get { return this.llx; }
            // Nothing is checked or reordered here, so setting LLX above URX leaves the rectangle
            // unordered.
            set { this.llx = value; }
        }

        /// <summary>
        /// The Y-coordinate of the lower-left corner of this Rectangle.
        /// </summary>
        public double LLY
        {
            get { return this.lly; }
            set { this.lly = value; }
        }

        /// <summary>
        /// The X-coordinate of the upper-right corner of this Rectangle.
        /// </summary>
        public double URX
        {
            get { return this.urx; }
            set { this.urx = value; }
        }

        /// <summary>
        /// The Y-coordinate of the upper-right corner of this Rectangle.
        /// </summary>
        public double URY
        {
            get { return this.ury; }
            set { this.ury = value; }
        }

        /// <summary>
        /// Compare values and swap them if needed.
        /// </summary>
        private void Normalize()
        {
            // For example, (10,5,2,8) becomes (2,5,10,8).
            double minX = System.Math.Min(llx, urx);
            double minY = System.Math.Min(lly, ury);
            double maxX = System.Math.Max(llx, urx);
            double maxY = System.Math.Max(lly, ury);

            llx = minX;
            lly = minY;
            urx = maxX;
            ury = maxY;
        }

        #endregion

        /// <summary>
        /// Converts DraneZo.Rectangle to System.Drawing.Rectangle.
        /// </summary>
        /// <returns>Source rectangle as System.Drawing.Rectangle.</returns>
        public System.Drawing.Rectangle ToRect()
        {
            // The casts truncate toward zero, so LLX 1.7 becomes 1 and Width 3.9 becomes 3.
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }

        /// <summary>
        /// Converts the DraneZo.Rectangle to System.Drawing.Rectangle with float coordinates.
        /// </summary>
        /// <returns>Source rectangle as System.Drawing.RectangleF.</returns>
        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }

        /// <summary>
        /// Converts a System.Drawing.Rectangle to a DraneZo.Rectangle.
        /// </summary>
        /// <param name="src">The original rectangle, which is a System.Drawing.Rectangle.</param>
        /// <returns>The original rectangle in DraneZo.Rectangle format.</returns>
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Top becomes the lower Y and Top + Height the upper Y. The Y axis is not flipped.
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Converts a System.Drawing.RectangleF to a DraneZo.Rectangle.
        /// </summary>
        /// <param name="src">The original rectangle, which is a System.Drawing.RectangleF.</param>
        /// <returns>The original rectangle in DraneZo.Rectangle format.</returns>
        public static Rectangle FromRect(System.Drawing.RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }


        /// <summary>
        /// Converts an DraneZo.Rectangle to its document representation.
        /// </summary>
        /// <returns>Array of 4 elements, that can be inserted to a pdf document.</returns>
        internal AnnotationWrapper ToPdfArray(IDocumentNode owner)
        {
            IPdfObject[] values = new IPdfObject[4];
            // The order is llx, lly, urx, ury, which is the layout of a PDF rectangle array.
            values[0] = new PdfNumber(llx);
            values[1] = new PdfNumber(lly);
            values[2] = new PdfNumber(urx);
            values[3] = new PdfNumber(ury);
            return new AnnotationWrapper(owner, values);
        }

        /// <summary>
        /// Returns a formatted string, containing information about the current DraneZo.Rectangle.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Invariant culture keeps the decimal point the same whatever the current culture is.
            return string.Format(CultureInfo.InvariantCulture, "[{0} {1} {2} {3}]", llx, lly, urx, ury);
        }

        /// <summary>
        /// Parses rectangle from string.
        /// </summary>
        /// <param name="value">String to parse.</param>
        /// <returns>Parsed rectangle.</returns>
        static public Rectangle Parse(string value)
        {
            double left, bottom;
            CultureInfo numberCulture = CultureInfo.InvariantCulture;
            try
            {
                int index = 0;
                char[] separators = new char[] { ',' };
                // Four comma-separated numbers are expected, for example "0,0,612,792". Values
                // after the fourth are ignored. The bracketed, space-separated text from ToString
                // is not in this form.
                String[] valuesString = value.Split(separators);
                // Invariant culture is used, so the decimal separator is always a point.
                // Surrounding whitespace is accepted, so "0, 0, 612, 792" also parses.
                double llx = double.Parse(valuesString[index++], numberCulture);

                double lly = double.Parse(valuesString[index++], numberCulture);
                double urx = double.Parse(valuesString[index++], numberCulture);
                double ury = double.Parse(valuesString[index++], numberCulture);

                left = llx;
                bottom = lly;
                return new Rectangle(left, bottom, urx, ury, true);
            }
            catch (Exception)
            {
                // Null input, fewer than four values and bad numbers all end here. The original
                // exception is not kept.
                throw new PdfException("Could not parse the string to get rectangle coordinates.");
            }
        }

        /// <summary>
        /// Gets empty Rectangle (all coordinates are zero).
        /// </summary>
        public static Rectangle Empty
        {
            // This is one shared static instance. Changing it through the setters, MoveBy or
            // Rotate changes what every later caller of Empty gets.
            get { return empty; }
        }

        /// <summary>
        /// Gets trivial rectangle - all coordinates are 0, rectangle's state is not Empty.
        /// </summary>
        public static Rectangle Trivial
        {
            get { return new Rectangle(0, 0, 0, 0, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the Rectangle is trivial or not.
        /// </summary>
        public bool IsTrivial
        {
            get
            {
                // This is an exact comparison with zero, so any tiny non-zero coordinate makes it
                // false. IsEmpty is not consulted.
                if (LLX == 0 &&
                    LLY == 0 &&
                    URX == 0 &&
                    URY == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Rectangle is empty or not.
        /// </summary>
        public bool IsEmpty
        {
            get { return isEmpty; }
        }

        /// <summary>
        /// Gets a value indicating whether the rectangle is actually a Point or not.
        /// </summary>
        public bool IsPoint
        {
            get
            {
                return DoubleComparer.evui(LLX, URX) && DoubleComparer.evui(LLY, URY);
            }
        }

        /// <summary>
        /// Determines whether the specified rectangle is equal to the current one or not.
        /// </summary>
        /// <param name="other">The rectangle to compare.</param>
        /// <returns>true if the specified rectangle is equal to the current one, false otherwise.</returns>
        public bool Equals(Rectangle other)
        {
            // Coordinates are compared exactly, and IsEmpty is ignored. A null argument throws.
            if (LLX != other.LLX ||
                LLY != other.LLY ||
                URX != other.URX ||
                URY != other.URY)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Determines whether the specified rectangle is nearly equal to the current one or not.
        /// </summary>
        /// <param name="other">The rectangle to compare.</param>
        /// <param name="delta">The maximum difference between the coordinates.</param>
        /// <returns>true if the specified rectangle is nearly equal 
        /// to the current one, false otherwise.</returns>
        public bool NearEquals(Rectangle other, double delta)
        {
            // The comparison is strict, so a delta of zero always gives false.
            if (Math.Abs(LLX - other.LLX) < delta &&
                Math.Abs(LLY - other.LLY) < delta &&
                Math.Abs(URX - other.URX) < delta &&
                Math.Abs(URY - other.URY) < delta)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the intersection of two rectangles.
        /// </summary>
        /// <param name="otherRect">Rectangle for intersection</param>
        /// <returns>New rectangle - intersection of two rectangles, or null if they do not intersect.</returns>
        public Rectangle Intersect(Rectangle otherRect)
        {
            double maxStartX = LLX > otherRect.LLX ? LLX : otherRect.LLX;
            double minEndX = URX < otherRect.URX ? URX : otherRect.URX;

            // The test uses <=, so rectangles that only touch give a zero-width or zero-height
            // result instead of null. For example, (0,0,10,10) and (10,0,20,10) give (10,0,10,10).
            if (maxStartX <= minEndX)
            {
                double maxStartY = LLY > otherRect.LLY ? LLY : otherRect.LLY;
                double minEndY = URY < otherRect.URY ? URY : otherRect.URY;

                if (maxStartY <= minEndY)
                    return new Rectangle(maxStartX, maxStartY, minEndX, minEndY, true);
            }

            //rectangles do not intersect, no intersection!!!
            return null;
        }

        /// <summary>
        /// Joins current rectangle and <paramref name="otherRect"/> into one rect of type PdfBBox
        /// </summary>
        /// <param name="otherRect">Rectangle for joining with the current one.</param>
        /// <returns>New rectangle - join of two original rectangles</returns>
        public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
                return this;

            //Rectangle can have wrong part X, Y
            otherRect.Normalize();
            double startX = Math.Min(LLX, otherRect.LLX);
            double endX = Math.Max(URX, otherRect.URX);
            double startY = Math.Min(LLY, otherRect.LLY);
            double endY = Math.Max(URY, otherRect.URY);

            return new Rectangle(startX, startY, endX, endY, true);
        }


        /// <summary>
        /// Intersect self rectangle with passed rectangle - equal to Intersect() method, but without memory allocation for new rectangle.
        /// </summary>
        /// <param name="rect">Border for changing.</param>
        internal void IntersectWith(Rectangle rect)
        {
            llx = Math.Max(LLX, rect.LLX);
            urx = Math.Min(URX, rect.URX);
            lly = Math.Max(LLY, rect.LLY);
            ury = Math.Min(URY, rect.URY);

            // When the two rectangles do not overlap, the crossed bounds are swapped back into
            // order instead of being rejected. For example, (0,0,10,10) with (20,0,30,10) first
            // gives llx 20 and urx 10, which Normalize turns into the gap 10..20.
            Normalize(); //need to checkk, for example in case when cliping area is empty
        }

        /// <summary>
        /// Determines whether the specified rectangle is intersecting 
        /// the current one or not.
        /// </summary>
        /// <param name="otherRect">The rectangle, to check.</param>
        /// <returns>true, if the specified rectangle is intersecting 
        /// the current one, false, otherwise.</returns>
        public bool IsIntersect(Rectangle otherRect)
        {
            // Rectangles that only share an edge or a corner count as intersecting.
            if (LLX > otherRect.URX || URX < otherRect.LLX)
                return false;

            if (LLY > otherRect.URY || URY < otherRect.LLY)
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether a Point is contained inside the Rectangle or not.
        /// </summary>
        /// <param name="point">Point to check if it is contained inside the Rectangle.</param>
        /// <param name="inclusive">Determines whether we should include the borders or not.</param>
        /// <returns>true if the Point is contained inside the Rectangle, false otherwise.</returns>
        public bool Contains(Point point, bool inclusive = false)
        {
            // With the default of false, a point lying on the border is not contained.
            if (inclusive)
            {
                if (point.X >= LLX
                    && point.X <= URX
                    && point.Y >= LLY
                    && point.Y <= URY)
                {
                    return true;
                }
            }
            else
            {
                if (point.X > LLX
                    && point.X < URX
                    && point.Y > LLY
                    && point.Y < URY)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines whether a Line is contained inside the Rectangle or not.
        /// </summary>
        /// <param name="x1">Start point X coordinate.</param>
        /// <param name="y1">Start point Y coordinate.</param>
        /// <param name="x2">End point X coordinate.</param>
        /// <param name="y2">End point Y coordinate.</param>
        /// <returns>true if the Line is contained inside the Rectangle, false otherwise.</returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Because the rectangle is convex, the whole segment lies strictly inside when both
            // endpoints do.
            if (ContainsPoint(x1, y1) && ContainsPoint(x2, y2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether a Point is contained inside the Rectangle or not.
        /// </summary>
        /// <param name="x">Point's X coordinate.</param>
        /// <param name="y">Point's Y coordinate.</param>
        /// <returns>true if the Point is contained inside the Rectangle, false otherwise.</returns>
        public bool ContainsPoint(double x, double y)
        {
            // Points on the border are excluded.
            if (x > LLX
                && x < URX
                && y > LLY
                && y < URY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the value of center point.
        /// </summary>
        /// <returns>Center point of the Rectangle.</returns>
        public Point Center()
        {
            return new Point((LLX + URX) / 2, (LLY + URY) / 2);
        }

        /// <summary>
        /// Determines whether the current rectangle completely encloses the specified rectangle.
        /// </summary>
        /// <param name="rect">The rectangle to test for containment with the current rectangle.</param>
        /// <param name="angle">The rectangle's angle. Should be in radians.</param>
        /// <returns>True it the current rectangle encloses the specified one.</returns>
        internal bool IsRotatedInside(Rectangle rect, double angle)
        {
            // Normalize changes this instance, not a copy, so the corners stay ordered after the
            // call even if the test fails.
            Normalize();
            // The rotated rectangle turns about its own lower-left corner. Because both shapes are
            // convex, checking its four corners with BelongsTo is enough.
            if (!ToleranceMath.eyel(angle, 0, 0.0001))
            {
                if (!BelongsTo(rect.LLX, rect.LLY))
                    return false;

                double x0 = rect.LLX;
                double y0 = rect.LLY;

                // This is the corner diagonally opposite (x0,y0): the width vector rotated by
                // angle, plus the height vector rotated by angle.
                double x1 = x0 + rect.Width * Math.Cos(angle) - rect.Height * Math.Sin(angle);
                double y1 = y0 + rect.Width * Math.Sin(angle) + rect.Height * Math.Cos(angle);

                if (!BelongsTo(x1, y1))
                    return false;

                x1 = x0 + rect.Width * Math.Cos(angle);
                y1 = y0 + rect.Width * Math.Sin(angle);

                if (!BelongsTo(x1, y1))
                    return false;

                x1 = x0 - rect.Height * Math.Sin(angle);
                y1 = y0 + rect.Height * Math.Cos(angle);

                if (!BelongsTo(x1, y1))
                    return false;

                return true;
            }
            else
                return IsInside(rect);
        }

        /// <summary>
        /// Determines whether the current rectangle completely encloses the specified rectangle.
        /// </summary>
        /// <param name="rect">The rectangle to test for containment with the current rectangle.</param>
        /// <returns>True it the current rectangle encloses the specified one.</returns>
        internal bool IsInside(Rectangle rect)
        {
            if (BelongsTo(rect.URX, rect.URY)
                && BelongsTo(rect.URX, rect.LLY)
                && BelongsTo(rect.LLX, rect.URY))
                return BelongsTo(rect.LLX, rect.LLY);

            return false;
        }

        /// <summary>
        /// Determines whether the specified point belongs to the parent rectangle.
        /// </summary>
        /// <param name="x">The X coordinate.</param>
        /// <param name="y">The Y coordinate.</param>
        /// <returns>true, if the point belongs to the parent; otherwise, false.</returns>
        private bool BelongsTo(double x, double y)
        {
            // The test is half-open: the lower and left edges count, the upper and right edges do
            // not. So IsInside of a rectangle identical to this one is false, because URX < URX
            // fails.
            if (x >= LLX && x < URX && y >= LLY && y < URY)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Rotates rectangle.
        /// </summary>
        /// <param name="angle">Rotation angle.</param>
        public void Rotate(Rotation angle)
        {
            // Each corner swaps its X and Y. Since lly <= ury before the swap, llx <= urx holds
            // after it. Any other rotation value leaves the rectangle unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                double temp = llx;
                llx = lly;
                lly = temp;

                temp = urx;
                urx = ury;
                ury = temp;
            }
        }

        /// <summary>
        /// Rotates rectangle.
        /// </summary>
        /// <param name="angle">Rotation angle.</param>
        public void Rotate(int angle)
        {
            // Both 0 and 360 are accepted.
            if ((angle < 0) || (angle > 360))
            {
                throw new ArgumentOutOfRangeException("Angle", "Rotation angle must be in range 0..360.");
            }

            double sin, cos;
            double radAngle = (angle * System.Math.PI) / 180;//angle in rardians

            //first, find rectangle's center
            double centerX = System.Math.Round((LLX + URX) / 2, 2);
            double centerY = System.Math.Round((LLY + URY) / 2, 2);

            //now rotate the rectangle
            double deltaX;
            double deltaY;

            cos = System.Math.Cos(radAngle);
            sin = System.Math.Sin(radAngle);

            // Width and Height read the fields, so both halves must be taken before llx and urx
            // are overwritten below.
            deltaX = Width / 2;
            deltaY = Height / 2;

            // Results are rounded to two decimals and are not normalized, so LLX may end up above
            // URX. For example, (0,0,10,20) at 90 degrees has center (5,10) and halves 5 and 10,
            // giving llx 15, lly 15, urx -5, ury 5.
            llx = System.Math.Round(centerX + deltaX * cos + deltaY * sin, 2);
            lly = System.Math.Round(centerY - deltaY * cos + deltaX * sin, 2);

            urx = System.Math.Round(centerX - deltaX * cos - deltaY * sin, 2);
            ury = System.Math.Round(centerY + deltaY * cos - deltaX * sin, 2);
        }


        #region ICloneable Members

        /// <summary>
        /// Creates a new Object that is a copy of the current Object.
        /// </summary>
        /// <returns>A new Object that is a copy of this Object.</returns>
        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }

        #endregion ICloneable Members

        /// <summary>
        /// Converts the current DraneZo.Rectangle to an DraneZo.Point[].
        /// </summary>
        /// <returns>An array of DraneZo.Point with 4 element.</returns>
        public Point[] ToPoints()
        {
            Point[] points = new Point[4];
            // The order is lower-left, upper-left, upper-right, lower-right. With Y pointing up,
            // this runs clockwise.
            points[0] = new Point(LLX, LLY);
            points[1] = new Point(LLX, URY);
            points[2] = new Point(URX, URY);
            points[3] = new Point(URX, LLY);
            return points;
        }

        /// <summary>
        /// Counts bound rectangle for the first non-null item of the array.
        /// </summary>
        /// <param name="points">Array of items.</param>
        /// <returns>bound rectangle for the first non-null item.</returns>
        internal static Rectangle FromBoundingBox(IMatrix2[] points)
        {
            //take the first non-null point
            IMatrix2 first = null;
            // Null items are skipped, and only the first non-null item is used. A null array
            // throws.
            for (int i = 0; i < points.Length; i++)
            {
                if (points[i] == null)
                    continue;

                first = points[i];
                break;
            }

            // When all items are null or the array is empty, the result is Trivial.
            if (first == null)
                return Trivial;

            double minx = first.GetScaleX();
            double miny = first.GetScaleY();
            double maxx = first.GetTranslateX();
            double maxy = first.GetTranslateY();

            // Min and Max make sure the corners come out in order, whatever order the two values
            // had.
            return new Rectangle(Math.Min(minx, maxx), Math.Min(miny, maxy), Math.Max(minx, maxx), Math.Max(miny, maxy), true);
        }

        /// <summary>
        /// Count bound rectangle for the set of points.
        /// </summary>
        /// <param name="points">Array of points/</param>
        /// <returns></returns>
        internal static Rectangle FromPoints(Point[] points)
        {
            // An empty array gives Trivial. A single point gives a zero-size rectangle at that
            // point.
            if (points.Length == 0)
                return Trivial;

            Rectangle rect = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);

            for (int i = 1; i < points.Length; i++)
            {
                if (points[i].X < rect.LLX)
                    rect.LLX = points[i].X;

                if (points[i].X > rect.URX)
                    rect.URX = points[i].X;

                if (points[i].Y < rect.LLY)
                    rect.LLY = points[i].Y;

                if (points[i].Y > rect.URY)
                    rect.URY = points[i].Y;
            }

            return rect;
        }

        /// <summary>
        /// Count the square of the rectangle.
        /// </summary>
        /// <returns>Square.</returns>
        internal double Area()
        {
            // Width and Height are absolute, so the area is never negative, even for unordered
            // corners.
            return Width * Height;
        }

        /// <summary>
        /// Repositions rectangle.
        /// </summary>
        /// <param name="dx">The amount to be added to the horizontal coordinates of the rectangle.</param>
        /// <param name="dy">The amount to be added to the vertical coordinates of the rectangle.</param>
        public void MoveBy(double dx, double dy)
        {
            // All four corners move by the same amount, so their order is kept.
            llx += dx;
            lly += dy;
            urx += dx;
            ury += dy;
        }

        /// <summary>
        /// Limits the Rectangle values to the acceptable range (±32768 in this case).
        /// </summary>
        internal void ClampAllToShort()
        {
            llx = ClampToShort(llx);
            lly = ClampToShort(lly);
            urx = ClampToShort(urx);
            ury = ClampToShort(ury);
        }

        /// <summary>
        /// Limits the value to the acceptable range (±32768 in this case).
        /// </summary>
        /// <param name="coordinate">Passed value.</param>
        private double ClampToShort(double coordinate)
        {
            // The range is -32768 to 32767. NaN fails both comparisons and is returned unchanged.
            if (coordinate < -32768)
                return -32768;
            else if (coordinate > 32767)
                return 32767;
            else
                return coordinate;
        }
    }

}
