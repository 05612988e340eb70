/*
 * Renders a page as PNG, optionally from a transparent-background snapshot.
 */
namespace DraneZo.Devices;

using System.IO;

public sealed class PngDevice : ImageDevice
{
	private bool transparentBackground;

	public bool TransparentBackground
	{
		get
		{
			return transparentBackground;
		}
		set
		{
			transparentBackground = value;
		}
	}

	public override void Process(Page page, Stream output)
	{
		bool transparentBackground = TransparentBackground;
		using var renderer = CreatePaintingNode(page);
		// The snapshot is used only when TransparentBackground is set and the renderer is a
		// GraphicsRenderer2; any other renderer falls back to its current image.
		var saver =
			new ImageSaver(transparentBackground && (object)renderer is GraphicsRenderer2 graphicsRenderer
				? graphicsRenderer.CreateSnapshot()
				: renderer.CurrentImage());
		saver.SaveToStreamWithOptions(
			output,
			new ImageFormatSetting(DraneZo.Drawing.ImageFormat.Png));
		renderer.CurrentImage().Dispose();
	}
}
