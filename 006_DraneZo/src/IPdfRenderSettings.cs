/*
 * Render configuration with boolean switches for hinting, embedding, transparency, smoothing and
 * compression, plus RenderingOptions and a string-keyed IOperatorList indexer. Its Render
 * overloads draw a document node or a PdfObject into a RenderTarget, or render operator lists
 * already gathered by Collect.
 */
using DraneZo;
using System.Collections.Generic;

interface IPdfRenderSettings
{
    bool UseHinting();
    /// <summary>
    /// IndexerName makes this string indexer appear as OperatorAt, instead of Item, to other .NET
    /// languages.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("OperatorAt")]
    IOperatorList this[string name] { get; }
    string GetName();
    bool IsEmbedded();
    void SetEmbedded(bool value);
    bool IsTransparent();
    void SetTransparent(bool value);
    RenderingOptions GetOptions();
    void SetOptions(RenderingOptions options);
    bool IsSmoothed();
    void SetSmoothed(bool value);
    bool IsCompressed();
    void SetCompressed(bool value);
    RenderResult Render(RenderTarget target, IDocumentNode node, IAttributeStore attributes);
    /// <summary>
    /// This overload hands RenderMetrics back through an out parameter, while the later overloads
    /// take metrics as input.
    /// </summary>
    RenderResult Render(RenderTarget target, IDocumentNode node, IAttributeStore attributes, out RenderMetrics metrics);
    RenderResult Render(RenderTarget target, PdfObject source, IPropertyBag2 properties, IAttributeStore attributes, IMatrix matrix);
    RenderResult Render(List<IOperatorList> operators, RenderMetrics metrics);
    List<IOperatorList> Collect(PdfObject source, PdfContext context);
    RenderResult Render(RenderTarget target, PdfObject source, IPropertyBag2 properties, RenderMetrics metrics);
    RenderResult Render(RenderTarget target, IDocumentNode node, RenderMetrics metrics);
}
