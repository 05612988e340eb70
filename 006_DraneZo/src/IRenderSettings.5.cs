/// <summary>
/// Rendering settings and conversion entry point. Text hinting, image smoothing, grayscale and fast
/// mode each have a getter and a setter, antialiasing is read-only, and the whole rendering options
/// object can be swapped. A string indexer returns readable streams, and GetItemList gathers
/// streams for an object and its node info. Convert builds a content renderer from a session plus
/// either a page dictionary or an object with resources, driven by a color mapper or an operator
/// visitor. One overload hands the visitor back through an out parameter, another takes ready
/// stream lists, and three BeginConvert overloads return an IAsyncResult for asynchronous forms.
/// </summary>
internal interface IRenderSettings
{
    bool IsAntialiased();
    IReadableStream this[string p0] { get; }
    string GetFontName();
    bool IsTextHinted();
    void SetTextHinted(bool p0);
    bool IsImageSmoothed();
    void SetImageSmoothed(bool p0);
    DraneZo.RenderingOptions GetRenderingOptions();
    void SetRenderingOptions(DraneZo.RenderingOptions p0);
    bool IsGrayscale();
    void SetGrayscale(bool p0);
    bool IsFastMode();
    void SetFastMode(bool p0);
    IContentRenderer Convert(IDocumentSession p0, PageDictionary p1, IColorMapper p2);
    IContentRenderer Convert(IDocumentSession p0, PageDictionary p1, IColorMapper p2, out OperatorVisitor p3);
    System.IAsyncResult BeginConvert(IDocumentSession p0, IPdfObject p1, IResourceDictionary p2, IColorMapper p3, IMatrix2D p4);
    IContentRenderer Convert(IDocumentSession p0, IPdfObject p1, IResourceDictionary p2, IColorMapper p3, IMatrix2D p4);
    IContentRenderer Convert(System.Collections.Generic.List<IReadableStream> p0, OperatorVisitor p1);
    System.Collections.Generic.List<IReadableStream> GetItemList(IPdfObject p0, INodeInfo p1);
    System.IAsyncResult BeginConvert(IDocumentSession p0, IPdfObject p1, IResourceDictionary p2, OperatorVisitor p3);
    IContentRenderer Convert(IDocumentSession p0, IPdfObject p1, IResourceDictionary p2, OperatorVisitor p3);
    System.IAsyncResult BeginConvert(IDocumentSession p0, PageDictionary p1, OperatorVisitor p2);
    IContentRenderer Convert(IDocumentSession p0, PageDictionary p1, OperatorVisitor p2);
}
