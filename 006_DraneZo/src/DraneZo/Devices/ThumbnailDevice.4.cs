/*
 * Renders a page with ImageDevice defaults, shrinks the bitmap to fit within maxWidth by maxHeight
 * and saves the result as PNG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DraneZo.Devices
{
	public sealed class ThumbnailDevice : ImageDevice
	{
		private readonly int maxWidth;

		private readonly int maxHeight;

		public ThumbnailDevice()
		{
			maxWidth = 200;
			maxHeight = 200;
		}

		public ThumbnailDevice(int width, int height)
		{
			maxWidth = width;
			maxHeight = height;
		}

		public override void Process(Page page, Stream output)
		{
			Bitmap bitmap = default(Bitmap);
			int num = default(int);
			using (ICanvasContext image = RenderPage(page))
			{
				Bitmap bitmap2 = image.GetCanvas().__n40506b8c81079fb611ef5424();
				bitmap = bitmap2;
				// Each axis is clamped on its own. With the 200 x 200 default, a 1240 x 1754
				// render becomes 200 x 200, while 150 x 180 stays as it is.
				num = ((bitmap.Width <= maxWidth) ? bitmap.Width : maxWidth);
				int thumbWidth = num;
				int height = ((bitmap.Height <= maxHeight) ? bitmap.Height : maxHeight);
				System.Drawing.Image thumbnailImage = bitmap.GetThumbnailImage(thumbWidth, height, null, IntPtr.Zero);
				thumbnailImage.Save(output, System.Drawing.Imaging.ImageFormat.Png);
				thumbnailImage.Dispose();
				bitmap.Dispose();
				image.GetCanvas().Dispose();
			}
		}
	}
}
