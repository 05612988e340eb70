using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using DraneZo.Devices;

namespace DraneZo.Devices
{
	/// <summary>
	/// Device for creating thumbnails
	/// </summary>
	public sealed class ThumbnailDevice : ImageDevice
	{
		/// <summary>
		/// These fields hide the base Width and Height, which stay 0; they only cap the thumbnail
		/// size.
		/// </summary>
		private readonly int width;
		private readonly int height; 

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		public ThumbnailDevice() : base()
		{
			this.width = 200;
			this.height = 200;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="ImageDevice">ImageDevice</see> class
		/// </summary>
		/// <param name="width">Width of the generated thumbnail, in pixels</param>
		/// <param name="height">Height of the generated thumbnail, in pixels</param>
		public ThumbnailDevice(int width, int height)
			: base()
		{
			this.width = width;
			this.height = height;
		}
		
		public override void Process(Page page, Stream output)
		{
			using (RenderedPage surface = RenderPage(page))
			{
				Bitmap bitmap = surface.GetBitmap().ToBitmap();
				// Each side is capped separately, so a page is never enlarged and its aspect ratio
				// is not kept: 1275 × 1650 capped at 200 × 200 gives 200 × 200.
				int i = (bitmap.Width > width) ? width : bitmap.Width;
				int j = (bitmap.Height > height) ? height : bitmap.Height;
				// Output is always PNG; GetThumbnailImage requires an abort callback and callback
				// data, passed here as null and zero.
				using (System.Drawing.Image thumbnail = bitmap.GetThumbnailImage(i, j, null, new System.IntPtr(0)))
					thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
				bitmap.Dispose();
				surface.GetBitmap().Dispose();
			}
		}
	}
}
