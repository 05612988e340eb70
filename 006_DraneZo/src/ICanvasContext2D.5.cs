/*
 * A 2D drawing context exposed to browser script. Each ScriptName attribute gives the lowercase
 * name that script uses, so overloads such as Fill, Clip, IsPointInPath and DrawImage share one
 * script function. That function is chosen by the number and type of arguments. Transform, styles,
 * alpha, shadows and clip are state held on the context. BeginPath starts the current path that
 * Fill, Stroke and Clip act on when no path object is passed.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[BrowserWindow]
internal interface ICanvasContext2D : ICanvasStrokeState, IPathBuilder4 {
    [ScriptName("canvas")]
    bhc Canvas {
        get;
    }
    /// <summary>
    /// Pushes the whole drawing state, including transform, styles and clip, onto a stack, and each
    /// Save should be matched by a Restore.
    /// </summary>
    [ScriptName("save")]
    void Save();
    [ScriptName("restore")]
    void Restore();
    [ScriptName("scale")]
    void Scale(double x, double y);
    /// <summary>
    /// The angle is in radians under the canvas standard, so a quarter turn is about 1.5708.
    /// </summary>
    [ScriptName("rotate")]
    void Rotate(double angle);
    [ScriptName("translate")]
    void Translate(double x, double y);
    /// <summary>
    /// Multiplies the current matrix by [a b c d e f], mapping (x, y) to (a*x + c*y + e, b*x + d*y
    /// + f). For example, Translate(10, 20) equals Transform(1, 0, 0, 1, 10, 20).
    /// </summary>
    [ScriptName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);
    /// <summary>
    /// Replaces the matrix instead of multiplying it, so earlier Scale, Rotate and Translate calls
    /// stop applying.
    /// </summary>
    [ScriptName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);
    [ScriptName("resetTransform")]
    void ResetTransform();
    /// <summary>
    /// Ranges from 0, fully transparent, to 1, opaque, and applies to every later draw.
    /// </summary>
    [ScriptName("globalAlpha")]
    double GlobalAlpha {
        get;
        set;
    }
    [ScriptName("globalCompositeOperation")]
    string GlobalCompositeOperation {
        get;
        set;
    }
    /// <summary>
    /// Typed as object because a style may be a colour string or a gradient or pattern from the
    /// Create methods.
    /// </summary>
    [ScriptName("strokeStyle")]
    object StrokeStyle {
        get;
        set;
    }
    [ScriptName("fillStyle")]
    object FillStyle {
        get;
        set;
    }
    [ScriptName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled {
        get;
        set;
    }
    [ScriptName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);
    [ScriptName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);
    [ScriptName("createPattern")]
    ICanvasTransform CreatePattern(hat image, string repetition);
    [ScriptName("createPattern")]
    ICanvasTransform CreatePattern(bhc canvas, string repetition);
    [ScriptName("shadowOffsetX")]
    double ShadowOffsetX {
        get;
        set;
    }
    [ScriptName("shadowOffsetY")]
    double ShadowOffsetY {
        get;
        set;
    }
    [ScriptName("shadowBlur")]
    double ShadowBlur {
        get;
        set;
    }
    [ScriptName("shadowColor")]
    string ShadowColor {
        get;
        set;
    }
    /// <summary>
    /// Sets every pixel in the rectangle to transparent black, ignoring fill style and alpha.
    /// </summary>
    [ScriptName("clearRect")]
    void ClearRect(double x, double y, double width, double height);
    [ScriptName("fillRect")]
    void FillRect(double x, double y, double width, double height);
    [ScriptName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);
    /// <summary>
    /// Discards the current subpaths; without it, shapes from earlier Fill or Stroke calls are
    /// drawn again.
    /// </summary>
    [ScriptName("beginPath")]
    void BeginPath();
    [ScriptName("fill")]
    void Fill();
    [ScriptName("fill")]
    void Fill(rgu fillRule);
    [ScriptName("fill")]
    void Fill(hxc path);
    [ScriptName("fill")]
    void Fill(hxc path, rgu fillRule);
    [ScriptName("stroke")]
    void Stroke();
    [ScriptName("stroke")]
    void Stroke(hxc path);
    [ScriptName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(HtmlElement element);
    /// <summary>
    /// Intersects the clip region with the path, and only Restore can widen it again.
    /// </summary>
    [ScriptName("clip")]
    void Clip();
    [ScriptName("clip")]
    void Clip(rgu fillRule);
    [ScriptName("clip")]
    void Clip(hxc path, rgu fillRule);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(double x, double y);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(double x, double y, rgu fillRule);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(hxc path, double x, double y);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(hxc path, double x, double y, rgu fillRule);
    [ScriptName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);
    bool IsPointInStroke(hxc path, double x, double y);
    [ScriptName("fillText")]
    void FillText(string text, double x, double y);
    [ScriptName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);
    [ScriptName("strokeText")]
    void StrokeText(string text, double x, double y);
    [ScriptName("strokeText")]
    void StrokeText(string text, double x, double y, System.Nullable<double> maxWidth);
    [ScriptName("measureText")]
    rmx MeasureText(string text);
    /// <summary>
    /// With a position only, the image is drawn at natural size; adding dw and dh scales it. The
    /// nine-argument forms copy the source rectangle into the destination, so sw 100 into dw 50
    /// halves the width.
    /// </summary>
    [ScriptName("drawImage")]
    void DrawImage(hat image, double dx, double dy);
    [ScriptName("drawImage")]
    void DrawImage(bhc canvas, double dx, double dy);
    [ScriptName("drawImage")]
    void DrawImage(hat image, double dx, double dy, double dw, double dh);
    [ScriptName("drawImage")]
    void DrawImage(bhc canvas, double dx, double dy, double dw, double dh);
    [ScriptName("drawImage")]
    void DrawImage(hat image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    [ScriptName("drawImage")]
    void DrawImage(bhc canvas, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    void SetContextAttributes(Dictionary<string, string> attributes);
    [ScriptName("removeHitRegion")]
    void RemoveHitRegion(string id);
    [ScriptName("clearHitRegions")]
    void ClearHitRegions();
    [ScriptName("createImageData")]
    IImageData CreateImageData(double width, double height);
    [ScriptName("createImageData")]
    IImageData CreateImageData(IImageData imageData);
    [ScriptName("getImageData")]
    IImageData GetImageData(double x, double y, double width, double height);
    [ScriptName("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy);
    /// <summary>
    /// The dirty rectangle, relative to the block, limits which pixels are written: dirty (0, 0,
    /// 10, 10) at dx 5 touches only canvas columns 5 to 14.
    /// </summary>
    [ScriptName("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
