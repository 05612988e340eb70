/*
 * Holds a shape's second position and scale pairs, an origin value and a list of points, and
 * copies them into another instance at two depths. CopyStateTo copies the scalars, clones the
 * origin and appends the same point objects to the target's list. CopyChildrenTo runs that first,
 * then clears the target list and refills it with each point's GetDefault result. Clone takes the
 * shallow path and DeepClone the deep one, each on a fresh instance.
 */
using System.Collections.Generic;

internal class LayoutBox5 : ShapeBase4
{
	internal float positionX2;

	internal float positionY2;

	internal float scaleX2;

	internal float scaleY2;

	internal ColorValue8 origin;

	protected List<BoundsBase> points;

	public LayoutBox5()
		: base(default(Kind3))
	{
		InitializeFields();
	}

	private void InitializeFields()
	{
		origin = new ColorValue8(0, 0, 0);
		points = new List<BoundsBase>();
	}

	public virtual float GetPositionX2()
	{
		return positionX2;
	}

	public virtual void SetPositionX2(float f)
	{
		positionX2 = f;
	}

	public virtual float GetPositionY2()
	{
		return positionY2;
	}

	public virtual void SetPositionY2(float f)
	{
		positionY2 = f;
	}

	public virtual ColorValue8 GetOrigin()
	{
		return origin;
	}

	public virtual void SetOrigin(ColorValue8 value)
	{
		origin = value;
	}

	internal virtual void CopyChildrenTo(LayoutBox5 target)
	{
		CopyStateTo(target);
		// CopyStateTo has just appended shared point references, so this Clear is needed to leave
		// only the per-point copies rather than both sets.
		target.points.Clear();
		for (int i = 0; i < points.Count; i++)
		{
			target.points.Add((BoundsBase)points[i].GetDefault());
		}
	}

	internal virtual void CopyStateTo(LayoutBox5 target)
	{
		base.CopyTo(target);
		target.positionX2 = positionX2;
		target.positionY2 = positionY2;
		target.scaleX2 = scaleX2;
		target.scaleY2 = scaleY2;
		// A null origin is not copied, so the target keeps the origin it already had, which is
		// 0,0,0 for a freshly constructed instance.
		if (origin != null)
		{
			target.origin = (ColorValue8)origin.Clone();
		}
		// Points are appended, not replaced, so a target that already holds points keeps them and
		// gets these after them.
		for (int i = 0; i < points.Count; i++)
		{
			target.points.Add(points[i]);
		}
	}

	public override object Clone()
	{
		LayoutBox5 copy = new LayoutBox5();
		CopyStateTo(copy);
		return copy;
	}

	public virtual LayoutBox5 DeepClone()
	{
		LayoutBox5 copy = new LayoutBox5();
		CopyChildrenTo(copy);
		return copy;
	}

	public virtual float GetScaleX2()
	{
		return scaleX2;
	}

	public virtual void SetScaleX2(float f)
	{
		scaleX2 = f;
	}

	public virtual float GetScaleY2()
	{
		return scaleY2;
	}

	public virtual void SetScaleY2(float f)
	{
		scaleY2 = f;
	}

	public IList<BoundsBase> GetPoints()
	{
		return points;
	}

	public void SetPoints(IList<BoundsBase> values)
	{
		// The items are copied into this object's own list, so later changes to the caller's list
		// do not show here.
		points.Clear();
		foreach (BoundsBase value in values)
		{
			points.Add(value);
		}
	}
}
