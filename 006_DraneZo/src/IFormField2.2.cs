/*
 * Describes a renderable form element: its caption, its lock state, its visible, required,
 * printable and read-only flags, its rendering options, and named child nodes reached through the
 * indexer. Rendering comes in many overloads that return an IGraphicsContext6. Most write into an
 * IPdfDocument2 and take the action either as an IBoundValue or as a PdfObject, with save options,
 * serialization options or an nuj store. The BeginRender variants return an IAsyncResult.
 */
using System.Runtime.CompilerServices;

internal interface IFormField2
{
    bool IsLocked();

    [IndexerName("Item")]
    IDocumentNode5 this[string name] { get; }

    string GetCaption();

    bool IsVisible();

    void SetVisible(bool value);

    bool IsRequired();

    void SetRequired(bool value);

    DraneZo.RenderingOptions GetRenderingOptions();

    void SetRenderingOptions(DraneZo.RenderingOptions options);

    bool IsPrintable();

    void SetPrintable(bool value);

    bool IsReadOnly();

    void SetReadOnly(bool value);

    IGraphicsContext6 Render(IPdfDocument2 outStream, IBoundValue action, IPropertyStore2 serializationProfileOptions);

    /// <summary>
    /// Takes the same inputs as the previous overload and also hands back an nuj store through the
    /// out parameter.
    /// </summary>
    IGraphicsContext6 Render(IPdfDocument2 outStream, IBoundValue action, IPropertyStore2 serializationProfileOptions, out nuj externalMemoryStore);

    System.IAsyncResult BeginRender(IPdfDocument2 outStream, PdfObject action, IPropertyBag pdfSaveOptions, IPropertyStore2 serializationProfileOptions, IMatrix2 callback);

    IGraphicsContext6 Render(IPdfDocument2 outStream, PdfObject action, IPropertyBag pdfSaveOptions, IPropertyStore2 serializationProfileOptions, IMatrix2 callback);

    IGraphicsContext6 Render(System.Collections.Generic.List<IDocumentNode5> subTasks, nuj store);

    System.Collections.Generic.List<IDocumentNode5> ListItems(PdfObject task, IDocumentNode3 node);

    System.IAsyncResult BeginRender(IPdfDocument2 outStream, PdfObject action, IPropertyBag pdfSaveOptions, nuj store);

    IGraphicsContext6 Render(IPdfDocument2 outStream, PdfObject action, IPropertyBag pdfSaveOptions, nuj store);

    System.IAsyncResult BeginRender(IPdfDocument2 outStream, IBoundValue action, nuj store);

    IGraphicsContext6 Render(IPdfDocument2 outStream, IBoundValue action, nuj store);
}
