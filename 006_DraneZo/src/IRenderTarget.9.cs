/*
 * Disposable render target combining build-session and link-target roles. It exposes context,
 * document, element, style and layer, and tracks dirty and ready flags with setters. It reports
 * bounds, clip and page rectangles. TryRender returns success and hands out data bytes and a
 * result, and takes a cancellation token.
 */
using System;
using System.Drawing;

[ComponentFlags(SpecLevel.Level2)]
internal interface IRenderTarget : IBuildSession, IDisposable, ILinkTarget
{
    IRenderTarget GetContext();

    IContext GetDocument();

    IWindowStyles GetState();

    ElementNode GetElement();

    ICssStyleDeclaration GetStyle();

    bool IsDirty();

    void SetDirty(bool dirty);

    IRenderContext3 GetLayer();

    GradientSpec GetFirstPage();

    GradientSpec GetLastPage();

    IGraphicsContext3 GetViewport();

    RectangleF GetBounds(bool includeClip);

    RectangleF GetClipBounds();

    RectangleF GetPageBounds();

    bool TryRender(IMatchTarget target, ColorSpec color, out byte[] data, out IRenderResult result, System.Threading.CancellationToken cancellationToken);

    bool IsReady();

    void SetReady(bool ready);
}
