/*
 * Disposable, cloneable render context that exposes element and style data, colors, an image
 * factory, bounds and viewport, visibility and dirty flags, and image loading.
 */
using System;
using System.Drawing;

#pragma warning disable 1591

internal interface IRenderContext : IRenderNode, IDisposable, IStyleTarget
{
    IRenderContext Clone();

    ElementInfo GetElementInfo();

    IWindowStyles GetWindowStyles();

    AttributeContext GetAttributeContext();

    ICssStyleDeclaration GetStyle();

    bool IsVisible();

    void SetVisible(bool visible);

    IDrawingContext3 GetDrawingContext();

    ColorValue GetForegroundColor();

    ColorValue GetBackgroundColor();

    IImageFactory GetImageFactory();

    /// <summary>
    /// The flag chooses whether margins are included in the returned rectangle.
    /// </summary>
    RectangleF GetBounds(bool includeMargins);

    RectangleF GetClientBounds();

    RectangleF GetViewport();

    /// <summary>
    /// Try-pattern call. The data and format out parameters are meaningful only on a true result,
    /// and the CancellationToken lets the caller stop the load.
    /// </summary>
    bool TryLoadImage(FilePath path, UnitValue hint, out byte[] data, out ImageFormatRef format,
        System.Threading.CancellationToken cancellationToken);

    bool IsDirty();

    void SetDirty(bool dirty);
}
