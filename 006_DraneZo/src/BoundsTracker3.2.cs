/*
 * Builds a rectangle from the jig context's chvx and chvy points, sized by the difference between
 * them, and passes it to the current handler's clhr.
 */
using System.Drawing;

internal sealed class BoundsTracker3 : GuardedOperation
{
	protected override void Execute()
	{
		jig context = base.GetContext() as jig;
		PointF origin = context.chvx();
		PointF corner = context.chvx();
		jkd handler = base.GetCurrentHandler();
		RectangleF rectangle = new RectangleF(origin.X, corner.Y, context.chvy().X - context.chvx().X, context.chvy().Y - context.chvx().Y);
		handler.clhr(rectangle);
	}
}
