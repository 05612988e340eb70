/*
 * Owns an off-screen GDI+ bitmap and the Graphics that draws on it, sized from a page size and a
 * resolution read from the renderer's configuration. The constructor stores the renderer and its
 * option entries. CreateCanvas must run before GetGraphics or GetBitmap return a non-null object.
 * Subclasses supply BuildCache and may hook OnBeforeRender and OnAfterRender. GetImageFormat maps
 * the output enum to a GDI+ format, and Dispose releases the Graphics and the bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

internal abstract class RenderContextBase : System.IDisposable
{
	private GraphicsRenderer3 context;
	private System.Drawing.Graphics graphics;
	private System.Drawing.Bitmap bitmap;
	private System.Collections.Generic.IDictionary<PropertyKey, object> options;

	internal abstract DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.StateHolder BuildCache();

	internal RenderContextBase(GraphicsRenderer3 renderer)
	{
		this.SetContext(renderer);
		this.SetOptions(ServiceMap.EntryAccessor.GetEntries(renderer));
	}

	protected GraphicsRenderer3 GetContext()
	{
		return this.context;
	}

	private void SetContext(GraphicsRenderer3 renderer)
	{
		this.context = renderer;
	}

	protected internal System.Drawing.Graphics GetGraphics()
	{
		return this.graphics;
	}

	protected void SetGraphics(System.Drawing.Graphics value)
	{
		this.graphics = value;
	}

	internal System.Drawing.Bitmap GetBitmap()
	{
		return this.bitmap;
	}

	internal void SetBitmap(System.Drawing.Bitmap value)
	{
		this.bitmap = value;
	}

	protected System.Collections.Generic.IDictionary<PropertyKey, object> GetOptions()
	{
		return this.options;
	}

	private void SetOptions(System.Collections.Generic.IDictionary<PropertyKey, object> value)
	{
		this.options = value;
	}

	/// <summary>
	/// Initializes the canvas.
	/// </summary>
	/// <param name="size">The canvas size.</param>
	internal virtual void CreateCanvas(System.Drawing.SizeF size)
	{
		// The resolution is 96 when the configured unit kind is Option15. Otherwise the configured
		// width, converted to Option24, is used as the horizontal DPI; the vertical DPI uses the
		// height in the same way.
		float dpiX = this.GetContext().GetConfig().GetFooter().GetOwnerDocument().GetRenderOptions().GetHorizontalResolution().GetUnitKind() == TagKind.Option15 ? 96 : (float)this.GetContext().GetConfig().GetWidth().ConvertTo(TagKind.Option24);
		float dpiY = this.GetContext().GetConfig().GetFooter().GetOwnerDocument().GetRenderOptions().GetVerticalResolution().GetUnitKind() == TagKind.Option15 ? 96 : (float)this.GetContext().GetConfig().GetHeight().ConvertTo(TagKind.Option24);
		// The scale is relative to 96 DPI, so at 192 DPI a 100-point width is converted as 200
		// points before rounding to pixels.
		float scaleX = dpiX / 96;
		float scaleY = dpiY / 96;

		// A zero dimension would make the Bitmap constructor throw, so it is raised to 1. Each
		// side is then capped at 65535.
		System.Func<int, int> atLeastOne = v => v == 0 ? 1 : v;
		int width = Math.Min(65535, atLeastOne(UnitConverter6.PointsToRoundedPixels((double)(size.Width * scaleX))));
		int height = Math.Min(65535, atLeastOne(UnitConverter6.PointsToRoundedPixels((double)(size.Height * scaleY))));
		// The total pixel count is capped at 536848900 by narrowing only the width. For 65535 by
		// 65535 the width becomes 536848900 / 65535 = 8191. The long casts keep the product from
		// overflowing int.
		if ((long)width * (long)height > 536848900)
		{
			width = 536848900 / height;
		}

		this.SetBitmap(new System.Drawing.Bitmap(width, height));
		// Setting the bitmap's DPI together with PageUnit Point lets callers draw in points while
		// GDI+ maps them onto the scaled pixel grid.
		this.GetBitmap().SetResolution(dpiX, dpiY);
		this.SetGraphics(System.Drawing.Graphics.FromImage(this.GetBitmap()));
		this.GetGraphics().PageUnit = System.Drawing.GraphicsUnit.Point;
		this.GetGraphics().PageScale = 1f;

		bool isActive = this.GetContext().GetConfig().IsActive();
		bool useGridFit = this.GetContext().GetConfig().GetSettings().UseGridFit();
		// IsActive turns anti-aliasing of shapes and text on or off, and UseGridFit chooses grid
		// fitting for text, giving four possible text hints.
		this.GetGraphics().SmoothingMode = isActive ? System.Drawing.Drawing2D.SmoothingMode.AntiAlias : System.Drawing.Drawing2D.SmoothingMode.None;
		this.GetGraphics().TextRenderingHint = isActive ? useGridFit ? System.Drawing.Text.TextRenderingHint.AntiAliasGridFit : System.Drawing.Text.TextRenderingHint.AntiAlias : useGridFit ? System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit : System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
		if (this.ShouldFillBackground(this.GetContext().GetConfig().GetHost()))
		{
			this.GetGraphics().Clear(System.Drawing.Color.White);
		}
	}

	/// <summary>
	/// PNG and TIFF keep the bitmap's initially transparent pixels; every other format is cleared
	/// to white.
	/// </summary>
	private bool ShouldFillBackground(ImageOutputFormat format)
	{
		return format != ImageOutputFormat.Png && format != ImageOutputFormat.Tiff;
	}

	internal virtual void OnBeforeRender()
	{
	}

	internal virtual void OnAfterRender()
	{
	}

	/// <summary>
	/// The renderer reference is dropped, then the Graphics is disposed before the bitmap it was
	/// created from.
	/// </summary>
	internal virtual void DisposeManaged(bool disposing)
	{
		if (disposing)
		{
			this.SetContext(null);
			if (this.GetGraphics() != null)
			{
				this.GetGraphics().Dispose();
			}
			if (this.GetBitmap() != null)
			{
				((System.Drawing.Image)this.GetBitmap()).Dispose();
			}
		}
	}

	protected System.Drawing.Imaging.ImageFormat GetImageFormat(ImageOutputFormat format)
	{
		switch (format)
		{
			case ImageOutputFormat.Bmp:
				return System.Drawing.Imaging.ImageFormat.Bmp;
			case ImageOutputFormat.Gif:
				return System.Drawing.Imaging.ImageFormat.Gif;
			case ImageOutputFormat.Jpeg:
				return System.Drawing.Imaging.ImageFormat.Jpeg;
			case ImageOutputFormat.Png:
				return System.Drawing.Imaging.ImageFormat.Png;
			case ImageOutputFormat.Tiff:
				return System.Drawing.Imaging.ImageFormat.Tiff;
			// Any other enum value raises NotSupportedException.
			default:
				throw new System.NotSupportedException();
		}
	}

	public void Dispose()
	{
		// Runs the full cleanup path; DisposeManaged is virtual, so subclasses can extend what is
		// released here.
		this.DisposeManaged(true);
		System.GC.SuppressFinalize((object)this);
	}
}
