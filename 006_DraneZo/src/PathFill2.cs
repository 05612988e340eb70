/*
 * Fills a GraphicsPath with a Brush, optionally limited to a clip path, and owns both objects:
 * Dispose releases the path and brush it was given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathFill2 : IGraphicsPainter, IDisposable
{
	private GraphicsPath fillRegionDataPath;
	private Brush fillRegionDataBrush;

	public PathFill2(GraphicsPath path, Brush brush)
	{
		fillRegionDataPath = path;
		this.fillRegionDataBrush = brush;
	}

	public void PaintPath(Graphics g, GraphicsPath clipPath = null)
	{
		// The region is disposed once filled. With no clip path the whole path is filled.
		Region region = new Region(fillRegionDataPath);
		if (clipPath != null)
		{
			region.Intersect(clipPath);
		}

		g.FillRegion(fillRegionDataBrush, region);
		region.Dispose();
	}

	public void Dispose()
	{
		// The null checks let a painter built with a null path or brush still be disposed.
		if (fillRegionDataPath != null)
		{
			fillRegionDataPath.Dispose();
		}

		if (fillRegionDataBrush != null)
		{
			fillRegionDataBrush.Dispose();
		}
	}
}
