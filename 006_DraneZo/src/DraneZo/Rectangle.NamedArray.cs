using System;
using System.Globalization;

namespace DraneZo
{
	/// <summary>
	/// Represents rectangle properties
	/// </summary>
	public sealed partial class Rectangle : ICloneable
	{
		private bool bIsEmpty;
		/// <summary>
		/// These back LLX, LLY, URX and URY in that order. Rotate writes them directly.
		/// </summary>
		private double first;
		private double second;
		private double third;
		private double fourth;

		/// <summary>
		/// Empty always returns this one shared instance, whereas Trivial builds a new object on
		/// every call.
		/// </summary>
		private static Rectangle trivial = new Rectangle(0D, 0D, 0D, 0D, true, true);

		/// <summary>
		/// Lower left x-coordinate of rectangle
		/// </summary>
		public double LLX
		{
			get { return first; }
			set { first = value; }
		}

		/// <summary>
		/// Lower left y-coordinate of rectangle
		/// </summary>
		public double LLY
		{
			get { return second; }
			set { second = value; }
		}

		/// <summary>
		/// Upper right x-coordinate of rectangle
		/// </summary>
		public double URX
		{
			get { return third; }
			set { third = value; }
		}

		/// <summary>
		/// Upper right y-coordinate of rectangle
		/// </summary>
		public double URY
		{
			get { return fourth; }
			set { fourth = value; }
		}

		/// <summary>
		/// Width of the rectangle.
		/// </summary>
		public double Width
		{
			get
			{
				// Abs keeps Width non-negative even when setters leave LLX above URX: 10 and 4
				// give 6.
				return Math.Abs(this.URX - this.LLX);
			}
		}

		/// <summary>
		/// Height of the rectangle.
		/// </summary>
		public double Height
		{
			get
			{
				return Math.Abs(this.URY - this.LLY);
			}
		}

		/// <summary>
		/// converts rectangle into <see cref="System.Drawing.Rectangle"/>
		/// </summary>
		/// <returns><see cref="System.Drawing.Rectangle"/> instance</returns>
		public System.Drawing.Rectangle ToRect()
		{
			// The int casts truncate toward zero, so 2.7 becomes 2 and a width of 3.9 becomes 3.
			return new System.Drawing.Rectangle((int)this.LLX, (int)this.LLY, (int)Width, (int)Height);
		}

		internal System.Drawing.RectangleF ToRectF()
		{
			return new System.Drawing.RectangleF((float)this.LLX, (float)this.LLY, (float)this.Width, (float)this.Height);
		}

		/// <summary>
		/// Create an <see cref="Rectangle"/> object from <see cref="System.Drawing.Rectangle"/>
		/// </summary>
		/// <param name="src">source rectangle</param>
		/// <returns><see cref="Rectangle"/> instance</returns>
		public static Rectangle FromRect(System.Drawing.Rectangle src)
		{
			// System.Drawing's Top is the smaller y value, so it becomes LLY here.
			return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
		}

		/// <summary>
		/// Create an <see cref="Rectangle"/> object from <see cref="System.Drawing.Rectangle"/>
		/// </summary>
		/// <param name="src">source rectangle</param>
		/// <returns><see cref="Rectangle"/> instance</returns>
		public static Rectangle FromRect(System.Drawing.RectangleF src)
		{
			return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
		}

		internal PdfArrayImpl AsNamedArray(IDocumentNode doc)
		{
			// The order is lower-left x, y, then upper-right x, y.
			return new PdfArrayImpl(doc, new IStyleContext2[] {
				new PdfNumberObject(this.LLX), 
				new PdfNumberObject(this.LLY),
				new PdfNumberObject(URX),
				new PdfNumberObject(URY)
			});
		}

		/// <summary>
		/// Returns the string representation of the rectangle.
		/// </summary>
		/// <returns>string representation of the rectangle</returns>
		public override string ToString()
		{
			// The invariant culture keeps the decimal point fixed regardless of the thread
			// culture.
			return string.Format(CultureInfo.InvariantCulture, StringTable.GetString(-293408383), first, second, third, fourth);
		}

		internal string ToPdfString()
		{
			return first.ToString(StringTable.GetString(-292984602), CultureInfo.InvariantCulture)
				+ StringTable.GetString(-293219838)
				+ second.ToString(StringTable.GetString(-292984602), CultureInfo.InvariantCulture)
				+ StringTable.GetString(-293219838)
				+ third.ToString(StringTable.GetString(-292984602), CultureInfo.InvariantCulture)
				+ StringTable.GetString(-293219838)
				+ fourth.ToString(StringTable.GetString(-292984602), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Creates a rectangle from its comma-separated string representation.
		/// </summary>
		/// <param name="value">string with four comma-separated coordinates</param>
		/// <returns><see cref="Rectangle"/> instance</returns>
		public static Rectangle Parse(string value)
		{
			CultureInfo culture = CultureInfo.InvariantCulture;
			try
			{
				// Splits on commas only, and parts after the fourth are ignored. A null input,
				// fewer than four parts or an unparsable number all end in the same PdfException.
				string[] parts = value.Split(new char[] { ',' });
				double llx = double.Parse(parts[0], culture);
				double lly = double.Parse(parts[1], culture);
				double urx = double.Parse(parts[2], culture);
				double ury = double.Parse(parts[3], culture);
				return new Rectangle(llx, lly, urx, ury, true);
			}
			catch (Exception)
			{
				throw new PdfException(StringTable.GetString(-292984584));
			}
		}

		/// <summary>
		/// Without normalize, inverted corners throw; equal coordinates are allowed. With
		/// normalize, the corners are sorted instead.
		/// </summary>
		private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool normalize)
		{
			if (!normalize)
			{
				if (llx > urx)
					throw new ArgumentException(StringTable.GetString(-292984678));
				if (lly > ury)
					throw new ArgumentException(StringTable.GetString(-292984628));
			}
			first = llx;
			second = lly;
			third = urx;
			fourth = ury;
			bIsEmpty = isEmpty;
			if (normalize)
				Normalize();
		}

		/// <summary>
		/// Normalizes the representation of the rectangle so that left is less than right and bottom is less than top.
		/// </summary>
		private void Normalize()
		{
			// All four values are read before any is written, so the swap works: LLX 10 and URX 2
			// become 2 and 10.
			double newLLX = Math.Min(LLX, URX);
			double newLLY = Math.Min(LLY, URY);
			double newURX = Math.Max(LLX, URX);
			double newURY = Math.Max(LLY, URY);
			LLX = newLLX;
			LLY = newLLY;
			URX = newURX;
			URY = newURY;
		}

		/// <summary>
		/// Gets an empty rectangle that cannot be modified.
		/// </summary>
		public static Rectangle Empty
		{
			get { return trivial; }
		}

		/// <summary>
		/// Gets default (trivial) Rectangle (0x0x0x0).
		/// </summary>
		public static Rectangle Trivial
		{
			get
			{
				return new Rectangle(0, 0, 0, 0, true);
			}
		}

		/// <summary>
		/// returns true if Rectangle is defined as 0x0x0x0
		/// </summary>
		public bool IsTrivial
		{
			// Exact comparison, and independent of IsEmpty.
			get { return (LLX == 0 && LLY == 0 && URX == 0 && this.URY == 0); }
		}

		/// <summary>
		/// Get a value indicating whether this <see cref="Rectangle"/> is the empty rectangle (<see cref="Rectangle.Empty"/>).
		/// adding or subtracting a empty rectangle has no effect
		/// </summary>
		public bool IsEmpty
		{
			get { return bIsEmpty; }
		}

		/// <summary>
		/// Gets a value indicating whether LLX is equal to URX and LLY is equal to URY
		/// </summary>
		public bool IsPoint
		{
			get
			{
				// Unlike IsTrivial, this compares through StreamUtility.AreEqual rather than ==.
				if (StreamUtility.AreEqual(LLX, URX))
					return StreamUtility.AreEqual(LLY, URY);
				return false;
			}
		}

		/// <summary>
		/// determines whether source instance is equal to 'other'
		/// </summary>
		/// <param name="other">an instance to test against the instance</param>
		/// <returns>true if the instance is trivial, otherwise false</returns>
		public bool Equals(Rectangle other)
		{
			// other must not be null. IsEmpty is not compared.
			if (LLX == other.LLX && LLY == other.LLY && URX == other.URX)
				return URY == other.URY;
			return false;
		}

		/// <summary>
		/// performs 'mestiness' test between two instances of <see cref="Rectangle"/>
		/// </summary>
		/// <param name="other">an instance to test against the instance</param>
		/// <param name="delta"> dalta</param>
		/// <returns>true if the instance and rect are close enough, otherwise false</returns>
		public bool NearEquals(Rectangle other, double delta)
		{
			// The comparison is strict, so a delta of 0 always returns false. With delta 0.5, a
			// difference of 0.4 passes and 0.5 fails.
			if (Math.Abs(LLX - other.LLX) < delta && Math.Abs(LLY - other.LLY) < delta && Math.Abs(URX - other.URX) < delta)
				return Math.Abs(URY - other.URY) < delta;
			return false;
		}

		private double[] IsectIvl(double alb, double arb, double blb, double brb)
		{
			double dlb = Math.Max(alb, blb);
			double elb = Math.Min(arb, brb);
			if (dlb > elb)
				return null;
			return new double[] { dlb, elb };
		}

		/// <summary>
		/// Force intersect rects.
		/// </summary>
		/// <param name="otherRect">another Rectangle?</param>
		/// <returns>if they interset it returns intersection rect othrwise returns null</returns>
		public Rectangle Intersect(Rectangle otherRect)
		{
			// Assumes both rectangles are normalized. Touching edges give a zero-size result
			// rather than null: [0,10] and [10,20] give LLX = URX = 10.
			double plb = (LLX > otherRect.LLX ? LLX : otherRect.LLX);
			double llb = (URX < otherRect.URX ? URX : otherRect.URX);
			if (plb <= llb)
			{
				double qlb = (LLY > otherRect.LLY ? LLY : otherRect.LLY);
				double rlb = (URY < otherRect.URY ? URY : otherRect.URY);
				if (qlb <= rlb)
					return new Rectangle(plb, qlb, llb, rlb, true);
			}
			return null;
		}


		/// <summary>
		/// Joins with a rectangle.
		/// </summary>
		/// <param name="otherRect">Rectangle to join with</param>
		/// <returns>Resulting Rectangle</returns>
		/// <remarks>
		/// <p>
		/// This method computes the rectangle bounding all the points in this rectangle
		/// and <tt>otherRect</tt>.  If <tt>otherRect</tt> is null, this rectangle is
		/// returned unchanged; otherwise <tt>otherRect</tt> is normalized first.
		/// </p>
		/// </remarks>
		public Rectangle Join(Rectangle otherRect)
		{
			double first, second;
			double third, fourth;

			// Returns this same instance, not a copy.
			if (otherRect == null)
				return (this);

			// Normalizes the argument itself, so the caller's rectangle is changed. This instance
			// is not normalized first.
			otherRect.Normalize();

			first = Math.Min(LLX, otherRect.LLX);
			third = Math.Max(URX, otherRect.URX);
			second = Math.Min(LLY, otherRect.LLY);
			fourth = Math.Max(URY, otherRect.URY);

			return new Rectangle(first, second, third, fourth, true);
		}

		/// <summary>
		/// Intersects with rect.
		/// </summary>
		/// <param name="otherRect">rectangle to intersect with</param>
		internal void IntersectWith(Rectangle otherRect)
		{
			// Changes this instance in place. Normalize afterwards guarantees LL is not greater
			// than UR, whatever the overlap.
			LLX = Math.Max(LLX, otherRect.LLX);
			URX = Math.Min(URX, otherRect.URX);
			LLY = Math.Max(LLY, otherRect.LLY);
			URY = Math.Min(URY, otherRect.URY);
			Normalize();
		}

		/// <summary>
		/// determines whether two specified instances of <see cref="Rectangle"/> intersects.
		/// </summary>
		/// <param name="otherRect">rectangle which is tested against this</param>
		/// <returns>true if two rectangles intersect, otherwise false</returns>
		public bool IsIntersect(Rectangle otherRect)
		{
			// Inclusive on every edge, so rectangles that only touch count as intersecting,
			// matching Intersect.
			if (LLX > otherRect.URX || URX < otherRect.LLX)
				return false;

			return LLY <= otherRect.URY && URY >= otherRect.LLY;
		}

		/// <summary>
		/// defines whether a specified <see cref="Point"/> belongs the <see cref="Rectangle"/>
		/// </summary>
		/// <param name="point">a specified point to test</param>
		/// <param name="inclusive">if true - point belongs the rectangle when point either belongs the rectangle or its boundary</param>
		/// <returns>true if <see cref="Point"/> belongs the <see cref="Rectangle"/></returns>
		public bool Contains(Point point, bool inclusive = false)
		{
			// Without inclusive, a point on an edge is outside.
			if(inclusive)
				return point.X >= LLX && point.X <= URX && point.Y >= LLY && point.Y <= URY;

			return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
		}

		/// <summary>
		/// defines whether a specified line belongs the <see cref="Rectangle"/>
		/// </summary>
		/// <param name="x1">x-coordinate of line start point</param>
		/// <param name="y1">y-coordinate of line start point</param>
		/// <param name="x2">x-coordinate of line end point</param>
		/// <param name="y2">y-coordinate of line end point</param>
		/// <returns>true if line belongs the <see cref="Rectangle"/></returns>
		public bool ContainsLine(double x1, double y1, double x2, double y2)
		{
			// ContainsPoint excludes edges, so a segment touching the boundary is rejected.
			return (this.ContainsPoint(x1, y1) && this.ContainsPoint(x2, y2));
		}

		/// <summary>
		/// defines whether a specified <see cref="Point"/> belongs the <see cref="Rectangle"/>
		/// </summary>
		/// <param name="x">x-coordinate of a specified point</param>
		/// <param name="y">y-coordinate of a specified point</param>
		/// <returns>true if <see cref="Point"/> belongs the <see cref="Rectangle"/></returns>
		public bool ContainsPoint(double x, double y)
		{
			return (x > this.LLX && x < this.URX && y > this.LLY && y < this.URY);
		}

		/// <summary>
		/// calculates center of <see cref="Rectangle"/>
		/// </summary>
		/// <returns><see cref="Point"/> as the center of <see cref="Rectangle"/></returns>
		public Point Center()
		{
			return new Point((LLX + URX) / 2, (LLY + URY) / 2);
		}

		/// <summary>
		/// Determines whether specified <see cref="Rectangle"/> crosses the instance after some angle or not.
		/// </summary>
		/// <param name="crossingRect">specified <see cref="Rectangle"/></param>
		/// <param name="angle">angle in radians</param>
		/// <returns>Value indicating whether <see cref="Rectangle"/> crosses the instance after some angle or not</returns>
		internal bool ContainsRect(Rectangle crossingRect, double angle)
		{
			// Normalizes this instance in place before testing, so calling this can reorder the
			// caller's own corners.
			Normalize();
			// A nonzero angle is in radians. The crossing rectangle is turned about its lower-left
			// corner, and all four of its corners must fall inside. For example, LL (0,0), width
			// 4, height 2 and angle π/2 put the opposite corner at (-2,4).
			if (!ColorPalette.AreClose(angle, 0d, 0.0001))
			{
				if (!this.InternalContainsPoint(crossingRect.LLX, crossingRect.LLY))
					return false;

				var cr_llx = crossingRect.LLX;
				var cr_lly = crossingRect.LLY;

				var pointX = cr_llx + crossingRect.Width * Math.Cos(angle) - crossingRect.Height * Math.Sin(angle);
				var pointY = cr_lly + crossingRect.Width * Math.Sin(angle) + crossingRect.Height * Math.Cos(angle);

				if (!this.InternalContainsPoint(pointX, pointY))
					return false;

				pointX = cr_llx + crossingRect.Width * Math.Cos(angle);
				pointY = cr_lly + crossingRect.Width * Math.Sin(angle);

				if (!this.InternalContainsPoint(pointX, pointY))
					return false;

				pointX = cr_llx - crossingRect.Height * Math.Sin(angle);
				pointY = cr_lly + crossingRect.Height * Math.Cos(angle);

				if (!this.InternalContainsPoint(pointX, pointY))
					return false;

				return true;
			}

			return this.ContainsRect(crossingRect);
		}

		/// <summary>
		/// Determines whether specified <see cref="Rectangle"/> crosses the instance or not.
		/// </summary>
		/// <param name="crossingRect">specified <see cref="Rectangle"/></param>
		/// <returns>Value indicating whether <see cref="Rectangle"/> crosses the instance or not</returns>
		internal bool ContainsRect(Rectangle crossingRect)
		{
			if (this.InternalContainsPoint(crossingRect.URX, crossingRect.URY)
				&& this.InternalContainsPoint(crossingRect.LLX, crossingRect.URY)
				&& this.InternalContainsPoint(crossingRect.URX, crossingRect.LLY)
				&& this.InternalContainsPoint(crossingRect.LLX, crossingRect.LLY))
				return true;

			return false;
		}

		/// <summary>
		/// Determines whether point belongs to rectangle.
		/// </summary>
		/// <param name="x">x coordinate of point</param>
		/// <param name="y">y coordinate of point</param>
		/// <returns>Whether point belongs to rectangle or not</returns>
		private bool InternalContainsPoint(double x, double y)
		{
			// Half-open test: the left and bottom edges count as inside, the right and top edges
			// do not. A rectangle sharing this one's right or top edge is therefore never
			// contained by ContainsRect, even an identical one.
			if (x >= LLX && x < URX && y >= LLY && y < URY)
				return true;

			return false;
		}

		/// <summary>
		/// Rotates the rectangle.
		/// </summary>
		/// <param name="angle">angle of rotation</param>
		public void Rotate(Rotation angle)
		{
			// Swaps x with y at each corner. Any other value leaves the coordinates as they are.
			if (angle == Rotation.on90 || angle == Rotation.on270)
			{
				double tmp = this.first;
				this.first = this.second;
				this.second = tmp;

				tmp = this.third;
				this.third = this.fourth;
				this.fourth = tmp;
			}
		}

		/// <summary>
		/// Rotates the rectangle.
		/// </summary>
		/// <param name="angle">angle of rotation</param>
		public void Rotate(Int32 angle)
		{
			// Both 0 and 360 are accepted.
			if (angle < 0 || angle > 360)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-292984574), StringTable.GetString(-292984555));
			}

			Double radAngle = angle * Math.PI / 180;
			Double width, height;

			// The centre is rounded to two decimals, and so is every corner below. The result is
			// not normalized: for 0 degrees, (0,0,4,2) becomes (4,0,0,2), with the x-coordinates
			// exchanged and Width and Height unchanged.
			Double rectCentralX = Math.Round((this.first + this.third) / 2, 2);
			Double rectCentralY = Math.Round((this.second + this.fourth) / 2, 2);

			height = Height;
			width = Width;

			this.first = Math.Round(rectCentralX + width / 2 * Math.Cos(radAngle) + height / 2 * Math.Sin(radAngle), 2);
			this.second = Math.Round(rectCentralY - height / 2 * Math.Cos(radAngle) + width / 2 * Math.Sin(radAngle), 2);
			this.third = Math.Round(rectCentralX - width / 2 * Math.Cos(radAngle) - height / 2 * Math.Sin(radAngle), 2);
			this.fourth = Math.Round(rectCentralY + height / 2 * Math.Cos(radAngle) - width / 2 * Math.Sin(radAngle), 2);
		}

		/// <summary>
		/// performs deep copy of rectangle
		/// </summary>
		/// <returns>clone of Rectangle</returns>
		public object Clone()
		{
			return new Rectangle(LLX, LLY, URX, URY, true);
		}

		/// <summary>
		/// Returns the rectangle as an array of its four corner points.
		/// </summary>
		/// <returns>The coordinates of the rectangle as a four-point array</returns>
		public Point[] ToPoints()
		{
			// Order is LL, UL, UR, LR, which is clockwise when y points up.
			return new Point[] { new Point(LLX, LLY), new Point(LLX, URY), new Point(URX, URY), new Point(URX, LLY) };
		}

		/// <summary>
		/// Computes the rectangle from the bounds of the first non-null element.
		/// </summary>
		/// <param name="points">coordinates</param>
		/// <returns>normalized <see cref="Rectangle"/>, or a trivial one if no element is set</returns>
		internal static Rectangle Compute(IBoundsValues[] points)
		{
			// Find the first not empty point
			IBoundsValues pt = null;
			// Only the first non-null element is used; later ones are ignored. An empty or
			// all-null array gives a fresh trivial rectangle.
			for (int i = 0; i < points.Length; i++)
			{
				if (points[i] != null)
				{
					pt = points[i];
					break;
				}
			}

			if (pt == null)
				return Trivial;

			double llx = pt.GetLeft();
			double lly = pt.GetTop();
			double urx = pt.GetRight();
			double ury = pt.GetBottom();

			// Min and max make the result independent of which of top and bottom is larger.
			return new Rectangle(Math.Min(llx, urx), Math.Min(lly, ury), Math.Max(llx, urx), Math.Max(lly, ury), true);
		}

		/// <summary>
		/// calculates the minimal rectangle containing the list of points
		/// </summary>
		/// <param name="points">an array of points</param>
		/// <returns><see cref="Rectangle"/> containing the specified list of points</returns>
		internal static Rectangle Compute(Point[] points)
		{
			// An empty array gives a fresh trivial rectangle.
			if (points.Length == 0)
				return Trivial;

			// Starts as a zero-size box on the first point and only grows. For example, (3,1) and
			// (0,5) give (0,1,3,5).
			Rectangle rect = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
			for (int i = 1; i < points.Length; i++)
			{
				if (points[i].X < rect.LLX) // calculate the boundary rect 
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

		internal double Area()
		{
			// Never negative, because Width and Height use Abs.
			return Width * Height;
		}

		/// <summary>
		/// moves rectangle by specified offset
		/// </summary>
		/// <param name="dx">horizontal offset</param>
		/// <param name="dy">vertical offset</param>
		public void MoveBy(double dx, double dy)
		{
			// Width, Height and corner orientation are preserved.
			LLX += dx;
			LLY += dy;
			URX += dx;
			URY += dy;
		}

		/// <summary>
		/// Accumulates the coordinates of the rectangle in the range of acceptable values -32768 to 32767
		/// </summary>
		internal void SafeAccumulate()
		{
			LLX = TruncateValue(LLX);
			LLY = TruncateValue(LLY);
			URX = TruncateValue(URX);
			URY = TruncateValue(URY);
		}

		/// <summary>
		/// accumulation of the value into the range of acceptable values -32768 to 32767
		/// </summary>
		/// <param name="dpValue"> accumualted value</param>
		/// <returns> returns the value in the range between -32768 and 32767</returns>
		private double TruncateValue(double dpValue)
		{
			// Clamps to the 16-bit signed range: 40000 becomes 32767 and -50000 becomes -32768.
			// NaN fails both tests and is returned unchanged.
			if (dpValue < -32768)
				return -32768;

			if (dpValue > 32767)
				return 32767;

			return dpValue;
		}

		/// <summary>
		/// calculates the minimal rectangle containing rectangle for the rotation on specified angle
		/// </summary>
		/// <param name="angle">angle of rotation</param>
		internal Rectangle GetRotatedBBox(double angle)
		{
			// The angle is in degrees. The bounds of the four rotated corners are taken about the
			// centre. A 4×2 rectangle centred at (2,1) turned 90 degrees gives roughly (1,-1,3,3),
			// a 2×4 box.
			Point center = this.Center();

			double alpha = angle * Math.PI / 180.0, Smin, Smax, Tmin, Tmax;

			double w = this.Width;
			double h = this.Height;

			// The extreme sentinels make the first corner set both the minimum and the maximum.
			Smin = double.MaxValue;
			Tmin = double.MaxValue;
			Smax = double.MinValue;
			Tmax = double.MinValue;

			Rectangle.UpdateBounds(-w / 2, -h / 2, alpha, center, ref Smin, ref Tmin, ref Smax, ref Tmax);
			Rectangle.UpdateBounds(w / 2, -h / 2, alpha, center, ref Smin, ref Tmin, ref Smax, ref Tmax);
			Rectangle.UpdateBounds(w / 2, h / 2, alpha, center, ref Smin, ref Tmin, ref Smax, ref Tmax);
			Rectangle.UpdateBounds(-w / 2, h / 2, alpha, center, ref Smin, ref Tmin, ref Smax, ref Tmax);

			return new Rectangle(Smin, Tmin, Smax, Tmax, true);
		}

		/// <summary>
		/// rotates an offset around the center and extends the bounds by the resulting point
		/// </summary>
		/// <param name="x">x-offset from the center</param>
		/// <param name="y">y-offset from the center</param>
		/// <param name="alpha">angle of rotation</param>
		/// <param name="center">center of rotation</param>
		/// <param name="Smin"> Minimal x-coordinate</param>
		/// <param name="Tmin">Minimal y-coordinate</param>
		/// <param name="Smax">Maximal x-coordinate</param>
		/// <param name="Tmax">Maximal y-coordinate</param>
		private static void UpdateBounds(double x, double y, double alpha, Point center, ref double Smin, ref double Tmin, ref double Smax, ref double Tmax)
		{
			// Positive alpha turns counter-clockwise when y points up.
			double dx = x * Math.Cos(alpha) - y * Math.Sin(alpha);
			double dy = x * Math.Sin(alpha) + y * Math.Cos(alpha);
			double S = center.X + dx;
			double T = center.Y + dy;
			Smin = Math.Min(Smin, S);
			Tmin = Math.Min(Tmin, T);
			Smax = Math.Max(Smax, S);
			Tmax = Math.Max(Tmax, T);
		}
	}
}
