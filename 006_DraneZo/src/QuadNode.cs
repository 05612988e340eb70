/*
 * Serializable element with four ElementBase5 slots, each behind a plain getter and setter with no
 * checks, so any slot may be null. Accept passes the node to the visitor's VisitEvent.
 */
using System;
using System.Diagnostics;

[Serializable]
internal sealed class QuadNode : ElementBase5, IStyleHolder
{
	private ElementBase5 style;

	private ElementBase5 rightChild;

	private ElementBase5 topChild;

	private ElementBase5 hoverStyle;

	public ElementBase5 GetStyle()
	{
		return this.style;
	}

	public void SetStyle(ElementBase5 value)
	{
		this.style = value;
	}

	public ElementBase5 GetRightChild()
	{
		return this.rightChild;
	}

	public void SetRightChild(ElementBase5 value)
	{
		this.rightChild = value;
	}

	public ElementBase5 GetTopChild()
	{
		return this.topChild;
	}

	public void SetTopChild(ElementBase5 value)
	{
		this.topChild = value;
	}

	public ElementBase5 GetHoverStyle()
	{
		return this.hoverStyle;
	}

	public void SetHoverStyle(ElementBase5 value)
	{
		this.hoverStyle = value;
	}

	[DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitEvent(this);
	}
}
