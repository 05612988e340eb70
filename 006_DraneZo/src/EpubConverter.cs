/*
 * Converts between EPUB and the library's document model. RenderEpubStream lays an EPUB stream out
 * onto a Document using page settings built from the load options, and SaveEpub exports a Document
 * as an EPUB package. Two helpers turn a font source collection into the folder paths and the
 * in-memory font bytes it covers. Saving sets the image downscaler's GcCount to zero for its
 * duration, and a finally block restores it and cleans up font state so a failed save leaves that
 * shared state as it was.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;

internal sealed partial class EpubConverter : PdfConversionHelper
{
	internal static void RenderEpubStream(System.IO.Stream inputStream, DraneZo.Document doc, DraneZo.EpubLoadOptions loadOptions)
	{
		ServiceHost obj = awax();
		StreamRenderer2 epubEngine = new StreamRenderer2();
		EnabledFlag layoutOptions = new EnabledFlag();
		// Page size and all four margins come from the load options and go through
		// Measurement.CreateHzmSixth before being set on the footer's page settings.
		layoutOptions.GetFooter().ffyr().SetPageSize(new LineSegment2(Measurement.CreateHzmSixth(loadOptions.PageSize.Width), Measurement.CreateHzmSixth(loadOptions.PageSize.Height)));
		layoutOptions.GetFooter().ffyr().GetMargins().eoeh()
			.cagv(Measurement.CreateHzmSixth((float)loadOptions.Margin.Bottom));
		layoutOptions.GetFooter().ffyr().GetMargins().eoej()
			.cagv(Measurement.CreateHzmSixth((float)loadOptions.Margin.Left));
		layoutOptions.GetFooter().ffyr().GetMargins().eoef()
			.cagv(Measurement.CreateHzmSixth((float)loadOptions.Margin.Right));
		layoutOptions.GetFooter().ffyr().GetMargins().eoed()
			.cagv(Measurement.CreateHzmSixth((float)loadOptions.Margin.Top));
		// True only for the mode that enlarges the required viewport width and converts again.
		layoutOptions.GetFooter().ffyl(loadOptions.PageSizeAdjustmentMode == DraneZo.LoadOptions.PageSizeAdjustmentModes.EnlargeRequiredViewportWidthAndDoConversionAgain);
		PdfElementWrapper targetFormatModel = new PdfElementWrapper(doc, layoutOptions, true);
		// The engine is attached to the document before rendering starts.
		doc.hfnh(epubEngine);
		try
		{
			epubEngine.Render(targetFormatModel, inputStream, obj);
		}
		catch (NullReferenceException ex)
		{
			// A NullReferenceException from rendering is checked for a missing font. If even an
			// 8pt Arial format cannot be created, the ArgumentException becomes a
			// FontNotFoundException asking for font folders to be configured. Otherwise the
			// original exception propagates.
			try
			{
				FontConfiguration.GetInstance().CreateFormat("Arial", 8f, System.Drawing.FontStyle.Regular);
			}
			catch (ArgumentException)
			{
				throw new DraneZo.FontNotFoundException("For EPUB-writing mode you need to set FontRepository.Sources collection. Please provide path to directory which contains .ttf fonts files and add created FolderFontSource variable to FontRepository.Sources collection.");
			}
			throw ex;
		}
		// Document info is stamped with the "EPub" source and the current local time only after
		// rendering succeeds.
		PdfConversionHelper.ApplyDocumentInfo(doc, "EPub", DateTime.Now);
	}

	/// <summary>
	/// Collects font folder paths. A system source expands to every folder
	/// CommonHelpers.GetFontFolders reports, and a folder source adds its own path. Other source
	/// types add nothing, so an empty collection yields an empty array.
	/// </summary>
	private static string[] away(FontSourceCollection fontSources)
	{
		List<string> list = new List<string>();
		foreach (FontSource fontSource in fontSources)
		{
			if (fontSource is SystemFontSource)
			{
				list.AddRange(CommonHelpers.GetFontFolders());
			}
			else if (fontSource is FolderFontSource)
			{
				list.Add((fontSource as FolderFontSource).FolderPath);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Maps each memory or file font source to its font bytes, keyed by a name taken from the
	/// source's first font file. The dictionary is created lazily, so the result is null rather
	/// than empty when there is no such source. Two sources yielding the same key make
	/// Dictionary.Add throw.
	/// </summary>
	private static Dictionary<string, byte[]> awaz(FontSourceCollection fontSources)
	{
		Dictionary<string, byte[]> dictionary = null;
		foreach (FontSource fontSource in fontSources)
		{
			if (!(fontSource is MemoryFontSource) && !(fontSource is FileFontSource))
			{
				continue;
			}
			if (dictionary == null)
			{
				dictionary = new Dictionary<string, byte[]>();
			}
			if (fontSource is MemoryFontSource)
			{
				MemoryFontSource memoryFontSource = fontSource as MemoryFontSource;
				string key = memoryFontSource.GetFontFiles()[0].__nc0a7fc4465d9fc5ee46ce2be();
				dictionary.Add(key, memoryFontSource.FontBytes);
			}
			if (fontSource is FileFontSource)
			{
				FileFontSource obj = fontSource as FileFontSource;
				string key2 = obj.GetFontFiles()[0].__nc0a7fc4465d9fc5ee46ce2be();
				using System.IO.FileStream stream = new System.IO.FileStream(obj.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
				// A file source is read whole into memory, so the result holds bytes rather than
				// paths.
				stream.CopyTo(memoryStream);
				dictionary.Add(key2, memoryStream.ToArray());
			}
		}
		return dictionary;
	}

	internal static void SaveEpub(DraneZo.Document doc, System.IO.Stream outputStream, DraneZo.EpubSaveOptions saveOption)
	{
		// Keeps the downscaler's original GcCount so the finally block can put it back.
		int savedGcCount = 0;
		ImageDownscaler downscaler = null;
		PageRenderer2 imgResourcesQueue = null;
		try
		{
			// Font configuration is reloaded before each save.
			FontConfiguration.GetInstance().Reload();
			downscaler = ImageDownscaler.FromContext(doc.rawDocument.__n269fb76b3df4cc1da017bd42().__nc5825a50a02961b3892fcc36());
			savedGcCount = downscaler.GcCount;
			// GcCount stays at zero for the duration of the save.
			downscaler.GcCount = 0;
			int num = 0;
			// ProcessDocument fills imgResourcesQueue by reference, which is why it is declared
			// before the try and checked in the finally. The last argument is true when doc.hfmz()
			// returns null.
			PdfConversionHelper.PageBatch pageBatch = PdfConversionHelper.ProcessDocument(doc, ref imgResourcesQueue, saveOption, ref num, doc.hfmz() == null);
			PdfConversionHelper.cscp(pageBatch, saveOption, true, null);
			PackageExporter2.WritePackage(pageBatch, saveOption.BuildOptions(), outputStream);
		}
		finally
		{
			// Fonts are substituted only if a queue was created and marked. The font cache is
			// cleaned in every case, and GcCount is restored only if the downscaler was obtained
			// before any failure.
			if (imgResourcesQueue != null && imgResourcesQueue.IsMarked())
			{
				imgResourcesQueue.SubstituteFonts();
			}
			FontCacheCleaner.gtjn();
			if (downscaler != null)
			{
				downscaler.GcCount = savedGcCount;
			}
		}
	}
}
