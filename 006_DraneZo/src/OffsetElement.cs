/*
 * A block node that holds a FilterPrimitive, reads its children from it and keeps optional minimum
 * and maximum widths. It reports itself as animated and opaque, with Font kind 3. Every translate
 * overload ends in Translate2, which ignores both flags.
 */
using System;
using System.Collections.Generic;
using System.Collections;
internal sealed class OffsetElement : ElementNode5, BlockNode, IPropertySet, IDisposable, ILayoutState
{
	private FilterPrimitive matrix;

	private float? minWidth;

	private float? maxWidth;

	/// <summary>
	/// Starts from a clone of the source's style. The name and the widths are not taken from the
	/// source.
	/// </summary>
	public OffsetElement(IPropertySet source, FilterPrimitive matrix) : base(source.Style().Clone())
	{
		SetMatrix(matrix);
	}

	public OffsetElement(string name, NodeOptions context, FilterPrimitive matrix) : base(context)
	{
		Name(name);
		SetMatrix(matrix);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsAnimated()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsOpaque()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public FilterPrimitive GetMatrix()
	{
		return matrix;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetMatrix(FilterPrimitive value)
	{
		matrix = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override NodeKind8 Font()
	{
		return (NodeKind8)3;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float? GetMinWidth()
	{
		return minWidth;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetMinWidth(float? value)
	{
		minWidth = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float? GetMaxWidth()
	{
		return maxWidth;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetMaxWidth(float? value)
	{
		maxWidth = value;
	}

	protected override void Translate4(float dx, float dy)
	{
		Translate2(dx, dy, false, false);
	}

	protected override void Translate3(float dx, float dy, bool subdocs)
	{
		Translate2(dx, dy, subdocs, false);
	}

	protected override void Translate2(float dx, float dy, bool subdocs, bool topLevelOnly)
	{
		// The shift is skipped only when both offsets are zero. With dx 0 and dy 5, both positions
		// are rewritten, and the horizontal one gains 0.
		if (!(dx == 0f) || !(dy == 0f))
		{
			Horizontal(Horizontal() + (CssValue)dx);
			Vertical(Vertical() + (CssValue)dy);
		}
	}

	public override IEnumerable<IPropertySet> Children()
	{
		// Needs a matrix to be set, because the children are read from it on every call and are
		// not stored here.
		return GetMatrix().GetChildren();
	}
}
