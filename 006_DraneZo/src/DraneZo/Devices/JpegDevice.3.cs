using System.IO;

namespace DraneZo.Devices
{
	/// <summary>
	/// Provides Ability To Render Each Page Of The PDF File To Separate Image File In JPEG Format.
	/// </summary>
	public sealed class JpegDevice : ImageDevice
	{
		// Fields
		private int quality = 100;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		public JpegDevice()
		{
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="resolution">Rendering resolution for jpeg image.</param>
		public JpegDevice(Resolution resolution) : base(resolution)
		{
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="quality">Jpeg quality.</param>
		public JpegDevice(int quality)
		{
			// Constructors without a quality argument keep the default of 100.
			this.quality = quality;
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="resolution">Rendering resolution for jpeg image.</param>
		/// <param name="quality">Jpeg quality.</param>
		public JpegDevice(Resolution resolution, int quality) : base(resolution)
		{
			this.quality = quality;
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="width">Width rendering image.</param>
		/// <param name="height">Height rendering image.</param>
		public JpegDevice(int width, int height) : base(width, height)
		{
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="pageSize">Page size</param>
		public JpegDevice(PageSize pageSize) : base(pageSize)
		{
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="width">Width rendering image.</param>
		/// <param name="height">Height rendering image.</param>
		/// <param name="resolution">Rendering resolution for jpeg image.</param>
		/// <param name="quality">Jpeg quality.</param>
		public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution)
		{
			this.quality = quality;
		}

		/// <summary>
		/// Initializes A New Instance Of The JpegDevice Class.
		/// </summary>
		/// <param name="pageSize">Page size</param>
		/// <param name="resolution">Rendering resolution for jpeg image.</param>
		/// <param name="quality">Jpeg quality.</param>
		public JpegDevice(PageSize pageSize, Resolution resolution, int quality) : base(pageSize, resolution)
		{
			this.quality = quality;
		}

		/// <summary>
		/// Processes the specified page renders it to the specified output stream.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="output" >Is The Stream To Which Page Will Be Rendered.</param>
		/// ///
		public override void Process(Page page, Stream output)
		{
			// RenderPage throws on a null page before anything is written to the output.
			using (IRenderContext renderContext = this.RenderPage(page))
			{
				ImageSaver saver = new ImageSaver(renderContext.GetBrush());
				// Quality is cast to byte, which truncates values outside 0 to 255, so 300 becomes
				// 44.
				saver.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte) quality));
				// The brush is disposed after saving and inside the using block, so it goes before
				// the context.
				renderContext.GetBrush().Dispose();
			}
		}
	}
}
