/*
 * Renders one page and encodes it through ImageEncoder with PNG save options.
 */
using DraneZo.Drawing;
using System.IO;

namespace DraneZo.Devices
{
	public sealed class PngDevice : ImageDevice
	{
		private bool transparentBackground;

		public bool TransparentBackground
		{
			get
			{
				return transparentBackground;
			}
			set
			{
				transparentBackground = value;
			}
		}

		public override void Process(Page page, Stream output)
		{
			using (ICanvasContext image = RenderPage(page))
			{
				// The fthg canvas is used only when TransparentBackground is true and the render
				// returned an AlphaRenderedPage. Otherwise the ordinary canvas is encoded.
				ImageEncoder encoder = new ImageEncoder((!TransparentBackground || !(image is AlphaRenderedPage)) ? image.GetCanvas() : ((AlphaRenderedPage)image).fthg());
				encoder.ccxu(output, new ImageSaveOptions(ImageFormat.Png));
				image.GetCanvas().Dispose();
			}
		}
	}
}
