using System.Collections.Generic;
using System.IO;
using DraneZo;

internal sealed class PptxSaver : PdfConversionHelper
{
	internal static void SavePresentation(Document doc, Stream stream, PptxSaveOptions saveOptions)
	{
		if (saveOptions == null)
		{
			throw new PdfException("Save format is 'pptx', but save options aren't defined");
		}
		if (PdfConversionHelper.IsDocumentSaveable(doc))
		{
			// Progress weights differ by saveability: a saveable document reserves 23 for its
			// first stage and splits the rest 47/30; otherwise that stage gets 0 and the split is
			// 61/39.
			saveOptions.ProgressTracker = new ConversionProgressTracker((UnifiedSaveOptions)saveOptions, saveOptions.GetProgressStart(doc), 23, 47, 30, saveOptions.CustomProgressHandler, SaveFormat.DocX, doc.GetPageCount());
		}
		else
		{
			saveOptions.ProgressTracker = new ConversionProgressTracker((UnifiedSaveOptions)saveOptions, saveOptions.GetProgressStart(doc), 0, 61, 39, saveOptions.CustomProgressHandler, SaveFormat.DocX, doc.GetPageCount());
		}
		// Holds the downscaler's GcCount from before the export so the finally block can put it
		// back.
		int savedGcCount = 0;
		ImageDownscaler downscaler = null;
		PageRenderer2 renderer = null;
		try
		{
			FontConfiguration.GetInstance().Reload();
			downscaler = ImageDownscaler.FromContext(doc.rawDocument.GetOwner().GetContext());
			savedGcCount = downscaler.GcCount;
			// GcCount stays zero for the whole export and is restored afterwards, even when an
			// exception is thrown.
			downscaler.GcCount = 0;
			int counter = 0;
			PdfConversionHelper.PageBatch elements = PdfConversionHelper.ProcessDocument(doc, ref renderer, saveOptions, ref counter, doc.GetRootElement() != null);
			PdfConversionHelper.SplitIntoPages(elements, saveOptions, true, null);
			PptxSaver.WritePresentation(elements, stream, saveOptions);
		}
		finally
		{
			// The renderer is only set once ProcessDocument has run, so the null check covers
			// failures that happen earlier.
			if (renderer != null && renderer.IsMarked())
			{
				renderer.SubstituteFonts();
			}
			FontCacheCleaner.Cleanup();
			if (downscaler != null)
			{
				downscaler.GcCount = savedGcCount;
			}
		}
	}

	/// <summary>
	/// Settings are copied onto DocumentOptions before Initialize, so the writer sees them all from
	/// the start.
	/// </summary>
	private static void WritePresentation(List<SizedItem> elements, Stream stream, PptxSaveOptions saveOptions)
	{
		DocumentOptions powerPointConverterSettings = new DocumentOptions();
		powerPointConverterSettings.SetFirstFlag(saveOptions.SlidesAsImages);
		powerPointConverterSettings.SetFourthFlag(saveOptions.RecognizeUnderlineAndStrikeout);
		powerPointConverterSettings.SetBufferSize(saveOptions.ImageResolution);
		powerPointConverterSettings.SetEnabled(saveOptions.SeparateImages);
		powerPointConverterSettings.SetSecondFlag(saveOptions.OptimizeTextBoxes);
		// Hands the tracker to the writer so the writing stage also reports progress.
		powerPointConverterSettings.SetOwner(saveOptions.ProgressTracker);
		DocumentWriter4 writer = new DocumentWriter4();
		writer.Initialize(powerPointConverterSettings);
		writer.WriteItems(elements);
		writer.WriteTo(stream);
	}
}
