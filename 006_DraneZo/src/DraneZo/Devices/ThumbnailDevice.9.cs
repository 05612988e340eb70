/*
 * Renders a page, shrinks the bitmap to fit size limits, and saves the result as PNG. The limits
 * are 200 by 200 pixels unless a constructor gives others.
 */
using System;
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
			using IDocumentState state = RenderPage(page);
			using System.Drawing.Bitmap bitmap = state.GetTokens().__n2840b1267dc65240c5dd9b1f();
			// Each side is capped on its own. With 200 x 200 limits, a 1275 x 1650 bitmap becomes
			// 200 x 200, and a 150 x 300 bitmap becomes 150 x 200.
			int width = ((bitmap.Width <= maxWidth) ? bitmap.Width : maxWidth);
			int height = ((bitmap.Height <= maxHeight) ? bitmap.Height : maxHeight);
			using System.Drawing.Image thumbnail = bitmap.GetThumbnailImage(width, height, null, IntPtr.Zero);
			thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
			state.GetTokens().Dispose();
		}
	}
}
