/*
 * Page rendering hub that hands out the render-item pool and the font, image, color, pattern,
 * shading, clip, text and annotation services, and tracks a current point moved by MoveTo and
 * ClosePath.
 */
using System.Drawing;

internal interface IPageRenderer
{
    IPool<PageRenderItem> GetPool();
    IFontManager GetFontManager();
    IImageCache GetImageCache();
    IColorManager GetColorManager();
    IPatternCache GetPatternCache();
    IShadingCache GetShadingCache();
    IClipManager GetClipManager();
    ITextRenderer GetTextRenderer();
    IAnnotationRenderer GetAnnotationRenderer();
    PointF GetCurrentPoint();
    void MoveTo(float x, float y, bool relative);
    void ClosePath();
}
