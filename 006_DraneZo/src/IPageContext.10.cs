/*
 * Disposable page context within a resource session and context scope. It links to a parent
 * context and exposes the canvas, font set, surface, style, painter source, margins and viewport,
 * along with dirty and closed flags and several page rectangles.
 */
using System;
[ComponentVersion(AttributeTarget.Extended)]
internal interface IPageContext : IResourceSession, System.IDisposable, IContextScope
{
    IPageContext GetParentContext();
    Document4 GetCanvas();
    IComputedStyleSource GetFontSet();
    Element2 GetSurface();
    ICssStyleDeclaration GetStyle();
    bool IsDirty();
    void SetDirty(bool dirty);
    IVectorPainter GetSource();
    MarginValue GetLeftMargin();
    MarginValue GetRightMargin();
    IGraphicsFactory2 GetViewport();
    /// <summary>
    /// includeMargins selects whether margins count toward the returned rectangle.
    /// </summary>
    System.Drawing.RectangleF GetBoundsOf(bool includeMargins);
    System.Drawing.RectangleF GetContentBox();
    System.Drawing.RectangleF GetClipBox();
    /// <summary>
    /// Try pattern: the bool reports success, and the exported bytes and their ImageDescriptor come
    /// back through out parameters.
    /// </summary>
    bool TryExport(SelectionInfo selection, ExportOptions options, out byte[] data, out ImageDescriptor format, System.Threading.CancellationToken cancellationToken);
    bool IsClosed();
    void SetClosed(bool closed);
}
