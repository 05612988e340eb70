/*
 * Renders one page through the base device, writes the bitmap to the output stream as GIF, then
 * releases that bitmap.
 */
using System.IO;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Drawing;

namespace DraneZo.Devices
{
	/// <summary>
	/// Device for creating GIF images
	/// </summary>
	public sealed class GifDevice : ImageDevice
	{
		public override void Process(Page page, Stream output)
		{
			using (RenderedPage surface = RenderPage(page))
			{
				ImageSaver saver = new ImageSaver(surface.GetBitmap());
				saver.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Gif));
				// The bitmap is released only after Save has finished with it.
				surface.GetBitmap().Dispose();
			}
		}
	}
}
