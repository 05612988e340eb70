/*
 * Renders one page and hands its canvas to an ImageEncoder with GIF save options, writing to the
 * given stream.
 */
using DraneZo.Drawing;
using System.IO;

namespace DraneZo.Devices
{
	public sealed class GifDevice : ImageDevice
	{
		public override void Process(Page page, Stream output)
		{
			using (ICanvasContext image = RenderPage(page))
			{
				ImageEncoder encoder = new ImageEncoder(image.GetCanvas());
				encoder.ccxu(output, new ImageSaveOptions(ImageFormat.Gif));
				image.GetCanvas().Dispose();
			}
		}
	}
}
