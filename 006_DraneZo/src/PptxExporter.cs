/*
 * Converts a document to a presentation. Save sets up progress reporting on the options, reloads
 * fonts, runs the shared conversion into a page list and applies the save options.
 * WritePresentation then hands render settings, pages and the output stream to the writer, in that
 * order. State changed along the way is restored in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo;


internal sealed class PptxExporter : DocumentConverter2
{
	internal static void Save(Document document, Stream stream, PptxSaveOptions options)
	{
		if (options == null)
		{
			throw new PdfException("InvalidPPTOptions");
		}

		// The two progress splits each sum to 100 (23+47+30 and 0+61+39).
		if (DocumentConverter2.IsPipelineReady(document))
		{
			options.hksm = new SaveProgress(options, options.hkso(document), 23, 47, 30, options.CustomProgressHandler, SaveFormat.DocX, document.hdqr());
		}
		else
		{
			options.hksm = new SaveProgress(options, options.hkso(document), 0, 61, 39, options.CustomProgressHandler, SaveFormat.DocX, document.hdqr());
		}

		int savedValue = 0;
		BitmapFactory bitmapFactory = null;
		GraphicsState4 graphicsState = null;
		try
		{
			FontFactory.GetDefault().Reload();
			bitmapFactory = BitmapFactory.bnhw(document.coreDocument.__ncbd6926d3dff3920e619abe1().__n1374713867e8e3372998cc0d());
			savedValue = bitmapFactory.bnhi;
			// Zeroed for the conversion and restored in finally, even if the conversion throws.
			bitmapFactory.bnhi = 0;
			int counter = 0;
			List<ResizableBox> pages = DocumentConverter2.RunConversion(document, ref graphicsState, options, ref counter, document.hdqu() != null);
			DocumentConverter2.ApplySaveOptions(pages, options, true, null);
			WritePresentation(pages, stream, options);
		}
		finally
		{
			// RunConversion fills graphicsState through ref, so it stays null if a failure comes
			// earlier.
			if (graphicsState != null && graphicsState.ebvn())
			{
				graphicsState.ebwe();
			}
			TextRunElement.ClearCaches();
			if (bitmapFactory != null)
			{
				bitmapFactory.bnhi = savedValue;
			}
		}
	}

	private static void WritePresentation(List<ResizableBox> pages, Stream stream, PptxSaveOptions options)
	{
		RenderOptions3 renderOptions = new RenderOptions3();
		renderOptions.bnwu(options.SlidesAsImages);
		renderOptions.bnxc(options.RecognizeUnderlineAndStrikeout);
		renderOptions.bnwy(options.ImageResolution);
		renderOptions.bnww(options.SeparateImages);
		renderOptions.bnwz(options.OptimizeTextBoxes);
		renderOptions.bnxe(options.hksm);
		pnb writer = new pnb();
		writer.eavw(renderOptions);
		writer.eavx(pages);
		writer.eavy(stream);
	}
}
