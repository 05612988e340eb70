/*
 * Script-visible canvas drawing contract that mirrors the HTML canvas 2D context, with each
 * member's SvgElement attribute giving the name scripts call, such as fillRect or drawImage.
 * Transform, style, alpha and shadow settings affect later drawing, BeginPath starts the current
 * path that Fill, Stroke and Clip use when no path object is passed, and the image-data calls read
 * and write pixels. Several script names map to more than one overload, such as fill with four
 * forms and drawImage with six.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[global::System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomAttribute]
[ElementKind((ApiLevel)1)]
internal interface ICanvasContext2D : ICanvasContext, IPathContext {
[SvgElement("canvas")]
Context3 Canvas {
get;
}

/// <summary>
/// Pushes the drawing state onto a stack; Restore pops back to the last saved state, and in the
/// canvas model a Restore with nothing saved does nothing.
/// </summary>
[SvgElement("save")]
void Save();

[SvgElement("restore")]
void Restore();

[SvgElement("scale")]
void Scale(double x, double y);

[SvgElement("rotate")]
void Rotate(double angle);

[SvgElement("translate")]
void Translate(double x, double y);

/// <summary>
/// Multiplies the current matrix by the given affine values, while SetTransform replaces the matrix
/// outright and ResetTransform returns it to identity.
/// </summary>
[SvgElement("transform")]
void Transform(double m11, double m12, double m21, double m22, double dx, double dy);

[SvgElement("setTransform")]
void SetTransform(double m11, double m12, double m21, double m22, double dx, double dy);

[SvgElement("resetTransform")]
void ResetTransform();

/// <summary>
/// In the canvas model, assignments outside 0 to 1 are ignored; 0.5 draws everything that follows
/// at half opacity.
/// </summary>
[SvgElement("globalAlpha")]
double GlobalAlpha {
get; set;
}

[SvgElement("globalCompositeOperation")]
string GlobalCompositeOperation {
get; set;
}

/// <summary>
/// Typed as object because a style may be a CSS color string or a gradient or pattern object.
/// </summary>
[SvgElement("strokeStyle")]
object StrokeStyle {
get; set;
}

[SvgElement("fillStyle")]
object FillStyle {
get; set;
}

[SvgElement("imageSmoothingEnabled")]
bool ImageSmoothingEnabled {
get; set;
}

/// <summary>
/// The linear gradient runs from (x0, y0) to (x1, y1); the radial form takes two circles, each
/// given as a centre and a radius.
/// </summary>
[SvgElement("createLinearGradient")]
IGradientStop CreateLinearGradient(double x0, double y0, double x1, double y1);

[SvgElement("createRadialGradient")]
IGradientStop CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

/// <summary>
/// Two overloads accept either image source type, and repetition takes canvas values such as repeat
/// or no-repeat.
/// </summary>
[SvgElement("createPattern")]
ISvgTransformTarget CreatePattern(dwc image, string repetition);

[SvgElement("createPattern")]
ISvgTransformTarget CreatePattern(Context3 image, string repetition);

[SvgElement("shadowOffsetX")]
double ShadowOffsetX {
get; set;
}

[SvgElement("shadowOffsetY")]
double ShadowOffsetY {
get; set;
}

[SvgElement("shadowBlur")]
double ShadowBlur {
get; set;
}

[SvgElement("shadowColor")]
string ShadowColor {
get; set;
}

[SvgElement("clearRect")]
void ClearRect(double x, double y, double w, double h);

[SvgElement("fillRect")]
void FillRect(double x, double y, double w, double h);

[SvgElement("strokeRect")]
void StrokeRect(double x, double y, double w, double h);

[SvgElement("beginPath")]
void BeginPath();

[SvgElement("fill")]
void Fill();

/// <summary>
/// The izm argument selects the fill rule; the overloads that take an ahi fill that path object
/// instead of the current path.
/// </summary>
[SvgElement("fill")]
void Fill(izm fillRule);

[SvgElement("fill")]
void Fill(ahi path);

[SvgElement("fill")]
void Fill(ahi path, izm fillRule);

[SvgElement("stroke")]
void Stroke();

[SvgElement("stroke")]
void Stroke(ahi path);

[SvgElement("drawFocusIfNeeded")]
void DrawFocusIfNeeded(DomElement element);

[SvgElement("clip")]
void Clip();

[SvgElement("clip")]
void Clip(izm fillRule);

[SvgElement("clip")]
void Clip(ahi path, izm fillRule);

/// <summary>
/// Tests a point against the current path or a given one, using a fill rule when one is supplied.
/// </summary>
[SvgElement("isPointInPath")]
bool IsPointInPath(double x, double y);

[SvgElement("isPointInPath")]
bool IsPointInPath(double x, double y, izm fillRule);

[SvgElement("isPointInPath")]
bool IsPointInPath(ahi path, double x, double y);

[SvgElement("isPointInPath")]
bool IsPointInPath(ahi path, double x, double y, izm fillRule);

[SvgElement("isPointInStroke")]
bool IsPointInStroke(double x, double y);

bool IsPointInStroke(ahi path, double x, double y);

[SvgElement("fillText")]
void FillText(string text, double x, double y);

[SvgElement("fillText")]
void FillText(string text, double x, double y, double maxWidth);

[SvgElement("strokeText")]
void StrokeText(string text, double x, double y);

[SvgElement("strokeText")]
void StrokeText(string text, double x, double y, double? maxWidth);

[SvgElement("measureText")]
aadq MeasureText(string text);

/// <summary>
/// Three argument shapes exist for both image types: position only, position plus destination size,
/// and source rectangle then destination rectangle; for example, DrawImage(img, 0, 0, 10, 10, 5, 5,
/// 20, 20) scales a 10 by 10 crop to 20 by 20 at (5, 5).
/// </summary>
[SvgElement("drawImage")]
void DrawImage(dwc image, double dx, double dy);

[SvgElement("drawImage")]
void DrawImage(Context3 image, double dx, double dy);

[SvgElement("drawImage")]
void DrawImage(dwc image, double dx, double dy, double dw, double dh);

[SvgElement("drawImage")]
void DrawImage(Context3 image, double dx, double dy, double dw, double dh);

[SvgElement("drawImage")]
void DrawImage(dwc image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

[SvgElement("drawImage")]
void DrawImage(Context3 image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

void AddHitRegions(Dictionary<string, string> options);

[SvgElement("removeHitRegion")]
void RemoveHitRegion(string id);

[SvgElement("clearHitRegions")]
void ClearHitRegions();

/// <summary>
/// Creates a blank pixel buffer of the given size; the nph overload takes its size from existing
/// image data.
/// </summary>
[SvgElement("createImageData")]
nph CreateImageData(double width, double height);

[SvgElement("createImageData")]
nph CreateImageData(nph imageData);

[SvgElement("getImageData")]
nph GetImageData(double x, double y, double width, double height);

/// <summary>
/// The seven-argument form writes only the dirty rectangle, given in image-data coordinates and
/// offset by dx and dy.
/// </summary>
[SvgElement("putImageData")]
void PutImageData(nph imageData, double dx, double dy);

[SvgElement("putImageData")]
void PutImageData(nph imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);

}
