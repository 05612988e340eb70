/// <summary>
/// Integer rectangle with a top-left corner X, Y and Width and Height, carrying point, size and
/// rectangle arithmetic. Its containment tests treat the right and bottom edges as outside.
/// Intersect and Union return new instances, while ExtendTo, ExpandToInclude, Inflate and Offset
/// change this one in place.
/// </summary>
internal class ItemArgs
{
	public int X;

	public int Y;

	public int Height;

	public int Width;

	public ItemArgs()
	{
		X = 0;
		Y = 0;
		Height = 0;
		Width = 0;
	}

	public ItemArgs(System.Drawing.Size _size)
	{
		X = 0;
		Y = 0;
		Width = _size.Width;
		Height = _size.Height;
	}

	public ItemArgs(System.Drawing.Point _pt)
	{
		X = _pt.X;
		Y = _pt.Y;
		Height = 0;
		Width = 0;
	}

	public ItemArgs(ItemArgs r)
	{
		X = r.X;
		Y = r.Y;
		Height = r.Height;
		Width = r.Width;
	}

	public ItemArgs(System.Drawing.Point _offset, System.Drawing.Size _size)
	{
		X = _offset.X;
		Y = _offset.Y;
		Width = _size.Width;
		Height = _size.Height;
	}

	public ItemArgs(int _width, int _height)
	{
		Y = 0;
		X = 0;
		Width = _width;
		Height = _height;
	}

	public ItemArgs(int _x, int _y, int _width, int _height)
	{
		X = _x;
		Y = _y;
		Width = _width;
		Height = _height;
	}

	public virtual double GetWidth()
	{
		return Width;
	}

	public virtual double GetX()
	{
		return X;
	}

	public virtual double GetY()
	{
		return Y;
	}

	public virtual void ExtendTo(System.Drawing.Point p)
	{
		ExtendTo(p.X, p.Y);
	}

	public virtual bool Contains(System.Drawing.Point p)
	{
		return Contains(p.X, p.Y);
	}

	public virtual bool Contains(ItemArgs rect)
	{
		return Contains(rect.X, rect.Y, rect.Width, rect.Height);
	}

	public virtual bool Contains(int x, int y)
	{
		return Contains2(x, y);
	}

	public virtual ItemArgs Clone()
	{
		return new ItemArgs(X, Y, Width, Height);
	}

	public override int GetHashCode()
	{
		// Each field is shifted into a different byte position. Larger values overlap neighbouring
		// fields, so equal hashes do not imply equal rectangles.
		return (X << 24) + (Y << 16) + (Width << 8) + Height;
	}

	public virtual double GetHeight()
	{
		return Height;
	}

	public virtual System.Drawing.Point ToPoint()
	{
		return new System.Drawing.Point(X, Y);
	}

	public virtual System.Drawing.Size ToSize()
	{
		return new System.Drawing.Size(Width, Height);
	}

	/// <summary>
	/// In-place form of Union, e.g. (0,0,10,10) with (5,5,10,10) becomes (0,0,15,15).
	/// </summary>
	public virtual void ExpandToInclude(ItemArgs r)
	{
		int left = System.Math.Min(X, r.X);
		int right = System.Math.Max(X + Width, r.X + r.Width);
		X = left;
		Width = right - left;
		int top = System.Math.Min(Y, r.Y);
		int bottom = System.Math.Max(Y + Height, r.Y + r.Height);
		Y = top;
		Height = bottom - top;
	}

	/// <summary>
	/// Grows the rectangle just enough to reach the point. With X=10 and Width=5, x=3 gives X=3 and
	/// Width=12, while x=20 gives Width=10 and keeps X.
	/// </summary>
	public virtual void ExtendTo(int x, int y)
	{
		if (X > x)
		{
			Width += X - x;
			X = x;
		}
		else if (X + Width < x)
		{
			Width = x - X;
		}
		if (Y > y)
		{
			Height += Y - y;
			Y = y;
		}
		else if (Y + Height < y)
		{
			Height = y - Y;
		}
	}

	/// <summary>
	/// Zero width or height is never contained. Otherwise the given rectangle must lie fully
	/// inside, and touching the right or bottom edge still counts as inside.
	/// </summary>
	public virtual bool Contains(int x, int y, int width, int height)
	{
		if (width == 0 || height == 0)
		{
			return false;
		}
		if (X > x)
		{
			return false;
		}
		if (x + width <= X + Width)
		{
			// Vertical check: the top must not be above Y and the bottom must not pass Y + Height.
			return Y <= y && !(y + height > Y + Height);
		}
		return false;
	}

	public override bool Equals(object o)
	{
		ItemArgs other = o as ItemArgs;
		if (other == null)
		{
			return false;
		}
		// Fields are compared by value. A subclass instance with the same fields is equal too.
		return X == other.X && Y == other.Y && (Width == other.Width && Height == other.Height);
	}

	/// <summary>
	/// Grows by dx on the left and on the right, so Width changes by 2 * dx. Negative values shrink
	/// the rectangle.
	/// </summary>
	public virtual void Inflate(int dx, int dy)
	{
		X -= dx;
		Width += 2 * dx;
		Y -= dy;
		Height += 2 * dy;
	}

	/// <summary>
	/// Half-open test: x is inside from X up to X + Width - 1. For X=0 and Width=10, x=10 is
	/// outside.
	/// </summary>
	public virtual bool Contains2(int x, int y)
	{
		if (x < X)
		{
			return false;
		}
		if (y < Y)
		{
			return false;
		}
		if (x - X < Width)
		{
			return y - Y < Height;
		}
		return false;
	}

	/// <summary>
	/// Clips the edges to the overlap without clamping. Disjoint rectangles yield a negative width
	/// or height, which IsEmpty reports as empty.
	/// </summary>
	public virtual ItemArgs Intersect(ItemArgs rect)
	{
		int num = X;
		int num2 = Y;
		int num3 = X + Width;
		int num4 = Y + Height;
		if (rect.X > num)
		{
			num = rect.X;
		}
		if (rect.X + rect.Width < num3)
		{
			num3 = rect.X + rect.Width;
		}
		if (rect.Y > num2)
		{
			num2 = rect.Y;
		}
		if (rect.Y + rect.Height < num4)
		{
			num4 = rect.Y + rect.Height;
		}
		return new ItemArgs(num, num2, num3 - num, num4 - num2);
	}

	/// <summary>
	/// Rectangles that only share an edge do not intersect, since each test uses &lt;= or &gt;=.
	/// </summary>
	public virtual bool IntersectsWith(ItemArgs r)
	{
		if (r.X + r.Width <= X)
		{
			return false;
		}
		if (r.X >= X + Width)
		{
			return false;
		}
		if (r.Y + r.Height <= Y)
		{
			return false;
		}
		if (r.Y >= Y + Height)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Negative sizes, such as a disjoint Intersect result, also count as empty.
	/// </summary>
	public virtual bool IsEmpty()
	{
		return Width <= 0 || Height <= 0;
	}

	public virtual void SetLocation(int x, int y)
	{
		X = x;
		Y = y;
	}

	public virtual void SetBounds(int _x, int _y, int _width, int _height)
	{
		X = _x;
		Y = _y;
		Width = _width;
		Height = _height;
	}

	public virtual void SetSize(int _width, int _height)
	{
		Width = _width;
		Height = _height;
	}

	public virtual void CopyFrom(ItemArgs _rect)
	{
		X = _rect.X;
		Y = _rect.Y;
		Width = _rect.Width;
		Height = _rect.Height;
	}

	public virtual void Assign(int _x, int _y, int _width, int _height)
	{
		X = _x;
		Y = _y;
		Width = _width;
		Height = _height;
	}

	public virtual void SetLocation(System.Drawing.Point _pt)
	{
		X = _pt.X;
		Y = _pt.Y;
	}

	public virtual void SetLocation2(int _x, int _y)
	{
		X = _x;
		Y = _y;
	}

	/// <summary>
	/// Convert.ToInt32 rounds halves to even (2.5 becomes 2) and throws OverflowException for
	/// values out of int range.
	/// </summary>
	public virtual void SetBoundsRounded(double xD, double yD, double widthD, double heightD)
	{
		X = System.Convert.ToInt32(xD);
		Y = System.Convert.ToInt32(yD);
		Width = System.Convert.ToInt32(widthD);
		Height = System.Convert.ToInt32(heightD);
	}

	public virtual void SetSize(System.Drawing.Size _size)
	{
		Width = _size.Width;
		Height = _size.Height;
	}

	public virtual void SetSize2(int _width, int _height)
	{
		Width = _width;
		Height = _height;
	}

	public virtual void Offset(int _dx, int _dy)
	{
		X += _dx;
		Y += _dy;
	}

	/// <summary>
	/// Smallest rectangle covering both, e.g. (0,0,2,2) and (5,5,1,1) give (0,0,6,6).
	/// </summary>
	public virtual ItemArgs Union(ItemArgs rect)
	{
		int num = X;
		int num2 = Y;
		int num3 = X + Width;
		int num4 = Y + Height;
		if (num > rect.X)
		{
			num = rect.X;
		}
		if (num3 < rect.X + rect.Width)
		{
			num3 = rect.X + rect.Width;
		}
		if (num2 > rect.Y)
		{
			num2 = rect.Y;
		}
		if (num4 < rect.Y + rect.Height)
		{
			num4 = rect.Y + rect.Height;
		}
		return new ItemArgs(num, num2, num3 - num, num4 - num2);
	}
}
