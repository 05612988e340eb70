/*
 * Exposes a scriptable 2D drawing context through COM, and each member is tagged with the
 * script-visible name of the matching HTML canvas API member. Overloads that share one script
 * name, such as the fill, clip, isPointInPath and drawImage forms, are told apart only by argument
 * count and types. The state members (transform, alpha, compositing, styles, shadows and
 * smoothing) govern how later rectangle, path, text and image calls draw, so callers set them
 * before drawing. Fill, stroke, clip and the hit tests work on the current path unless a jrq
 * argument is passed.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[ElementMarker]
[nic]
[ExtensionKind((ElementKind)1)]
internal interface ICanvasContext2D : mk, ICanvasPath {
    /// <summary>
    /// Read-only link to the owning canvas, with no setter.
    /// </summary>
    [ElementName("canvas")]
    goa Canvas {
        get;
    }
    /// <summary>
    /// In the canvas model, Save and Restore act as a stack, and each Restore returns to the state
    /// captured by the latest unmatched Save.
    /// </summary>
    [ElementName("save")]
    void Save();
    [ElementName("restore")]
    void Restore();
    [ElementName("scale")]
    void Scale(double x, double y);
    [ElementName("rotate")]
    void Rotate(double angle);
    [ElementName("translate")]
    void Translate(double x, double y);
    /// <summary>
    /// In the canvas model, Transform multiplies the current matrix by a to f, SetTransform
    /// replaces it outright and ResetTransform returns it to identity.
    /// </summary>
    [ElementName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);
    [ElementName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);
    [ElementName("resetTransform")]
    void ResetTransform();
    /// <summary>
    /// Opacity for every later drawing, which the canvas model keeps between 0 and 1.
    /// </summary>
    [ElementName("globalAlpha")]
    double GlobalAlpha {
        get;
        set;
    }
    [ElementName("globalCompositeOperation")]
    string GlobalCompositeOperation {
        get;
        set;
    }
    /// <summary>
    /// StrokeStyle and FillStyle are typed object because they can hold a color string, a gradient
    /// or a pattern made by the create methods below.
    /// </summary>
    [ElementName("strokeStyle")]
    object StrokeStyle {
        get;
        set;
    }
    [ElementName("fillStyle")]
    object FillStyle {
        get;
        set;
    }
    [ElementName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled {
        get;
        set;
    }
    /// <summary>
    /// The returned gradients take color stops and are then assigned to FillStyle or StrokeStyle.
    /// </summary>
    [ElementName("createLinearGradient")]
    IGradientStop CreateLinearGradient(double x0, double y0, double x1, double y1);
    [ElementName("createRadialGradient")]
    IGradientStop CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);
    /// <summary>
    /// The two createPattern overloads accept either image type under one script name, and
    /// repetition takes canvas strings such as repeat or no-repeat.
    /// </summary>
    [ElementName("createPattern")]
    ITransformTarget CreatePattern(mkn image, string repetition);
    [ElementName("createPattern")]
    ITransformTarget CreatePattern(goa image, string repetition);
    /// <summary>
    /// Shadow settings affect subsequent drawing, and in the canvas model a shadow shows only with
    /// a non-transparent color and a nonzero offset or blur.
    /// </summary>
    [ElementName("shadowOffsetX")]
    double ShadowOffsetX {
        get;
        set;
    }
    [ElementName("shadowOffsetY")]
    double ShadowOffsetY {
        get;
        set;
    }
    [ElementName("shadowBlur")]
    double ShadowBlur {
        get;
        set;
    }
    [ElementName("shadowColor")]
    string ShadowColor {
        get;
        set;
    }
    /// <summary>
    /// ClearRect erases to transparent black, while FillRect and StrokeRect draw with the current
    /// styles.
    /// </summary>
    [ElementName("clearRect")]
    void ClearRect(double x, double y, double width, double height);
    [ElementName("fillRect")]
    void FillRect(double x, double y, double width, double height);
    [ElementName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);
    /// <summary>
    /// BeginPath drops the current subpaths, so a later fill, stroke or clip sees only newly added
    /// ones.
    /// </summary>
    [ElementName("beginPath")]
    void BeginPath();
    /// <summary>
    /// The fill overloads vary only by an optional fillRule and an optional jrq, and without a rule
    /// the canvas default is nonzero.
    /// </summary>
    [ElementName("fill")]
    void Fill();
    [ElementName("fill")]
    void Fill(ucn fillRule);
    [ElementName("fill")]
    void Fill(jrq path);
    [ElementName("fill")]
    void Fill(jrq path, ucn fillRule);
    [ElementName("stroke")]
    void Stroke();
    [ElementName("stroke")]
    void Stroke(jrq path);
    [ElementName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(IElement element);
    /// <summary>
    /// Clip narrows the clipping region to the path, and in the canvas model only Restore widens it
    /// again.
    /// </summary>
    [ElementName("clip")]
    void Clip();
    [ElementName("clip")]
    void Clip(ucn fillRule);
    [ElementName("clip")]
    void Clip(jrq path, ucn fillRule);
    /// <summary>
    /// Hit tests check a point against the current path or a jrq path, optionally under a chosen
    /// fill rule.
    /// </summary>
    [ElementName("isPointInPath")]
    bool IsPointInPath(double x, double y);
    [ElementName("isPointInPath")]
    bool IsPointInPath(double x, double y, ucn fillRule);
    [ElementName("isPointInPath")]
    bool IsPointInPath(jrq path, double x, double y);
    [ElementName("isPointInPath")]
    bool IsPointInPath(jrq path, double x, double y, ucn fillRule);
    [ElementName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);
    bool IsPointInStroke(jrq path, double x, double y);
    /// <summary>
    /// The maxWidth overloads let drawn text be narrowed to fit, and the strokeText form takes a
    /// nullable width.
    /// </summary>
    [ElementName("fillText")]
    void FillText(string text, double x, double y);
    [ElementName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);
    [ElementName("strokeText")]
    void StrokeText(string text, double x, double y);
    [ElementName("strokeText")]
    void StrokeText(string text, double x, double y, System.Nullable<double> maxWidth);
    /// <summary>
    /// Reports metrics for text in the current font without drawing anything.
    /// </summary>
    [ElementName("measureText")]
    cum MeasureText(string text);
    /// <summary>
    /// drawImage has three shapes per image type: a position only, a position plus destination
    /// size, or a source rectangle plus a destination rectangle. For example, sx=0, sy=0, sw=10,
    /// sh=10 with dw=20, dh=20 crops a 10 by 10 area and doubles it.
    /// </summary>
    [ElementName("drawImage")]
    void DrawImage(mkn image, double dx, double dy);
    [ElementName("drawImage")]
    void DrawImage(goa image, double dx, double dy);
    [ElementName("drawImage")]
    void DrawImage(mkn image, double dx, double dy, double dw, double dh);
    [ElementName("drawImage")]
    void DrawImage(goa image, double dx, double dy, double dw, double dh);
    [ElementName("drawImage")]
    void DrawImage(mkn image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    [ElementName("drawImage")]
    void DrawImage(goa image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    void AddHitRegions(System.Collections.Generic.Dictionary<string, string> options);
    /// <summary>
    /// Hit regions are removed one at a time by id, or all at once.
    /// </summary>
    [ElementName("removeHitRegion")]
    void RemoveHitRegion(string id);
    [ElementName("clearHitRegions")]
    void ClearHitRegions();
    /// <summary>
    /// Makes a blank pixel buffer either from a width and height or matching another image data's
    /// size.
    /// </summary>
    [ElementName("createImageData")]
    IImageData2 CreateImageData(double width, double height);
    [ElementName("createImageData")]
    IImageData2 CreateImageData(IImageData2 imageData);
    /// <summary>
    /// GetImageData copies pixels out of a rectangle, and PutImageData writes them back at dx, dy.
    /// </summary>
    [ElementName("getImageData")]
    IImageData2 GetImageData(double sx, double sy, double sw, double sh);
    [ElementName("putImageData")]
    void PutImageData(IImageData2 imageData, double dx, double dy);
    /// <summary>
    /// Writes only the dirty sub-rectangle of imageData, placed relative to dx, dy.
    /// </summary>
    [ElementName("putImageData")]
    void PutImageData(IImageData2 imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
