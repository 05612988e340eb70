/// <summary>
/// Page renderer with a name-indexed set of content processors, a font name, and switches for bold,
/// italic, antialiasing and hinting alongside rendering options. Its Render overloads produce a
/// graphics context either from a document core or from an annotation with its style context, aimed
/// at a render target or described by RenderInfo. CollectItems gathers processors for a context and
/// node into a list of the same type that one Render overload accepts with a RenderInfo. Another
/// overload also returns RenderInfo through an out parameter.
/// </summary>
internal interface IPageRenderer
{
    bool IsEnabled();

    IContentProcessor this[string name] { get; }

    string GetFontName();

    bool IsBold();

    void SetBold(bool value);

    bool IsItalic();

    void SetItalic(bool value);

    DraneZo.RenderingOptions GetOptions();

    void SetOptions(DraneZo.RenderingOptions options);

    bool IsAntialiased();

    void SetAntialiased(bool value);

    bool IsHinted();

    void SetHinted(bool value);

    IGraphicsContext6 Render(IPdfDocument document, IDocumentCore core, RenderTarget target);

    IGraphicsContext6 Render(IPdfDocument document, IDocumentCore core, RenderTarget target, out RenderInfo info);

    IGraphicsContext6 Render(IPdfDocument document, IStyleContext2 context, AnnotationInfo annotation, RenderTarget target, IMatrix matrix);

    IGraphicsContext6 Render(System.Collections.Generic.List<IContentProcessor> processors, RenderInfo info);

    System.Collections.Generic.List<IContentProcessor> CollectItems(IStyleContext2 context, IDocumentNode node);

    IGraphicsContext6 Render(IPdfDocument document, IStyleContext2 context, AnnotationInfo annotation, RenderInfo info);

    IGraphicsContext6 Render(IPdfDocument document, IDocumentCore core, RenderInfo info);
}
