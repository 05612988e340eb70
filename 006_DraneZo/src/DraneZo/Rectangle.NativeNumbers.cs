/*
 * Holds an axis-aligned box as a lower-left (llx, lly) and upper-right (urx, ury) corner pair,
 * with a separate emptiness flag. It converts between System.Drawing rectangles, PDF number arrays
 * and comma-separated text, and offers intersection, union, containment and rotation. Some members
 * return new rectangles (Intersect, Join, Clone), while others change this instance in place
 * (IntersectWith, Rotate, MoveBy, ClampToShortRange, and the Normalize call inside
 * ContainsRotated). Only the private constructor and Normalize reorder the corners; the public
 * setters accept any values.
 */
namespace DraneZo
{
	using System;
	using System.Globalization;

	public sealed partial class Rectangle : ICloneable
	{
		private double llx;

		private double lly;

		private double urx;

		private double ury;

		private bool isEmpty;

		/// <summary>
		/// With normalize false, inverted corners throw; with normalize true, they are swapped
		/// instead. For example, (5, 0, 1, 3) becomes llx 1, urx 5.
		/// </summary>
		private Rectangle(double llx, double lly, double urx, double ury, bool isEmpty, bool normalize)
		{
			if (!normalize)
			{
				if (llx > urx)
				{
					throw new ArgumentException(StringTable.GetString(-1696581358));
				}
				if (lly > ury)
				{
					throw new ArgumentException(StringTable.GetString(-1696581276));
				}
			}
			this.llx = llx;
			this.lly = lly;
			this.urx = urx;
			this.ury = ury;
			this.isEmpty = isEmpty;
			if (normalize)
			{
				Normalize();
			}
		}

		/// <summary>
		/// Built once, so Empty hands out this same instance on every call, while Trivial builds a
		/// new one each time.
		/// </summary>
		private static Rectangle emptyRectangle = new Rectangle(0d, 0d, 0d, 0d, true, true);

		public double Width
		{
			get
			{
				// Math.Abs keeps the width non-negative even when the corners have been left
				// inverted by a setter or by Rotate(int).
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
			get
			{
				return llx;
			}
			set
			{
				llx = value;
			}
		}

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

		private void Normalize()
		{
			// The min and max are taken before any field is written, so the swap does not read
			// values it has already overwritten.
			var minX = Math.Min(llx, urx);
			var minY = Math.Min(lly, ury);
			var maxX = Math.Max(llx, urx);
			var maxY = Math.Max(lly, ury);
			llx = minX;
			lly = minY;
			urx = maxX;
			ury = maxY;
		}

		public System.Drawing.Rectangle ToRect()
		{
			// The casts truncate toward zero: LLX 2.7 with width 3.9 gives X 2 and Width 3.
			var x = (int)LLX;
			var y = (int)LLY;
			return new System.Drawing.Rectangle(x, y, (int)Width, (int)Height);
		}

		internal System.Drawing.RectangleF ToRectangleF()
		{
			var x = (float)LLX;
			var y = (float)LLY;
			return new System.Drawing.RectangleF(x, y, (float)Width, (float)Height);
		}

		public static Rectangle FromRect(System.Drawing.Rectangle src)
		{
			// The source's Top becomes LLY and Top + Height becomes URY, with no flip of the y
			// axis.
			return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
		}

		public static Rectangle FromRect(System.Drawing.RectangleF src)
		{
			return new Rectangle(src.Left, src.Top, src.Left + src.Width, src.Top + src.Height, true);
		}

		internal PdfArray ToPdfArray(IDrawableNode node)
		{
			var owner = node;
			// Written in the order llx, lly, urx, ury.
			IPdfElement[] items = [
				new NativeNumber(llx),

				new NativeNumber(lly),

				new NativeNumber(urx),

				new NativeNumber(ury)
			];
			return new PdfArray(owner, items);
		}

		public override string ToString()
		{
			// The invariant culture keeps the decimal separator independent of the machine locale.
			return string.Format(CultureInfo.InvariantCulture, StringTable.GetString(-1695840286), llx, lly, urx, ury);
		}

		public static Rectangle Parse(string value)
		{
			try
			{
				double left;
				double bottom;
				double right;
				double top;
				// Expects at least four comma-separated values in the order left, bottom, right,
				// top; any values after the fourth are ignored.
				var parts = value.Split(new char[] { ',' });
				left = double.Parse(parts[0], CultureInfo.InvariantCulture);
				bottom = double.Parse(parts[1], CultureInfo.InvariantCulture);
				right = double.Parse(parts[2], CultureInfo.InvariantCulture);
				top = double.Parse(parts[3], CultureInfo.InvariantCulture);
				return new Rectangle(left, bottom, right, top, true);
            }
            catch (Exception)
			{
				throw new PdfException(StringTable.GetString(-1696579906));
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
				return new Rectangle(0d, 0d, 0d, 0d, true);
			}
		}

		public bool IsTrivial
		{
			get
			{
				// Exact comparison, so -0.0 also counts as zero but 1e-12 does not.
				if ((LLX == 0d) && (LLY == 0d) && (URX == 0d) && (URY == 0d))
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
				// Reflects only the flag given at construction, not the coordinates.
				return isEmpty;
			}
		}

		public bool IsPoint
		{
			get
			{
				if (NumericHelper.AreEqual(LLX, URX))
				{
					return NumericHelper.AreEqual(LLY, URY);
				}
				return false;
			}
		}

		public bool Equals(Rectangle other)
		{
			// Exact floating-point comparison; other must be non-null.
			if ((LLX == other.LLX) && (LLY == other.LLY) && (URX == other.URX))
			{
				return URY == other.URY;
			}
			return false;
		}

		public bool NearEquals(Rectangle other, double delta)
		{
			// The comparison is strict, so a delta of 0 never matches.
			if ((Math.Abs(LLX - other.LLX) < delta) && (Math.Abs(LLY - other.LLY) < delta) && (Math.Abs(URX - other.URX) < delta))
			{
				return Math.Abs(URY - other.URY) < delta;
			}
			return false;
		}

		/// <summary>
		/// Overlap of two 1-D ranges, or null when they are disjoint. For example, [0,5] and [3,8]
		/// give [3,5], and touching ranges give a single point.
		/// </summary>
		private double[] IntersectRange(double start1, double end1, double start2, double end2)
		{
			var start = Math.Max(start1, start2);
			var end = Math.Min(end1, end2);
			if (start > end)
			{
				return null;
			}
			return [start, end];
		}

		public Rectangle Intersect(Rectangle otherRect)
		{
			var left = (LLX > otherRect.LLX) ? LLX : otherRect.LLX;
			var right = (URX < otherRect.URX) ? URX : otherRect.URX;
			// Edges that only touch still count: [0,2] and [2,4] give a zero-width rectangle at x
			// = 2. Null is returned only when there is no overlap.
			if (left <= right)
			{
				var bottom = (LLY > otherRect.LLY) ? LLY : otherRect.LLY;
				var top = (URY < otherRect.URY) ? URY : otherRect.URY;
				if (bottom <= top)
				{
					return new Rectangle(left, bottom, right, top, true);
				}
			}
			return null;
		}

		public Rectangle Join(Rectangle otherRect)
		{
			double right;
			double bottom;
			double top;
			if (otherRect == null)
			{
				return this;
			}
			// This changes the argument itself, so the caller's rectangle comes back with its
			// corners ordered.
			otherRect.Normalize();
			var left = Math.Min(LLX, otherRect.LLX);
			right = Math.Max(URX, otherRect.URX);
			bottom = Math.Min(LLY, otherRect.LLY);
			top = Math.Max(URY, otherRect.URY);
			return new Rectangle(left, bottom, right, top, true);
		}

		internal void IntersectWith(Rectangle other)
		{
			// When the rectangles are disjoint, Normalize then swaps the crossed edges. For
			// example, x ranges [0,2] and [5,8] give llx 5 and urx 2, which become [2,5].
			llx = Math.Max(LLX, other.LLX);
			urx = Math.Min(URX, other.URX);
			lly = Math.Max(LLY, other.LLY);
			ury = Math.Min(URY, other.URY);
			Normalize();
		}

		public bool IsIntersect(Rectangle otherRect)
		{
			// Touching edges count as intersecting.
			if ((LLX > otherRect.URX) || (URX < otherRect.LLX) || (LLY > otherRect.URY) || (URY < otherRect.LLY))
			{
				return false;
			}
			return true;
		}

		public bool Contains(Point point, bool inclusive = false)
		{
			if (inclusive)
			{
				if ((point.X >= LLX) && (point.X <= URX) && (point.Y >= LLY))
				{
					return point.Y <= URY;
				}
				return false;
			}
			// Without inclusive, points on the border are outside.
			return (point.X > LLX) && (point.X < URX) && (point.Y > LLY) && (point.Y < URY);
		}

		public bool ContainsLine(double x1, double y1, double x2, double y2)
		{
			// Both endpoints lie strictly inside a convex box, so the whole segment does too.
			if (ContainsPoint(x1, y1))
			{
				return ContainsPoint(x2, y2);
			}
			return false;
		}

		public bool ContainsPoint(double x, double y)
		{
			if ((x > LLX) && (x < URX) && (y > LLY))
			{
				return y < URY;
			}
			return false;
		}

		public Point Center()
		{
			return new Point((LLX + URX) / 2d, (LLY + URY) / 2d);
		}

		internal bool ContainsRotated(Rectangle other, double angle)
		{
			// This reorders this rectangle's own corners as a side effect.
			Normalize();
			if (!MathUtil.AreClose(angle, 0d, 0.0001))
			{
				if (!ContainsPointHalfOpen(other.LLX, other.LLY))
				{
					return false;
				}
				// The corners of other are rotated about its lower-left corner by angle in
				// radians. The checks cover the origin, the far corner (w,h), then (w,0) and
				// (0,h).
				var originX = other.LLX;
				var originY = other.LLY;
				var x1 = originX + other.Width * Math.Cos(angle) - other.Height * Math.Sin(angle);
				var y1 = originY + other.Width * Math.Sin(angle) + other.Height * Math.Cos(angle);
				if (!ContainsPointHalfOpen(x1, y1))
				{
					return false;
				}
				x1 = originX + other.Width * Math.Cos(angle);
				y1 = originY + other.Width * Math.Sin(angle);
				if (!ContainsPointHalfOpen(x1, y1))
				{
					return false;
				}
				x1 = originX - other.Height * Math.Sin(angle);
				y1 = originY + other.Height * Math.Cos(angle);
				if (!ContainsPointHalfOpen(x1, y1))
				{
					return false;
				}
				return true;
			}
			// An angle within 0.0001 of zero falls back to the axis-aligned test.
			return ContainsRectangle(other);
		}

		internal bool ContainsRectangle(Rectangle other)
		{
			// Because of the half-open test, a rectangle equal to this one is not contained: for
			// [0,10]x[0,10], the corner (10,10) fails.
			if (ContainsPointHalfOpen(other.URX, other.URY) && ContainsPointHalfOpen(other.URX, other.LLY) && ContainsPointHalfOpen(other.LLX, other.URY))
			{
				return ContainsPointHalfOpen(other.LLX, other.LLY);
			}
			return false;
		}

		private bool ContainsPointHalfOpen(double x, double y)
		{
			// The left and bottom edges are included; the right and top edges are excluded.
			if ((x >= LLX) && (x < URX) && (y >= LLY))
			{
				return y < URY;
			}
			return false;
		}

		public void Rotate(Rotation angle)
		{
			// For 90 and 270 this swaps x and y of both corners, which reflects the box across y =
			// x; any other value leaves it unchanged.
			if ((angle == Rotation.on90) || (angle == Rotation.on270))
			{
				var temp = llx;
				llx = lly;
				lly = temp;
				temp = urx;
				urx = ury;
				ury = temp;
			}
		}

		public void Rotate(int angle)
		{
			// Accepts whole degrees from 0 through 360 inclusive.
			if ((angle < 0) || (angle > 360))
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-1696579936), StringTable.GetString(-1696579941));
			}
			var radians = (angle * Math.PI) / 180d;
			double height;
			double width;
			// The center and every new corner are rounded to 2 decimals.
			var centerX = Math.Round((llx + urx) / 2d, 2);
			var centerY = Math.Round((lly + ury) / 2d, 2);
			height = Height;
			width = Width;
			// No Normalize follows, so the corners can end up inverted. Tracing (0,0)-(4,2) at
			// angle 0 gives center (2,1), llx 4, lly 0, urx 0 and ury 2.
			llx = Math.Round(centerX + ((width / 2d) * Math.Cos(radians)) + ((height / 2d) * Math.Sin(radians)), 2);
			lly = Math.Round(centerY - ((height / 2d) * Math.Cos(radians)) + ((width / 2d) * Math.Sin(radians)), 2);
			urx = Math.Round(centerX - ((width / 2d) * Math.Cos(radians)) - ((height / 2d) * Math.Sin(radians)), 2);
			ury = Math.Round(centerY + ((height / 2d) * Math.Cos(radians)) - ((width / 2d) * Math.Sin(radians)), 2);
		}

		public object Clone()
		{
			// Built from the four coordinates, so moving the clone leaves this rectangle
			// untouched.
			return new Rectangle(LLX, LLY, URX, URY, true);
		}

		public Point[] ToPoints()
		{
			Point[] points = new Point[4];
			// The corners come in the order lower-left, upper-left, upper-right, lower-right.
			points[0] = new Point(LLX, LLY);
			points[1] = new Point(LLX, URY);
			points[2] = new Point(URX, URY);
			points[3] = new Point(URX, LLY);
			return points;
		}

		internal static Rectangle FromBounds(INumericList[] lists)
		{
			INumericList bounds = null;
			INumericList[] candidates = lists;
			// Only the first non-null list is used; later ones are ignored.
			foreach (var item in candidates)
			{
				if (item != null)
				{
					bounds = item;
					break;
				}
			}
			if (bounds == null)
			{
				// No usable list, including an empty array, yields a fresh zero rectangle.
				return Trivial;
			}
			var x1 = bounds.GetFirst();
			var y1 = bounds.GetSecond();
			var x2 = bounds.GetThird();
			var y2 = bounds.GetFourth();
			// Min and max accept the corners in either order.
			return new Rectangle(Math.Min(x1, x2), Math.Min(y1, y2), Math.Max(x1, x2), Math.Max(y1, y2), true);
		}

		internal static Rectangle FromPoints(Point[] points)
		{
			if (points.Length == 0)
			{
				return Trivial;
			}
			// The box starts as the first point and then grows to cover each later point.
			var result = new Rectangle(points[0].X, points[0].Y, points[0].X, points[0].Y, true);
			for (var i = 1; i < points.Length; i++)
			{
				if (points[i].X < result.LLX)
				{
					result.LLX = points[i].X;
				}
				if (points[i].X > result.URX)
				{
					result.URX = points[i].X;
				}
				if (points[i].Y < result.LLY)
				{
					result.LLY = points[i].Y;
				}
				if (points[i].Y > result.URY)
				{
					result.URY = points[i].Y;
				}
			}
			return result;
		}

		internal double GetArea()
		{
			// Non-negative, since Width and Height are absolute values.
			return Width * Height;
		}

		public void MoveBy(double dx, double dy)
		{
			LLX = (LLX + dx);
			LLY = (LLY + dy);
			URX = (URX + dx);
			URY = (URY + dy);
		}

		internal void ClampToShortRange()
		{
			// Clamps each coordinate to the 16-bit signed range, so 40000 becomes 32767 and -50000
			// becomes -32768. NaN fails both comparisons and passes through unchanged.
			llx = ClampToShort(llx);
			lly = ClampToShort(lly);
			urx = ClampToShort(urx);
			ury = ClampToShort(ury);
		}

		private double ClampToShort(double value)
		{
			if (value < -32768d)
			{
				return -32768d;
			}
			if (value > 32767d)
			{
				return 32767d;
			}
			return value;
		}
	}
}
