/// <summary>
/// Base for painting a drawing element at a screen point, with three float offsets.
/// </summary>
abstract class ShapeRenderer8
{
	internal float OffsetX;
	internal float OffsetY;
	internal float OffsetZ;

	[BoolFlag(true)]
	public abstract void Paint(DrawingElement drawBox, System.Drawing.PointF screenPoint);
}
