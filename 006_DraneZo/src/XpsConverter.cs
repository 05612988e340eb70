/// <summary>
/// Reads a presentation package into a document and writes a document to a stream. Loading opens
/// the package, then either sets up a batched page pipeline on the document or renders all shapes
/// at once into a flat item list. Saving turns the document into a page queue and writes it through
/// that pipeline or page by page. Failures while reading become FileLoadException, except
/// LoadException.
/// </summary>
internal sealed class XpsConverter : PdfConversionHelper {
    internal static void LoadFromFile(string fileName, DraneZo.Document document, DraneZo.XpsLoadOptions options) {
        using (System.IO.Stream stream = System.IO.File.OpenRead(fileName)) {
            // closeStream is false because the using block already disposes the file stream.
            LoadFromStream(stream, document, options, false);
        }
    }
    private static System.Collections.Generic.IList<SizedItem> ReadElements(System.IO.Stream stream, DraneZo.Document document, DraneZo.XpsLoadOptions options, bool closeStream) {
        PresentationDocument presentation;
        RenderState8 state = new RenderState8();
        // The render state's flags and mask mode follow whether the document's flags allow
        // compression.
        state.SetFlagD(true);
        state.SetFlagA(!PdfConversionHelper.CanCompress(document.GetLoadSaveFlags()));
        state.SetMode(PdfConversionHelper.CanCompress(document.GetLoadSaveFlags()) ? MaskMode.None : MaskMode.Standard);
        try {
            presentation = new PresentationDocument(stream, new ResourceResolver2());
            object[] args = new object[1];
            args[0] = document;
            TypeScanner.RouteCall(presentation, (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "?>+(hCi+''", args), StringDecoder2.GetString(1580706615));
        } catch (System.Exception) {
            throw new System.IO.FileLoadException(StringDecoder2.GetString(1580924258));
        }
        // && binds tighter than ||, so flag bit 4 alone is enough to try batching.
        if (PdfConversionHelper.HasFlagBit4(document.GetLoadSaveFlags()) || !PdfConversionHelper.HasFlagBit2(document.GetLoadSaveFlags()) && PdfConversionHelper.IsLoadOptionsSupported(options) && PdfConversionHelper.IsSaveFormatSupported(DraneZo.SaveFormat.Pdf)) {
            // Batching needs a batch size from 1 up to the total shape count: size 10 with 25
            // shapes batches, while size 30 or 0 renders everything. The batched path returns
            // null.
            if (options.BatchSize > 0 && options.BatchSize <= presentation.GetTotalShapeCount()) {
                ShapeRenderer3 batchRenderer = new ShapeRenderer3(presentation, state);
                document.hflj = new PageRangeOptions(false, options.BatchSize, presentation.GetTotalShapeCount());
                document.hflj.SetFirstStage(batchRenderer, 1, document.hflj.GetMaxCount());
                document.hfoc(batchRenderer.GetRects());
                return null;
            }
        }
        ShapeRenderer3 renderer;
        System.Collections.Generic.List<System.Collections.Generic.List<SizedItem>> groups;
        try {
            renderer = new ShapeRenderer3(presentation, state);
            renderer.Run();
            groups = renderer.GetElementGroups();
            document.hfoc(renderer.GetRects());
        } catch (System.Exception ex) {
            // LoadException passes through; other errors are wrapped the same way as the open
            // failure.
            if (ex is LoadException) {
                throw ex;
            }
            throw new System.IO.FileLoadException(StringDecoder2.GetString(1580924258));
        }
        System.Collections.Generic.IList<SizedItem> items = new System.Collections.Generic.List<SizedItem>();
        // Groups are flattened, in order, into one list.
        foreach (System.Collections.Generic.List<SizedItem> group in groups) {
            foreach (SizedItem item in group) {
                items.Add(item);
            }
        }
        // Only a FileStream is disposed here, and only when the caller asked for it.
        if (closeStream && stream is System.IO.FileStream) {
            ((System.IO.FileStream)stream).Dispose();
        }
        return items;
    }
    internal static void LoadFromStream(System.IO.Stream stream, DraneZo.Document document, DraneZo.XpsLoadOptions options, bool closeStream) {
        System.Collections.Generic.IList<SizedItem> items = ReadElements(stream, document, options, closeStream);
        // With compression allowed, the items go to hfna; otherwise they become saved pages.
        if (PdfConversionHelper.CanCompress(document.GetLoadSaveFlags())) {
            document.hfna(items);
            return;
        }
        PdfConversionHelper.SaveDocumentPages(items, document, options);
    }
    internal static void SaveDocument(DraneZo.Document document, System.IO.Stream stream, DraneZo.XpsSaveOptions options) {
        int processedCount = 0;
        PageRenderer2 renderer = null;
        try {
            System.Collections.Generic.Queue<SizedItem> pages = PdfConversionHelper.ProcessToQueue(document, ref renderer, options, ref processedCount, false);
            PdfConversionHelper.cscp(PdfConversionHelper.csci(pages), options, true, document.hflj);
            WritePages(document, options, pages, stream, PdfConversionHelper.IsDocumentSaveable(document));
        } finally {
            if (document.hflj != null) {
                document.hflj.Dispose();
            }
            document.hflj = null;
            if (renderer != null && renderer.IsMarked()) {
                renderer.SubstituteFonts();
            }
            FontCacheCleaner.gtjn();
        }
    }
    internal static void WritePages(DraneZo.Document document, DraneZo.XpsSaveOptions options, System.Collections.Generic.Queue<SizedItem> pages, System.IO.Stream stream, bool postProcess) {
        TrackState trackState = new TrackState();
        // With a batch pipeline, stages are added and executed, and the page queue is not read
        // here.
        if (document.hflj != null) {
            if (postProcess) {
                document.hflj.AddStage(new TreeBuilder(), 3, options.BatchSize);
            }
            document.hflj.AddStage(new ContentWriter6(stream, PdfConversionHelper.CreateDocumentProperties(document), trackState, false, false), 1, options.BatchSize);
            document.hflj.Execute();
            return;
        }
        ContentWriter6 writer = new ContentWriter6(PdfConversionHelper.CreateDocumentProperties(document), trackState, false);
        while (pages.Count > 0) {
            // Each page is dequeued into a one-item list so post-processing gets a list; the queue
            // ends empty, and all content reaches the stream after Flush.
            System.Collections.Generic.IList<SizedItem> page = new System.Collections.Generic.List<SizedItem>() {pages.Dequeue()};
            if (postProcess) {
                PdfConversionHelper.ApplyPostProcessing(page);
            }
            writer.Dispatch(page[0]);
        }
        writer.Flush();
        writer.GetContext().Execute(stream);
    }
}
