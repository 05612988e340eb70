/*
 * Shape holding edge coordinates, a ColorValue named matrix and a list of dzp children, with both
 * shallow and deep copy paths. Clone shares the child objects with the copy, while DeepClone
 * replaces them with per-child copies. GetChildren exposes the live list, so edits made through it
 * change the shape itself.
 */
using System.Collections.Generic;

internal class StyledShape : yol
{
	internal float left;

	internal float top;

	internal float right;

	internal float bottom;

	internal ColorValue matrix;

	protected List<dzp> children;

	public StyledShape()
		: base(default(ytb))
	{
		Initialize();
	}

	private void Initialize()
	{
		matrix = new ColorValue(0, 0, 0);
		children = new List<dzp>();
	}

	public virtual float GetLeft()
	{
		return left;
	}

	public virtual void SetLeft(float value)
	{
		left = value;
	}

	public virtual float GetTop()
	{
		return top;
	}

	public virtual void SetTop(float value)
	{
		top = value;
	}

	public virtual ColorValue GetMatrix()
	{
		return matrix;
	}

	public virtual void SetMatrix(ColorValue value)
	{
		matrix = value;
	}

	internal virtual void CloneDeepInto(StyledShape target)
	{
		__na25afaf334bd754e55c31197(target);
		// The shallow copy has just appended shared references; they are cleared and replaced with
		// each child's own copy.
		target.children.Clear();
		for (int i = 0; i < children.Count; i++)
		{
			target.children.Add((dzp)children[i].__nfbf655b0a0bde0978f13ab1b());
		}
	}

	internal virtual void __na25afaf334bd754e55c31197(StyledShape target)
	{
		base.__na25afaf334bd754e55c31197(target);
		target.left = left;
		target.top = top;
		target.right = right;
		target.bottom = bottom;
		// When matrix is null, the target keeps whatever matrix it already had rather than
		// receiving null.
		if (matrix != null)
		{
			target.matrix = (ColorValue)matrix.Clone();
		}
		// Appends without clearing, so any children the target already held stay ahead of the
		// copied references.
		for (int i = 0; i < children.Count; i++)
		{
			target.children.Add(children[i]);
		}
	}

	public override object Clone()
	{
		StyledShape shape = new StyledShape();
		__na25afaf334bd754e55c31197(shape);
		return shape;
	}

	public virtual StyledShape DeepClone()
	{
		StyledShape shape = new StyledShape();
		CloneDeepInto(shape);
		return shape;
	}

	public virtual float GetRight()
	{
		return right;
	}

	public virtual void SetRight(float value)
	{
		right = value;
	}

	public virtual float GetBottom()
	{
		return bottom;
	}

	public virtual void SetBottom(float value)
	{
		bottom = value;
	}

	public IList<dzp> GetChildren()
	{
		return children;
	}

	public void SetChildren(IList<dzp> items)
	{
		// The existing list is refilled in place rather than swapped, so references obtained
		// earlier through GetChildren see the new items.
		children.Clear();
		foreach (dzp item in items)
		{
			children.Add(item);
		}
	}
}
