/*
 * Base visitor with an empty virtual method for each node kind. Paired Enter and Leave methods
 * bracket container nodes, and Visit methods handle single nodes. A subclass overrides only the
 * nodes it handles. Every callback carries SkipPort(true). ShouldVisitUrh is the one method that
 * returns a value, and by default it allows the visit.
 */
using System;

internal class NodeVisitor8 : IDisposable
{
	[SkipPort(true)]
	public virtual void EnterEos(SizedItem item)
	{
	}

	[SkipPort(true)]
	public virtual void LeaveEos(SizedItem item)
	{
	}

	[SkipPort(true)]
	public virtual void EnterRwd(StyledElement3 element)
	{
	}

	[SkipPort(true)]
	public virtual void LeaveRwd(StyledElement3 element)
	{
	}

	[SkipPort(true)]
	public virtual void VisitZkg(TextBlock2 block)
	{
	}

	[SkipPort(true)]
	public virtual void EnterAajf(GraphicsPath2 path)
	{
	}

	[SkipPort(true)]
	public virtual void LeaveAajf(GraphicsPath2 path)
	{
	}

	[SkipPort(true)]
	public virtual void EnterDwp(ClosedPath path)
	{
	}

	[SkipPort(true)]
	public virtual void LeaveDwp(ClosedPath path)
	{
	}

	[SkipPort(true)]
	public virtual void VisitUby(PointPath path)
	{
	}

	[SkipPort(true)]
	public virtual void VisitWzo(PathShape3 shape)
	{
	}

	[SkipPort(true)]
	public virtual void VisitHk(EditableImage image)
	{
	}

	[SkipPort(true)]
	public virtual void VisitPty(LabeledPoint point)
	{
	}

	[SkipPort(true)]
	public virtual void VisitVqw(PositionedLabel label)
	{
	}

	[SkipPort(true)]
	public virtual void VisitMzu(TextBlock block)
	{
	}

	[SkipPort(true)]
	public virtual void VisitWfc(TextLabel label)
	{
	}

	[SkipPort(true)]
	public virtual void VisitXhb(MultiLineLabel label)
	{
	}

	[SkipPort(true)]
	public virtual void VisitVem(VisitorAcceptor2 acceptor)
	{
	}

	[SkipPort(true)]
	public virtual void VisitYt(LabelShape2 shape)
	{
	}

	/// <summary>
	/// Returns true unless overridden; a subclass returns false here to decline an ElementNode6.
	/// </summary>
	[SkipPort(true)]
	public virtual bool ShouldVisitUrh(ElementNode6 node)
	{
		return true;
	}

	[SkipPort(true)]
	public virtual void LeaveUrh(ElementNode6 node)
	{
	}

	/// <summary>
	/// Empty here so that subclasses holding resources can override it, and callers can use the
	/// visitor in a using block.
	/// </summary>
	public virtual void Dispose()
	{
	}
}
