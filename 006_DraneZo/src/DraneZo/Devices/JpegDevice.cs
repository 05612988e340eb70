/*
 * Renders a page and writes it as JPEG at a configurable quality; constructors choose size, page
 * size or resolution through the base device and may also set the quality.
 */
namespace DraneZo.Devices;

using System.IO;

public sealed class JpegDevice : ImageDevice
{
	/// <summary>
	/// Quality used by every constructor that takes none.
	/// </summary>
	private int quality = 100;

	public JpegDevice()
	{
	}

	public JpegDevice(Resolution resolution)
		: base(resolution)
	{
	}

	public JpegDevice(int quality)
	{
		this.quality = quality;
	}

	public JpegDevice(Resolution resolution, int quality)
		: base(resolution)
	{
		this.quality = quality;
	}

	public JpegDevice(int width, int height)
		: base(width, height)
	{
	}

	public JpegDevice(PageSize pageSize)
		: base(pageSize)
	{
	}

	public JpegDevice(int width, int height, Resolution resolution, int quality)
		: base(width, height, resolution)
	{
		this.quality = quality;
	}

	public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
		: base(pageSize, resolution)
	{
		this.quality = quality;
	}

	public override void Process(Page page, Stream output)
	{
		using var renderer = CreatePaintingNode(page);
		var saver = new ImageSaver(renderer.CurrentImage());
		saver.SaveToStreamWithOptions(
			output,
			new ImageFormatSetting(DraneZo.Drawing.ImageFormat.Jpeg, (byte)quality));
		renderer.CurrentImage().Dispose();
	}
}
