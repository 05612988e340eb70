using System;
using System.Globalization;
using System.Linq;

namespace DraneZo
{
	/// <summary>
	/// Defines a rectangle on a two-dimensional plane.
	/// </summary>
	public sealed class Rectangle : ICloneable
	{
		/// <summary>
		/// With normalize false, crossed corners throw ArgumentException; with normalize true they
		/// are swapped into order instead.
		/// </summary>
		private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool normalize = false)
		{
			if (!normalize)
			{
				if (llx > urx)
				{
					throw new ArgumentException("LLX > URX");
				}

				if (lly > ury)
				{
					throw new ArgumentException("LLY > URY");
				}
			}

			_llx = llx;
			_lly = lly;
			_urx = urx;
			_ury = ury;
			_isEmpty = isEmpty;
			if (normalize)
				Normalize();
		}

		/// <summary>
		/// Constant value representing the Empty rectangle.
		/// </summary>
		public static Rectangle Empty = new Rectangle(0, 0, 0, 0, true, true);

		/// <summary>
		/// Gets the width of the Rectangle.
		/// </summary>
		public double Width => Math.Abs(URX - LLX);

		/// <summary>
		/// Gets the height of the Rectangle.
		/// </summary>
		public double Height => Math.Abs(URY - LLY);

		/// <summary>
		/// Gets or sets the x-coordinate of the lower-left corner of the rectangle.
		/// </summary>
		public double LLX
		{
			get => _llx;
			set => _llx = value;
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the lower-left corner of the rectangle.
		/// </summary>
		public double LLY
		{
			get => _lly;
			set => _lly = value;
		}

		/// <summary>
		/// Gets or sets The x-coordinate of the upper-right corner of the rectangle.
		/// </summary>
		public double URX
		{
			get => _urx;
			set => _urx = value;
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the upper-right corner of the rectangle.
		/// </summary>
		public double URY
		{
			get => _ury;
			set => _ury = value;
		}

		private void Normalize()
		{
			// For example, 5,1,2,3 becomes 2,1,5,3.
			var ll_x = Math.Min(_llx, _urx);
			var ll_y = Math.Min(_lly, _ury);
			var ur_x = Math.Max(_llx, _urx);
			var ur_y = Math.Max(_lly, _ury);
			_llx = ll_x;
			_lly = ll_y;
			_urx = ur_x;
			_ury = ur_y;
		}

		/// <summary>
		/// Function converts the current rectangle to System.Drawing.Rectangle.
		/// Left - lower-left x,
		/// Top - lower-left y,
		/// Width - width of the Rectangle,
		/// Height - height of the Rectangle.
		/// </summary>
		/// <returns>The rectangle that represents the current object.</returns>
		public System.Drawing.Rectangle ToRect()
		{
			// The casts truncate toward zero: LLX 1.9 becomes 1 and a width of 2.6 becomes 2.
			return new System.Drawing.Rectangle((int)LLX, (int)LLY, (int)Width, (int)Height);
		}

		internal System.Drawing.RectangleF ToRectF()
		{
			return new System.Drawing.RectangleF((float)LLX, (float)LLY, (float)Width, (float)Height);
		}

		/// <summary>
		/// Creates a rectangle from a System.Drawing.Rectangle object.
		/// </summary>
		/// <param name="src">System.Drawing.Rectangle </param>
		/// <returns>Rectangle</returns>
		public static Rectangle FromRect(System.Drawing.Rectangle src)
		{
			// Top is taken as the lower y. A negative Width or Height makes the corners cross, and
			// the constructor throws ArgumentException.
			return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, false);
		}

		/// <summary>
		/// Creates a rectangle from a System.Drawing.RectangleF object.
		/// </summary>
		/// <param name="src">System.Drawing.RectangleF </param>
		/// <returns>Rectangle</returns>
		public static Rectangle FromRect(System.Drawing.RectangleF src)
		{
			return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, false);
		}

        internal PdfArray ToPdfArray(IDomNode node)
		{
            IDocumentObject[] items = new IDocumentObject[]
				{new NumberObject(LLX), new NumberObject(LLY), new NumberObject(URX), new NumberObject(URY)};
			PdfArray array = new PdfArray(node, items);
			return array;
		}

		/// <summary>
		/// Function returns a string representation of the Rectangle.
		/// </summary>
		/// <returns>The string format of the Rectangle.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture,
				"LLX={0},LLY={1},URX={2},URY={3}",
				LLX, LLY, URX, URY);
		}

		/// <summary>
		/// Returns rectangle by string format.
		/// </summary>
		/// <param name="value">String representation in format LLX,LLY,URX,URY </param>
		/// <returns>Rectangle</returns>
		public static Rectangle Parse(string value)
		{
			try
			{
				var ci = CultureInfo.InvariantCulture;
				// Expects four bare numbers separated by commas in invariant culture; the labelled
				// text from ToString is rejected. Parts after the fourth are ignored.
				var d = value.Split(new char[] {','});
				var llx_ = double.Parse(d[0], ci);
				var lly_ = double.Parse(d[1], ci);
				var urx_ = double.Parse(d[2], ci);
				var ury_ = double.Parse(d[3], ci);
				return new Rectangle(llx_, lly_, urx_, ury_, false);
			}
			catch (Exception)
			{
				throw new PdfException("Syntax for rectangle incorrect.");
			}
		}

		/// <summary>
		/// Gets a new instance of the trivial rectangle.
		/// </summary>
		public static Rectangle Trivial => new Rectangle(0, 0, 0, 0, false);

		/// <summary>
		/// Gets a value indicates whether the rectangle is trivial, lower and upper x,y coordinates are 0.
		/// </summary>
		public bool IsTrivial
		{
			get
			{
				// Exact zero test, separate from IsEmpty.
				if (LLX == 0 && LLY == 0 && URX == 0 && URY == 0)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicates whether this rectangle is an empty rectangle.
		/// </summary>
        public bool IsEmpty => _isEmpty;

        /// <summary>
        /// Gets value true if rectangle is a point, false otherwise.
        /// </summary>
        public bool IsPoint => Codec.bwre(LLX, URX) && Codec.bwre(LLY, URY);

        /// <summary>
        /// Determines if this rectangle is equal to another rectangle.
        /// </summary>
        /// <param name="other">Rectangle is used to compare.</param>
        /// <returns>Returns true if the rectangles are equal.</returns>
        public bool Equals(Rectangle other)
        {
            // Exact double comparison; other must not be null.
            return LLX == other.LLX && LLY == other.LLY && URX == other.URX && URY == other.URY;
        }

        /// <summary>
        /// Checks if this rectangle equals to another rect within the delta
        /// </summary>
        /// <param name="other">Rectangle to compare with</param>
        /// <param name="delta">allowed difference</param>
        /// <returns></returns>
        public bool NearEquals(Rectangle other, double delta)
        {
            // The comparison is strict, so a delta of 0 never matches.
            return Math.Abs(LLX - other.LLX) < delta && Math.Abs(LLY - other.LLY) < delta &&
                   Math.Abs(URX - other.URX) < delta && Math.Abs(URY - other.URY) < delta;
        }

		/// <summary>
		/// Calculate cross rectangles 
		/// </summary>
		/// <param name="otherRect">Other rectangle to calculate cross.</param>
		/// <returns></returns>
		public Rectangle Intersect(Rectangle otherRect)
		{
			var innerLLx = LLX > otherRect.LLX ? LLX : otherRect.LLX;
			var innerURx = URX < otherRect.URX ? URX : otherRect.URX;
			// Touching edges pass these <= tests and give a zero-width or zero-height rectangle;
			// for x ranges [0,2] and [2,4] the result has width 0. No overlap returns null.
			if (innerLLx <= innerURx)
			{
				var innerLLy = LLY > otherRect.LLY ? LLY : otherRect.LLY;
				var innerURy = URY < otherRect.URY ? URY : otherRect.URY;
				if (innerLLy <= innerURy)
				{
					return new Rectangle(innerLLx, innerLLy, innerURx, innerURy, false);
				}
			}

			return null;
		}

        /// <summary>
        /// Combines this rectangle with another one.
        /// </summary>
        /// <param name="otherRect">Second rectangle</param>
        /// <returns></returns>
		public Rectangle Join(Rectangle otherRect)
		{
			if (otherRect == null)
				return this;
			// Normalizes the argument in place, so the caller's rectangle may have its corners
			// swapped. This rectangle is used as it stands.
			otherRect.Normalize();
			var ll_x = Math.Min(LLX, otherRect.LLX);
			var ur_x = Math.Max(URX, otherRect.URX);
			var ll_y = Math.Min(LLY, otherRect.LLY);
			var ur_y = Math.Max(URY, otherRect.URY);
			return new Rectangle(ll_x, ll_y, ur_x, ur_y, false);
		}

		internal void AssignIntersection(Rectangle rect)
		{
			_llx = Math.Max(LLX, rect.LLX);
			_urx = Math.Min(URX, rect.URX);
			_lly = Math.Max(LLY, rect.LLY);
			_ury = Math.Min(URY, rect.URY);
			// When the rectangles do not overlap, Normalize swaps the crossed edges. For x ranges
			// [0,1] and [3,4] the result spans 1..3.
			Normalize();
		}

		/// <summary>
		/// Determines if this rectangle intersects with another rectangle.
		/// </summary>
		/// <param name="otherRect">Rectangle is used to compare.</param>
		/// <returns>Returns true if the rectangles intersect.</returns>
		public bool IsIntersect(Rectangle otherRect)
		{
			// Shared edges count as intersecting.
			if (LLX > otherRect.URX || URX < otherRect.LLX)
				return false;
            if (LLY > otherRect.URY || URY < otherRect.LLY)
                return false;
            return true;
        }

        /// <summary>
        /// Function returns true if defined point is in the Rectangle.
        /// </summary>
        /// <param name="point">The point to check.</param>
        /// <param name="inclusive">If true point contains on the border is still in the Rectangle</param>
        /// <returns></returns>
        public bool Contains(Point point, bool inclusive = false)
        {
			// Inclusive accepts points on the border; otherwise only points strictly inside match.
			if (inclusive)
            {
                if (point.X < LLX || point.X > URX || point.Y < LLY || point.Y > URY)
                    return false;
                return true;
			} return point.X > LLX && point.X < URX && point.Y > LLY && point.Y < URY;
		}

        /// <summary>
        /// Function returns true if the defined line is totally in the Rectangle
        /// </summary>
        /// <param name="x1">Start point X</param>
        /// <param name="y1">Start point Y</param>
        /// <param name="x2">End point X</param>
        /// <param name="y2">End point Y</param>
        /// <returns></returns>
        public bool ContainsLine(double x1, double y1, double x2, double y2)
        {
            if (ContainsPoint(x1, y1) && ContainsPoint(x2, y2))
                return true;
            return false;
        }

        /// <summary>
        /// Function returns true if defined point is in the Rectangle.
        /// </summary>
        /// <param name="x">The point X to check.</param>
        /// <param name="y">The point Y to check.</param>
        /// <returns></returns>
        public bool ContainsPoint(double x, double y)
        {
            // Always strict: a point on the border is outside.
            if (x <= LLX || x >= URX || y <= LLY || y >= URY)
                return false;
            return true;
        }

		/// <summary>
		/// Returns the center of the rectangle.
		/// </summary>
		/// <returns>The center point of the Rectangle.</returns>
		public Point Center()
		{
			// For example, 0,0,4,2 has its centre at (2,1).
			return new Point((LLX + URX) / 2, (LLY + URY) / 2);
		}

        /// <summary>
        /// Returns whether the rectangle contains the box rotated by the angle around its lower-left corner.
        /// </summary>
        /// <return>TRUE - if contains the box, false - other.</return>
        internal bool ContainsRotated(Rectangle bbox, double angle)
        {
            // Normalizes this rectangle in place before testing, so a call can reorder its
            // corners.
            Normalize();
            if (!AngleUtil.fchq(angle, 0.0, 0.0001))
            {
                if (!IsInside(bbox.LLX, bbox.LLY))
                    return false;

                var llX = bbox.LLX;
                var llY = bbox.LLY;
                // The angle is in radians. Each corner of bbox is rotated about bbox's lower-left
                // corner with x·cos − y·sin and x·sin + y·cos; this first one is the corner
                // opposite the lower-left.
                var llrRX = llX + bbox.Width * Math.Cos(angle) - bbox.Height * Math.Sin(angle);
                var llrRY = llY + bbox.Width * Math.Sin(angle) + bbox.Height * Math.Cos(angle);

                if (!IsInside(llrRX, llrRY))
                    return false;

                llrRX = llX + bbox.Width * Math.Cos(angle);
                llrRY = llY + bbox.Width * Math.Sin(angle);

                if (!IsInside(llrRX, llrRY))
                    return false;

                llrRX = llX - bbox.Height * Math.Sin(angle);
                llrRY = llY + bbox.Height * Math.Cos(angle);

                if (!IsInside(llrRX, llrRY))
                    return false;

                return true;
            }

            // Otherwise the box is tested unrotated, corner by corner.
            return ContainsRectangle(bbox);
        }

        /// <summary>
        /// Returns whether the rectangle contains all corners of the box.
        /// </summary>
        /// <return>TRUE - if contains the box, false - other.</return>
        internal bool ContainsRectangle(Rectangle bbox)
        {
            if (!IsInside(bbox.URX, bbox.URY))
                return false;

            if (!IsInside(bbox.URX, bbox.LLY))
                return false;

            if (!IsInside(bbox.LLX, bbox.URY))
                return false;

            if (!IsInside(bbox.LLX, bbox.LLY))
                return false;

            return true;
        }

        private bool IsInside(double x, double y)
        {
            // Lower and left edges count as inside but upper and right edges do not, so a box
            // identical to this rectangle fails ContainsRectangle: for 0,0,10,10 the corner
            // (10,10) is rejected.
            if (x < LLX || x >= URX || y < LLY || y >= URY)
                return false;
            return true;
        }

		/// <summary>
		/// Function will apply rotation to the Rectangle.
		/// </summary>
		/// <param name="angle">Angle of rotation.</param>
		public void Rotate(Rotation angle)
		{
			// Only 90 and 270 swap the x and y values; 0 and 180 leave the rectangle unchanged.
			// Swapping keeps LL at or below UR if that held before.
			if (angle == Rotation.on90 || angle == Rotation.on270)
			{
				var update = _llx;
				_llx = _lly;
				_lly = update;
				update = _urx;
				_urx = _ury;
				_ury = update;
			}
		}

		/// <summary>
		/// Function will apply rotation to the Rectangle.
		/// </summary>
		/// <param name="angle">Angle of rotation in degrees.</param>
		public void Rotate(int angle)
		{
			if (angle < 0 || angle > 360)
			{
				throw new ArgumentOutOfRangeException("degree", "Angle is not within range from 0 to 360");
			}

			// Corners are recomputed from the centre and rounded to two decimals, and are not
			// reordered afterwards.
			var radians = (angle * Math.PI) / 180;
			double w, h;
			// Calculate the centre of the rectangle
			var centreX = Math.Round((_llx + _urx) / 2, 2);
			var centreY = Math.Round((_lly + _ury) / 2, 2);
			h = Height;
			w = Width;
			this._llx = Math.Round(centreX + (w / 2 * Math.Cos(radians)) + (h / 2 * Math.Sin(radians)), 2);
			this._lly = Math.Round(centreY - (h / 2 * Math.Cos(radians)) + (w / 2 * Math.Sin(radians)), 2);
			this._urx = Math.Round(centreX - (w / 2 * Math.Cos(radians)) - (h / 2 * Math.Sin(radians)), 2);
			this._ury = Math.Round(centreY + (h / 2 * Math.Cos(radians)) - (w / 2 * Math.Sin(radians)), 2);
		}

		/// <summary>
		/// Function to clone the Rectangle.
		/// </summary>
		/// <returns>The object of clone Rectangle.</returns>
		public object Clone()
		{
			// Uses the checking constructor, so a rectangle whose corners were crossed through the
			// setters makes Clone throw.
			return new Rectangle(LLX, LLY, URX, URY, false);
		}

		/// <summary>
		/// Returns the four corner points of the rectangle.
		/// </summary>
		/// <returns>The array of the four corner points of the rectangle.</returns>
		public Point[] ToPoints()
		{
			var result = new Point[4];
			result[0] = new Point(LLX, LLY);
			result[1] = new Point(LLX, URY);
			result[2] = new Point(URX, URY);
			result[3] = new Point(URX, LLY);
			return result;
		}

		internal static Rectangle FromBoxes(IBorderWidths[] boxes)
		{
			IBorderWidths box = null;
			// Only the first non-null box is used; the rest are ignored.
			foreach (var li in boxes)
			{
				if (null != li)
				{
					box = li;
					break;
				}
			}

			// An empty array, or one holding only nulls, gives a new trivial rectangle.
			if (null == box)
			{
				return Trivial;
			}

			var ll_x = box.GetTopWidth();
			var ll_y = box.GetRightWidth();
			var ur_x = box.GetBottomWidth();
			var ur_y = box.__nfd6ae591bf0a6edea99b63e8();
			// Min and Max put the corners in order whatever order the four values arrive in.
			return new Rectangle(Math.Min(ll_x, ur_x), Math.Min(ll_y, ur_y), Math.Max(ll_x, ur_x), Math.Max(ll_y, ur_y),
				false);
		}

		internal static Rectangle FromPoints(Point[] points)
		{
			// An empty array gives a trivial rectangle; a null array throws.
			if (points.Length == 0)
				return Trivial;
			// Starts as the first point and grows to cover the rest: (3,1) and (0,5) give 0,1,3,5.
			Rectangle rectangle = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, false);
			for (int index = 1; index < points.Length; ++index)
			{
				if (points[index].X < rectangle.LLX)
					rectangle.LLX = points[index].X;
				if (points[index].X > rectangle.URX)
					rectangle.URX = points[index].X;
				if (points[index].Y < rectangle.LLY)
					rectangle.LLY = points[index].Y;
				if (points[index].Y > rectangle.URY)
					rectangle.URY = points[index].Y;
			}

			return rectangle;
		}

		internal double Area()
		{
			// Never negative, because Width and Height are absolute values.
			var square = Width * Height;
			return square;
		}

		/// <summary>
		/// Moves rectangle
		/// </summary>
		/// <param name="dx">relative offset along X</param>
		/// <param name="dy">reletive offset along Y</param>
		public void MoveBy(double dx, double dy)
		{
			// Every corner moves by the same amount, so width and height are unchanged.
			_llx += dx;
			_lly += dy;
			_urx += dx;
			_ury += dy;

		}

		private double _llx;
		private double _lly;
		private double _urx;
		private double _ury;
		private bool _isEmpty;
	}
}
