/*
 * Script-bound 2D drawing context modelled on the HTML canvas API. Each CssName gives the
 * script-side name, and overloads sharing one name mirror that API's optional arguments. It
 * inherits style and path members and adds state save and restore, transforms, compositing,
 * gradients, patterns, shadows, rectangles, path fill, stroke and clip, hit tests, text, image
 * drawing, hit regions and raw pixel access.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[BrowserExposed]
[Binding(DomVersion.Level1)]
internal interface ICanvasContext2D : ICanvasStyleContext, ICanvasPath
{
    [CssName("canvas")]
    ICanvasElement Canvas { get; }

    /// <summary>
    /// Pushes transform, clip, styles and other drawing state onto a stack; each Save needs a
    /// matching Restore, which pops the latest entry.
    /// </summary>
    [CssName("save")]
    void Save();

    [CssName("restore")]
    void Restore();

    [CssName("scale")]
    void Scale(double x, double y);

    [CssName("rotate")]
    void Rotate(double angle);

    [CssName("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// Multiplies the current matrix by [a c e; b d f], so repeated calls accumulate, whereas
    /// SetTransform replaces the matrix outright.
    /// </summary>
    [CssName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [CssName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [CssName("resetTransform")]
    void ResetTransform();

    /// <summary>
    /// Under the canvas standard, values outside 0.0 to 1.0 are ignored and the previous alpha is
    /// kept.
    /// </summary>
    [CssName("globalAlpha")]
    double GlobalAlpha { get; set; }

    [CssName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    /// <summary>
    /// Typed as object because it holds a color string, an ICanvasGradient or an ICanvasPattern.
    /// </summary>
    [CssName("strokeStyle")]
    object StrokeStyle { get; set; }

    [CssName("fillStyle")]
    object FillStyle { get; set; }

    [CssName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }

    [CssName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    /// <summary>
    /// Blends between the circle (x0, y0, r0) and the circle (x1, y1, r1).
    /// </summary>
    [CssName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// Under the canvas standard, repetition is "repeat", "repeat-x", "repeat-y" or "no-repeat".
    /// </summary>
    [CssName("createPattern")]
    ICanvasPattern CreatePattern(IImageElement image, string repetition);

    [CssName("createPattern")]
    ICanvasPattern CreatePattern(ICanvasElement image, string repetition);

    [CssName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [CssName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [CssName("shadowBlur")]
    double ShadowBlur { get; set; }

    [CssName("shadowColor")]
    string ShadowColor { get; set; }

    [CssName("clearRect")]
    void ClearRect(double x, double y, double width, double height);

    [CssName("fillRect")]
    void FillRect(double x, double y, double width, double height);

    [CssName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);

    /// <summary>
    /// Discards the current subpaths; without this call, shapes drawn earlier are filled or stroked
    /// again.
    /// </summary>
    [CssName("beginPath")]
    void BeginPath();

    [CssName("fill")]
    void Fill();

    /// <summary>
    /// The fill rule chooses how overlapping subpaths decide which points count as inside.
    /// </summary>
    [CssName("fill")]
    void Fill(CanvasFillRule fillRule);

    [CssName("fill")]
    void Fill(IPath2D path);

    [CssName("fill")]
    void Fill(IPath2D path, CanvasFillRule fillRule);

    [CssName("stroke")]
    void Stroke();

    [CssName("stroke")]
    void Stroke(IPath2D path);

    [CssName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(ElementRef element);

    /// <summary>
    /// Intersects the clip region with the current path, so clips only shrink until Restore brings
    /// back the saved region.
    /// </summary>
    [CssName("clip")]
    void Clip();

    [CssName("clip")]
    void Clip(CanvasFillRule fillRule);

    [CssName("clip")]
    void Clip(IPath2D path, CanvasFillRule fillRule);

    /// <summary>
    /// The point is in canvas coordinates and is not passed through the current transform.
    /// </summary>
    [CssName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [CssName("isPointInPath")]
    bool IsPointInPath(double x, double y, CanvasFillRule fillRule);

    [CssName("isPointInPath")]
    bool IsPointInPath(IPath2D path, double x, double y);

    [CssName("isPointInPath")]
    bool IsPointInPath(IPath2D path, double x, double y, CanvasFillRule fillRule);

    [CssName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(IPath2D path, double x, double y);

    [CssName("fillText")]
    void FillText(string text, double x, double y);

    /// <summary>
    /// If the text is wider than maxWidth, it is condensed to fit.
    /// </summary>
    [CssName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [CssName("strokeText")]
    void StrokeText(string text, double x, double y);

    [CssName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [CssName("measureText")]
    ITextMetrics MeasureText(string text);

    [CssName("drawImage")]
    void DrawImage(IImageElement image, double dx, double dy);

    [CssName("drawImage")]
    void DrawImage(ICanvasElement image, double dx, double dy);

    [CssName("drawImage")]
    void DrawImage(IImageElement image, double dx, double dy, double dWidth, double dHeight);

    [CssName("drawImage")]
    void DrawImage(ICanvasElement image, double dx, double dy, double dWidth, double dHeight);

    /// <summary>
    /// Scales the source rectangle (sx, sy, sWidth, sHeight) into the destination rectangle (dx,
    /// dy, dWidth, dHeight).
    /// </summary>
    [CssName("drawImage")]
    void DrawImage(IImageElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight);

    [CssName("drawImage")]
    void DrawImage(ICanvasElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight);

    void AddHitRegion(Dictionary<string, string> options);

    [CssName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [CssName("clearHitRegions")]
    void ClearHitRegions();

    /// <summary>
    /// The new pixels start as transparent black.
    /// </summary>
    [CssName("createImageData")]
    IImageData CreateImageData(double width, double height);

    [CssName("createImageData")]
    IImageData CreateImageData(IImageData imageData);

    [CssName("getImageData")]
    IImageData GetImageData(double sx, double sy, double sw, double sh);

    /// <summary>
    /// Writes pixels directly, unaffected by transform, globalAlpha or compositing.
    /// </summary>
    [CssName("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy);

    /// <summary>
    /// Writes only the dirty sub-rectangle of imageData, offset by dx and dy.
    /// </summary>
    [CssName("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
