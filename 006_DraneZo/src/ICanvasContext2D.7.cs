/// <summary>
/// Script-bindable 2D drawing context mirroring the canvas API, where each member's JsName gives
/// its script name. Several C# overloads share one name, so script calls with different argument
/// lists reach the matching overload. It covers drawing state (transform, alpha, compositing,
/// styles, shadows, smoothing), path filling and clipping with optional fill rules, hit testing,
/// text, image drawing and pixel access. More members come from ICanvasContext and
/// ICanvasPathContext.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level1)]
internal interface ICanvasContext2D : ICanvasContext, ICanvasPathContext
{

    [JsName("canvas")]
    CanvasElement Canvas { get; }

    /// <summary>
    /// Save pushes the current drawing state and Restore pops it, so the two are used in pairs.
    /// </summary>
    [JsName("save")]
    void Save();

    [JsName("restore")]
    void Restore();

    [JsName("scale")]
    void Scale(double x, double y);

    [JsName("rotate")]
    void Rotate(double angle);

    [JsName("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// The six values a to f are matrix components. Transform combines them with the current
    /// matrix, SetTransform replaces that matrix, and ResetTransform returns it to identity.
    /// </summary>
    [JsName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [JsName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [JsName("resetTransform")]
    void ResetTransform();

    [JsName("globalAlpha")]
    double GlobalAlpha { get; set; }

    [JsName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    /// <summary>
    /// Typed object so one property can hold a color string, a gradient from the Create gradient
    /// methods, or a pattern.
    /// </summary>
    [JsName("strokeStyle")]
    object StrokeStyle { get; set; }

    [JsName("fillStyle")]
    object FillStyle { get; set; }

    [JsName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }

    [JsName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    [JsName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// Two overloads let both image and canvas elements serve as the pattern source under one
    /// script name.
    /// </summary>
    [JsName("createPattern")]
    ITransformTarget CreatePattern(ImageElement image, string repetition);

    [JsName("createPattern")]
    ITransformTarget CreatePattern(CanvasElement image, string repetition);

    [JsName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [JsName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [JsName("shadowBlur")]
    double ShadowBlur { get; set; }

    [JsName("shadowColor")]
    string ShadowColor { get; set; }

    [JsName("clearRect")]
    void ClearRect(double x, double y, double w, double h);

    [JsName("fillRect")]
    void FillRect(double x, double y, double w, double h);

    [JsName("strokeRect")]
    void StrokeRect(double x, double y, double w, double h);

    [JsName("beginPath")]
    void BeginPath();

    [JsName("fill")]
    void Fill();

    /// <summary>
    /// FillRule overloads choose how overlapping subpaths count as inside, and CanvasPath overloads
    /// act on that path object instead of the current path.
    /// </summary>
    [JsName("fill")]
    void Fill(FillRule fillRule);

    [JsName("fill")]
    void Fill(CanvasPath path);

    [JsName("fill")]
    void Fill(CanvasPath path, FillRule fillRule);

    [JsName("stroke")]
    void Stroke();

    [JsName("stroke")]
    void Stroke(CanvasPath path);

    [JsName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(Element4 element);

    [JsName("clip")]
    void Clip();

    [JsName("clip")]
    void Clip(FillRule fillRule);

    [JsName("clip")]
    void Clip(CanvasPath path, FillRule fillRule);

    [JsName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [JsName("isPointInPath")]
    bool IsPointInPath(double x, double y, FillRule fillRule);

    [JsName("isPointInPath")]
    bool IsPointInPath(CanvasPath path, double x, double y);

    [JsName("isPointInPath")]
    bool IsPointInPath(CanvasPath path, double x, double y, FillRule fillRule);

    [JsName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(CanvasPath path, double x, double y);

    [JsName("fillText")]
    void FillText(string text, double x, double y);

    [JsName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [JsName("strokeText")]
    void StrokeText(string text, double x, double y);

    /// <summary>
    /// maxWidth is nullable in this overload, unlike the FillText one, so callers may pass null.
    /// </summary>
    [JsName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [JsName("measureText")]
    TextMetrics MeasureText(string text);

    /// <summary>
    /// Across the drawImage overloads, dx and dy place the image, and dw and dh scale it to that
    /// size. sx, sy, sw and sh first select a source rectangle. Each form exists for both image and
    /// canvas sources.
    /// </summary>
    [JsName("drawImage")]
    void DrawImage(ImageElement image, double dx, double dy);

    [JsName("drawImage")]
    void DrawImage(CanvasElement image, double dx, double dy);

    [JsName("drawImage")]
    void DrawImage(ImageElement image, double dx, double dy, double dw, double dh);

    [JsName("drawImage")]
    void DrawImage(CanvasElement image, double dx, double dy, double dw, double dh);

    [JsName("drawImage")]
    void DrawImage(ImageElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [JsName("drawImage")]
    void DrawImage(CanvasElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    void SetAttributes(System.Collections.Generic.Dictionary<string, string> attributes);

    [JsName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [JsName("clearHitRegions")]
    void ClearHitRegions();

    [JsName("createImageData")]
    IImageData CreateImageData(double sw, double sh);

    [JsName("createImageData")]
    IImageData CreateImageData(IImageData imagedata);

    [JsName("getImageData")]
    IImageData GetImageData(double sx, double sy, double sw, double sh);

    [JsName("putImageData")]
    void PutImageData(IImageData imagedata, double dx, double dy);

    /// <summary>
    /// The dirty rectangle limits which part of the image data is written.
    /// </summary>
    [JsName("putImageData")]
    void PutImageData(IImageData imagedata, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
