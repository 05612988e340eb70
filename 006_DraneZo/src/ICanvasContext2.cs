/*
 * Script-visible 2D drawing context: most members carry a BindingName equal to an HTML canvas
 * CanvasRenderingContext2D member, and overloads sharing one binding name, such as fill, clip,
 * drawImage and isPointInPath, are alternative argument lists for one script call. On top of the
 * two inherited interfaces it adds state saving, transforms, styles, shadows, rectangles, paths,
 * text, images and pixel data. Drawing calls use the state set by earlier calls, so styles and
 * transforms must be set before the fill, stroke or draw that should use them.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Standard)]
internal interface ICanvasContext2 : ICanvasContext2D, ICanvasPath2D
{
    [BindingName("canvas")]
    kop Canvas { get; }

    /// <summary>
    /// Pushes the whole drawing state, including transform, clip, styles, alpha and shadows, onto a
    /// stack; in the canvas API each Restore pops one matching Save, and a Restore with nothing
    /// saved does nothing.
    /// </summary>
    [BindingName("save")]
    void Save();

    [BindingName("restore")]
    void Restore();

    [BindingName("scale")]
    void Scale(double x, double y);

    [BindingName("rotate")]
    void Rotate(double angle);

    [BindingName("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// In the canvas API this multiplies the current matrix by [a c e; b d f; 0 0 1], so
    /// Transform(1,0,0,1,10,20) shifts later drawing 10 right and 20 down; SetTransform below
    /// replaces the matrix instead of multiplying it.
    /// </summary>
    [BindingName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [BindingName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [BindingName("resetTransform")]
    void ResetTransform();

    /// <summary>
    /// In the canvas API alpha runs from 0.0 (transparent) to 1.0 (opaque); a value outside that
    /// range is ignored and the previous value kept.
    /// </summary>
    [BindingName("globalAlpha")]
    double GlobalAlpha { get; set; }

    [BindingName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    /// <summary>
    /// Typed as object because the canvas API accepts a CSS color string, a gradient or a pattern
    /// for both stroke and fill styles.
    /// </summary>
    [BindingName("strokeStyle")]
    object StrokeStyle { get; set; }

    [BindingName("fillStyle")]
    object FillStyle { get; set; }

    [BindingName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }

    [BindingName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    [BindingName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// Repetition takes the canvas values repeat, repeat-x, repeat-y or no-repeat.
    /// </summary>
    [BindingName("createPattern")]
    ICanvasContext CreatePattern(wwz image, string repetition);

    [BindingName("createPattern")]
    ICanvasContext CreatePattern(kop canvas, string repetition);

    [BindingName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [BindingName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [BindingName("shadowBlur")]
    double ShadowBlur { get; set; }

    [BindingName("shadowColor")]
    string ShadowColor { get; set; }

    [BindingName("clearRect")]
    void ClearRect(double x, double y, double w, double h);

    [BindingName("fillRect")]
    void FillRect(double x, double y, double w, double h);

    [BindingName("strokeRect")]
    void StrokeRect(double x, double y, double w, double h);

    /// <summary>
    /// Starts a new path and discards subpaths left by earlier path calls, so a later fill or
    /// stroke does not redraw shapes that were already drawn.
    /// </summary>
    [BindingName("beginPath")]
    void BeginPath();

    [BindingName("fill")]
    void Fill();

    [BindingName("fill")]
    void Fill(qic fillRule);

    [BindingName("fill")]
    void Fill(qky path);

    [BindingName("fill")]
    void Fill(qky path, qic fillRule);

    [BindingName("stroke")]
    void Stroke();

    [BindingName("stroke")]
    void Stroke(qky path);

    [BindingName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(DomElement element);

    [BindingName("clip")]
    void Clip();

    [BindingName("clip")]
    void Clip(qic fillRule);

    [BindingName("clip")]
    void Clip(qky path, qic fillRule);

    [BindingName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [BindingName("isPointInPath")]
    bool IsPointInPath(double x, double y, qic fillRule);

    [BindingName("isPointInPath")]
    bool IsPointInPath(qky path, double x, double y);

    [BindingName("isPointInPath")]
    bool IsPointInPath(qky path, double x, double y, qic fillRule);

    [BindingName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(qky path, double x, double y);

    [BindingName("fillText")]
    void FillText(string text, double x, double y);

    [BindingName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [BindingName("strokeText")]
    void StrokeText(string text, double x, double y);

    [BindingName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [BindingName("measureText")]
    szn MeasureText(string text);

    /// <summary>
    /// The drawImage overloads follow the canvas API's three forms: position only, position with
    /// size, and source rectangle plus destination rectangle; for example source 0,0,50,50 with
    /// destination 10,10,100,100 draws the image's top-left 50 by 50 area at twice its size
    /// starting at 10,10.
    /// </summary>
    [BindingName("drawImage")]
    void DrawImage(wwz image, double x, double y);

    [BindingName("drawImage")]
    void DrawImage(kop canvas, double x, double y);

    [BindingName("drawImage")]
    void DrawImage(wwz image, double x, double y, double w, double h);

    [BindingName("drawImage")]
    void DrawImage(kop canvas, double x, double y, double w, double h);

    [BindingName("drawImage")]
    void DrawImage(wwz image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [BindingName("drawImage")]
    void DrawImage(kop canvas, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    void SetContextAttributes(System.Collections.Generic.Dictionary<string, string> value);

    [BindingName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [BindingName("clearHitRegions")]
    void ClearHitRegions();

    /// <summary>
    /// In the canvas API newly created image data starts as fully transparent black pixels.
    /// </summary>
    [BindingName("createImageData")]
    IImageData2 CreateImageData(double sw, double sh);

    [BindingName("createImageData")]
    IImageData2 CreateImageData(IImageData2 imagedata);

    [BindingName("getImageData")]
    IImageData2 GetImageData(double sx, double sy, double sw, double sh);

    [BindingName("putImageData")]
    void PutImageData(IImageData2 imagedata, double dx, double dy);

    /// <summary>
    /// In the canvas API only pixels inside the dirty rectangle, measured from dx and dy, are
    /// written, and putImageData ignores the transform, alpha and compositing settings.
    /// </summary>
    [BindingName("putImageData")]
    void PutImageData(IImageData2 imagedata, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
