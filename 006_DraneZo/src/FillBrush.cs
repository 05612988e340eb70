using System;

internal sealed class FillBrush : IOperationScope, IDisposable, IProducer<System.Drawing.Brush>
{
	// The shading
	private ITransaction shading;

	// The Brush.
	private System.Drawing.Brush brush;

	// The color/Image
	private IByteCursor color;

	/// <summary>
	/// Constructs an instance of drawing brush from the specified color.
	/// </summary>
	/// <param name="color">The color with which to create the Brush object.</param>
	/// <param name="opacity">Opacity for a brush created from the specified color.</param>
	public FillBrush(IByteCursor color, double opacity)
	{
		this.color = color;
		if (color is ColorValue5)
		{
			System.Drawing.Color newColor = (color as ColorValue5).Produce();
			// Opacity is scaled to 0..255 with truncation, e.g. 0.5 gives 127; values outside 0..1
			// make FromArgb throw.
			System.Drawing.Color colorWithOpacity = System.Drawing.Color.FromArgb((int)(opacity * 255), newColor.R, newColor.G, newColor.B);
			brush = new System.Drawing.SolidBrush(colorWithOpacity);
		}
		else if (color is ImageResource)
		{
			brush = new System.Drawing.TextureBrush((System.Drawing.Image)(color as ImageResource).Produce());
		}
		else
		{
			throw new System.NotImplementedException();
		}
	}

	/// <summary>
	/// Constructs an instance of drawing brush from the specified color.
	/// </summary>
	/// <param name="color">The color with which to create the Brush object.</param>
	/// <param name="opacity">Opacity for a brush created from the specified color.</param>
	/// <param name="page">page</param>
	public FillBrush(IByteCursor color, double opacity, IPageContext2 page)
	{
		this.color = color;
		if (color is ColorValue5)
		{
			System.Drawing.Color newColor = (color as ColorValue5).Produce();
			System.Drawing.Color colorWithOpacity = System.Drawing.Color.FromArgb((int)(opacity * 255), newColor.R, newColor.G, newColor.B);
			brush = new System.Drawing.SolidBrush(colorWithOpacity);
		}
		else if (color is ImageResource)
		{
			ImageResource texture = (ImageResource)color;
			System.Drawing.TextureBrush textureBrush = new System.Drawing.TextureBrush((System.Drawing.Image)texture.Produce());

			// The image's transform is applied to the brush so the texture follows the image
			// placement.
			textureBrush.MultiplyTransform((texture.GetRenderOptions() as TransformMatrix5).Produce());
			if (texture.IsOwned())
			{
				textureBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
			}

			brush = textureBrush;
		}
		else if (color is PathEvaluator)
		{
			// Shadings give no GDI brush, so Produce returns null and callers use GetPattern
			// instead.
			shading = (color as PathEvaluator).Evaluate(page, opacity, true, default(RenderFlags2?));
		}
		else
		{
			throw new System.NotImplementedException();
		}
	}

	/// <summary>
	/// Returns shading structure.
	/// </summary>
	/// <returns>Returns shading structure.</returns>
	public ITransaction GetPattern()
	{
		return shading;
	}

	/// <summary>
	/// Returns the brush.
	/// </summary>
	/// <returns>GDI brush.</returns>
	public System.Drawing.Brush Produce()
	{
		return brush;
	}

	/// <summary>
	/// Sets the brush.
	/// </summary>
	/// <param name="newValue">new brush</param>
	public void SetBrush(System.Drawing.Brush newValue)
	{
		brush = newValue;
	}

	/// <summary>
	/// Color value.
	/// </summary>
	/// <returns>Color attribute.</returns>
	public IByteCursor Source()
	{
		return color;
	}

	/// <summary>
	/// Dispose the brush.
	/// </summary>
	public void Dispose()
	{
		if (null != brush)
		{
			brush.Dispose();
			brush = null;
		}

		if (shading != null)
		{
			// The shading is rolled back on dispose, and the brush set to null so a second Dispose
			// skips it.
			shading.Rollback();
		}
	}
}
