/*
 * Represents a movable layout node that holds an enabled switch, a FilterPrimitive whose children
 * it reports as its own, and optional minimum and maximum widths, and that moves by adding offsets
 * to its Horizontal and Vertical values.
 */
using System;
using System.Collections.Generic;

internal sealed class MovableNode : ElementNode5, IPrintable, ILayoutState, IPropertySet, IDisposable
{
	private bool enabled;

	private FilterPrimitive matrix;

	private float? minWidth;

	private float? maxWidth;

	public MovableNode(string name, NodeOptions options, FilterPrimitive matrix)
		: base(options)
	{
		Name = name;
		SetMatrix(matrix);
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	protected override void Translate4(float x, float y)
	{
		Translate2(x, y, false, false);
	}

	protected override void Translate3(float x, float y, bool flag)
	{
		Translate2(x, y, flag, false);
	}

	/// <summary>
	/// Both overloads above forward here with false flags, and both flags are ignored. A zero
	/// offset on both axes returns before touching Horizontal or Vertical; any other offset adds x
	/// and y after converting each to CssValue.
	/// </summary>
	protected override void Translate2(float x, float y, bool flag, bool secondFlag)
	{
		if (x == 0f && y == 0f)
		{
			return;
		}
		Horizontal = Horizontal + (CssValue)x;
		Vertical = Vertical + (CssValue)y;
	}

	public override IEnumerable<IPropertySet> Children()
	{
		return GetMatrix().GetChildren();
	}

	public override bool IsReversed => true;

	public override bool IsClipped => true;

	public override bool IsOpaque => true;

	public FilterPrimitive GetMatrix()
	{
		return matrix;
	}

	public void SetMatrix(FilterPrimitive value)
	{
		matrix = value;
	}

	public override NodeKind8 Font => NodeKind8.Movable;

	public float? GetMinWidth()
	{
		return minWidth;
	}

	public void SetMinWidth(float? value)
	{
		minWidth = value;
	}

	public float? GetMaxWidth()
	{
		return maxWidth;
	}

	public void SetMaxWidth(float? value)
	{
		maxWidth = value;
	}
}
