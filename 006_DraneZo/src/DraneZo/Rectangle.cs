using System;
using System.Drawing;
using System.Linq;
using System.Text;

using System.Runtime.InteropServices;

using RectangleF = System.Drawing.RectangleF;

namespace DraneZo
{
    /// <summary>
    /// Defines rectangle.
    /// </summary>
    public sealed partial class Rectangle : ICloneable
    {
        /// <summary>
        /// Left bottom x-coordinate of this Rectangle object.
        /// </summary>
        private double llx;
        /// <summary>
        /// Left bottom y-coordinate of this Rectangle object.
        /// </summary>
        private double lly;
        /// <summary>
        /// Right top x-coordinate of this Rectangle object.
        /// </summary>
        private double urx;
        /// <summary>
        /// Right top y-coordinate of this Rectangle object.
        /// </summary>
        private double ury;

        /// <summary>
        /// Specifies that this object is empty.
        /// </summary>
        private readonly bool empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Rectangle"/> class.
        /// </summary>
        /// <param name="x">The x-coordinate of the lower-left corner.</param>
        /// <param name="y">The y-coordinate of the lower-left corner.</param>
        /// <param name="right">The right coordinate.</param>
        /// <param name="top">The top coordinate.</param>
        private Rectangle(double x, double y, double right, double top, bool isEmpty, bool needNormalize)
        {
            // Reversed corners are rejected only when normalization is off. Equal coordinates are
            // allowed and give a zero-size rectangle.
            if (!needNormalize)
            {
                // Can throw an ArgumentException.
                if (x > right)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1580947209));
                }

                if (y > top)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1580947235));
                }
            }

            llx = x;
            lly = y;
            urx = right;
            ury = top;
            empty = isEmpty;
            if (needNormalize)
            {
                // This runs after the fields are assigned because Normalize reads and swaps the
                // fields, not the parameters.
                Normalize();
            }
        }

        /// <summary>
        /// Provides a <see cref="Rectangle"/> that represents an empty <see cref="Rectangle"/>,
        /// such as 0,0,0,0.
        /// </summary>
        private static Rectangle emptyRect = new Rectangle(0, 0, 0, 0, true, true);

        /// <summary>
        /// Gets the width of the rectangle.
        /// </summary>
        /// <value>The width of the rectangle.</value>
        public double Width
        {
            // Math.Abs keeps the size non-negative even while the corners are reversed, for
            // example between setter calls or after Rotate(int).
            get { return Math.Abs(URX - LLX); }
        }

        /// <summary>
        /// Gets the height of this rectangle.
        /// </summary>
        /// <value>The height of this rectangle.</value>
        public double Height
        {
            get { return Math.Abs(URY - LLY); }
        }

        /// <summary>
        /// Gets or sets left coordinate of the rectangle.
        /// </summary>
        public double LLX { get { return llx; } set { llx = value; } }

        /// <summary>
        /// Gets or sets bottom coordinate of the rectangle.
        /// </summary>
        public double LLY { get { return lly; } set { lly = value; } }

        /// <summary>
        /// Gets or sets right coordinate of the rectangle.
        /// </summary>
        public double URX { get { return urx; } set { urx = value; } }

        /// <summary>
        /// Gets or sets top coordinate of the rectangle.
        /// </summary>
        public double URY { get { return ury; } set { ury = value; } }

        /// <summary>
        /// Normalizes breaches of the invariant (LLX is greater than URX for example.)
        /// Just swaps lower and upper coordinates if it's needed.
        /// </summary>
        private void Normalize()
        {
            // Each axis is fixed independently, so only the reversed pair is swapped.
            double temp = 0;

            if (llx > urx)
            {
                temp = llx;
                llx = urx;
                urx = temp;
            }

            if (lly > ury)
            {
                temp = lly;
                lly = ury;
                ury = temp;
            }
        }

        /// <summary>
        /// Returns a truncated Rectangle structure.
        /// </summary>
        /// <returns>Truncated Rectangle structure.</returns>
        public System.Drawing.Rectangle ToRect()
        {
            // The casts to int truncate toward zero. LLX 10.9 becomes 10, and a width of 5.7
            // becomes 5.
            return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
        }

        /// <summary>
        /// Retuns a RectangleF structure.
        /// </summary>
        /// <returns>RectangleF structure.</returns>
        internal RectangleF ToRectangleF()
        {
            return new RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
        }
        
        /// <summary>
        /// Creates a new instance of Rectangle structure from the specified Rectangle (truncated) structure.
        /// </summary>
        /// <param name="src">Specified truncated rectangle.</param>
        /// <returns>Rectangle structure.</returns>
        public static Rectangle FromRect(System.Drawing.Rectangle src)
        {
            // Top is used as the lower y, so the drawing rectangle's y-down origin maps directly
            // onto LLY.
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

        /// <summary>
        /// Creates a new instance of Rectangle structure from the specified RectangleF structure.
        /// </summary>
        /// <param name="src">Specified rectangle.</param>
        /// <returns>Rectangle structure.</returns>
        public static Rectangle FromRect(RectangleF src)
        {
            return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
        }

		/// <summary>
		/// Serializes this Rectangle object into an array of objects.
		/// </summary>
        /// <param name="ctx">XRef table context that contains all objects and might be used to add new objects.</param>
		/// <returns>array of lower-level PDF objects</returns>
		internal JsonArrayNode ToPdfArray(DocumentContext ctx)
		{
			DocumentContext x = ctx;

            // The array order llx, lly, urx, ury is the order Parse reads back.
            return new JsonArrayNode(x, 
                            new IStreamObject[]
                            {
                                new NumericValue4(llx),
                                new NumericValue4(lly),
                                new NumericValue4(urx),
                                new NumericValue4(ury)
                            }
                            );
		}

        /// <summary>
        /// Converts the string representation of one rectangle structure into .NET rectangle.
        /// </summary>
        /// <param name="value">string rectangle</param>
        /// <returns>new .NET Rectangle</returns>
        public static Rectangle Parse(string value)
        {
            double a = default, b = default, c = default, d = default;
            // With the invariant culture, '.' is always the decimal separator, so it never clashes
            // with the ',' that separates the values. For example, "0,0,612.5,792" parses.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            // Any failure becomes the same PdfException: a null string, fewer than four
            // comma-separated parts, or text that is not a number. Parts after the fourth are
            // ignored.
            try
            {
                string[] values = value.Split(',');

                a = double.Parse(values[0], ci);
                b = double.Parse(values[1], ci);
                c = double.Parse(values[2], ci);
                d = double.Parse(values[3], ci);

                return new Rectangle(a, b, c, d, true);
            }
            catch (Exception)
            {
                throw new PdfException(StringDecoder2.GetString(1580947439));
            }
        }

        /// <summary>
        /// Gets the Empty.
        /// </summary>
        public static Rectangle Empty
        {
			// Every call returns the same shared instance. Setting its coordinates changes them
			// for all users of Empty.
			get { return emptyRect; }
        }

        /// <summary>
        /// Gets the Trivial rectangle 0x0x0x0.
        /// </summary>
        public static Rectangle Trivial
        {
			get { return new Rectangle(0, 0, 0, 0, true); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is trivial.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is trivial; otherwise, <c>false</c>.
        /// </value>
        public bool IsTrivial
        {
            // The coordinates are compared exactly. Only a rectangle at the origin with no size
            // qualifies, whatever IsEmpty says.
            get { return LLX == 0 && LLY == 0 && URX == 0 && URY == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                return empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is point.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is point; otherwise, <c>false</c>.
        /// </value>
        public bool IsPoint
        {
            get
            {
                // Both axes must collapse within the helper's epsilon. A zero-width line is not a
                // point.
                if (CommonHelpers.IsWithinEpsilon(LLX, URX))
                {
                    return CommonHelpers.IsWithinEpsilon(LLY, URY);
                }
                return false;
            }
        }

		public bool Equals(Rectangle other)
		{
			// Coordinates are compared exactly. A null argument throws NullReferenceException.
			return LLX == other.LLX && LLY == other.LLY && URX == other.URX && URY == other.URY;
		}

		public bool NearEquals(Rectangle other, double delta)
		{
			// The comparison is strict, so a delta of 0 never matches, and with delta 0.5 a
			// difference of exactly 0.5 does not count as near.
			return Math.Abs(LLX - other.LLX) < delta && Math.Abs(LLY - other.LLY) < delta &&
			Math.Abs(URX - other.URX) < delta && Math.Abs(URY - other.URY) < delta;
		}

		/// <summary>
		/// Returns the common rectangle defined by intersecting this rectangle and another one.
		/// </summary>
		/// <param name="otherRect">other rectangle</param>
		/// <returns>intersection rectangle</returns>
		public Rectangle Intersect(Rectangle otherRect)
		{
			double left = (LLX > otherRect.LLX) ? LLX : otherRect.LLX;
			double right = (URX < otherRect.URX) ? URX : otherRect.URX;

			// Touching edges (left == right) give a zero-width rectangle rather than null. Ranges
			// 0..10 and 10..20 give LLX = URX = 10.
			if (left <= right)
			{
				double bottom = (LLY > otherRect.LLY) ? LLY : otherRect.LLY;
				double top = (URY < otherRect.URY) ? URY : otherRect.URY;

				if (bottom <= top)
					return new Rectangle(left, bottom, right, top, true);
			}

			// Null means the rectangles share no point.
			return null;
		}

        /// <summary>
        /// Returns the union of two Rectangles structures.
        /// </summary>
        /// <param name="otherRect">The second Rectangle structure.</param>
        /// <returns>Union of two Rectangles structures.</returns>
        public Rectangle Join(Rectangle otherRect)
        {
            if (otherRect == null)
            {
                return this;
            }

            // Normalize changes the argument in place, so the caller's rectangle has its corners
            // swapped too if they were reversed.
            otherRect.Normalize();

            double left = Math.Min(LLX, otherRect.LLX);
            double right = Math.Max(URX, otherRect.URX);
            double bottom = Math.Min(LLY, otherRect.LLY);
            double top = Math.Max(URY, otherRect.URY);

            return new Rectangle(left, bottom, right, top, true);
		}

		/// <summary>
		/// Shrinks this rectangle to its intersection with the specified rectangle.
		/// </summary>
		/// <param name="other">other rectangle</param>
		internal void IntersectWith(Rectangle other)
		{
			// If the two rectangles do not overlap, the max/min values cross and Normalize swaps
			// them, so the result spans the gap between them. For example, x ranges 0..5 and 8..10
			// give LLX 8 and URX 5, which become 5..8.
			LLX = Math.Max(LLX, other.LLX);
			URX = Math.Min(URX, other.URX);
			LLY = Math.Max(LLY, other.LLY);
			URY = Math.Min(URY, other.URY);
			Normalize();
		}

        /// <summary>
        /// Determines whether the current rectangle is intersect another objects.
        /// </summary>
        /// <param name="otherRect">A second rectangle that should be tested.</param>
        /// <returns><c>true</c> if current rectangle and specified are intersect; otherwise, <c>false</c>.</returns>
        public bool IsIntersect(Rectangle otherRect)
        {
            // Edges are inclusive here, matching Intersect: rectangles that only touch count as
            // intersecting.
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
        /// Determines whether this rectangle contains a point.
        /// </summary>
        /// <param name="point">The specified point.</param>
        /// <param name="inclusive">true if boundaries are counted; otherwise, false.</param>
        /// <returns>Returns <c>true</c> if this rectangle contains point; <c>false</c> otherwise.</returns>
        public bool Contains(Point point, bool inclusive = false)
        {
            if(inclusive)
            {
                if (point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY)
                {
                    return true;
                }

                return false;
            }

            // The default is exclusive, so points on the border are outside.
            return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
        }

        /// <summary>
        /// Determines whether this rectangle contains a line segment.
        /// </summary>
        /// <param name="x1">X of first line segment.</param>
        /// <param name="y1">Y of first line segment.</param>
        /// <param name="x2">X of second line segment.</param>
        /// <param name="y2">Y of second line segment.</param>
        /// <returns>Returns <c>true</c> if this rectangle contains line segment; <c>false</c> otherwise.</returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            // Both endpoints are tested strictly inside. Because the rectangle is convex, the
            // whole segment then lies inside.
            if (ContainsPoint(x1, y1) && ContainsPoint(x2 , y2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether this rectangle contains a point.
        /// </summary>
        /// <param name="x">X of specified point.</param>
        /// <param name="y">Y of specified point.</param>
        /// <returns>Returns <c>true</c> if this rectangle contains point; <c>false</c> otherwise.</returns>
        public bool ContainsPoint(double x, double y)
        {
            if (x > LLX && x < URX && y > LLY && y < URY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a point defining a center of this rectangle.
        /// </summary>
        /// <returns></returns>
        public Point Center()
        {
            // For (0,0,10,4) the center is (5,2).
            return new Point((LLX + URX) / 2, (LLY + URY) / 2);
        }

        /// <summary>
        /// Determines whether this rectangle contains a element.
        /// </summary>
        /// <param name="element">The specified element.</param>
        /// <param name="angle">Angle of rotateion an element. The angle should be in radians.</param>
        /// <returns><c>true</c> if rectangle contains point; otherwise, <c>false</c>.</returns>
        internal bool IsRotatedInside(Rectangle element, double angle)
        {
            // Normalize runs on this rectangle in place, so the half-open RestrictsPoint test sees
            // LLX <= URX and LLY <= URY. The caller's rectangle stays normalized afterwards.
            Normalize();
            // Angles within 0.0001 radians of zero are treated as unrotated and take the two-axis
            // corner test instead.
            if (!PdfUtility.AreEqualWithinTolerance(angle, 0d, 0.0001))
            {
                // The element is rotated. Check that all (4) element corners is in rectangle.
                if (!RestrictsPoint(element.LLX, element.LLY))
                {
                    return false;
                }

                // The element is rotated about its own lower-left corner. The other corners are LL
                // + W*(cos, sin), LL + H*(-sin, cos) and their sum. For W=2, H=1, angle pi/2 and
                // LL at (0,0), the far corner is (-1, 2). Because a rectangle is convex, having
                // all four corners inside means the whole element is inside.
                double elLeft = element.LLX;
                double elBottom = element.LLY;
                double x = elLeft + element.Width * System.Math.Cos(angle) - element.Height * System.Math.Sin(angle);
                double y = elBottom + element.Width * System.Math.Sin(angle) + element.Height * System.Math.Cos(angle);

                if (!RestrictsPoint(x, y))
                {
                    return false;
                }

                x = elLeft + element.Width * System.Math.Cos(angle);
                y = elBottom + element.Width * System.Math.Sin(angle);

                if (!RestrictsPoint(x, y))
                {
                    return false;
                }

                x = elLeft - element.Height * System.Math.Sin(angle);
                y = elBottom + element.Height * System.Math.Cos(angle);

                if (!RestrictsPoint(x, y))
                {
                    return false;
                }
            }
            else
            {
                // The element isn't rotated. Check that only two corners is in rectangle.
                return AreCornersInside(element);
            }

            return true;
        }

        /// <summary>
        /// Determines whether this rectangle contains a element.
        /// </summary>
        /// <param name="element">The specified element.</param>
        /// <returns><c>true</c> if rectangle contains point; otherwise, <c>false</c>.</returns>
        internal bool AreCornersInside(Rectangle element)
        {
            // The upper-right corner is tested first because, with the half-open rule, it is the
            // one most likely to fall on an excluded edge.
            if (!RestrictsPoint(element.URX, element.URY))
            {
                return false;
            }

            if (RestrictsPoint(element.URX, element.LLY) && RestrictsPoint(element.LLX, element.URY))
            {
                return RestrictsPoint(element.LLX, element.LLY);
            }

            return false;
        }

        /// <summary>
        /// Determines whether this rectangle restricts a point.
        /// </summary>
        /// <param name="x">X of specified point.</param>
        /// <param name="y">Y of specified point.</param>
        /// <returns>
        /// 	<c>true</c> if this rectangle restricts point; otherwise, <c>false</c>.
        /// </returns>
        private bool RestrictsPoint(double x, double y)
        {
            // The test is half-open: points on the lower-left edges count as inside, and points on
            // the upper-right edges do not. An element whose URX equals this URX therefore fails.
            if (x >= LLX && x < URX && y >= LLY && y < URY)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rotates Rectangle by the specified angle
        /// </summary>
        /// <param name="angle"></param>
        public void Rotate(Rotation angle)
        {
            // This swaps the x and y axes instead of turning the rectangle about its center.
            // (10,20,30,60) becomes (20,10,60,30). Rotation values other than 90 and 270 leave the
            // rectangle unchanged.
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
        /// Rotates Rectangle by the specified angle
        /// </summary>
        /// <param name="angle">0..360</param>
        public void Rotate(int angle)
        {
            if (angle < 0 || angle > 360)
            {
                // Both 0 and 360 are accepted.
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580947441), StringDecoder2.GetString(1580947338));
            }

            double radians = (angle * System.Math.PI) / 180.0;
            double newLLX;
            double newLLY;
            double newURX;
            double newURY;
            double midX;
            double midY;
            double width;
            double height;

            // The midpoint and every new corner are rounded to two decimals, so repeated rotations
            // can drift by up to 0.005 per coordinate.
            midX = System.Math.Round(((llx + urx) / 2.0), 2);
            midY = System.Math.Round(((lly + ury) / 2.0), 2);
            height = Height;
            width = Width;

            newLLX = System.Math.Round(midX + ((width / 2.0) * System.Math.Cos(radians)) + ((height / 2.0) * System.Math.Sin(radians)), 2);
            newLLY = System.Math.Round(midY - ((height / 2.0) * System.Math.Cos(radians)) + ((width / 2.0) * System.Math.Sin(radians)), 2);
            newURX = System.Math.Round(midX - ((width / 2.0) * System.Math.Cos(radians)) - ((height / 2.0) * System.Math.Sin(radians)), 2);
            newURY = System.Math.Round(midY + ((height / 2.0) * System.Math.Cos(radians)) - ((width / 2.0) * System.Math.Sin(radians)), 2);
            // The result is not normalized, so LLX can end up above URX. Width and Height stay
            // correct because they use Math.Abs.
            llx = newLLX;
            lly = newLLY;
            urx = newURX;
            ury = newURY;
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            return new Rectangle(LLX, LLY, URX, URY, true);
        }

        #endregion

        /// <summary>
        /// Converts the rectangle to an array of four points.
        /// </summary>
        /// <returns>four points</returns>
        public Point[] ToPoints()
        {
			// The corners go clockwise in y-up coordinates: lower-left, upper-left, upper-right,
			// lower-right.
			Point[] retval = new Point[4];
			retval[0] = new Point(LLX, LLY);
			retval[1] = new Point(LLX, URY);
			retval[2] = new Point(URX, URY);
			retval[3] = new Point(URX, LLY);
            return retval;
        }

        /// <summary>
        /// Returns a rectangle containing specified segments.
        /// </summary>
        /// <param name="segments">Specified segments.</param>
        /// <returns>A new rectangle.</returns>
		internal static Rectangle BoundsOf(IAxisRange[] segments)
        {
            // Null entries are skipped. If the array is empty or all null, the result is Trivial.
            // A null array throws.
            IAxisRange s = null;
            foreach (IAxisRange line in segments)
            {
                if (line != null)
                {
                    s = line;
                    break;
                }
            }
            
            if (s == null)
            {
                return Trivial;
            }
            else
            {
                double left = s.GetLeft();
                double bottom = s.GetTop();
                double right = s.GetRight();
                double top = s.GetBottom();
                // Min/Max per axis lets the segment's coordinates arrive in either order.
                return new Rectangle(Math.Min(left, right), Math.Min(bottom, top), Math.Max(left, right), Math.Max(bottom, top), true);
            }
        }

        /// <summary>
        /// Returns a new rectangle containing pecified points.
        /// </summary>
        /// <param name="points">Specified points.</param>
        /// <returns>A new rectangle.</returns>
		internal static Rectangle FromPoints(Point[] points)
        {
            // An empty array gives Trivial, and a null array throws.
            if (points.Length == 0)
                return Trivial;

            // The result starts as a zero-size box at the first point and grows only outward.
            // Points (3,1), (0,4) give (0,1,3,4).
            Rectangle result = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
            for (int i = 1; i < points.Length; i++)
            {
                if (points[i].X < result.LLX)
                    result.LLX = points[i].X;
                    
                if (points[i].X > result.URX)
                    result.URX = points[i].X;

                if (points[i].Y < result.LLY)
                    result.LLY = points[i].Y;

                if (points[i].Y > result.URY)
                    result.URY = points[i].Y;
            }

            return result;
        }

        /// <summary>
        /// Gets a square at the specified units.
        /// </summary>
        /// <returns>The square in units.</returns>
        internal double GetArea()
        {
            return (Width * Height);
        }

        /// <summary>
        /// Moves the rectangle by the distance specified in both axis.
        /// </summary>
        /// <param name="dx">The x-axis displacement.</param>
        /// <param name="dy">The y-axis displacement.</param>
        public void MoveBy(double dx, double dy)
        {
            // All four corners move together, so the size and the corner order are kept.
            LLX += dx;
            LLY += dy;
            URX += dx;
            URY += dy;
        }

		/// <summary>
		/// Limits the rectangle coordinates to the range from -32768 to 32767.
		/// </summary>
		internal void ClampCoordinates()
        {
            // Each coordinate is clamped on its own, so a rectangle lying wholly outside the range
            // collapses onto the boundary. For example, x from 40000 to 50000 becomes
            // 32767..32767.
            llx = Clamp(llx);
            lly = Clamp(lly);
            urx = Clamp(urx);
            ury = Clamp(ury);
        }

		/// <summary>
		/// If the value is higher than 32767, it is set to 32767. If the value is lower than -32768, it is set to -32768.
		/// </summary>
		/// <param name="value">limited value</param>
		/// <returns>
		/// valid value
		/// </returns>
		private double Clamp(double value)
		{
			// NaN fails both comparisons and is returned unchanged.
			if (value < -32768.0)
				return -32768.0;

			if (value > 32767.0)
				return 32767.0;

			return value;
		}

		/// <summary>
		/// Creates new rectangle containing the old one rotated around its center.
		/// </summary>
		/// <param name="angle">Angle in degrees.</param>
		/// <returns></returns>
		internal Rectangle GetRotatedBounds(double angle)
        {
            RotationState state;
            state.Radians = angle * Math.PI / 180.0;
            state.Center2 = this.Center();
            double width = this.Width;
            double height = this.Height;

            // The minimums start at the largest double and the maximums at the most negative one,
            // so the first corner added always replaces them.
            state.MinX = double.MaxValue;
            state.MinY = double.MaxValue;
            state.MaxX = double.MinValue;
            state.MaxY = double.MinValue;

            // Corners are given relative to the center, so the rotation happens about the center.
            // A 2x1 rectangle turned by 90 degrees gives roughly a 1x2 box with the same center.
            // Cos(pi/2) is not exactly zero, so expect tiny residues.
            AddRotatedPoint(-width / 2, -height / 2, ref state);
            AddRotatedPoint(width / 2, -height / 2, ref state);
            AddRotatedPoint(width / 2, height / 2, ref state);
            AddRotatedPoint(-width / 2, height / 2, ref state);

            return new Rectangle(state.MinX, state.MinY, state.MaxX, state.MaxY, true);
        }

        /// <summary>
        /// Transforms coordinates from the recentered coordinate system to the page coordinate system and recomputes bounding rectangle.
        /// </summary>
        /// <param name="x">The x position to be transformed (in recentered coordinate system).</param>
        /// <param name="y">The y position to be transformed (in recentered coordinate system).</param>
        /// <param name="state">The rotation angle in radians, the center position and the bounding coordinates.</param>
        private static void AddRotatedPoint(double x, double y, ref RotationState state)
        {
            // This is the standard counter-clockwise rotation. Rotating (1, 0) by 90 degrees gives
            // about (0, 1).
            double xt = x * Math.Cos(state.Radians) - y * Math.Sin(state.Radians);
            double yt = x * Math.Sin(state.Radians) + y * Math.Cos(state.Radians);

            double xp = state.Center2.X + xt;
            double yp = state.Center2.Y + yt;

            state.MinX = Math.Min(state.MinX, xp);
            state.MinY = Math.Min(state.MinY, yp);
            state.MaxX = Math.Max(state.MaxX, xp);
            state.MaxY = Math.Max(state.MaxY, yp);
        }

        /// <summary>
        /// State is passed by ref because the struct is a value type. Without ref, the min/max
        /// updates would be lost when the call returns.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct RotationState
        {
            public double Radians;
            public Point Center2;
            public double MinX;
            public double MinY;
            public double MaxX;
            public double MaxY;
        }
	}
}
