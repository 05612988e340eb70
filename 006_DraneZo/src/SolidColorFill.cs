/*
 * Writes one color to every pixel from Left/Top up to, but not including, Right/Bottom of the
 * bounds.
 */
using System.Drawing;
using System.Threading;

internal sealed class SolidColorFill : ColorSpace6
{
	private Color color;
	private float opacity;

	internal SolidColorFill(string name, Color color, float opacity, bool flag) : base(name, false)
	{
		this.color = color;
		this.opacity = opacity;
	}

	protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer buffer, CancellationToken cancellationToken)
	{
		// Byte channels are scaled to 0–1 (an R of 255 gives 1.0), and opacity is used unchanged
		// as alpha.
		float red = color.R / 255f;
		float green = color.G / 255f;
		float blue = color.B / 255f;
		float alpha = opacity;
		for (int x = bounds.Left(); x < bounds.Right(); x++)
		{
			for (int y = bounds.Top(); y < bounds.Bottom(); y++)
			{
				buffer.SetPixel(x, y, red, green, blue, alpha);
			}
		}
	}
}
