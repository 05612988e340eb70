/*
 * Renders pages of a DraneZo Document to images through one ImageDevice that is chosen in the
 * constructor from the preview format.
 */
using System.IO;
using DraneZo;
using DraneZo.Devices;
using GalnoRas.Metadata.Options;

internal sealed class PdfPreviewRenderer : PreviewRendererBase
{
	public PdfPreviewRenderer(PreviewOptions a, Document b)
		: base(a)
	{
		this.document = b;
		PreviewOptions.PreviewFormats previewFormat = a.PreviewFormat;
		// PNG and BMP get their own devices, and every other format falls through to JPEG. When
		// kpd() is true the device is sized from a.Width and a.Height; otherwise it is built
		// without dimensions.
		if (previewFormat == PreviewOptions.PreviewFormats.PNG)
		{
			this.device = (this.kpd() ? new PngDevice(a.Width, a.Height) : new PngDevice());
			return;
		}
		if (previewFormat == PreviewOptions.PreviewFormats.BMP)
		{
			this.device = (this.kpd() ? new BmpDevice(a.Width, a.Height) : new BmpDevice());
			return;
		}
		this.device = (this.kpd() ? new JpegDevice(a.Width, a.Height) : new JpegDevice());
	}

	protected override int PageCount()
	{
		return this.document.Pages.Count;
	}

	protected override void RenderPage(int a, Stream b)
	{
		// a indexes DraneZo's page collection, which is 1-based.
		this.device.Process(this.document.Pages[a], b);
	}

	private readonly Document document;

	private readonly ImageDevice device;
}
