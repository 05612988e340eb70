/*
 * Mutable holder for four integer edges, a z-order, parent and child indices, and lock and
 * visibility flags, with a getter and a setter for each. Clone copies every field into a new
 * instance, and since all of them are value types the copy is fully independent.
 */
using System;
using System.Diagnostics;

internal sealed class LayoutMetrics2 : ICloneable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int left;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int top;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int right;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int bottom;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isLocked;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int zOrder;
	/// <summary>
	/// Parent and child indices start at -1 rather than 0, and a new instance starts visible and
	/// unlocked.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int parentIndex = -1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int childIndex = -1;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isVisible = true;
	public LayoutMetrics2()
	{
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public void SetIsLocked(bool e)
	{
		isLocked = e;
	}

	public int GetZOrder()
	{
		return zOrder;
	}

	public void SetZOrder(int e)
	{
		zOrder = e;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool e)
	{
		isVisible = e;
	}

	public int GetLeft()
	{
		return left;
	}

	public void SetLeft(int e)
	{
		left = e;
	}

	public int GetTop()
	{
		return top;
	}

	public void SetTop(int e)
	{
		top = e;
	}

	public int GetRight()
	{
		return right;
	}

	public void SetRight(int e)
	{
		right = e;
	}

	public int GetParentIndex()
	{
		return parentIndex;
	}

	public void SetParentIndex(int e)
	{
		parentIndex = e;
	}

	public int GetChildIndex()
	{
		return childIndex;
	}

	public void SetChildIndex(int e)
	{
		childIndex = e;
	}

	public int GetBottom()
	{
		return bottom;
	}

	public void SetBottom(int e)
	{
		bottom = e;
	}

	/// <summary>
	/// The copy is made field by field through the setters, so a field added to the class is not
	/// cloned unless a line is added here.
	/// </summary>
	public object Clone()
	{
		LayoutMetrics2 e = new LayoutMetrics2();
		e.SetLeft(GetLeft());
		e.SetTop(GetTop());
		e.SetRight(GetRight());
		e.SetParentIndex(GetParentIndex());
		e.SetChildIndex(GetChildIndex());
		e.SetBottom(GetBottom());
		e.SetIsVisible(GetIsVisible());
		e.SetIsLocked(GetIsLocked());
		e.SetZOrder(GetZOrder());
		return e;
	}
}
