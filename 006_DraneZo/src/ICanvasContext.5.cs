/*
 * Script-facing 2D canvas drawing context. Each bound member carries a BindingName giving its
 * script-side name, and overloads that share a name, such as fill, clip, drawImage and
 * isPointInPath, appear under that single script name. ComVisible(true) also exposes the interface
 * to COM. State and path-building members come from the two inherited interfaces, so the full
 * drawing surface spans three types.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2(IAttributeValue2.Window)]
internal interface ICanvasContext : ICanvasContextState, ICanvasPathBuilder
{
    [BindingName("canvas")]
    ICanvasElement Canvas { get; }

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
    /// The six doubles are passed in a, b, c, d, e, f order; SetTransform below takes the same six
    /// in the same order.
    /// </summary>
    [BindingName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [BindingName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [BindingName("resetTransform")]
    void ResetTransform();

    [BindingName("globalAlpha")]
    double GlobalAlpha { get; set; }

    [BindingName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    /// <summary>
    /// StrokeStyle and FillStyle are typed as object rather than as a specific style type, so a
    /// setter can receive any value.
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
    /// createPattern has two overloads, one taking an image element and one taking a canvas element
    /// as the source; the repetition mode is passed as a raw string, not an enum.
    /// </summary>
    [BindingName("createPattern")]
    ICanvasTransformable CreatePattern(IImageElement image, string repetition);

    [BindingName("createPattern")]
    ICanvasTransformable CreatePattern(ICanvasElement canvas, string repetition);

    [BindingName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [BindingName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [BindingName("shadowBlur")]
    double ShadowBlur { get; set; }

    [BindingName("shadowColor")]
    string ShadowColor { get; set; }

    [BindingName("clearRect")]
    void ClearRect(double x, double y, double width, double height);

    [BindingName("fillRect")]
    void FillRect(double x, double y, double width, double height);

    [BindingName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);

    [BindingName("beginPath")]
    void BeginPath();

    /// <summary>
    /// The four fill overloads cover every combination of an optional path and an optional fill
    /// rule.
    /// </summary>
    [BindingName("fill")]
    void Fill();

    [BindingName("fill")]
    void Fill(CanvasFillRule fillRule);

    [BindingName("fill")]
    void Fill(CanvasPath path);

    [BindingName("fill")]
    void Fill(CanvasPath path, CanvasFillRule fillRule);

    /// <summary>
    /// Only two stroke overloads exist, and unlike fill, neither takes a fill rule.
    /// </summary>
    [BindingName("stroke")]
    void Stroke();

    [BindingName("stroke")]
    void Stroke(CanvasPath path);

    [BindingName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(ElementNode element);

    /// <summary>
    /// Of the three clip overloads, the one that takes a path also requires a fill rule.
    /// </summary>
    [BindingName("clip")]
    void Clip();

    [BindingName("clip")]
    void Clip(CanvasFillRule fillRule);

    [BindingName("clip")]
    void Clip(CanvasPath path, CanvasFillRule fillRule);

    /// <summary>
    /// In the isPointInPath overloads, a path argument comes before the coordinates, and the fill
    /// rule is optional with or without a path.
    /// </summary>
    [BindingName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [BindingName("isPointInPath")]
    bool IsPointInPath(double x, double y, CanvasFillRule fillRule);

    [BindingName("isPointInPath")]
    bool IsPointInPath(CanvasPath path, double x, double y);

    [BindingName("isPointInPath")]
    bool IsPointInPath(CanvasPath path, double x, double y, CanvasFillRule fillRule);

    [BindingName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    /// <summary>
    /// This path overload has no BindingName attribute, unlike the coordinate-only form above it.
    /// </summary>
    bool IsPointInStroke(CanvasPath path, double x, double y);

    [BindingName("fillText")]
    void FillText(string text, double x, double y);

    /// <summary>
    /// FillText takes maxWidth as a plain double, while the StrokeText overload below takes a
    /// nullable double.
    /// </summary>
    [BindingName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [BindingName("strokeText")]
    void StrokeText(string text, double x, double y);

    [BindingName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [BindingName("measureText")]
    ITextMetrics MeasureText(string text);

    /// <summary>
    /// drawImage has three shapes for each source kind, image or canvas: a destination point, a
    /// destination rectangle, or four s-prefixed values followed by four d-prefixed values.
    /// </summary>
    [BindingName("drawImage")]
    void DrawImage(IImageElement image, double dx, double dy);

    [BindingName("drawImage")]
    void DrawImage(ICanvasElement canvas, double dx, double dy);

    [BindingName("drawImage")]
    void DrawImage(IImageElement image, double dx, double dy, double dw, double dh);

    [BindingName("drawImage")]
    void DrawImage(ICanvasElement canvas, double dx, double dy, double dw, double dh);

    [BindingName("drawImage")]
    void DrawImage(IImageElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [BindingName("drawImage")]
    void DrawImage(ICanvasElement canvas, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    /// <summary>
    /// Takes the context attributes as a string-to-string dictionary and has no BindingName.
    /// </summary>
    void SetContextAttributes(Dictionary<string, string> attributes);

    [BindingName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [BindingName("clearHitRegions")]
    void ClearHitRegions();

    /// <summary>
    /// createImageData takes either a width and height or an existing raw image.
    /// </summary>
    [BindingName("createImageData")]
    IRawImage CreateImageData(double width, double height);

    [BindingName("createImageData")]
    IRawImage CreateImageData(IRawImage imageData);

    [BindingName("getImageData")]
    IRawImage GetImageData(double x, double y, double width, double height);

    [BindingName("putImageData")]
    void PutImageData(IRawImage imageData, double dx, double dy);

    /// <summary>
    /// The seven-argument form adds a dirty rectangle after the destination point.
    /// </summary>
    [BindingName("putImageData")]
    void PutImageData(IRawImage imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
