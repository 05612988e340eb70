using System;

using System.Drawing;

using System.Globalization;

namespace DraneZo
{

    /// <summary>

    /// Represents any rectangle in any coordinate system including CTM.

    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        private double llx;
        private double lly;
        private double urx;
        private double ury;
        /// <summary>
        /// Set only by the constructor. The coordinate setters do not update it, so IsEmpty does
        /// not follow later changes.
        /// </summary>
        private bool isEmpty;

        private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool fixCoordinates)
        {
            // Without fixCoordinates, reversed corners are rejected. With it, they are swapped by
            // Normalize instead.
            if (!fixCoordinates)
            {
                if (llx > urx)
                {
                    throw new ArgumentException(StringTable.alfo(-1310693964));
                }

                if (lly > ury)
                {
                    throw new ArgumentException(StringTable.alfo(-1310694326));
                }
            }

            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
            this.isEmpty = isEmpty;
            if (fixCoordinates)
            {
                Normalize();
            }
        }

        /// <summary>
        /// Empty hands out this one instance every time, so changing it through the setters changes
        /// it for all callers.
        /// </summary>
        private static Rectangle EmptyRectangle = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// Gets the width of the rectangle.
        /// </summary>
        public double Width
        {
            get
            {
                // Abs keeps the width non-negative even when the setters or Rotate leave LLX
                // greater than URX, for example LLX 10 and URX 4 give 6.
                return Math.Abs(URX - LLX);
            }
        }

        /// <summary>
        /// Gets the height of the rectangle.
        /// </summary>
        public double Height
        {
            get
            {
                return Math.Abs(URY - LLY);
            }
        }

        /// <summary>
        /// Gets or sets x-coordinate of the lower left point of the rectangle.
        /// </summary>
        public double LLX
        {
            get { return llx; }
            set { llx = value; }
        }

        /// <summary>
        /// Gets or sets y-coordinate of the lower left point of the rectangle.
        /// </summary>
        public double LLY
        {
            get { return lly; }
            set { lly = value; }
        }

        /// <summary>
        /// Gets or sets x-coordinate of the upper right point of the rectangle.
        /// </summary>
        public double URX
        {
            get { return urx; }
            set { urx = value; }
        }

        /// <summary>
        /// Gets or sets y-coordinate of the upper right point of the rectangle.
        /// </summary>
        public double URY
        {
            get { return ury; }
            set { ury = value; }
        }

        /// <summary>
        /// Temporaries are needed because writing llx before reading it for urx would lose the
        /// original value.
        /// </summary>
        private void Normalize()
        {
            double normalizedllx = Math.Min(llx, urx);
            double normalizedlly = Math.Min(lly, ury);
            double normalizedurx = Math.Max(llx, urx);
            double normalizedury = Math.Max(lly, ury);
            llx = normalizedllx;
            lly = normalizedlly;
            urx = normalizedurx;
            ury = normalizedury;
        }

        /// <summary>
        /// Converts <see cref="Rectangle"/> to <see cref="System.Drawing.Rectangle"/>.
        /// </summary>
        public System.Drawing.Rectangle ToRect()
        {
            // The int casts truncate toward zero: 2.7 becomes 2 and -2.7 becomes -2.
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }

        internal System.Drawing.RectangleF ToRectangleF()
        {
            return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }

        /// <summary>
        /// Converts <see cref="System.Drawing.Rectangle"/> to <see cref="Rectangle"/>.
        /// </summary>
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Top is used as the lower y, so the y values are taken unchanged rather than flipped.
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Converts <see cref="System.Drawing.RectangleF"/> to <see cref="Rectangle"/>.
        /// </summary>
        public static Rectangle FromRect(RectangleF src)
        {
            return new Rectangle(src.Left, src.Top,
                                 src.Left + src.Width, src.Top + src.Height, true);
        }

        internal ObjectReference ToPdfArray(IObjectNode parent)
        {
            IObjectNode p = parent;
            // The values are written in llx, lly, urx, ury order, as a PDF rectangle array
            // expects, and as stored, without normalizing.
            PdfObject[] temp = new PdfObject[]
            {
              new PdfNumber(this.llx),
              new PdfNumber(this.lly),
              new PdfNumber(this.urx),
              new PdfNumber(this.ury)
            };

            return new ObjectReference(p, temp);
        }

        /// <summary>
        /// Gets string representation of the class instance.
        /// </summary>
        /// <returns>String representation of the class instance.</returns>
        public override string ToString()
        {
            // The invariant culture keeps the decimal point the same whatever the thread culture
            // is.
            return string.Format(CultureInfo.InvariantCulture, StringTable.alfo(-1309939164), llx, lly, urx, ury);
        }

        /// <summary>
        /// Parses a string to <see cref="Rectangle"/> value.
        /// </summary>
        /// <param name="value">String value in format "<see cref="LLX"/>, <see cref="LLY"/>, <see cref="URX"/>, <see cref="URY"/>".</param>
        public static Rectangle Parse(string value)
        {
            try
            {
                // Exactly four comma-separated numbers are read, for example "1,2,3,4", and any
                // further parts are ignored. Null input, fewer parts or a bad number all end in
                // PdfException. The invariant culture means the decimal separator is '.'.
                string[] coords = value.Split(',');
                double llx = double.Parse(coords[0], CultureInfo.InvariantCulture);
                double lly = double.Parse(coords[1], CultureInfo.InvariantCulture);
                double urx = double.Parse(coords[2], CultureInfo.InvariantCulture);
                double ury = double.Parse(coords[3], CultureInfo.InvariantCulture);
                return new Rectangle(llx, lly, urx, ury, true);
            }
            catch (Exception)
            {
                throw new PdfException(StringTable.alfo(-1310694304));
            }
        }

        /// <summary>
        /// Gets the shared empty rectangle.
        /// </summary>
        public static Rectangle Empty
        {
            get { return EmptyRectangle; }
        }

        /// <summary>
        /// Gets a new rectangle with all coordinates equal to zero.
        /// </summary>
        public static Rectangle Trivial
        {
            get { return new Rectangle(0, 0, 0, 0, true); }
        }

        /// <summary>
        /// Specifies whether this image rectangle trivial (null).
        /// </summary>
        public bool IsTrivial
        {
            // Exact comparison with zero, so tiny non-zero values are not trivial.
            get { return LLX == 0 && LLY == 0 && URX == 0 && URY == 0; }
        }

        /// <summary>
        /// Specifies whether this image rectangle has no width and height.
        /// </summary>
        public bool IsEmpty
        {
            get { return isEmpty; }
        }

        /// <summary>
        /// Gets a value indicating whether bounding box is a point.
        /// </summary>
        public bool IsPoint
        {
            get { return NumberHelper.fbmv(LLX, URX) && NumberHelper.fbmv(LLY, URY); }
        }

        /// <summary>
        /// Tests whether obj is equal to rectangle. 
        /// </summary>
        /// <returns>true
        /// if rectangle equal this instance.</returns>
        /// <param name="other">Another <see cref="Rectangle"/> object to test.</param>
        public bool Equals(Rectangle other)
        {
            // Exact double comparison. A null other throws NullReferenceException.
            if (LLX == other.LLX && LLY == other.LLY && URX == other.URX)
            {
                return URY == other.URY;
            }

            return false;
        }

        /// <summary>
        /// Tests whether rectangle is equal to this instance with some error. 
        /// </summary>
        /// <param name="other">Another <see cref="Rectangle"/> object to test.</param>
        /// <param name="delta">An error value.</param>
        /// <returns>
        /// <see langword="true"/> if rectangle equal this instance with <paramref name="delta"/>.</returns>
        public bool NearEquals(Rectangle other, double delta)
        {
            // The strict < means a delta of 0 never returns true.
            if (System.Math.Abs(LLX - other.LLX) < delta && System.Math.Abs(LLY - other.LLY) < delta && System.Math.Abs(URX - other.URX) < delta)
            {
                return System.Math.Abs(URY - other.URY) < delta;
            }

            return false;
        }

        /// <summary>
        /// Calculates the intersection of two rectangles.
        /// </summary>
        /// <param name="otherRect">The(second) rectangle to intersect with current rectangle.</param>
        /// <returns>Returns the rectangle, which represents the intersection of the first and the second rectangle.</returns>
        public Rectangle Intersect(Rectangle otherRect)
        {
            var coordLLX = LLX > otherRect.LLX ? LLX : otherRect.LLX;
            var coordURX = URX < otherRect.URX ? URX : otherRect.URX;
            // Touching edges still intersect. [0,0,5,5] and [5,0,10,5] give the zero-width
            // [5,0,5,5] rather than null. Null is returned only when the ranges do not overlap at
            // all.
            if (coordLLX <= coordURX)
            {
                var coordLLY = LLY > otherRect.LLY ? LLY : otherRect.LLY;
                var coordURY = URY < otherRect.URY ? URY : otherRect.URY;
                if (coordLLY <= coordURY)
                {
                    return new Rectangle(coordLLX, coordLLY, coordURX, coordURY, true);
                }
            }

            return null;
        }

        /// <summary>
        /// Joins the otherRect to rectangle.
        /// </summary>
        /// <param name="otherRect">The rectangle to join with.</param>
        public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
            {
                return this;
            }

            // otherRect is normalized in place, so the caller's rectangle can change. This
            // rectangle itself is not normalized.
            otherRect.Normalize();
            var x = Math.Min(LLX, otherRect.LLX);
            var y = Math.Min(LLY, otherRect.LLY);
            // These hold the upper-right maxima, not sizes.
            var width = Math.Max(URX, otherRect.URX);
            var height = Math.Max(URY, otherRect.URY);
            return new Rectangle(x, y, width, height, true);
        }

        internal void SetToIntersection(Rectangle cutBox)
        {
            this.llx = Math.Max(LLX, cutBox.LLX);
            this.urx = Math.Min(URX, cutBox.URX);
            this.lly = Math.Max(LLY, cutBox.LLY);
            this.ury = Math.Min(URY, cutBox.URY);
            this.Normalize();
        }

        /// <summary>
        /// Specifies whether this Rectangle intersects with otherRect.
        /// </summary>
        /// <param name="otherRect">The rectangle to test.</param>
        /// <returns>This method returns true if and only if two corresponding rectangles intersect.</returns>
        public bool IsIntersect(Rectangle otherRect)
        {         
            // Comparisons are inclusive, so rectangles that only share an edge count as
            // intersecting. This matches Intersect returning a non-null result for them.
            if (LLX > otherRect.URX || URX < otherRect.LLX)
            {
                return false;
            }
            if (LLY > otherRect.URY || URY < otherRect.LLY)
            {
                return false;
            }
            return true;
        }
   
        /// <summary>
        /// Tests whether this rectangle contains the specified point.
        /// </summary>
        /// <param name="point">Specifies a point expressed in the same coordinate space as this rectangle.</param>
        /// <param name="inclusive">Specifies if the check for including of boundary points is required.</param>
        /// <returns>Returns true if point lies inside the rectangle.</returns>
        public bool Contains(Point point, bool inclusive = false)
        {
            if (inclusive)
            {
                return point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY;
            }
            else
            {
                // Points on the border are excluded unless inclusive is true.
                return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
            }
        }

        /// <summary>
        /// Tests whether the specified coordinates are inside this rectangle.
        /// </summary>
        /// <param name="x1">The x-coordinate of the first point.</param>
        /// <param name="y1">The y-coordinate of the first point.</param>
        /// <param name="x2">The x-coordinate of the second point.</param>
        /// <param name="y2">The y-coordinate of the second point.</param>
        /// <returns>True if the specified coordinates are inside this rectangle; false otherwise.</returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Only the endpoints are tested, which is enough for a segment inside a convex
            // rectangle. Points on the border are outside.
            return ContainsPoint(x1, y1) && ContainsPoint(x2, y2);
        }

        /// <summary>
        /// Tests whether the specified coordinates are inside this rectangle.
        /// </summary>
        /// <param name="x">The specified x-coordinate.</param>
        /// <param name="y">The specified y-coordinate.</param>
        /// <returns>Returns <b>true</b> if the specified coordinates are inside this rectangle; <b>false</b> if otherwise. </returns>
        public bool ContainsPoint(double x, double y)
        {
            // Strict comparisons, so boundary points are not contained.
            return x > LLX && x < URX && y > LLY && y < URY;
        }

        /// <summary>
        /// Gets the rectangle center.
        /// </summary>
        public Point Center()
        {
            return new Point((LLX + URX) / 2, (LLY + URY) / 2);
        }

        /// <summary>
        /// Rotated is turned by phi radians about its own lower-left corner. Its four corners are
        /// tested: lower-left, the far corner, the end of the width edge and the end of the height
        /// edge. Because this rectangle is convex, four contained corners mean the whole shape is
        /// contained.
        /// </summary>
        internal bool ContainsRotated(Rectangle rotated, double phi)
        {
            // This rectangle is normalized in place first, so the corner tests below compare
            // against LL <= UR.
            Normalize();
            if (!ApproximateMath.fiyy(phi, 0, 0.0001))
            {
                if (!ContainsPointHalfOpen(rotated.LLX, rotated.LLY))
                {
                    return false;
                }
                else
                {
                    var m1 = rotated.LLX;
                    var n1 = rotated.LLY;
                    var m2 = m1 + rotated.Width * Math.Cos(phi) - rotated.Height * Math.Sin(phi);
                    var n2 = n1 + rotated.Width * Math.Sin(phi) + rotated.Height * Math.Cos(phi);
                    if (!ContainsPointHalfOpen(m2, n2))
                    {
                        return false;
                    }
                    else
                    {
                        m2 = m1 + rotated.Width * Math.Cos(phi);
                        n2 = n1 + rotated.Width * Math.Sin(phi);
                        if (!ContainsPointHalfOpen(m2, n2))
                        {
                            return false;
                        }
                        else
                        {
                            m2 = m1 - rotated.Height * Math.Sin(phi);
                            n2 = n1 + rotated.Height * Math.Cos(phi);
                            if (!ContainsPointHalfOpen(m2, n2))
                            {
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                return ContainsRectangle(rotated);
            }
        }

        internal bool ContainsRectangle(Rectangle rotated)
        {
            if (ContainsPointHalfOpen(rotated.URX, rotated.URY)
                && ContainsPointHalfOpen(rotated.URX, rotated.LLY)
                && ContainsPointHalfOpen(rotated.LLX, rotated.URY)
                && ContainsPointHalfOpen(rotated.LLX, rotated.LLY))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Half-open test: the lower and left edges count as inside, the upper and right edges do
        /// not. As a result, ContainsRectangle returns false for a copy of this same rectangle,
        /// because URX &lt; URX fails.
        /// </summary>
        private bool ContainsPointHalfOpen(double x, double y)
        {
            return x >= LLX && x < URX && y >= LLY && y < URY;
        }

        /// <summary>
        /// Swaps the x- and y-coordinates when rotating by 90 or 270 degrees.
        /// </summary>
        public void Rotate(Rotation angle)
        {
            // Only x and y are exchanged, with no turning about a point. Any other value leaves
            // the coordinates unchanged.
            if (angle == Rotation.on90 || angle == Rotation.on270)
            {
                var tmp = llx;
                llx = lly;
                lly = tmp;

                tmp = urx;
                urx = ury;
                ury = tmp;
            }
        }

        /// <summary>
        /// Rotation rectangle
        /// </summary>
        /// <param name="angle">Angle rotation.</param>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
            {
                throw new ArgumentOutOfRangeException(StringTable.alfo(-1310694394), StringTable.alfo(-1310694341));
            }

            // angle is in degrees and must lie in 0..360 inclusive. The new corners are computed
            // about the centre, and the centre and every result are rounded to two decimals, which
            // removes residues such as cos(pi/2). The result is not normalized: [0,0,10,4] at 90
            // becomes llx 7, lly 7, urx 3, ury -3, so Width 4 and Height 10.
            double rad = (angle * System.Math.PI) / 180;
            var centerX = System.Math.Round((llx + urx) / 2, 2);
            var centerY = System.Math.Round((lly + ury) / 2, 2);
            double h = this.Height;
            double w = this.Width;
            llx = System.Math.Round(centerX + w / 2 * System.Math.Cos(rad) + h / 2 * System.Math.Sin(rad), 2);
            lly = System.Math.Round(centerY - h / 2 * System.Math.Cos(rad) + w / 2 * System.Math.Sin(rad), 2);
            urx = System.Math.Round(centerX - w / 2 * System.Math.Cos(rad) - h / 2 * System.Math.Sin(rad), 2);
            ury = System.Math.Round(centerY + h / 2 * System.Math.Cos(rad) - w / 2 * System.Math.Sin(rad), 2);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }

        /// <summary>
        /// Returns the corner points of the rectangle.
        /// </summary>
        public Point[] ToPoints()
        {
            Point[] points = new Point[4];
            points[0] = new Point(LLX, LLY);
            points[1] = new Point(LLX, URY);
            points[2] = new Point(URX, URY);
            points[3] = new Point(URX, LLY);
            return points;
        }

        internal static Rectangle FromBoundedObjects(IFontMetrics[] objects)
        {
            // Only the first non-null entry is used and the rest are ignored. An empty or all-null
            // array gives Trivial, and a null array throws.
            IFontMetrics firstNonNull = null;
            foreach (var item in objects)
            {
                if (item != null)
                {
                    firstNonNull = item;
                    break;
                }
            }

            if (firstNonNull == null)
            {
                return Rectangle.Trivial;
            }

            var x1 = firstNonNull.__n04f878e43afac34136687ce8();
            var y1 = firstNonNull.GetDescent();
            var x2 = firstNonNull.GetCapHeight();
            var y2 = firstNonNull.GetXHeight();
            // Min and Max order the corners whatever the relative size of the four values.
            return new Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2), true);
        }

        internal static Rectangle FromPoints(Point[] points)
        {
            if (points.Length == 0)
            {
                return Rectangle.Trivial;
            }

            // Starts as the first point and grows to enclose the rest: (3,1) and (0,4) give
            // [0,1,3,4]. An empty array gives Trivial.
            Rectangle ret = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
            for (int i = 1; i < points.Length; i++)
            {
                if (points[i].X < ret.LLX)
                {
                    ret.LLX = points[i].X;
                }

                if (points[i].X > ret.URX)
                {
                    ret.URX = points[i].X;
                }

                if (points[i].Y < ret.LLY)
                {
                    ret.LLY = points[i].Y;
                }

                if (points[i].Y > ret.URY)
                {
                    ret.URY = points[i].Y;
                }
            }

            return ret;
        }

        /// <summary>
        /// Never negative, because Width and Height use Abs.
        /// </summary>
        internal double Area()
        {
            return Width * Height;
        }

        /// <summary>
        /// Shifts the rectangle by the specified deltas.
        /// </summary>
        /// <param name="dx">Horizontal delta of rectangle moves.</param>
        /// <param name="dy">Vertical delta of rectangle moves.</param>
        public void MoveBy(double dx, double dy)
        {
            // Both corners move by the same amounts, so Width and Height are kept.
            this.llx += dx;
            this.lly += dy;
            this.urx += dx;
            this.ury += dy;
        }

        internal void RoundCoordinates()
        {
            llx = AssignOriginCoord(llx);
            lly = AssignOriginCoord(lly);
            urx = AssignOriginCoord(urx);
            ury = AssignOriginCoord(ury);
        }

        #region Helpers
        /// <summary>
        /// Clamps to the signed 16-bit range -32768..32767 without dropping fractions: 40000
        /// becomes 32767, and 12.5 stays 12.5.
        /// </summary>
        private double AssignOriginCoord(double coord)
        {
            if (coord < -32768)
            {
                return -32768;
            }

            if (coord > 32767)
            {
                return 32767;
            }

            return coord;
        }
        #endregion
    }
}
