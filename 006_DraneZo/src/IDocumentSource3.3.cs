/*
 * Contract for a document source that hands out page renderers. It has an open check, a name-keyed
 * channel indexer, a file path getter, and get/set pairs for the locked, valid, cached and
 * streaming flags and for the rendering options. BeginRender overloads start from a page state,
 * from a DOM node with attributes, or from a prepared painter list. Each BeginRenderAsync overload
 * mirrors one synchronous overload but returns IAsyncResult.
 */
using System;

internal interface IDocumentSource3
{
    bool IsOpen();
    /// <summary>
    /// IndexerName makes the indexer appear to other .NET languages under the name Painter, while
    /// C# callers still write source[name].
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Painter")]
    IChannel this[string name] { get; }

    string GetFilePath();
    bool IsLocked();
    void SetLocked(bool locked);
    bool IsValid();
    void SetValid(bool valid);
    DraneZo.RenderingOptions GetRenderingOptions();
    void SetRenderingOptions(DraneZo.RenderingOptions options);
    bool IsCached();
    void SetCached(bool cached);
    bool IsStreaming();
    void SetStreaming(bool streaming);
    IPageRenderer BeginRender(IDocumentWriter writer, IPageState page, ILayoutEngine engine);
    /// <summary>
    /// Same inputs as the previous overload, but it also hands back the PageRenderInfo through its
    /// out parameter.
    /// </summary>
    IPageRenderer BeginRender(IDocumentWriter writer, IPageState page, ILayoutEngine engine, out PageRenderInfo info);
    IAsyncResult BeginRenderAsync(IDocumentWriter writer, IDomNode node, IAttributeCollection2 attributes, ILayoutEngine engine, IMatrix matrix);
    IPageRenderer BeginRender(IDocumentWriter writer, IDomNode node, IAttributeCollection2 attributes, ILayoutEngine engine, IMatrix matrix);
    IPageRenderer BeginRender(System.Collections.Generic.List<IChannel> painters, PageRenderInfo info);
    /// <summary>
    /// Its result type matches the painters parameter of BeginRender(List&lt;IChannel&gt;,
    /// PageRenderInfo), so the two can be chained.
    /// </summary>
    System.Collections.Generic.List<IChannel> LoadPainters(IDomNode node, IExtendedNode parent);
    IAsyncResult BeginRenderAsync(IDocumentWriter writer, IDomNode node, IAttributeCollection2 attributes, PageRenderInfo info);
    IPageRenderer BeginRender(IDocumentWriter writer, IDomNode node, IAttributeCollection2 attributes, PageRenderInfo info);
    IAsyncResult BeginRenderAsync(IDocumentWriter writer, IPageState page, PageRenderInfo info);
    IPageRenderer BeginRender(IDocumentWriter writer, IPageState page, PageRenderInfo info);
}
