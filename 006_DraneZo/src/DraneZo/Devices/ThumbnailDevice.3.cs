using System.IO;
using DrawingSystem = System.Drawing;
using SystemDrawingImaging = System.Drawing.Imaging;

namespace DraneZo.Devices
{
	/// <summary>
	/// Provides Ability To Render PDF Page Thumbnail Images.
	/// </summary>
	public sealed class ThumbnailDevice : ImageDevice
	{
		// Fields
		private readonly int maxWidth;
		private readonly int maxHeight;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The ThumbnailDevice Class.
		/// </summary>
		public ThumbnailDevice()
		{
			// The default bound is 200 by 200 pixels.
			maxWidth = 200;
			maxHeight = 200;
		}

		/// <summary>
		/// Initializes A New Instance Of The ThumbnailDevice Class.
		/// </summary>
		/// <param name="width">Maximum width of the thumbnail</param>
		/// <param name="height">Maximum height of the thumbnail</param>
		public ThumbnailDevice(int width, int height)
		{
			maxWidth = width;
			maxHeight = height;
		}

		/// <summary>
		/// Processes A Specified Page Renders It To The Specified Output Stream.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="output" >Is The Stream To Which Page Will Be Rendered.</param>
		public override void Process(Page page, Stream output)
		{
			DrawingSystem.Bitmap bitmap;
			int width;
			using (IRenderContext renderContext = base.RenderPage(page))
			{
				bitmap = renderContext.GetBrush().ToBitmap();
				// Each side is capped on its own with no shared scale factor. A 1275 by 1650 page
				// becomes 200 by 200, while a 150 by 180 page is kept as is.
				if (bitmap.Width <= maxWidth)
				{
					width = bitmap.Width;
				}
				else
				{
					width = maxWidth;
				}
				int height;
				if (bitmap.Height <= maxHeight)
				{
					height = bitmap.Height;
				}
				else
				{
					height = maxHeight;
				}
				// The thumbnail is always saved as PNG, whatever the page content.
				using (DrawingSystem.Image interpolatedImage = bitmap.GetThumbnailImage(width, height, null, System.IntPtr.Zero))
				{
					interpolatedImage.Save(output, SystemDrawingImaging.ImageFormat.Png);
				}
				bitmap.Dispose();
				renderContext.GetBrush().Dispose();
			}
		}
	}
}
