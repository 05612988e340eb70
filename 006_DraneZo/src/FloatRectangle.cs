/// <summary>
/// A mutable value-type wrapper around System.Drawing.RectangleF that exposes its geometry through
/// getter and setter methods and through PointWrapper and FloatSize conversions. Because it is a
/// struct, setters and in-place operations such as Inflate, Offset and IntersectWith change only
/// the variable they are called on, never other copies. Static helpers such as InflateRect,
/// Intersect and Union return new instances and leave their arguments unchanged.
/// </summary>
internal struct FloatRectangle {
	private System.Drawing.RectangleF rect;

	internal FloatRectangle(System.Drawing.RectangleF rectangle)
	{
		rect = rectangle;
	}

	public FloatRectangle(float x, float y, float width, float height)
	{
		rect = new System.Drawing.RectangleF(x, y, width, height);
	}

	public FloatRectangle(PointWrapper location, FloatSize size)
	{
		rect = new System.Drawing.RectangleF(location.GetPoint(), size.ToSizeF());
	}

	/// <summary>
	/// All four fields are zero, so IsEmpty is true and the rectangle sits at the origin.
	/// </summary>
	public static readonly FloatRectangle Empty = new FloatRectangle(default(System.Drawing.RectangleF));

	internal System.Drawing.RectangleF ToRectangleF()
	{
		System.Drawing.RectangleF result = this.rect;
		return result;
	}

	public static FloatRectangle FromLTRB(float left, float top, float right, float bottom)
	{
		FloatRectangle result = new FloatRectangle(System.Drawing.RectangleF.FromLTRB(left, top, right, bottom));
		return result;
	}

	public PointWrapper GetLocation()
	{
		PointWrapper result = new PointWrapper(this.rect.Location);
		return result;
	}

	public void SetLocation(PointWrapper location)
	{
		rect.X = location.GetX();
		rect.Y = location.GetY();
	}

	public FloatSize GetSize()
	{
		float width = this.rect.Width;
		FloatSize result = new FloatSize(width, this.rect.Height);
		return result;
	}

	public void SetSize(FloatSize size)
	{
		rect.Width = size.GetWidth();
		rect.Height = size.GetHeight();
	}

	public float GetX()
	{
		float x = this.rect.X;
		return x;
	}

	public void SetX(float value)
	{
		rect.X = value;
	}

	public float GetY()
	{
		float y = this.rect.Y;
		return y;
	}

	public void SetY(float value)
	{
		rect.Y = value;
	}

	public float GetWidth()
	{
		float width = this.rect.Width;
		return width;
	}

	public void SetWidth(float value)
	{
		rect.Width = value;
	}

	public float GetHeight()
	{
		float height = this.rect.Height;
		return height;
	}

	public void SetHeight(float value)
	{
		rect.Height = value;
	}

	public float GetLeft()
	{
		float x = this.rect.X;
		return x;
	}

	public float GetTop()
	{
		float y = this.rect.Y;
		return y;
	}

	public float GetRight()
	{
		float x = this.rect.X;
		// For example, X 2 with Width 5 gives a Right of 7. A negative width gives a Right smaller
		// than Left.
		float result = x + this.rect.Width;
		return result;
	}

	public float GetBottom()
	{
		float y = this.rect.Y;
		float result = y + this.rect.Height;
		return result;
	}

	public bool IsEmpty()
	{
		// RectangleF reports empty when the width or height is zero or negative, even if the
		// location is non-zero.
		bool isEmpty = this.rect.IsEmpty;
		return isEmpty;
	}

	public override bool Equals(object obj)
	{
		if (obj is FloatRectangle)
		{
			FloatRectangle other = (FloatRectangle)obj;
			// Widening float to double is exact, so this matches operator ==. A NaN component
			// makes a rectangle unequal even to itself.
			if ((double)other.ToRectangleF().X == (double)rect.X && (double)other.ToRectangleF().Y == (double)rect.Y && (double)other.ToRectangleF().Width == (double)rect.Width)
			{
				return (double)other.ToRectangleF().Height == (double)rect.Height;
			}
		}
		return false;
	}

	public static bool operator ==(FloatRectangle left, FloatRectangle right)
	{
		return left.ToRectangleF() == right.ToRectangleF();
	}

	public static bool operator !=(FloatRectangle left, FloatRectangle right)
	{
		bool result = !(left == right);
		return result;
	}

	public object Clone()
	{
		// Returns a boxed copy. Changing the clone after unboxing does not affect this instance.
		object result = new FloatRectangle(rect);
		return result;
	}

	public bool ContainsPoint(float x, float y)
	{
		// The left and top edges are inclusive and the right and bottom edges exclusive. For
		// example, (0,0,10,10) contains (0,0) but not (10,5).
		bool result = rect.Contains(x, y);
		return result;
	}

	public bool ContainsFloatPoint(PointWrapper point)
	{
		return ContainsPoint(point.GetX(), point.GetY());
	}

	public bool ContainsRect(FloatRectangle other)
	{
		bool result = rect.Contains(other.ToRectangleF());
		return result;
	}

	public override int GetHashCode()
	{
		int result = rect.GetHashCode();
		return result;
	}

	public void Inflate(float x, float y)
	{
		// Grows each side outward, so width changes by 2x and height by 2y. For example,
		// (0,0,10,10) inflated by (1,2) becomes (-1,-2,12,14). Negative values shrink the
		// rectangle.
		rect.Inflate(x, y);
	}

	public void InflateBySize(FloatSize size)
	{
		Inflate(size.GetWidth(), size.GetHeight());
	}

	public static FloatRectangle InflateRect(FloatRectangle rectangle, float x, float y)
	{
		System.Drawing.RectangleF rectangleF = rectangle.ToRectangleF();
		FloatRectangle result = new FloatRectangle(System.Drawing.RectangleF.Inflate(rectangleF, x, y));
		return result;
	}

	public void IntersectWith(FloatRectangle other)
	{
		// If the rectangles do not overlap, this one becomes all zeros.
		rect.Intersect(other.ToRectangleF());
	}

	public static FloatRectangle Intersect(FloatRectangle first, FloatRectangle second)
	{
		return new FloatRectangle(System.Drawing.RectangleF.Intersect(first.ToRectangleF(), second.ToRectangleF()));
	}

	public bool IntersectsWith(FloatRectangle other)
	{
		bool result = rect.IntersectsWith(other.ToRectangleF());
		return result;
	}

	public static FloatRectangle Union(FloatRectangle first, FloatRectangle second)
	{
		// Returns the smallest rectangle that covers both, including any gap between them.
		return new FloatRectangle(System.Drawing.RectangleF.Union(first.ToRectangleF(), second.ToRectangleF()));
	}

	public void OffsetByPoint(PointWrapper point)
	{
		System.Drawing.PointF offset = point.GetPoint();
		Offset(offset.X, offset.Y);
	}

	public void Offset(float x, float y)
	{
		rect.Offset(x, y);
	}

	public override string ToString()
	{
		string result = this.rect.ToString();
		return result;
	}
}
