/*
 * Declares a disposable drawing surface linked to a parent canvas, an owner document, a window and
 * an element. Its width and height are Quantity3 values, and it offers three bounds getters.
 * TryLoadImage returns a bool and passes the bytes and format back through out parameters under a
 * CancellationToken.
 */
using System.Threading;
using System;
internal interface Canvas : ISessionScope, IDisposable, IDrawingSurface {
    Canvas GetParent();
    DomDocument GetOwnerDocument();
    BrowserWindow GetWindow();
    Element6 GetElement();
    ICssStyleDeclaration FindHitTarget();
    bool GetReady();
    void SetReady(bool value);
    IPaintStyle GetSurface();
    Quantity3 GetWidth();
    Quantity3 GetHeight();
    IGraphicsContext GetContext();
    System.Drawing.RectangleF GetTransformedBounds(bool relativeParentOnly);
    System.Drawing.RectangleF GetFallbackBounds();
    System.Drawing.RectangleF GetClientBounds();
    bool TryLoadImage(Url writer, LineSegment2 font, out byte[] fontData, out ImageFormat3 metrics, CancellationToken cancellationToken);
    bool GetActive();
    void SetActive(bool value);
}
