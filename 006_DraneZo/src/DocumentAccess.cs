/// <summary>
/// Static factory that keeps the concrete adapter classes behind interfaces. Each Create method
/// returns a new object, most of them built around the given DraneZo.Document, while
/// GetDefaultSettings hands out one shared handler. Callers only ever hold the interface type, so
/// the class chosen here can change without touching them.
/// </summary>
internal static class DocumentAccess
{
    /// <summary>
    /// Holds the handler cached by GetDefaultSettings and stays null until that method is first
    /// called.
    /// </summary>
    private static ITextOperatorHandler defaultSettings;
    public static IDictionaryRegistrar CreateContentAdapter(DraneZo.Document document)
    {
        return new ContentRemover(document);
    }
    public static IBatchProcessor2<T> CreateGenericAdapter<T>(DraneZo.Document document) where T : IPairProvider
    {
        return new PageContentRunner<T>(document);
    }
    public static IFontSubsetConfigurable CreateTextAdapter(DraneZo.Document document)
    {
        return new FontSubsetter2(document);
    }
    public static IPageRenderer CreateDefaultProvider()
    {
        return new PageContentRewriter();
    }
    public static IStyleApplier CreateStreamAdapter(IDocumentCursor cursor)
    {
        return new ResourceWriter(cursor);
    }
    public static IPageLayouter CreatePatternProvider()
    {
        return new PageParserFactory();
    }
    public static ITextOperatorHandler GetDefaultSettings()
    {
        // The ?? operator creates the handler only while the field is still null, so every later
        // call returns the same instance.
        return defaultSettings = defaultSettings ?? new DefaultTextOperatorHandler();
    }
    public static IEventRaiser CreateShapeAdapter(DraneZo.Document document)
    {
        return new OutlineProcessor(document);
    }
    public static IDisposableMarker CreateLinkAdapter(DraneZo.Document document, IndexChangedHandler handler)
    {
        return new FormFieldVisitor(document, handler);
    }
    public static IReleasable CreateAnnotationAdapter(DraneZo.Document document)
    {
        return new DocumentFontProcessor(document);
    }
    public static IFontCollection CreateFormAdapter(DraneZo.Document document)
    {
        return new ResourceCollector(document);
    }
    public static IUpdatable CreateActionAdapter(DraneZo.Document document)
    {
        return new FontRewriter(document);
    }
}
