/*
 * Wraps a Graphics created from an image and records its initial text rendering hint. The setters
 * switch smoothing, text and interpolation to higher quality, or apply a uniform scale.
 * ReleaseGraphics restores the recorded hint, disposes the Graphics and clears the field. Dispose
 * runs this once, guarded by the disposed flag. The setters, Scale and FillSolidRect must be
 * called before release, because the field is then null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal sealed class GraphicsContext : IDisposable
{
	private bool disposed;
	private Graphics graphics;
	private readonly TextRenderingHint originalTextRenderingHint;

	public GraphicsContext(Image image)
	{
		graphics = Graphics.FromImage(image);
		originalTextRenderingHint = graphics.TextRenderingHint;
	}

	public void Dispose()
	{
		Dispose8(true);
		GC.SuppressFinalize(this);
	}

	protected void Dispose8(bool disposing)
	{
		if (disposed)
		{
			return;
		}

		ReleaseGraphics();
		disposed = true;
	}

	/// <summary>
	/// Clearing the field makes repeated calls do nothing.
	/// </summary>
	public void ReleaseGraphics()
	{
		if (graphics != null)
		{
			graphics.TextRenderingHint = originalTextRenderingHint;
			graphics.Dispose();
			graphics = null;
		}
	}

	public void SetHighQualityText()
	{
		SetTextRendering();
	}

	public void SetAntiAliasing()
	{
		graphics.SmoothingMode = SmoothingMode.HighQuality;
	}

	public void SetTextRendering()
	{
		graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
	}

	public void SetHighQualityInterpolation()
	{
		graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
	}

	public void Scale(float factor)
	{
		graphics.ScaleTransform(factor, factor);
	}

	public void FillSolidRect(Color color, float x, float y, float width, float height)
	{
		Brush brush = new SolidBrush(color);
		try
		{
			graphics.FillRectangle(brush, 0f, 0f, width, height);
		}
		finally
		{
			// The brush is disposed even if the fill throws.
			brush.Dispose();
		}
	}

	public Graphics GetGraphics()
	{
        var result = graphics;
		return result;
	}
}
