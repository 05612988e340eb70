/// <summary>
/// A shape whose outline path is a single rectangle covering exactly the bounds it is given.
/// </summary>
internal sealed class RectangleShape2 : ShapeBase
{
	internal RectangleShape2(RenderContext c, float e, float g, ShapeRenderer2 i) : base(c, e, g, (ShapeObject)i)
	{
	}

	internal override System.Drawing.Drawing2D.GraphicsPath CreateRectanglePath(System.Drawing.RectangleF c)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
		graphicsPath.AddRectangle(c);
		return graphicsPath;
	}
}
