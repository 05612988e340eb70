/*
 * Path visitor holding a NamedValue2 target. Visit adds a segment from the builder's current point
 * to the target's point, then makes that point the current one.
 */
using System.Drawing;

internal sealed class ValueList5 : IRenderVisitor
{
	private NamedValue2 target;

	public ValueList5(NamedValue2 value)
	{
		target = value;
	}

	public void Visit(IPathBuilder builder, PathBuilder7 path)
	{
		PointF aCoord = builder.GetPointFor(target);
		path.AddSegment(builder.GetCurrentPoint(), aCoord);
		builder.SetCurrentPoint(aCoord);
	}

	internal NamedValue2 GetTarget()
	{
		return target;
	}

	internal void SetTarget(NamedValue2 value)
	{
		target = value;
	}
}
