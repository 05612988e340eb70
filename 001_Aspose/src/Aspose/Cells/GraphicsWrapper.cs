/*
 * Implements GraphicsTarget by forwarding each member to one wrapped System.Drawing.Graphics, with
 * getter and setter method pairs standing in for its properties. The wrapper keeps no state of its
 * own beyond that reference. Settings such as PageUnit, PageScale and Transform therefore act on
 * the shared Graphics, and anyone else holding it sees them. Dispose disposes that Graphics, so
 * the wrapper owns it from construction on.
 */
namespace Aspose.Cells;

internal sealed class GraphicsWrapper : GraphicsTarget, System.IDisposable
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private System.Drawing.Graphics graphics;

	internal GraphicsWrapper(System.Drawing.Graphics source)
	{
		graphics = source;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float DpiX()
	{
		return graphics.DpiX;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float DpiY()
	{
		return graphics.DpiY;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.GraphicsUnit PageUnit()
	{
		return graphics.PageUnit;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void PageUnit(System.Drawing.GraphicsUnit value)
	{
		graphics.PageUnit = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Drawing2D.SmoothingMode SmoothingMode()
	{
		return graphics.SmoothingMode;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SmoothingMode(System.Drawing.Drawing2D.SmoothingMode value)
	{
		graphics.SmoothingMode = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Text.TextRenderingHint TextRenderingHint()
	{
		return graphics.TextRenderingHint;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void TextRenderingHint(System.Drawing.Text.TextRenderingHint value)
	{
		graphics.TextRenderingHint = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Region Clip()
	{
		return graphics.Clip;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void Clip(System.Drawing.Region value)
	{
		graphics.Clip = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public System.Drawing.Drawing2D.Matrix Transform()
	{
		// Graphics.Transform returns a copy, so changes to the returned Matrix take effect only
		// when passed back through the setter.
		return graphics.Transform;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void Transform(System.Drawing.Drawing2D.Matrix value)
	{
		graphics.Transform = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float PageScale()
	{
		return graphics.PageScale;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void PageScale(float value)
	{
		graphics.PageScale = value;
	}

	public void DrawImage(System.Drawing.Image image, float x, float y, float width, float height)
	{
		graphics.DrawImage(image, x, y, width, height);
	}

	public void DrawLine(System.Drawing.Pen pen, System.Drawing.PointF start, System.Drawing.PointF end)
	{
		graphics.DrawLine(pen, start, end);
	}

	public void DrawPath(System.Drawing.Pen pen, System.Drawing.Drawing2D.GraphicsPath path)
	{
		graphics.DrawPath(pen, path);
	}

	public void DrawString(string text, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.PointF point, System.Drawing.StringFormat format)
	{
		graphics.DrawString(text, font, brush, point, format);
	}

	public void FillPath(System.Drawing.Brush brush, System.Drawing.Drawing2D.GraphicsPath path)
	{
		graphics.FillPath(brush, path);
	}

	public nint Handle()
	{
		// Each handle taken here must go back through ReleaseHdc before any other drawing on this
		// Graphics, which GDI+ refuses while the handle is out.
		return graphics.GetHdc();
	}

	/// <summary>
	/// This, ScaleTransform and TranslateTransform use the Graphics default of prepending, so the
	/// newest change applies to coordinates first.
	/// </summary>
	public void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix)
	{
		graphics.MultiplyTransform(matrix);
	}

	public void ReleaseHdc(nint hdc)
	{
		graphics.ReleaseHdc(hdc);
	}

	public void Restore(System.Drawing.Drawing2D.GraphicsState state)
	{
		graphics.Restore(state);
	}

	/// <summary>
	/// Pair with Restore; restoring a state also drops any states saved after it.
	/// </summary>
	public System.Drawing.Drawing2D.GraphicsState SaveState()
	{
		return graphics.Save();
	}

	public void ScaleTransform(float scaleX, float scaleY)
	{
		graphics.ScaleTransform(scaleX, scaleY);
	}

	/// <summary>
	/// Combines the new clip with the current one as the mode says; Intersect, for example, narrows
	/// it.
	/// </summary>
	public void SetClip(System.Drawing.RectangleF rect, System.Drawing.Drawing2D.CombineMode mode)
	{
		graphics.SetClip(rect, mode);
	}

	public void SetClip(System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.Drawing2D.CombineMode mode)
	{
		graphics.SetClip(path, mode);
	}

	public void TranslateTransform(float dx, float dy)
	{
		graphics.TranslateTransform(dx, dy);
	}

	/// <summary>
	/// Disposes the wrapped Graphics itself, so neither this wrapper nor anyone else sharing it can
	/// draw afterwards.
	/// </summary>
	public void Dispose()
	{
		graphics.Dispose();
	}

	public void Clear(System.Drawing.Color color)
	{
		graphics.Clear(color);
	}

	public void FillRectangle(System.Drawing.Brush brush, System.Drawing.Rectangle rect)
	{
		graphics.FillRectangle(brush, rect);
	}
}
