/*
 * Renders a page and saves it as PNG. When TransparentBackground is on and the state is a
 * BitmapRenderedPage, the writer takes the output of gbzx() instead of the tokens; in every other
 * case it takes the tokens.
 */
using System.IO;
using System.Drawing.Imaging;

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
			using IDocumentState state = RenderPage(page);
			ImageWriter writer = new ImageWriter(TransparentBackground && state is BitmapRenderedPage renderedPage ? renderedPage.gbzx() : state.GetTokens());
			writer.eurg(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Png));
			state.GetTokens().Dispose();
		}
	}
}
