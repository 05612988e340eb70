/// <summary>
/// Acts at once as a PDF dictionary, a document node, a data source and an enumerable of
/// string-to-IDocumentNode pairs. On top of these it adds accessors for canvas, painter, pages,
/// entries, store, cache, index and flags.
/// </summary>
internal interface IDocumentCollection : IPdfDictionary2, IDocumentNode, IDataSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDocumentNode>>, System.Collections.IEnumerable
{
    ITextNode GetCanvas();
    emk GetPainter();
    AnnotationList GetPages();
    wii GetStore();
    jko GetCache();
    jfd GetIndex();
    AnnotationList GetEntries();
    IFlagged GetFlags();
}
