/*
 * Wraps another ContentWriter4 and shifts coordinates by the frame's bounds origin before passing
 * each element on to the base writer. Points are changed in place on the element itself, so
 * handing the same element through twice shifts it twice.
 */
using System.Drawing;

internal sealed class OffsetTransform : ContentWriter4
{
	private readonly TextElement3 frame;

	public OffsetTransform(ContentWriter4 writer, TextElement3 frame)
		: base(writer)
	{
		this.frame = frame;
	}

	public override void TransformPath(BitmapElement element)
	{
		element.crsv()[0] = new PointF(element.crsv()[0].X + frame.GetBounds().X, element.crsv()[0].Y + frame.GetBounds().Y);
		element.crsv()[1] = new PointF(element.crsv()[1].X + frame.GetBounds().X, element.crsv()[1].Y + frame.GetBounds().Y);
		// The first two points are always shifted; points 2 and 3 are shifted only when the list
		// holds more than two.
		if (element.crsv().Count > 2)
		{
			element.crsv()[2] = new PointF(element.crsv()[2].X + frame.GetBounds().X, element.crsv()[2].Y + frame.GetBounds().Y);
			element.crsv()[3] = new PointF(element.crsv()[3].X + frame.GetBounds().X, element.crsv()[3].Y + frame.GetBounds().Y);
		}
		base.TransformPath(element);
	}

	public override void TransformPoint(TextElement element)
	{
		// With the frame at (10,20), the point (3,4) becomes (13,24).
		element.cifr(new PointF(frame.GetBounds().X + element.cifq().X, frame.GetBounds().Y + element.cifq().Y));
		base.TransformPoint(element);
	}
}
