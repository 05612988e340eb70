/*
 * Stores the resolution (1000 by default), the back color (transparent by default) and the line
 * width, and passes all three to the root when layout ends. The root must implement IColorSetter
 * or the cast throws. A fill color is applied at once rather than stored.
 */
using System.Drawing;

internal sealed class LineStyle7 : GraphicsRenderer
{
	private float lineWidth;

	private int resolution = 1000;

	private Color backColor = Color.Transparent;

	internal LineStyle7()
	{
	}

	internal void SetResolution(int value)
	{
		this.resolution = value;
	}

	internal void SetFillColor(Color color)
	{
		this.ApplyColor(color);
	}

	internal void SetBackColor(Color color)
	{
		this.backColor = color;
	}

	internal void SetLineWidth(float width)
	{
		this.lineWidth = width;
	}

	protected override void OnLayoutEnd()
	{
		IColorSetter colorSetter = (IColorSetter)(object)this.GetRoot();
		colorSetter.SetColor(this.resolution, this.backColor, this.lineWidth);
	}
}
