/// <summary>
/// Cloneable, disposable render context for one element, exposing style, layout, CSS declaration,
/// box, margin, padding, border, three bounds rectangles, visibility and a dirty flag. TryRender
/// returns a success flag, hands back bytes and their codec through out parameters, and takes a
/// cancellation token.
/// </summary>
internal interface IRenderContext3 : IStreamProvider3, System.IDisposable, ILayoutNode {
    IRenderContext3 Clone();
    DocumentContext GetStyle();
    IComputedStyleProvider GetLayout();
    Element6 GetElement();
    ICssStyleDeclaration GetCssStyle();
    bool IsVisible();
    void SetVisible(bool visible);
    IRenderContext4 GetBox();
    Quantity GetMargin();
    Quantity GetPadding();
    IGraphicsContext2 GetBorder();
    System.Drawing.RectangleF GetBounds(bool includeBorder);
    System.Drawing.RectangleF GetClientBounds();
    System.Drawing.RectangleF GetContentBounds();
    bool TryRender(Hyperlink2 link, Frame2 frame, out byte[] data, out CodecKind codec, System.Threading.CancellationToken cancellationToken);
    bool IsDirty();
    void MarkDirty(bool dirty);
}
