/*
 * Renders a document to a stream along two paths. One path sizes a page and its margins from EPUB
 * load options and draws through a rendering target. The other paginates the document with save
 * options and hands the page list to a writer. The save path zeroes a counter on a processing lock
 * while it runs and restores it in finally, even when rendering throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Text;

internal sealed partial class RenderEpubHelper : nsi
{
    internal static void RenderEpubLayout(Stream stream, Document document, EpubLoadOptions loadOptions)
	{
		RenderOptions renderOptions = foso();
		xys xpsDocument = new xys();
		ryk page = new ryk();
		qve pageSetup = page.aimh().cuvu();
		System.Drawing.SizeF pageSize = loadOptions.PageSize;
		oas width = gcr.bzsi(pageSize.Width);
		pageSize = loadOptions.PageSize;
		pageSetup.ejjt(new uw(width, gcr.bzsi(pageSize.Height)));
		// Each margin side goes through the same gcr.bzsi conversion as the page width and height.
		page.aimh().cuvu().ejju().frbl().glyr(gcr.bzsi((float)loadOptions.Margin.Bottom));
		page.aimh().cuvu().ejju().frbn().glyr(gcr.bzsi((float)loadOptions.Margin.Left));
		page.aimh().cuvu().ejju().frbj().glyr(gcr.bzsi((float)loadOptions.Margin.Right));
		page.aimh().cuvu().ejju().frbh().glyr(gcr.bzsi((float)loadOptions.Margin.Top));
		// True only for the EnlargeRequiredViewportWidthAndDoConversionAgain mode; every other
		// mode passes false.
		page.aimh().cuvo(loadOptions.PageSizeAdjustmentMode == LoadOptions.PageSizeAdjustmentModes.EnlargeRequiredViewportWidthAndDoConversionAgain);
		zxo target = new zxo(document, page, true);
		document.gyug(xpsDocument);
		try
		{
			xpsDocument.Render((IDrawingContext)target, stream, renderOptions);
		}
		catch (NullReferenceException ex)
		{
			// A font lookup decides which exception escapes: if it throws ArgumentException,
			// FontNotFoundException replaces the null reference error; otherwise the original is
			// rethrown.
			try
			{
				FontFactory.akhr().bvbp(StringTable2.GetString2(2122285112), 8f, System.Drawing.FontStyle.Regular);
			}
			catch (ArgumentException)
			{
				throw new FontNotFoundException(StringTable2.GetString2(2121622546));
			}
			throw ex;
		}
		// Reached only when rendering succeeded.
		nsi.dqxs(document, StringTable2.GetString2(2121741015), DateTime.Now);
	}

    private static string[] GetFolderPaths(FontSourceCollection fontSources)
	{
		// Sized to all sources, so non-folder sources leave trailing nulls: three sources with two
		// folders give [path1, path2, null].
		string[] array = new string[fontSources.Count];
		int num = 0;
		foreach (FontSource item in fontSources)
		{
			FolderFontSource folderFontSource = item as FolderFontSource;
			if (folderFontSource != null)
			{
				array[num] = folderFontSource.FolderPath;
				num++;
			}
		}
		return array;
	}

    internal static void SaveEpub(Document document, Stream stream, EpubSaveOptions saveOptions)
	{
		int num = 0;
		ProcessingLock processingLock = null;
		RenderContext renderContext = null;
		try
		{
			FontFactory.akhr().akhl();
			processingLock = ProcessingLock.ddkw(document.gyti.__n5ae429ed42f34a4faab987ff().__nd973607fa88b253478477485());
			num = processingLock.ddki;
			processingLock.ddki = 0;
			int depth = 0;
			nsi.RenderResult pages = nsi.dqxg(document, ref renderContext, saveOptions, ref depth, document.gytz() == null);
			nsi.dqyf((List<Canvas>)pages, saveOptions, true, null);
			mci.dhky(pages, saveOptions.gzdz(), stream);
		}
		finally
		{
			if (renderContext != null && renderContext.afdn())
			{
				renderContext.afee();
			}
			hhp.cgbm();
			if (processingLock != null)
			{
				processingLock.ddki = num;
			}
		}
	}
}
