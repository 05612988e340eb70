/*
 * Renders a page with the ImageDevice settings and writes it to a stream as JPEG. The quality is
 * stored in jpegQuality and is 100 unless a constructor supplies another value.
 */
using System.IO;
using System.Drawing.Imaging;

namespace DraneZo.Devices
{
	public sealed class JpegDevice : ImageDevice
	{
		private int jpegQuality = 100;

		public JpegDevice()
		{
		}

		public JpegDevice(Resolution resolution)
			: base(resolution)
		{
		}

		public JpegDevice(int quality)
		{
			jpegQuality = quality;
		}

		public JpegDevice(Resolution resolution, int quality)
			: base(resolution)
		{
			jpegQuality = quality;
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
			jpegQuality = quality;
		}

		public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
			: base(pageSize, resolution)
		{
			jpegQuality = quality;
		}

		public override void Process(Page page, Stream output)
		{
			using IDocumentState state = RenderPage(page);
			ImageWriter writer = new ImageWriter(state.GetTokens());
			// The quality is narrowed to a byte for ImageSaveOptions. The rendered tokens are
			// disposed after writing, and the state is disposed at the end of the using block.
			writer.eurg(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)jpegQuality));
			state.GetTokens().Dispose();
		}
	}
}
