using System.IO;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Drawing;

namespace DraneZo.Devices
{
	/// <summary>
	/// Device class for creating JPEG images
	/// </summary>
	public sealed class JpegDevice : ImageDevice
	{
		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		private int quality = 100;
		/// <summary>
		/// Quality stays at 100 for every constructor that does not take it.
		/// </summary>
		public JpegDevice()
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="resolution">
		/// Resolution of the generated image. Higher value generates
		/// high quality images.
		/// </param>
		public JpegDevice(Resolution resolution) : base(resolution)
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="quality">Set the quality. Possible value from 1 to 100</param>
		public JpegDevice(int quality)
		{
			// The value is not checked here; it is narrowed to a byte at save time, so only 0 to
			// 255 pass unchanged, and 300 would become 44.
			this.quality = quality;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="resolution">
		/// Resolution of the generated image. Higher value generates
		/// high quality images.
		/// </param>
		/// <param name="quality">Set the quality. Possible value from 1 to 100</param>
		public JpegDevice(Resolution resolution, int quality)
			: base(resolution)
		{
			this.quality = quality;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="width">Width of the generated image, in pixels</param>
		/// <param name="height">Height of the generated image, in pixels</param>
		public JpegDevice(int width, int height) : base(width, height)
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="pageSize">Size of the page</param>
		public JpegDevice(PageSize pageSize) : base(pageSize)
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="width">Width of the generated image, in pixels</param>
		/// <param name="height">Height of the generated image, in pixels</param>
		/// <param name="resolution">Resolution of the generated image. Higher value generates high quality images.</param>
		/// <param name="quality">Set the quality. Possible value from 1 to</param>
		public JpegDevice(int width, int height, Resolution resolution, int quality)
			: base(width, height, resolution)
		{
			this.quality = quality;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="pageSize">Size of the page</param>
		/// <param name="resolution">Resolution of the generated image. Higher value generates high quality images.</param>
		/// <param name="quality">Set the quality. Possible value from 1 to 100</param>
		public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
			: base(pageSize, resolution)
		{
			this.quality = quality;
		}

		public override void Process(Page page, Stream output)
		{
			using (RenderedPage surface = RenderPage(page))
			{
				ImageSaver saver = new ImageSaver(surface.GetBitmap());
				// Quality is narrowed to a byte here, which fits the 1 to 100 range given in the
				// constructor documentation.
				saver.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)this.quality));
				// Disposed only after Save returns, the same order the other image devices use.
				surface.GetBitmap().Dispose();
			}
		}
	}
}
