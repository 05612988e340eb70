/*
 * Script-facing 2D canvas context. Each member's binding attribute gives the canvas API name it
 * answers to. One name often covers several overloads told apart by argument count and types, such
 * as fill, clip, isPointInPath, drawImage and putImageData. Image arguments come as either
 * IImageSource or ICanvas, with a twin overload for each form. Path-construction calls come from
 * the ICanvasContext2 and IPathWriter bases.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[LegacyAttribute]
[ExposedAttribute]
[ComponentFlags(SpecLevel.Level1)]
internal interface ICanvasContext : ICanvasContext2, IPathWriter
{
    [BindingAttribute("canvas")]
    ICanvas Canvas { get; }

    [BindingAttribute("save")]
    void Save();

    [BindingAttribute("restore")]
    void Restore();

    [BindingAttribute("scale")]
    void Scale(double x, double y);

    [BindingAttribute("rotate")]
    void Rotate(double angle);

    [BindingAttribute("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// In canvas terms the six values form a matrix with a and b as the first column, c and d as
    /// the second, and e and f as the translation. Transform multiplies this onto the current
    /// matrix, whereas SetTransform on the next member replaces it.
    /// </summary>
    [BindingAttribute("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [BindingAttribute("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [BindingAttribute("resetTransform")]
    void ResetTransform();

    /// <summary>
    /// In canvas, globalAlpha is an opacity between 0.0 and 1.0.
    /// </summary>
    [BindingAttribute("globalAlpha")]
    double GlobalAlpha { get; set; }

    [BindingAttribute("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    /// <summary>
    /// Object-typed, since a canvas style may be a color string, a gradient or a pattern; FillStyle
    /// below is typed the same way.
    /// </summary>
    [BindingAttribute("strokeStyle")]
    object StrokeStyle { get; set; }

    [BindingAttribute("fillStyle")]
    object FillStyle { get; set; }

    [BindingAttribute("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }

    [BindingAttribute("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    [BindingAttribute("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// Repetition takes canvas values such as repeat, repeat-x, repeat-y or no-repeat.
    /// </summary>
    [BindingAttribute("createPattern")]
    IPattern CreatePattern(IImageSource image, string repetition);

    [BindingAttribute("createPattern")]
    IPattern CreatePattern(ICanvas image, string repetition);

    [BindingAttribute("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [BindingAttribute("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [BindingAttribute("shadowBlur")]
    double ShadowBlur { get; set; }

    [BindingAttribute("shadowColor")]
    string ShadowColor { get; set; }

    [BindingAttribute("clearRect")]
    void ClearRect(double x, double y, double width, double height);

    [BindingAttribute("fillRect")]
    void FillRect(double x, double y, double width, double height);

    [BindingAttribute("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);

    [BindingAttribute("beginPath")]
    void BeginPath();

    [BindingAttribute("fill")]
    void Fill();

    /// <summary>
    /// Fill, Clip and IsPointInPath overloads that take an IFillRule choose between nonzero and
    /// even-odd winding in canvas terms.
    /// </summary>
    [BindingAttribute("fill")]
    void Fill(IFillRule fillRule);

    [BindingAttribute("fill")]
    void Fill(IPathDefinition path);

    [BindingAttribute("fill")]
    void Fill(IPathDefinition path, IFillRule fillRule);

    [BindingAttribute("stroke")]
    void Stroke();

    [BindingAttribute("stroke")]
    void Stroke(IPathDefinition path);

    [BindingAttribute("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(ElementNode element);

    [BindingAttribute("clip")]
    void Clip();

    [BindingAttribute("clip")]
    void Clip(IFillRule fillRule);

    [BindingAttribute("clip")]
    void Clip(IPathDefinition path, IFillRule fillRule);

    [BindingAttribute("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [BindingAttribute("isPointInPath")]
    bool IsPointInPath(double x, double y, IFillRule fillRule);

    [BindingAttribute("isPointInPath")]
    bool IsPointInPath(IPathDefinition path, double x, double y);

    [BindingAttribute("isPointInPath")]
    bool IsPointInPath(IPathDefinition path, double x, double y, IFillRule fillRule);

    [BindingAttribute("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    /// <summary>
    /// Unlike its sibling overload, this path-taking form carries no binding attribute.
    /// </summary>
    bool IsPointInStroke(IPathDefinition path, double x, double y);

    [BindingAttribute("fillText")]
    void FillText(string text, double x, double y);

    [BindingAttribute("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [BindingAttribute("strokeText")]
    void StrokeText(string text, double x, double y);

    /// <summary>
    /// maxWidth is nullable here, whereas FillText's four-argument form takes a plain double.
    /// </summary>
    [BindingAttribute("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [BindingAttribute("measureText")]
    ITextMetrics MeasureText(string text);

    [BindingAttribute("drawImage")]
    void DrawImage(IImageSource image, double dx, double dy);

    [BindingAttribute("drawImage")]
    void DrawImage(ICanvas image, double dx, double dy);

    [BindingAttribute("drawImage")]
    void DrawImage(IImageSource image, double dx, double dy, double dw, double dh);

    [BindingAttribute("drawImage")]
    void DrawImage(ICanvas image, double dx, double dy, double dw, double dh);

    /// <summary>
    /// Nine-argument form: the source rectangle sx, sy, sw, sh is drawn into the destination
    /// rectangle dx, dy, dw, dh. For example, 0, 0, 10, 10 drawn into 20, 20, 40, 40 scales a
    /// 10-pixel square fourfold in each direction.
    /// </summary>
    [BindingAttribute("drawImage")]
    void DrawImage(IImageSource image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [BindingAttribute("drawImage")]
    void DrawImage(ICanvas image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    /// <summary>
    /// Takes an attribute dictionary and, like the path-taking IsPointInStroke, has no binding
    /// name.
    /// </summary>
    void SetAttributes(System.Collections.Generic.Dictionary<string, string> attributes);

    [BindingAttribute("removeHitRegion")]
    void RemoveHitRegion(string id);

    [BindingAttribute("clearHitRegions")]
    void ClearHitRegions();

    [BindingAttribute("createImageData")]
    IImageData CreateImageData(double width, double height);

    [BindingAttribute("createImageData")]
    IImageData CreateImageData(IImageData imageData);

    [BindingAttribute("getImageData")]
    IImageData GetImageData(double x, double y, double width, double height);

    [BindingAttribute("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy);

    /// <summary>
    /// The seven-argument form writes only the dirty rectangle, given relative to the image data,
    /// placed at offset dx, dy.
    /// </summary>
    [BindingAttribute("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
