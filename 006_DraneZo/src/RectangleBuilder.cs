/// <summary>
/// Sets the target's bounds to a rectangle at the cursor's start point, sized by end minus start,
/// so width or height can be negative.
/// </summary>
internal sealed class RectangleBuilder : PathOperationBase
{
	protected override void ComputeBounds()
	{
		var cursor = base.GetSource() as PathCursor;
		var point1 = cursor.GetStartPoint();
		var num1 = point1.X;
		var point2 = cursor.GetStartPoint();
		var num2 = point2.Y;
		var num3 = cursor.GetEndPoint().X - cursor.GetStartPoint().X;
		var num4 = cursor.GetEndPoint().Y - cursor.GetStartPoint().Y;
		var rectangleF = new System.Drawing.RectangleF(num1, num2, num3, num4);
		GetTarget().SetBounds(rectangleF);
	}
}
