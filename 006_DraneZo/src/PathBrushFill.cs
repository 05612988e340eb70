/*
 * Fills a path with a brush, clipped to a second path when one is given. The instance owns both
 * path and brush and disposes them together.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathBrushFill : IGraphicsPainter, IDisposable
{
	private GraphicsPath path;

	private Brush brush;

	public PathBrushFill(GraphicsPath path, Brush brush)
	{
		this.path = path;
		this.brush = brush;
	}

	public void Paint(Graphics graphics, GraphicsPath clipPath = null)
	{
		// A new region is built on each paint and disposed once the fill is done.
		Region region = new Region(path);
		if (clipPath != null)
		{
			region.Intersect(clipPath);
		}
		graphics.FillRegion(brush, region);
		region.Dispose();
	}

	public void Dispose()
	{
		if (path != null)
		{
			path.Dispose();
		}
		if (brush != null)
		{
			brush.Dispose();
		}
	}
}
