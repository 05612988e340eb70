/*
 * Declares a script-facing 2D drawing context on top of two base interfaces. Its DomName
 * attributes bind members to the names of the HTML canvas 2D API. Several script names, such as
 * fill, clip, isPointInPath and drawImage, cover more than one overload, told apart by argument
 * count and type. It is marked with restricted rather than full exposure.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Restricted)]
internal interface IRenderingContext2D : ICanvasContext, ICanvasPath
{
    [DomName("canvas")]
    mlp Canvas { get; }

    /// <summary>
    /// In the canvas standard, save pushes the current drawing state (transform, clip, styles,
    /// alpha and shadows) onto a stack and restore pops it, so the two are called in pairs.
    /// </summary>
    [DomName("save")]
    void Save();

    [DomName("restore")]
    void Restore();

    [DomName("scale")]
    void Scale(double x, double y);

    /// <summary>
    /// The canvas standard measures the angle in radians, so a quarter turn is Math.PI / 2, about
    /// 1.5708.
    /// </summary>
    [DomName("rotate")]
    void Rotate(double angle);

    [DomName("translate")]
    void Translate(double x, double y);

    /// <summary>
    /// Arguments follow the standard matrix order, where a point (x, y) maps to (a*x + c*y + e, b*x
    /// + d*y + f). Transform multiplies onto the current matrix, whereas SetTransform replaces it.
    /// For example, Transform(2, 0, 0, 2, 10, 0) sends (1, 1) to (12, 2).
    /// </summary>
    [DomName("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);

    [DomName("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);

    [DomName("resetTransform")]
    void ResetTransform();

    /// <summary>
    /// The standard keeps alpha between 0.0, fully transparent, and 1.0, fully opaque.
    /// </summary>
    [DomName("globalAlpha")]
    double GlobalAlpha { get; set; }

    /// <summary>
    /// Takes a composite operation keyword as a string, such as source-over, which is the standard
    /// default.
    /// </summary>
    [DomName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }

    [DomName("strokeStyle")]
    object StrokeStyle { get; set; }

    [DomName("fillStyle")]
    object FillStyle { get; set; }

    [DomName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }

    [DomName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);

    [DomName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    [DomName("createPattern")]
    ICanvasTransform CreatePattern(iua image, string repetition);

    [DomName("createPattern")]
    ICanvasTransform CreatePattern(mlp canvas, string repetition);

    [DomName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }

    [DomName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }

    [DomName("shadowBlur")]
    double ShadowBlur { get; set; }

    [DomName("shadowColor")]
    string ShadowColor { get; set; }

    [DomName("clearRect")]
    void ClearRect(double x, double y, double width, double height);

    [DomName("fillRect")]
    void FillRect(double x, double y, double width, double height);

    [DomName("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);

    [DomName("beginPath")]
    void BeginPath();

    /// <summary>
    /// Overloads without a path argument act on the current path built since BeginPath; the others
    /// take a separate path object.
    /// </summary>
    [DomName("fill")]
    void Fill();

    [DomName("fill")]
    void Fill(nhg fillRule);

    [DomName("fill")]
    void Fill(fum path);

    [DomName("fill")]
    void Fill(fum path, nhg fillRule);

    [DomName("stroke")]
    void Stroke();

    [DomName("stroke")]
    void Stroke(fum path);

    [DomName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(CodeEntry element);

    [DomName("clip")]
    void Clip();

    [DomName("clip")]
    void Clip(nhg fillRule);

    [DomName("clip")]
    void Clip(fum path, nhg fillRule);

    [DomName("isPointInPath")]
    bool IsPointInPath(double x, double y);

    [DomName("isPointInPath")]
    bool IsPointInPath(double x, double y, nhg fillRule);

    [DomName("isPointInPath")]
    bool IsPointInPath(fum path, double x, double y);

    [DomName("isPointInPath")]
    bool IsPointInPath(fum path, double x, double y, nhg fillRule);

    [DomName("isPointInStroke")]
    bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(fum path, double x, double y);

    [DomName("fillText")]
    void FillText(string text, double x, double y);

    [DomName("fillText")]
    void FillText(string text, double x, double y, double maxWidth);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y);

    [DomName("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);

    [DomName("measureText")]
    fze MeasureText(string text);

    /// <summary>
    /// drawImage comes in three shapes, each for either an image or a canvas source: a position, a
    /// position with a size, or a source rectangle scaled into a destination rectangle.
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(iua image, double dx, double dy);

    [DomName("drawImage")]
    void DrawImage(mlp canvas, double dx, double dy);

    [DomName("drawImage")]
    void DrawImage(iua image, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(mlp canvas, double dx, double dy, double dw, double dh);

    /// <summary>
    /// In this nine-argument form, sw = 50 with dw = 100 draws the source region at twice its
    /// width.
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(iua image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [DomName("drawImage")]
    void DrawImage(mlp canvas, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    void AddHitRegion(Dictionary<string, string> options);

    [DomName("removeHitRegion")]
    void RemoveHitRegion(string id);

    [DomName("clearHitRegions")]
    void ClearHitRegions();

    [DomName("createImageData")]
    IImageData CreateImageData(double width, double height);

    [DomName("createImageData")]
    IImageData CreateImageData(IImageData imageData);

    [DomName("getImageData")]
    IImageData GetImageData(double x, double y, double width, double height);

    /// <summary>
    /// With the dirty-rectangle overload, only that part of imageData is written:
    /// PutImageData(data, 10, 20, 0, 0, 5, 5) writes its top-left 5 by 5 pixels at (10, 20).
    /// </summary>
    [DomName("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy);

    [DomName("putImageData")]
    void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
