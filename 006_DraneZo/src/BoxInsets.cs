/*
 * Holds four edge insets as Scalar values and shrinks a rectangle by them, reading each inset as a
 * fraction of the rectangle's width or height rather than as a distance. Equality and hashing
 * compare the four Scalars through their own Equals and GetHashCode, so two instances match only
 * when every edge matches. The getters and setters expose the stored Scalar references directly,
 * and Clone is built on them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


internal sealed class BoxInsets
{
	/// <summary>
	/// Setters and the Scalar constructor store whatever they are given, including null, which
	/// GetHashCode counts as zero.
	/// </summary>
	private Scalar _bottom;
	private Scalar _left;
	private Scalar _right;
	private Scalar _top;

	public BoxInsets()
	{
		_bottom = new Scalar();
		_left = new Scalar();
		_right = new Scalar();
		_top = new Scalar();
	}

	public BoxInsets(double left, double top, double right, double bottom)
	{
		_bottom = Scalar.FromValue(bottom);
		_left = Scalar.FromValue(left);
		_right = Scalar.FromValue(right);
		_top = Scalar.FromValue(top);
	}

	public BoxInsets(Scalar left, Scalar top, Scalar right, Scalar bottom)
	{
		_bottom = bottom;
		_left = left;
		_right = right;
		_top = top;
	}

	public bool IsEqualTo(BoxInsets other)
	{
		if (ReferenceEquals(other, null)) return false;
		if (ReferenceEquals(this, other)) return true;
		return object.Equals(other._bottom, _bottom) && object.Equals(other._left, _left) && object.Equals(other._right, _right) && object.Equals(other._top, _top);
	}

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(null, obj)) return false;
		if (ReferenceEquals(this, obj)) return true;
		// The exact-type check means an object of any other type never compares equal, even if it
		// carries matching edges.
		return obj.GetType() == typeof(BoxInsets) && IsEqualTo((BoxInsets)obj);
	}

	public override int GetHashCode()
	{
		unchecked
		{
            // Folds the four hashes in a fixed order (bottom, left, right, top), multiplying by
            // 397 between steps; unchecked lets the products wrap instead of throwing.
            return (((_bottom != null ? _bottom.GetHashCode() : 0) * 397 ^ (_left != null ? _left.GetHashCode() : 0)) * 397 ^ (_right != null ? _right.GetHashCode() : 0)) * 397 ^ (_top != null ? _top.GetHashCode() : 0);
        }
	}

	public BoxInsets Clone()
	{
		// The copy shares this instance's Scalar objects; only the BoxInsets that holds them is
		// new.
		var clone = new BoxInsets();
        clone.SetTop(GetTop());
        clone.SetBottom(GetBottom());
        clone.SetLeft(GetLeft());
        clone.SetRight(GetRight());
		return clone;
	}

	public RectangleF InsetRectangle(RectangleF input)
	{
		var width = input.Width;
		var height = input.Height;

		// Example: Left 10, Width 200 and a left inset of 0.1 give left = 10 + 200 * 0.1 = 30. If
		// the left and right insets add up to more than 1, right ends up below left and FromLTRB
		// returns a negative width.
		var left = (float)(input.Left + width * GetLeft().GetValue());
		var right = (float)(input.Right - width * GetRight().GetValue());
		var top = (float)(input.Top + height * GetTop().GetValue());
		var bottom = (float)(input.Bottom - height * GetBottom().GetValue());

		return RectangleF.FromLTRB(left, top, right, bottom);
	}

	public Scalar GetBottom()
	{
		return _bottom;
	}

	public void SetBottom(Scalar value)
	{
		_bottom = value;
	}

	public Scalar GetTop()
	{
		return _top;
	}

	public void SetTop(Scalar value)
	{
		_top = value;
	}

	public Scalar GetLeft()
	{
		return _left;
	}

	public void SetLeft(Scalar value)
	{
		_left = value;
	}

	public Scalar GetRight()
	{
		return _right;
	}

	public void SetRight(Scalar value)
	{
		_right = value;
	}
}
