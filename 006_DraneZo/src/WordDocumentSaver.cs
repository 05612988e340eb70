/*
 * Saves a Document to a word-processing stream, with a blocking path and an async path.
 * PrepareOptions runs first: in EnhancedFlow mode it hands the whole save to EnhancedFlowSaver and
 * stops. Otherwise it attaches a progress tracker to the options. Before conversion, fonts are
 * reloaded and the image downscaler's GcCount is set aside and zeroed. The document is then turned
 * into a queue of sized items, and an exporter built from the options writes them. RestoreState
 * runs in a finally block and undoes this shared setup.
 */
using Aspose.Doc.wordcore;
using DraneZo;
using DraneZo.Devices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

#nullable disable

internal sealed class WordDocumentSaver : PdfConversionHelper
{
  /// <summary>
  /// Serializes building exporter settings in CreateWriter across concurrent saves.
  /// </summary>
  private static readonly object optionsLock = new object();
  /// <summary>
  /// Guards the pending counter that thread-pool callbacks decrement.
  /// </summary>
  private static readonly object counterLock = new object();

  internal static void Save(Document document, Stream output, DocSaveOptions options)
  {
    if (!WordDocumentSaver.PrepareOptions(document, output, options))
      return;
    int previousGcCount = 0;
    ImageDownscaler downscaler = null;
    PageRenderer2 renderer = null;
    try
    {
      FontConfiguration.GetInstance().Reload();
      downscaler = ImageDownscaler.FromContext(document.rawDocument.GetEngine().GetImageContext());
      // The old value is kept so RestoreState can put it back; the downscaler is shared through
      // the document's engine.
      previousGcCount = downscaler.GcCount;
      downscaler.GcCount = 0;
      int pageCount = 0;
      // renderer is passed by ref so the finally block can see a renderer created before a
      // failure.
      Queue<SizedItem> itemQueue = PdfConversionHelper.ProcessToQueue(document, ref renderer, options, ref pageCount, !PdfConversionHelper.IsDocumentSaveable(document));
      WordDocumentSaver.WritePages(document, options, itemQueue, output, pageCount);
    }
    finally
    {
      // Runs on success and failure alike, so the page range, fonts and GcCount are always reset.
      WordDocumentSaver.RestoreState(document, renderer, downscaler, previousGcCount);
    }
  }

  internal static async Task SaveAsync(Document document, Stream output, DocSaveOptions options, CancellationToken cancellation)
  {
    cancellation.ThrowIfCancellationRequested();
    if (!WordDocumentSaver.PrepareOptions(document, output, options))
      return;
    int previousGcCount = 0;
    ImageDownscaler downscaler = null;
    PageRenderer2 renderer = null;
    try
    {
      FontConfiguration.GetInstance().Reload();
      downscaler = ImageDownscaler.FromContext(document.rawDocument.GetEngine().GetImageContext());
      previousGcCount = downscaler.GcCount;
      downscaler.GcCount = 0;
      int pageCount = 0;
      Queue<SizedItem> itemQueue = PdfConversionHelper.ProcessToQueue(document, ref renderer, options, ref pageCount, !PdfConversionHelper.IsDocumentSaveable(document));
      await WordDocumentSaver.WritePagesAsync(document, options, itemQueue, output, pageCount, cancellation).ConfigureAwait(false);
    }
    finally
    {
      WordDocumentSaver.RestoreState(document, renderer, downscaler, previousGcCount);
    }
  }

  /// <summary>
  /// downscaler may still be null if setup failed before it was fetched, hence the check. Fonts are
  /// reloaded last so later saves start from a fresh configuration.
  /// </summary>
  private static void RestoreState(Document document, PageRenderer2 renderer, ImageDownscaler downscaler, int previousGcCount)
  {
    if (document.pageRange != null)
      document.pageRange.Dispose();
    document.pageRange = null;
    if (renderer != null && renderer.IsMarked())
      renderer.SubstituteFonts();
    FontCacheCleaner.Clear();
    if (downscaler != null)
      downscaler.GcCount = previousGcCount;
    FontConfiguration.GetInstance().Reload();
  }

  /// <summary>
  /// Returns false when the save is already complete and the caller must stop; it throws for
  /// missing options or an Undefined format in EnhancedFlow mode.
  /// </summary>
  private static bool PrepareOptions(Document document, Stream output, DocSaveOptions options)
  {
    if (options == null)
      throw new PdfException("Not valid cast from 'DraneZo.SaveOptions' to 'DraneZo.DocSaveOptions'.");
    if (options.Mode == DocSaveOptions.RecognitionMode.EnhancedFlow)
    {
      if (options.Format == DocSaveOptions.DocFormat.Undefined)
        throw new PdfException("Undefined Format save option is not supported.");
      // EnhancedFlow saving runs with BatchSize forced to 0.
      options.BatchSize = 0;
      EnhancedFlowSaver.Save(document, output, (string) null, options);
      return false;
    }
    // The tracker's three integer arguments differ depending on whether the document is saveable.
    options.progressTracker = !PdfConversionHelper.IsDocumentSaveable(document) ? new ConversionProgressTracker((UnifiedSaveOptions) options, options.GetProgressPageCount(document), 0, 61, 39, options.CustomProgressHandler, options.SaveFormat, document.GetPageCountInternal()) : new ConversionProgressTracker((UnifiedSaveOptions) options, options.GetProgressPageCount(document), 23, 47, 30, options.CustomProgressHandler, options.SaveFormat, document.GetPageCountInternal());
    return true;
  }

  /// <summary>
  /// Copies the recognition, resolution, format and progress settings from the options into a new
  /// exporter; with null options the exporter gets default settings.
  /// </summary>
  private static DocumentExporter2 CreateWriter(Document document, DocSaveOptions options, Stream output)
  {
    lock (WordDocumentSaver.optionsLock)
    {
      DocumentSaveSettings settings = new DocumentSaveSettings();
      if (options == null)
        return new DocumentExporter2(settings, output);
      settings.GetContext().SetCustomSettings(options.customSettings);
      settings.GetContext().SetRecognitionMode((DocRecognitionMode) options.Mode);
      settings.GetContext().SetRelativeHorizontalProximity(options.RelativeHorizontalProximity);
      settings.GetContext().SetRecognizeBullets(options.RecognizeBullets);
      settings.GetContext().SetAddReturnToLineEnd(options.AddReturnToLineEnd);
      settings.GetContext().SetMaxDistanceBetweenTextLines(options.MaxDistanceBetweenTextLines);
      settings.SetDpiX(options.ImageResolutionX);
      settings.SetDpiY(options.ImageResolutionY);
      settings.SetFormat((DocFormat) options.Format);
      settings.SetFileName(options.MemorySaveModePath);
      settings.SetSaveOptions(options.progressTracker);
      return new DocumentExporter2(settings, output);
    }
  }

  private static void WritePages(
    Document document,
    DocSaveOptions saveOptions,
    Queue<SizedItem> pageBuffer,
    Stream saveStream,
    int totalExportPagesCount)
  {
    // A copy is prepared so pageBuffer still holds every item for the write loops below.
    PdfConversionHelper.PrepareItems(PdfConversionHelper.CopyQueue(pageBuffer), (SaveOptions) saveOptions, true, document.pageRange);
    using (DocumentExporter2 documentContextInternalSaveHandler = WordDocumentSaver.CreateWriter(document, saveOptions, saveStream))
    {
      // A page range drives its own staged pipeline. Otherwise items are rendered on the thread
      // pool when multithreading is on, or one by one in queue order, and Write follows both.
      if (document.pageRange != null)
      {
        document.pageRange.AddStage(documentContextInternalSaveHandler, 1, document.pageRange.GetMaxCount());
        document.pageRange.Execute();
      }
      else if (saveOptions.IsMultiThreading)
      {
        WordDocumentSaver.WriteInParallel(documentContextInternalSaveHandler, pageBuffer);
        documentContextInternalSaveHandler.Write();
      }
      else
      {
        while (pageBuffer.Count > 0)
          documentContextInternalSaveHandler.RenderItem(pageBuffer.Dequeue());
        documentContextInternalSaveHandler.Write();
      }
    }
  }

  /// <summary>
  /// Sets the process-wide thread pool limit to the processor count, queues one callback per item,
  /// then polls every 50 ms until each callback has finished.
  /// </summary>
  private static void WriteInParallel(DocumentExporter2 towriter, Queue<SizedItem> buffer)
  {
    WorkItemRunner runner = new WorkItemRunner();
    runner.writer = towriter;
    int processorCount = Environment.ProcessorCount;
    runner.pending = buffer.Count;
    ThreadPool.SetMaxThreads(processorCount, processorCount);
    while (buffer.Count > 0)
      ThreadPool.QueueUserWorkItem(new WaitCallback(runner.WriteItem), buffer.Dequeue());
    while (runner.pending > 0)
      Thread.Sleep(50);
  }

  /// <summary>
  /// Works like WritePages but has no multithreading branch; without a page range, items are always
  /// rendered in order before the async write.
  /// </summary>
  private static async Task WritePagesAsync(
    Document document,
    DocSaveOptions saveOptions,
    Queue<SizedItem> pageBuffer,
    Stream saveStream,
    int totalExportPagesCount,
    CancellationToken cancellation)
  {
    cancellation.ThrowIfCancellationRequested();
    List<SizedItem> allBufPagesCopy = PdfConversionHelper.CopyQueue(pageBuffer);
    SaveOptions saveOptions1 = saveOptions;
    PdfConversionHelper.PrepareItems(allBufPagesCopy, saveOptions1, true, document.pageRange);
    using (DocumentExporter2 documentWriter = WordDocumentSaver.CreateWriter(document, saveOptions, saveStream))
    {
      if (document.pageRange != null)
      {
        document.pageRange.AddStage(documentWriter, 1, document.pageRange.GetMaxCount());
        document.pageRange.Execute();
      }
      else
      {
        while (pageBuffer.Count > 0)
          documentWriter.RenderItem(pageBuffer.Dequeue());
        await documentWriter.WriteAsync(cancellation).ConfigureAwait(false);
      }
    }
  }

  /// <summary>
  /// Shared state for the thread-pool callbacks: one exporter and the number of items still to
  /// finish.
  /// </summary>
  private sealed class WorkItemRunner
  {
    public DocumentExporter2 writer;
    public int pending;

    internal void WriteItem(object item)
    {
      this.writer.FinishItem(item as SizedItem);
      // The decrement is locked because several callbacks can finish at once.
      lock (WordDocumentSaver.counterLock)
        --this.pending;
    }
  }
}
