#if !NET_4
#endif
using System.Drawing;
using DraneZo;


internal struct PointWrapper
{
	private PointF point;
	internal PointWrapper(PointF point)
	{
		this.point = point;
	}

	public PointWrapper(float x, float y)
	{
		this.point = new PointF(x, y);
	}

	public static readonly PointWrapper Empty = new PointWrapper(default(PointF));

	internal PointF GetPoint()
	{
		return this.point;
	}

	internal static PointF[] ToPointArray(PointWrapper[] wrappers)
	{
		PointF[] result = new PointF[wrappers.Length];
		for (int i = 0; i < wrappers.Length; i++)
		{
			result[i] = wrappers[i].GetPoint();
		}
		return result;
	}

	public bool IsEmpty()
	{
		return this.point.IsEmpty;
	}

	public float GetX()
	{
		return this.point.X;
	}

	public void SetX(float value)
	{
		this.point.X = value;
	}

	public float GetY()
	{
		return this.point.Y;
	}

	public void SetY(float value)
	{
		this.point.Y = value;
	}

	public static bool operator == (PointWrapper a, PointWrapper b)
	{
		return (double) a.point.X == (double) b.point.X && (double) a.point.Y == (double) b.point.Y;
	}

	public static bool operator != (PointWrapper a, PointWrapper b)
	{
		return !(a.point == b.point);
	}

	public object Clone()
	{
		return new PointWrapper(this.point);
	}

	public override bool Equals(object obj)
	{
		if (obj is PointWrapper)
		{
			PointWrapper other = (PointWrapper)obj;
			return other.point.X == this.point.X && other.point.Y == this.point.Y;
		}
		return false;
	}

	public override int GetHashCode()
	{
		return this.point.GetHashCode();
	}

	public override string ToString()
	{
		return this.point.ToString();
	}
}
