/*
 * Loads PCL input into a Document. ReadPages runs a DocumentLoader2 whose results go to a
 * BlockingQueue through a ResultDispatcher. Depending on flags and support checks, it either
 * starts staged loading through a ThrottledWorker and returns null, or waits for loading to finish
 * and drains the queue. LoadPcl then either hands the pages straight to the document or applies
 * document info and saves them. SaveWithGuard reloads fonts and zeroes the downscaler's GcCount
 * before throwing a PdfException; its finally clears the font cache and restores GcCount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;

#nullable enable

internal sealed class PclLoader : PdfConversionHelper
{
    internal static void LoadPcl(Stream stream, Document document, PclLoadOptions options)
    {
        // pages is null when ReadPages took the staged branch.
        List<SizedItem> pages = ReadPages(stream, document, options);
        if (CanCompress(document.GetLoadSaveFlags()))
        {
            document.SetPages(pages);
        }
        else
        {
            ApplyDocumentInfo(document, StringDecoder2.GetString(1580957415), DateTime.Now);
            SaveDocumentPages(pages, document, options);
        }
    }

    private static List<SizedItem> ReadPages(Stream stream, Document document, PclLoadOptions options)
    {
        DocumentLoader2.LoadRequest request = new DocumentLoader2.LoadRequest(stream, document.FileName);
        DocumentLoader2 loader = new DocumentLoader2(request);
        request.SetOwnsStream(options.SupressErrors);
        BlockingQueue<SizedItem> queue = new BlockingQueue<SizedItem>();
        ResultDispatcher dispatcher = new ResultDispatcher(loader, queue);
        // The dispatcher is the default worker; the staged branch replaces it with a
        // ThrottledWorker.
        loader.SetWorker(dispatcher);
        request.SetFilters(queue);
        // && binds tighter than ||, so staging happens when bit 4 is set, or when bit 2 is clear
        // and both support checks pass.
        if (HasFlagBit4(document.GetLoadSaveFlags()) || !HasFlagBit2(document.GetLoadSaveFlags()) && IsLoadOptionsSupported(options) && IsSaveFormatSupported(SaveFormat.Pdf))
        {
            ThrottledWorker worker = new ThrottledWorker(loader);
            loader.SetWorker(worker);
            loader.LoadFileWithResults(request);
            document.PageRange = new PageRangeOptions(false, options.BatchSize, 1);
            document.PageRange.SetFirstStage(worker, 1, document.PageRange.GetMaxCount());
            return null;
        }
        loader.LoadFileWithResults(request);
        // Joining the post thread lets loading finish before the errors are copied and the queue
        // is drained.
        loader.GetPostThread().Join();
        options.Exceptions = new List<Exception>(request.GetErrors());
        List<SizedItem> pages = DrainQueue(queue);
        if (pages.Count == 0)
            return pages;
        SizedItem lastPage = pages[pages.Count - 1];
        // Only the last page is checked: one sized 612 by 1 is removed, because its height is at
        // most 1.
        if (lastPage.GetSize().Width <= 1f || lastPage.GetSize().Height <= 1f)
            pages.Remove(lastPage);
        return pages;
    }

    private static List<SizedItem> DrainQueue(BlockingQueue<SizedItem> queue)
    {
        List<SizedItem> items = new List<SizedItem>();
        // Stops as soon as Count reads zero, so items queued after that are not collected.
        while (queue.Count > 0)
            items.Add(queue.Take());
        return items;
    }

    internal static void SaveWithGuard(Document document, Stream output, SaveOptions2 options)
    {
        int savedGcCount = 0;
        ImageDownscaler downscaler = null;
        try
        {
            FontConfiguration.GetInstance().Reload();
            downscaler = ImageDownscaler.FromContext(document.rawDocument.GetReader().Context());
            savedGcCount = downscaler.GcCount;
            downscaler.GcCount = 0;
            throw new PdfException(StringDecoder2.GetString(1580957312));
        }
        finally
        {
            // Runs whether or not the body throws, and restores GcCount only if the downscaler was
            // obtained.
            FontCacheCleaner.Clear();
            if (downscaler != null)
                downscaler.GcCount = savedGcCount;
        }
    }
}
