/// <summary>
/// Maps an image fill onto the rendering bounds, converted from EMUs to points and shrunk by inset
/// margins, so that the fill's own bounds stretch to cover that rectangle exactly. The margins are
/// created on first read, and CreateCopy gives each copy its own clone of them.
/// </summary>
internal sealed class ClipEffect : ShapeBase
{
	private Margins5 transform;

	public ShapeBase CreateCopy()
	{
		ClipEffect copy = new ClipEffect();
		copy.SetTransform(GetTransform().Clone());
		return copy;
	}

	public void Render(ImageFill2 fill, RenderContext6 context, ScaledBounds bounds)
	{
		// Clamp stops the image from tiling beyond its edges once it is scaled into the target
		// rectangle.
		fill.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Clamp);
		System.Drawing.RectangleF rectangleF = UnitConversion.EmuToPointsRectangle(context.GetBounds());
		System.Drawing.RectangleF rectangleF2 = GetTransform().InsetRectangle(rectangleF);
		TransformMatrix4 m = TransformMatrix4.CreateMapping(fill.GetBounds(), rectangleF2);
		fill.GetTransform().Multiply(m, System.Drawing.Drawing2D.MatrixOrder.Append);
	}

	public Margins5 GetTransform()
	{
		if (transform == null)
		{
			transform = new Margins5();
		}
		return transform;
	}

	public void SetTransform(Margins5 value)
	{
		transform = value;
	}
}
