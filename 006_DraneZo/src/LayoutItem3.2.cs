/*
 * Abstract layout node that enumerates its own positioned items and keeps a parent link, a
 * location and a rotation. Subclasses supply bounds, text, font and measurements; the base derives
 * a center and an anchored point from the bounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

internal abstract class LayoutItem3 : IEnumerable<PositionedItem>, IEnumerable, IEnumerator<PositionedItem>, IDisposable, IEnumerator
{
	/// <summary>
	/// Parent in the layout tree; GetOwner, GetOwnerNode and both setters all read and write this
	/// one field.
	/// </summary>
	private LayoutItem3 owner;

	private PointF location;

	private float rotation;

	IEnumerator IEnumerable.GetEnumerator()
	{
		// Non-generic enumeration hands off to the generic GetEnumerator.
		return GetEnumerator();
	}

	public abstract IEnumerator<PositionedItem> GetEnumerator();

	public abstract bool MoveNext();

	public abstract PositionedItem Current { get; }

	object IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}

	public virtual void Dispose()
	{
	}

	public abstract void Reset();

	internal virtual void __nf846bace8e93ded56abe7298()
	{
		// Each call walks up the owner chain until a node without an owner is reached, so
		// overrides can act at every level.
		if (owner != null)
		{
			owner.__nf846bace8e93ded56abe7298();
		}
	}

	internal PointF GetLocation()
	{
		return location;
	}

	internal void SetLocation(PointF value)
	{
		location = value;
	}

	internal float GetRotation()
	{
		return rotation;
	}

	internal void SetRotation(float value)
	{
		rotation = value;
	}

	internal PointF GetCenter()
	{
		// Example: bounds at (10, 20) sized 100 by 40 give a center of (60, 40).
		return new PointF(GetBounds2().Width / 2f + GetBounds2().X, GetBounds2().Height / 2f + GetBounds2().Y);
	}

	internal abstract PointF __n06b793584f3feab7cd190933();

	internal abstract void SetPosition(PointF position);

	internal LayoutItem3 GetOwnerNode()
	{
		return owner;
	}

	internal void SetOwnerNode(LayoutItem3 value)
	{
		owner = value;
	}

	internal abstract RectangleF GetBounds2();

	internal abstract string GetLabel();

	internal abstract float GetWidth();

	internal abstract PointF GetOffset();

	internal abstract float __n9f38effce59a74136c93efcb();

	internal LayoutItem3 GetOwner()
	{
		return owner;
	}

	internal void SetOwner(LayoutItem3 value)
	{
		owner = value;
	}

	internal PointF GetAnchoredPoint(PointF point, float angle)
	{
		// The global flag picks which bounds value is subtracted from X. Example: point (50, 30)
		// with bounds at (10, 20) gives (40, 10).
		if (AppContext.epxd().epwz().dkmx() == BooleanFlag.True)
		{
			return new PointF(point.X - GetBounds2().Left, point.Y - GetAnchorSize().Height);
		}
		return new PointF(point.X - GetAnchorSize().Width, point.Y - GetAnchorSize().Height);
	}

	/// <summary>
	/// The bounds origin, returned as a size so it can be subtracted from a point.
	/// </summary>
	private SizeF GetAnchorSize()
	{
		return new SizeF(GetBounds2().X, GetBounds2().Y);
	}

	internal virtual void Invalidate()
	{
	}

	public virtual ShapeGroup2 GetLayoutInfo()
	{
		return null;
	}

	public virtual ScriptTextBlock GetStyleInfo()
	{
		return null;
	}

	internal abstract ElementKind2 GetFont();

	public virtual bool IsFlagged()
	{
		return false;
	}

	internal abstract string GetText();

	internal abstract void Render(ResizableBox box);

	internal abstract float GetSpacing();

	internal abstract bool IsVisible();

	internal abstract bool IsEnabled();

	internal abstract float GetMeasure();
}
