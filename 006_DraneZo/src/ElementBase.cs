/*
 * Abstract base for a placed element that keeps an owner, a PointF position, angle, scale, style
 * and four flags, each behind a virtual getter and setter that store values without checks.
 * Subclasses supply CreateStyle, but the base never calls it, so Style stays null until SetStyle
 * is used.
 */
using System.Drawing;

internal abstract class ElementBase
{
	public abstract ColorValue CreateStyle();

	public ElementBase(ElementKind8 owner)
	{
		this.ResetPosition();
		this.Owner = owner;
	}

	private void ResetPosition()
	{
		this.Position = new PointF(0f, 0f);
	}

	public virtual ElementKind8 GetOwner()
	{
		return this.Owner;
	}

	public virtual void SetOwner(ElementKind8 owner)
	{
		this.Owner = owner;
	}

	public virtual PointF GetPosition()
	{
		return this.Position;
	}

	public virtual void SetPosition(PointF position)
	{
		this.Position = position;
	}

	public virtual float GetScale()
	{
		return this.Scale;
	}

	public virtual void SetScale(float scale)
	{
		this.Scale = scale;
	}

	public virtual ColorValue GetStyle()
	{
		return this.Style;
	}

	public virtual void SetStyle(ColorValue style)
	{
		this.Style = style;
	}

	public virtual bool GetSelected()
	{
		return this.Selected;
	}

	public virtual void SetSelected(bool selected)
	{
		this.Selected = selected;
	}

	public virtual bool GetLocked()
	{
		return this.Locked;
	}

	public virtual void SetLocked(bool locked)
	{
		this.Locked = locked;
	}

	public virtual bool GetHidden()
	{
		return this.Hidden;
	}

	public virtual void SetHidden(bool hidden)
	{
		this.Hidden = hidden;
	}

	public virtual bool GetDirty()
	{
		return this.Dirty;
	}

	public virtual void SetDirty(bool dirty)
	{
		this.Dirty = dirty;
	}

	public virtual float GetAngle()
	{
		return this.Angle;
	}

	public virtual void SetAngle(float angle)
	{
		this.Angle = angle;
	}

	internal ElementKind8 Owner;

	internal PointF Position;

	internal float Angle;

	/// <summary>
	/// Scale starts at 0.1 rather than 1, while Angle starts at 0 and Position is set to the origin
	/// by the constructor.
	/// </summary>
	internal float Scale = 0.1f;

	internal ColorValue Style;

	internal bool Selected;

	internal bool Locked;

	internal bool Hidden;

	internal bool Dirty;
}
