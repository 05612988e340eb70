/*
 * Renders a page and saves a PNG thumbnail capped by width and height bounds.
 */
namespace DraneZo.Devices;

using System;
using System.IO;

public sealed class ThumbnailDevice : ImageDevice
{
	private readonly int defaultWidth;
	private readonly int defaultHeight;

	public ThumbnailDevice()
	{
		// Without arguments both bounds are 200 pixels.
		defaultWidth = 200;
		defaultHeight = 200;
	}

	public ThumbnailDevice(int width, int height)
	{
		defaultWidth = width;
		defaultHeight = height;
	}

	public override void Process(Page page, Stream output)
	{
		using var renderer = CreatePaintingNode(page);
		using var unconsolidatedPaintingNode = renderer.CurrentImage().GetUnconsolidatedPaintingNode();
		// Each side is clamped on its own, so aspect ratio is not kept: an 800x600 render with
		// 200x200 bounds yields 200x200, while 150x600 yields 150x200; smaller images are never
		// enlarged.
		int width = unconsolidatedPaintingNode.Width > defaultWidth ? defaultWidth : unconsolidatedPaintingNode.Width;
		int height = unconsolidatedPaintingNode.Height > defaultHeight ? defaultHeight : unconsolidatedPaintingNode.Height;
		// Always saved as PNG whatever the source format; the thumbnail image is disposed
		// after saving.
		using (var thumbnail = unconsolidatedPaintingNode.GetThumbnailImage(width, height, null, IntPtr.Zero))
			thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
		renderer.CurrentImage().Dispose();
	}
}
