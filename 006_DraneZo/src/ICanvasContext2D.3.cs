/// <summary>
/// Script-facing binding of the HTML canvas 2D rendering context. Each member's JsName is the name
/// script sees, so overloads that share one JsName (fill, clip, isPointInPath, drawImage,
/// createPattern, createImageData, putImageData) are separate managed signatures for a single
/// script method. Drawing state set through the transform calls and the style, alpha, composite and
/// shadow properties applies to later draws. Save and Restore push and pop that state, so they must
/// be paired around any temporary change.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute]
[DispIdAttribute]
[ComAttributeTag((AttributeTag)1)]
internal interface ICanvasContext2D : zsb, bpx {
    [JsNameAttribute("canvas")]
    ICanvasElement Canvas {
        get;
    }
    /// <summary>
    /// Pushes transform, clip and style state onto a stack; Restore pops the most recent entry, and
    /// a Restore with nothing saved does nothing.
    /// </summary>
    [JsNameAttribute("save")]
    void Save();
    [JsNameAttribute("restore")]
    void Restore();
    [JsNameAttribute("scale")]
    void Scale(double x, double y);
    [JsNameAttribute("rotate")]
    void Rotate(double angle);
    [JsNameAttribute("translate")]
    void Translate(double x, double y);
    /// <summary>
    /// Multiplies the current matrix by [a c e; b d f; 0 0 1], so successive calls compose.
    /// </summary>
    [JsNameAttribute("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);
    /// <summary>
    /// Replaces the current matrix instead of composing; ResetTransform equals SetTransform(1, 0,
    /// 0, 1, 0, 0).
    /// </summary>
    [JsNameAttribute("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);
    [JsNameAttribute("resetTransform")]
    void ResetTransform();
    /// <summary>
    /// Canvas keeps this between 0.0 and 1.0 and ignores values outside that range.
    /// </summary>
    [JsNameAttribute("globalAlpha")]
    double GlobalAlpha {
        get;
        set;
    }
    /// <summary>
    /// Canvas ignores unrecognised operation names and keeps the previous value.
    /// </summary>
    [JsNameAttribute("globalCompositeOperation")]
    string GlobalCompositeOperation {
        get;
        set;
    }
    /// <summary>
    /// Typed as object because canvas accepts a CSS colour string, a gradient or a pattern here, as
    /// it does for FillStyle.
    /// </summary>
    [JsNameAttribute("strokeStyle")]
    object StrokeStyle {
        get;
        set;
    }
    [JsNameAttribute("fillStyle")]
    object FillStyle {
        get;
        set;
    }
    /// <summary>
    /// When false, scaled images use nearest-neighbour pixels instead of interpolation.
    /// </summary>
    [JsNameAttribute("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled {
        get;
        set;
    }
    /// <summary>
    /// The gradient runs along the line from (x0, y0) to (x1, y1).
    /// </summary>
    [JsNameAttribute("createLinearGradient")]
    IGradientStop CreateLinearGradient(double x0, double y0, double x1, double y1);
    [JsNameAttribute("createRadialGradient")]
    IGradientStop CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);
    /// <summary>
    /// Repetition follows the canvas values repeat, repeat-x, repeat-y and no-repeat.
    /// </summary>
    [JsNameAttribute("createPattern")]
    ITransformable2 CreatePattern(IImageSource image, string repetition);
    [JsNameAttribute("createPattern")]
    ITransformable2 CreatePattern(ICanvasElement image, string repetition);
    /// <summary>
    /// A shadow is drawn only when ShadowColor is not fully transparent and the blur or one of the
    /// offsets is nonzero.
    /// </summary>
    [JsNameAttribute("shadowOffsetX")]
    double ShadowOffsetX {
        get;
        set;
    }
    [JsNameAttribute("shadowOffsetY")]
    double ShadowOffsetY {
        get;
        set;
    }
    [JsNameAttribute("shadowBlur")]
    double ShadowBlur {
        get;
        set;
    }
    [JsNameAttribute("shadowColor")]
    string ShadowColor {
        get;
        set;
    }
    /// <summary>
    /// Sets the rectangle's pixels to transparent black, whatever the fill style.
    /// </summary>
    [JsNameAttribute("clearRect")]
    void ClearRect(double x, double y, double width, double height);
    [JsNameAttribute("fillRect")]
    void FillRect(double x, double y, double width, double height);
    [JsNameAttribute("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);
    /// <summary>
    /// Empties the current path, so the next Fill, Stroke or Clip leaves out earlier subpaths.
    /// </summary>
    [JsNameAttribute("beginPath")]
    void BeginPath();
    [JsNameAttribute("fill")]
    void Fill();
    /// <summary>
    /// The fill rule is nonzero or even-odd, which decides what counts as inside a
    /// self-intersecting path.
    /// </summary>
    [JsNameAttribute("fill")]
    void Fill(FillRule fillRule);
    [JsNameAttribute("fill")]
    void Fill(IPath2D path);
    [JsNameAttribute("fill")]
    void Fill(IPath2D path, FillRule fillRule);
    [JsNameAttribute("stroke")]
    void Stroke();
    [JsNameAttribute("stroke")]
    void Stroke(IPath2D path);
    [JsNameAttribute("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(IElement element);
    /// <summary>
    /// Intersects the clip region with the path; only Restore widens it again, so clip between Save
    /// and Restore.
    /// </summary>
    [JsNameAttribute("clip")]
    void Clip();
    [JsNameAttribute("clip")]
    void Clip(FillRule fillRule);
    [JsNameAttribute("clip")]
    void Clip(IPath2D path, FillRule fillRule);
    /// <summary>
    /// The point is given in canvas coordinates and is not put through the current transform.
    /// </summary>
    [JsNameAttribute("isPointInPath")]
    bool IsPointInPath(double x, double y);
    [JsNameAttribute("isPointInPath")]
    bool IsPointInPath(double x, double y, FillRule fillRule);
    [JsNameAttribute("isPointInPath")]
    bool IsPointInPath(IPath2D path, double x, double y);
    [JsNameAttribute("isPointInPath")]
    bool IsPointInPath(IPath2D path, double x, double y, FillRule fillRule);
    [JsNameAttribute("isPointInStroke")]
    bool IsPointInStroke(double x, double y);
    bool IsPointInStroke(IPath2D path, double x, double y);
    [JsNameAttribute("fillText")]
    void FillText(string text, double x, double y);
    /// <summary>
    /// Text wider than maxWidth is squeezed horizontally to fit.
    /// </summary>
    [JsNameAttribute("fillText")]
    void FillText(string text, double x, double y, double maxWidth);
    [JsNameAttribute("strokeText")]
    void StrokeText(string text, double x, double y);
    [JsNameAttribute("strokeText")]
    void StrokeText(string text, double x, double y, System.Nullable<double> maxWidth);
    /// <summary>
    /// Returns metrics for the text without drawing anything.
    /// </summary>
    [JsNameAttribute("measureText")]
    ITextMetrics MeasureText(string text);
    /// <summary>
    /// Draws the image at its natural size with its top-left corner at (dx, dy).
    /// </summary>
    [JsNameAttribute("drawImage")]
    void DrawImage(IImageSource image, double dx, double dy);
    [JsNameAttribute("drawImage")]
    void DrawImage(ICanvasElement image, double dx, double dy);
    /// <summary>
    /// Scales the whole image into the dw by dh box at (dx, dy).
    /// </summary>
    [JsNameAttribute("drawImage")]
    void DrawImage(IImageSource image, double dx, double dy, double dw, double dh);
    [JsNameAttribute("drawImage")]
    void DrawImage(ICanvasElement image, double dx, double dy, double dw, double dh);
    /// <summary>
    /// The source rectangle comes first, then the destination; for example, sw = sh = 50 with dw =
    /// dh = 100 draws that 50 by 50 part at double size.
    /// </summary>
    [JsNameAttribute("drawImage")]
    void DrawImage(IImageSource image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    [JsNameAttribute("drawImage")]
    void DrawImage(ICanvasElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    void SetAttributes(System.Collections.Generic.Dictionary<string, string> attributes);
    [JsNameAttribute("removeHitRegion")]
    void RemoveHitRegion(string id);
    [JsNameAttribute("clearHitRegions")]
    void ClearHitRegions();
    /// <summary>
    /// Creates a blank, transparent-black pixel buffer; the overload that takes image data copies
    /// only its width and height.
    /// </summary>
    [JsNameAttribute("createImageData")]
    IImageData CreateImageData(double width, double height);
    [JsNameAttribute("createImageData")]
    IImageData CreateImageData(IImageData imageData);
    /// <summary>
    /// Reads canvas pixels without the transform; each pixel takes four RGBA bytes, so a 10 by 10
    /// region holds 400 bytes.
    /// </summary>
    [JsNameAttribute("getImageData")]
    IImageData GetImageData(double sx, double sy, double sw, double sh);
    /// <summary>
    /// Writes pixels directly, bypassing the transform, alpha, compositing and shadows.
    /// </summary>
    [JsNameAttribute("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy);
    /// <summary>
    /// Only the dirty rectangle, given in image-data coordinates, is written, offset by (dx, dy).
    /// </summary>
    [JsNameAttribute("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
