/*
 * Models an axis-aligned rectangle stored as lower-left (llx, lly) and upper-right (urx, ury)
 * doubles, with conversions to and from System.Drawing rectangles, a four-number PdfArray and
 * comma-separated invariant-culture text. The private constructor rejects reversed corners unless
 * fromParsing is set, in which case Normalize reorders them instead. Intersect, Join, Clone and
 * GetRotatedBounds return new instances, while the setters, Rotate, MoveBy, IntersectWith,
 * ClampCoordinates, Normalize-calling ContainsRotated and Join (on its argument) change rectangles
 * in place. Only the shared Empty instance carries the empty flag; every other construction path
 * here passes false.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;


namespace DraneZo
{
	public sealed class Rectangle : ICloneable
	{
		private double llx;

		private double lly;

		private double urx;

		private double ury;

		private bool isEmpty = false;

        /// <summary>
        /// With fromParsing false the ordering is enforced by throwing ArgumentException; with it
        /// true the corners are accepted in any order and then swapped, so (10, 5, 2, 1) is stored
        /// as (2, 1, 10, 5).
        /// </summary>
        private Rectangle(double llx, double lly, double urx, double ury, bool empty, bool fromParsing = false)
        {
            if (!fromParsing)
            {
                if (llx > urx)
                {
                    throw new ArgumentException(StringTable.GetString(1814252015));
                }
                if (lly > ury)
                {
                    throw new ArgumentException(StringTable.GetString(1814251989));
                }
            }

            this.llx = llx;
            this.lly = lly;
            this.urx = urx;
            this.ury = ury;
            isEmpty = empty;
            if (fromParsing)
            {
                Normalize();
            }
        }

        /// <summary>
        /// Every caller of Empty receives this same object, so changing it through a setter or
        /// MoveBy is seen by all of them.
        /// </summary>
        private static Rectangle empty = new Rectangle(0.0, 0.0, 0.0, 0.0, true, true);

		/// <summary>
		/// Math.Abs keeps Width non-negative even when setters leave the corners reversed, so LLX
		/// 10 with URX 4 gives 6.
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

		/// <summary>
		/// None of the four coordinate setters validates or normalizes, so they can leave LLX above
		/// URX or LLY above URY.
		/// </summary>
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

		/// <summary>
		/// Reorders each axis so the lower-left corner holds the minimum values and the upper-right
		/// the maximum, e.g. x from (8, 3) becomes (3, 8).
		/// </summary>
		private void Normalize()
		{
			double minX = Math.Min(llx, urx);
			double minY = Math.Min(lly, ury);
			double maxX = Math.Max(llx, urx);
			double maxY = Math.Max(lly, ury);
			llx = minX;
			lly = minY;
			urx = maxX;
			ury = maxY;
		}

		/// <summary>
		/// The int casts truncate toward zero, so LLX 1.7 and Width 3.6 become X 1 and Width 3; LLY
		/// is used as the drawing rectangle's Y without flipping.
		/// </summary>
		public System.Drawing.Rectangle ToRect()
		{
			return new System.Drawing.Rectangle(
				(int)LLX,
				(int)LLY,
				(int)Width,
				(int)Height);
		}

		internal RectangleF ToRectF()
		{
			return new RectangleF(
				(float)LLX,
				(float)LLY,
				(float)Width,
				(float)Height);
		}

		/// <summary>
		/// Top maps to LLY and Top plus Height to URY with no axis flip; a negative Width or Height
		/// reverses the corners and makes the constructor throw.
		/// </summary>
		public static Rectangle FromRect(System.Drawing.Rectangle src)
		{
			return new Rectangle(
				src.Left,
				src.Top,
				src.Left + src.Width,
				src.Top + src.Height,
				false);
		}

		public static Rectangle FromRect(RectangleF src)
		{
			return new Rectangle(
				(double)src.Left,
				(double)src.Top,
				(double)(src.Left + src.Width),
				(double)(src.Top + src.Height),
				false);
		}

		/// <summary>
		/// Writes the coordinates in llx, lly, urx, ury order.
		/// </summary>
		internal PdfArray ToPdfObject(IDocumentNode document)
		{
			return new PdfArray(
				document,
				new IPdfNode[]
				{
					new PdfNumber(llx),
					new PdfNumber(lly),
					new PdfNumber(urx),
					new PdfNumber(ury)
				});
		}

		public override string ToString()
		{
			return string.Format(
				CultureInfo.InvariantCulture,
				StringTable.GetString(1814617408),
				llx,
				lly,
				urx,
				ury);
		}

		internal string ToInvariantString()
		{
			return llx.ToString(StringTable.GetString(1814251963), CultureInfo.InvariantCulture) +
				StringTable.GetString(1815083368) +
				lly.ToString(StringTable.GetString(1814251963), CultureInfo.InvariantCulture) +
				StringTable.GetString(1815083368) +
				urx.ToString(StringTable.GetString(1814251963), CultureInfo.InvariantCulture) +
				StringTable.GetString(1815083368) +
				ury.ToString(StringTable.GetString(1814251963), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Expects at least four comma-separated invariant-culture numbers, such as "0,0,612,792",
		/// and ignores any extras; null input, missing parts, bad numbers and reversed corners
		/// (rejected by the constructor) are all rethrown as PdfException.
		/// </summary>
		public static Rectangle Parse(string value)
		{
			double llx, lly, urx, ury;
			CultureInfo ci = CultureInfo.InvariantCulture;

			try
			{
				string[] list = value.Split(',');
				llx = double.Parse(list[0], ci);
				lly = double.Parse(list[1], ci);
				urx = double.Parse(list[2], ci);
				ury = double.Parse(list[3], ci);
				return new Rectangle(llx, lly, urx, ury, false);
			}
			catch (Exception)
			{
				throw new PdfException(StringTable.GetString(1814251905));
			}
		}

		public static Rectangle Empty
		{
			get
			{
				return empty;
			}
		}

		/// <summary>
		/// Returns a new zero-sized rectangle on each call, not flagged as empty, unlike the shared
		/// Empty.
		/// </summary>
		public static Rectangle Trivial
		{
			get
			{
				return new Rectangle(0, 0, 0, 0, false);
			}
		}

		/// <summary>
		/// Checks only coordinates, so Empty, whose coordinates are all zero, also reports true
		/// here.
		/// </summary>
		public bool IsTrivial
		{
			get
			{
				return LLX == 0.0
					&& LLY == 0.0
					&& URX == 0.0
					&& URY == 0.0;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return isEmpty;
			}
		}

		/// <summary>
		/// True when both the x pair and the y pair compare equal under AnnotationFactory.AreEqual.
		/// </summary>
		public bool IsPoint
		{
			get
			{
				if (AnnotationFactory.AreEqual(LLX, URX))
				{
					return AnnotationFactory.AreEqual(LLY, URY);
				}
				return false;
			}
		}

		/// <summary>
		/// Compares exactly, with no tolerance; this is an overload and does not override
		/// object.Equals.
		/// </summary>
		public bool Equals(Rectangle other)
		{
			if (LLX == other.LLX
				&& LLY == other.LLY
				&& URX == other.URX)
				return URY == other.URY;
			return false;
		}

		/// <summary>
		/// Uses strict less-than, so a delta of zero or less always gives false.
		/// </summary>
		public bool NearEquals(Rectangle other, double delta)
		{
			if (Math.Abs(LLX - other.LLX) < delta
				&& Math.Abs(LLY - other.LLY) < delta
				&& Math.Abs(URX - other.URX) < delta)
			{
				return Math.Abs(URY - other.URY) < delta;
			}
			return false;
		}

		/// <summary>
		/// Returns null when the rectangles do not overlap; edges that only touch give a zero-width
		/// or zero-height result, e.g. (0,0,5,5) with (5,0,10,5) yields (5,0,5,5).
		/// </summary>
		public Rectangle Intersect(Rectangle otherRect)
		{
			double left = LLX > otherRect.LLX ? LLX : otherRect.LLX;
			double right = URX < otherRect.URX ? URX : otherRect.URX;
			if (left <= right)
			{
				double bottom = LLY > otherRect.LLY ? LLY : otherRect.LLY;
				double top = URY < otherRect.URY ? URY : otherRect.URY;
				if (bottom <= top)
				{
					return new Rectangle(left, bottom, right, top, false);
				}
			}
			return null;
		}

		/// <summary>
		/// A null argument returns this same instance rather than a copy; otherRect, not this, is
		/// normalized in place before the min/max union.
		/// </summary>
		public Rectangle Join(Rectangle otherRect)
		{
			if (otherRect == null)
			{
				return this;
			}
			otherRect.Normalize();
			double left = Math.Min(LLX, otherRect.LLX);
			double right = Math.Max(URX, otherRect.URX);
			double bottom = Math.Min(LLY, otherRect.LLY);
			double top = Math.Max(URY, otherRect.URY);
			return new Rectangle(left, bottom, right, top, false);
		}

		/// <summary>
		/// Changes this instance in place; when the rectangles are disjoint the maxima exceed the
		/// minima and Normalize swaps them, so (0,0,2,2) with (5,5,8,8) becomes (2,2,5,5).
		/// </summary>
		internal void IntersectWith(Rectangle other)
		{
			llx = Math.Max(LLX, other.LLX);
			urx = Math.Min(URX, other.URX);
			lly = Math.Max(LLY, other.LLY);
			ury = Math.Min(URY, other.URY);
			Normalize();
		}

		/// <summary>
		/// Comparisons are inclusive, so rectangles sharing only an edge or corner count as
		/// intersecting.
		/// </summary>
		public bool IsIntersect(Rectangle otherRect)
		{
			if (LLX <= otherRect.URX
				&& URX >= otherRect.LLX
                && LLY <= otherRect.URY
                && URY >= otherRect.LLY)
			{
				return true;
			}
			return false;
		}

		public bool Contains(Point point, bool inclusive = false)
		{
			if (inclusive)
			{
				if (point.X >= LLX
					&& point.X <= URX
                    && point.Y >= LLY
                    && point.Y <= URY)
				{
					return true;
				}
				return false;
			}
			return point.X > LLX
				&& point.X < URX
                && point.Y > LLY
                && point.Y < URY;
		}

		/// <summary>
		/// Tests only the two endpoints, each strictly inside the bounds.
		/// </summary>
		public bool ContainsLine(double x1, double y1, double x2, double y2)
		{
			if (ContainsPoint(x1, y1))
				return ContainsPoint(x2, y2);
			return false;
		}

		public bool ContainsPoint(double x, double y)
		{
			if (x > LLX
				&& x < URX
				&& y > LLY)
				return y < URY;
			return false;
		}

		public Point Center()
		{
			return new Point(
				(LLX + URX) / 2.0,
				(LLY + URY) / 2.0);
		}

		/// <summary>
		/// Normalizes this rectangle in place, then treats angle as radians and checks all four
		/// corners of other rotated about its own lower-left corner; an angle close to zero per
		/// DefaultColors.AreClose with 0.0001 falls back to the axis-aligned overload.
		/// </summary>
		internal bool ContainsRotated(Rectangle other, double angle)
		{
			Normalize();
			if (!DefaultColors.AreClose(angle, 0.0, 0.0001))
			{
				if (!IsPointInside(other.LLX, other.LLY))
				{
					return false;
				}
				double originX = other.LLX;
				double originY = other.LLY;
				// The corner opposite the origin: offset (Width, Height) rotated by angle.
				double x = originX + other.Width * Math.Cos(angle) - other.Height * Math.Sin(angle);
				double y = originY + other.Width * Math.Sin(angle) + other.Height * Math.Cos(angle);
				if (!IsPointInside(x, y))
				{
					return false;
				}
				// The corner at offset (Width, 0) rotated by angle.
				x = originX + other.Width * Math.Cos(angle);
				y = originY + other.Width * Math.Sin(angle);
				if (!IsPointInside(x, y))
				{
					return false;
				}
				// The corner at offset (0, Height) rotated by angle.
				x = originX - other.Height * Math.Sin(angle);
				y = originY + other.Height * Math.Cos(angle);
				if (!IsPointInside(x, y))
				{
					return false;
				}
				return true;
			}
			return ContainsRotated(other);
		}

		/// <summary>
		/// Requires all four corners inside under IsPointInside and does not normalize this
		/// rectangle first.
		/// </summary>
		internal bool ContainsRotated(Rectangle other)
		{
			if (IsPointInside(other.URX, other.URY)
				&& IsPointInside(other.URX, other.LLY)
				&& IsPointInside(other.LLX, other.URY))
			{
				return IsPointInside(other.LLX, other.LLY);
			}
			return false;
		}

		/// <summary>
		/// Half-open test: left and bottom edges count as inside, right and top do not, so a
		/// rectangle identical to this one fails because its upper-right corner lies on the
		/// excluded edge.
		/// </summary>
		private bool IsPointInside(double x, double y)
		{
			if (x >= LLX
				&& x < URX
				&& y >= LLY)
			{
				return y < URY;
			}
			return false;
		}

		/// <summary>
		/// Only 90 and 270 change anything, by swapping x with y for both corners; no normalization
		/// follows.
		/// </summary>
		public void Rotate(Pdf.Rotation angle)
		{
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
		/// Accepts degrees from 0 to 360 inclusive; the center is rounded to two decimals and every
		/// corner is rounded to two decimals after rotation. Corners are not reordered, so angle 0
		/// on (0,0,4,2) gives (4,0,0,2), while Width and Height still report 4 and 2.
		/// </summary>
		public void Rotate(Int32 angle)
		{
			if (angle < 0 || angle > 360)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(1814251623), StringTable.GetString(1814251626));
			}
			Double radAngle = angle * Math.PI / 180;
			Double _height, _width;
			Double centerX = Math.Round((llx + urx) / 2, 2);
			Double centerY = Math.Round((lly + ury) / 2, 2);
			_height = Height;
			_width = Width;

			llx = Math.Round(centerX + _width / 2 * Math.Cos(radAngle) + _height / 2 * Math.Sin(radAngle), 2);
			lly = Math.Round(centerY - _height / 2 * Math.Cos(radAngle) + _width / 2 * Math.Sin(radAngle), 2);
			urx = Math.Round(centerX - _width / 2 * Math.Cos(radAngle) - _height / 2 * Math.Sin(radAngle), 2);
			ury = Math.Round(centerY + _height / 2 * Math.Cos(radAngle) - _width / 2 * Math.Sin(radAngle), 2);
		}

		/// <summary>
		/// Goes through the validating constructor, so reversed corners left by setters throw
		/// ArgumentException, and the copy is never flagged empty.
		/// </summary>
		public object Clone()
		{
			return new Rectangle(LLX, LLY, URX, URY, false);
		}

		/// <summary>
		/// Corner order is lower-left, upper-left, upper-right, lower-right.
		/// </summary>
		public Point[] ToPoints()
		{
			Point[] list = new Point[4];
			list[0] = new Point(LLX, LLY);
			list[1] = new Point(LLX, URY);
			list[2] = new Point(URX, URY);
			list[3] = new Point(URX, LLY);
			return list;
		}

		/// <summary>
		/// Uses only the first non-null collection, reading its four values as two corners and
		/// ordering them; a null-only or empty array gives Trivial.
		/// </summary>
		internal static Rectangle BoundingOf(IDoubleCollection[] a)
		{
			IDoubleCollection first = null;
			IDoubleCollection[] array = a;
			foreach (IDoubleCollection item in array)
			{
				if (item != null)
				{
					first = item;
					break;
				}
			}
			if (first == null)
			{
				return Trivial;
			}
			double x1 = first.GetFirst();
			double y1 = first.GetSecond();
			double x2 = first.GetThird();
			double y2 = first.GetFourth();
			return new Rectangle(
				Math.Min(x1, x2),
				Math.Min(y1, y2),
				Math.Max(x1, x2),
				Math.Max(y1, y2),
				false);
        }

        /// <summary>
        /// Starts from the first point as a zero-size rectangle and widens each bound as later
        /// points fall outside; an empty array gives Trivial.
        /// </summary>
        internal static Rectangle FromPoints(Point[] a)
        {
            if (a.Length == 0)
            {
                return Trivial;
            }

            Rectangle list = new Rectangle(a[0].X, a[0].Y, a[0].X, a[0].Y, false);
            for (int i = 1; i < a.Length; i++)
            {
                if (a[i].X < list.LLX)
                {
                    list.LLX = a[i].X;
                }
                if (a[i].X > list.URX)
                {
                    list.URX = a[i].X;
                }
                if (a[i].Y < list.LLY)
                {
                    list.LLY = a[i].Y;
                }
                if (a[i].Y > list.URY)
                {
                    list.URY = a[i].Y;
                }
            }
            return list;
        }

        internal double Area()
        {
            return Width * Height;
        }

        public void MoveBy(double dx, double dy)
        {
            llx += dx;
            lly += dy;
            urx += dx;
            ury += dy;
        }

        /// <summary>
        /// Limits each coordinate to the range -32768 to 32767 through Clamp.
        /// </summary>
        internal void ClampCoordinates()
        {
            llx = Clamp(llx);
            lly = Clamp(lly);
            urx = Clamp(urx);
            ury = Clamp(ury);
        }

        private double Clamp(double value)
        {
            if (value < -32768.0)
            {
                return -32768.0;
            }
            if (value > 32767.0)
            {
                return 32767.0;
            }
            return value;
        }

        /// <summary>
        /// Treats angle as degrees and rotates the four corners about the center, returning the
        /// axis-aligned box around them; (0,0,4,2) at 90 gives (1,-1,3,3), up to floating-point
        /// rounding.
        /// </summary>
        internal Rectangle GetRotatedBounds(double angle)
        {
            RotationState state = default;
            state.Radians = angle * Math.PI / 180.0;
            state.RotationCenter = this.Center();
            double num = this.Width;
            double num2 = this.Height;
            // Seeding with the extreme doubles lets the first corner replace all four bounds.
            state.MinX = double.MaxValue;
            state.MinY = double.MaxValue;
            state.MaxX = double.MinValue;
            state.MaxY = double.MinValue;
            AccumulateRotatedCorner(0.0 - num / 2.0, 0.0 - num2 / 2.0, ref state);
            AccumulateRotatedCorner(num / 2.0, 0.0 - num2 / 2.0, ref state);
            AccumulateRotatedCorner(num / 2.0, num2 / 2.0, ref state);
            AccumulateRotatedCorner(0.0 - num / 2.0, num2 / 2.0, ref state);
            return new Rectangle(state.MinX, state.MinY, state.MaxX, state.MaxY, false);
        }

        /// <summary>
        /// A and B are the corner's offset from the rotation center; the offset is rotated, moved
        /// back to the center, and then widens the running bounds.
        /// </summary>
        private static void AccumulateRotatedCorner(double A, double B, ref RotationState state)
        {
            double num = A * Math.Cos(state.Radians) - B * Math.Sin(state.Radians);
            double num2 = A * Math.Sin(state.Radians) + B * Math.Cos(state.Radians);
            double num3 = state.RotationCenter.X + num;
            double num4 = state.RotationCenter.Y + num2;
            state.MinX = Math.Min(state.MinX, num3);
            state.MinY = Math.Min(state.MinY, num4);
            state.MaxX = Math.Max(state.MaxX, num3);
            state.MaxY = Math.Max(state.MaxY, num4);
        }

        /// <summary>
        /// Carries the angle, center and running bounds through the four AccumulateRotatedCorner
        /// calls, which all update it by ref.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct RotationState
        {
            public double Radians;

            public Point RotationCenter;

            public double MinX;

            public double MinY;

            public double MaxX;

            public double MaxY;
        }
	}
}
