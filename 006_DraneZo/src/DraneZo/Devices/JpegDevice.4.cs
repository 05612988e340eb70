/*
 * Renders one page and encodes its canvas through ImageEncoder, using JPEG save options that carry
 * a quality value, to the given stream. Quality defaults to 100, and constructors without a
 * resolution use 150.
 */
using DraneZo.Drawing;
using System.IO;

namespace DraneZo.Devices
{
	public sealed class JpegDevice : ImageDevice
	{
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
			: base(width, height, new Resolution(150))
		{
		}

		public JpegDevice(PageSize pageSize)
			: base(pageSize, new Resolution(150))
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
			using (ICanvasContext image = RenderPage(page))
			{
				ImageEncoder encoder = new ImageEncoder(image.GetCanvas());
				// quality is narrowed to a byte, so only values from 0 to 255 pass through
				// unchanged.
				encoder.ccxu(output, new ImageSaveOptions(ImageFormat.Jpeg, (byte)quality));
				image.GetCanvas().Dispose();
			}
		}
	}
}
