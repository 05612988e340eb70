/*
 * Base for elements with a location, size and padding. Subclasses provide their output through
 * GetChildren, and Draw first positions the element and then adds those children to a target.
 * GetBounds is built from the virtual getters, so overrides of location, size or padding change it
 * too.
 */
using System.Drawing;

internal abstract class DrawableElement : LayoutElementBase
{
	private PointF _location = PointF.Empty;

	private SizeF _size = SizeF.Empty;

	private Orientation2 _padding;

	public abstract Node5[] GetChildren();

	protected DrawableElement()
	{
	}

	public virtual PointF GetLocation()
	{
		return _location;
	}

	public virtual void SetLocation2(PointF location)
	{
		_location = location;
	}

	public virtual SizeF GetSize()
	{
		return _size;
	}

	public virtual Orientation2 GetPadding()
	{
		return _padding;
	}

	public virtual void SetPadding(Orientation2 padding)
	{
		_padding = padding;
	}

	public virtual RectangleF GetBounds()
	{
		PointF pointF = GetLocation();
		// Example: location (10,20), size 100x50 and padding left 5, top 2, right 5, bottom 3 give
		// the rectangle (15,22,90,45); padding wider than the size gives a negative width.
		return new RectangleF(pointF.X + GetPadding().Left, pointF.Y + GetPadding().Top, GetSize().Width - GetPadding().Left - GetPadding().Right, GetSize().Height - GetPadding().Top - GetPadding().Bottom);
	}

	public virtual void SetLocation(PointF location)
	{
		_location = location;
	}

	public void SetLocation(float x, float y)
	{
		SetLocation(new PointF(x, y));
	}

	/// <summary>
	/// Both moves go through the virtual SetLocation(PointF), so an override sees every move.
	/// </summary>
	public void MoveVertical(float offset)
	{
		PointF pointF = GetLocation();
		SetLocation(pointF.X, pointF.Y + offset);
	}

	public void MoveHorizontal(float offset)
	{
		PointF pointF = GetLocation();
		SetLocation(pointF.X + offset, pointF.Y);
	}

	public virtual void Draw(SizedItem target, PointF location)
	{
		SetLocation(location);
		target.AddChildren(GetChildren());
	}

	public void Draw(SizedItem target, float x, float y)
	{
		Draw(target, new PointF(x, y));
	}
}
