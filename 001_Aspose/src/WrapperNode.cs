/*
 * Wraps another ShapeVisitor, copies its bsna and bsnb values, returns it from Inner, and lets
 * each drawable write itself through this wrapper.
 */
using System.Runtime.CompilerServices;

internal sealed class WrapperNode : ShapeVisitor
{
	private ShapeVisitor inner;

	public WrapperNode(ShapeVisitor s)
		: base(s.bsne())
	{
		inner = s;
		bsna = inner.bsna;
		bsnb = inner.bsnb;
	}

	public override void Accept(IDrawable2 drawable)
	{
		drawable.WriteTo(this);
	}

	[SpecialName]
	public override ShapeVisitor Inner()
	{
		return inner;
	}
}
