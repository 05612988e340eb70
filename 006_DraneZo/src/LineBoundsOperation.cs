/*
 * Turns the context's line segment into a rectangle spanning its start and end points and passes
 * it to the state's bcrw.
 */
using System.Drawing;

internal sealed class LineBoundsOperation : GuardedOperation
{
	protected override void Execute()
	{
		// The cast yields null when the context is not a LineSegment4, so the next line would then
		// throw.
		LineSegment4 segment = GetContext() as LineSegment4;
		float x = segment.Start().X;
		float y = segment.Start().Y;
		// Width and height are signed: an end left of or above the start gives negative values.
		float width = segment.End().X - segment.Start().X;
		float height = segment.End().Y - segment.Start().Y;
		RectangleF rectangleF = new RectangleF(x, y, width, height);
		GetState().bcrw(rectangleF);
	}
}
