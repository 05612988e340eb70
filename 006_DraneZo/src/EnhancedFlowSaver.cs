internal sealed partial class EnhancedFlowSaver : PdfConversionHelper {
    /// <summary>
    /// Forwards to the four-argument overload with null as the last argument.
    /// </summary>
    public static void Save(DraneZo.Document document, System.IO.Stream stream, DraneZo.ExcelSaveOptions options) {
        Save(document, stream, options, null);
    }
    /// <summary>
    /// Drains the queue in order into a new renderer, so the queue is empty afterwards, and then
    /// writes the result to the stream.
    /// </summary>
    private static void SaveQueue(System.Collections.Generic.Queue<SizedItem> queue, System.IO.Stream stream, RecordMetadata metadata, DraneZo.ExcelSaveOptions options, DraneZo.DocSaveOptions docOptions) {
        ExcelTextRenderer renderer = new ExcelTextRenderer(metadata, options);
        while (queue.Count > 0) {
            SizedItem item = queue.Dequeue();
            renderer.AcceptVisitor(item);
        }
        renderer.SaveDocument(options, stream);
    }
    /// <summary>
    /// When a page is given, only that page is listed for saving and it is prepared first. The page
    /// renderer created during queueing is returned through the ref parameter so the caller can
    /// clean it up.
    /// </summary>
    private static ExcelTextRenderer BuildRenderer(DraneZo.Page page, DraneZo.Document document, ref PageRenderer2 pageRenderer, DraneZo.ExcelSaveOptions options) {
        ExcelSaveOptions2 saveOptions = new ExcelSaveOptions2();
        if (page != null) {
            saveOptions.ExplicitListOfSavedPages = new int[]{page.Number};
            page.PrepareForConversion();
        }
        System.Collections.Generic.Queue<SizedItem> queue;
        ExcelTextRenderer renderer;
        RecordMetadata metadata;
        SizedItem item;
        int pageCount = 0;
        // pageRenderer is passed by reference, so the caller's variable receives the renderer
        // created here.
        queue = PdfConversionHelper.ProcessToQueue(document, ref pageRenderer, saveOptions, ref pageCount, false);
        metadata = PdfConversionHelper.CreateDocumentProperties(document);
        // Page options are applied to the queued items before any of them reach the renderer.
        PdfConversionHelper.ApplyPageOptions(PdfConversionHelper.CollectItems(queue), saveOptions, true, (PageRangeOptions)null);
        renderer = new ExcelTextRenderer(metadata, options);
        while (queue.Count > 0) {
            item = queue.Dequeue();
            renderer.AcceptVisitor(item);
        }
        // The writer is reset after all items are visited, and only then is it read by the
        // callers.
        renderer.GetWriter().Reset();
        return renderer;
    }
    /// <summary>
    /// The finally block substitutes fonts when the page renderer is marked and clears the font
    /// cache, even when extraction throws.
    /// </summary>
    public static System.Collections.Generic.List<DraneZo.Text.AbsorbedTable> ExtractTables(DraneZo.Page page, DraneZo.Document document) {
        PageRenderer2 pageRenderer = null;
        try {
            return BorderFactory.ExtractTables(BuildRenderer(page, document, ref pageRenderer, null).GetWriter());
        } finally {
            if (pageRenderer != null && pageRenderer.IsMarked()) {
                pageRenderer.SubstituteFonts();
            }
            FontCacheCleaner.Cleanup();
        }
    }
    /// <summary>
    /// Performs the same drain and reset as BuildRenderer, but on a queue supplied by the caller
    /// and with no Excel options.
    /// </summary>
    private static System.Collections.Generic.List<DraneZo.Text.AbsorbedTable> CollectTables(System.Collections.Generic.Queue<SizedItem> queue, RecordMetadata metadata) {
        ExcelTextRenderer renderer = new ExcelTextRenderer(metadata, null);
        while (queue.Count > 0) {
            SizedItem item = queue.Dequeue();
            renderer.AcceptVisitor(item);
        }
        renderer.GetWriter().Reset();
        return BorderFactory.ExtractTables(renderer.GetWriter());
    }
    /// <summary>
    /// Feeds the writer built for the page to the visitor through a BlockConverter, with the same
    /// cleanup in the finally block as ExtractTables.
    /// </summary>
    public static void RecognizeStructure(DraneZo.Page page, DraneZo.Document document, DraneZo.Flow.StructureRecognitionVisitor visitor) {
        PageRenderer2 pageRenderer = null;
        try {
            BlockConverter converter = new BlockConverter(visitor);
            ExcelPageExporter exporter = BuildRenderer(page, document, ref pageRenderer, null).GetWriter();
            converter.ConvertDocument(exporter);
        } finally {
            if (pageRenderer != null && pageRenderer.IsMarked()) {
                pageRenderer.SubstituteFonts();
            }
            FontCacheCleaner.Cleanup();
        }
    }
}
