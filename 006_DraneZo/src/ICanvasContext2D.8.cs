/*
 * Declares the script-facing 2D drawing context, where most members carry a DomName attribute so
 * they are reachable under the canvas API's lower-camel names. Overloads that share one DomName,
 * such as fill, clip, isPointInPath and drawImage, together form the call shapes of that name. The
 * members cover state save and restore, transforms, styles and shadows, rectangle and path
 * drawing, hit testing, text, image drawing and pixel data. The interface also extends
 * ICanvasContext and wnw.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Interface)]
interface ICanvasContext2D : ICanvasContext, wnw
{
    [DomName("canvas")]
    rcj Canvas { get; }

    /// <summary>
    /// Save and Restore form a pair. By the canvas model, each Restore brings back the state that
    /// the latest unmatched Save stored.
    /// </summary>
    [DomName("save")]
    void Save();
    [DomName("restore")]
    void Restore();
    [DomName("scale")]
    void Scale(double p0, double p1);
    [DomName("rotate")]
    void Rotate(double p0);
    [DomName("translate")]
    void Translate(double p0, double p1);
    /// <summary>
    /// Transform and SetTransform each take the six entries of a 2D affine matrix. Under the canvas
    /// API, Transform multiplies onto the current matrix, while SetTransform replaces it.
    /// </summary>
    [DomName("transform")]
    void Transform(double p0, double p1, double p2, double p3, double p4, double p5);
    [DomName("setTransform")]
    void SetTransform(double p0, double p1, double p2, double p3, double p4, double p5);
    [DomName("resetTransform")]
    void ResetTransform();
    [DomName("globalAlpha")]
    double GlobalAlpha { get; set; }
    [DomName("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }
    /// <summary>
    /// The style is typed object so that one property can hold values of different types, such as a
    /// colour string or the IGradient returned by CreateLinearGradient.
    /// </summary>
    [DomName("strokeStyle")]
    object StrokeStyle { get; set; }
    [DomName("fillStyle")]
    object FillStyle { get; set; }
    [DomName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }
    [DomName("createLinearGradient")]
    IGradient CreateLinearGradient(double p0, double p1, double p2, double p3);
    [DomName("createRadialGradient")]
    IGradient CreateRadialGradient(double p0, double p1, double p2, double p3, double p4, double p5);
    /// <summary>
    /// Both createPattern overloads differ only in the source type, abjo or rcj. The same split
    /// recurs in DrawImage.
    /// </summary>
    [DomName("createPattern")]
    ITransformTarget CreatePattern(abjo p0, string p1);
    [DomName("createPattern")]
    ITransformTarget CreatePattern(rcj p0, string p1);
    [DomName("shadowOffsetX")]
    double ShadowOffsetX { get; set; }
    [DomName("shadowOffsetY")]
    double ShadowOffsetY { get; set; }
    [DomName("shadowBlur")]
    double ShadowBlur { get; set; }
    [DomName("shadowColor")]
    string ShadowColor { get; set; }
    [DomName("clearRect")]
    void ClearRect(double p0, double p1, double p2, double p3);
    [DomName("fillRect")]
    void FillRect(double p0, double p1, double p2, double p3);
    [DomName("strokeRect")]
    void StrokeRect(double p0, double p1, double p2, double p3);
    [DomName("beginPath")]
    void BeginPath();
    [DomName("fill")]
    void Fill();
    /// <summary>
    /// Four fill shapes share one DOM name: no argument, niv alone, qly alone, or qly followed by
    /// niv. Clip and IsPointInPath use a similar pairing.
    /// </summary>
    [DomName("fill")]
    void Fill(niv p0);
    [DomName("fill")]
    void Fill(qly p0);
    [DomName("fill")]
    void Fill(qly p0, niv p1);
    [DomName("stroke")]
    void Stroke();
    [DomName("stroke")]
    void Stroke(qly p0);
    [DomName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(IElementNode p0);
    [DomName("clip")]
    void Clip();
    [DomName("clip")]
    void Clip(niv p0);
    [DomName("clip")]
    void Clip(qly p0, niv p1);
    /// <summary>
    /// When a qly is passed, it comes before the coordinates; niv, where present, is last.
    /// </summary>
    [DomName("isPointInPath")]
    bool IsPointInPath(double p0, double p1);
    [DomName("isPointInPath")]
    bool IsPointInPath(double p0, double p1, niv p2);
    [DomName("isPointInPath")]
    bool IsPointInPath(qly p0, double p1, double p2);
    [DomName("isPointInPath")]
    bool IsPointInPath(qly p0, double p1, double p2, niv p3);
    [DomName("isPointInStroke")]
    bool IsPointInStroke(double p0, double p1);
    bool IsPointInStroke(qly p0, double p1, double p2);
    [DomName("fillText")]
    void FillText(string p0, double p1, double p2);
    [DomName("fillText")]
    void FillText(string p0, double p1, double p2, double p3);
    [DomName("strokeText")]
    void StrokeText(string p0, double p1, double p2);
    /// <summary>
    /// Unlike FillText's plain double, the fourth argument here is nullable, so a caller can pass
    /// null.
    /// </summary>
    [DomName("strokeText")]
    void StrokeText(string p0, double p1, double p2, double? p3);
    [DomName("measureText")]
    mee MeasureText(string p0);
    /// <summary>
    /// Each source type, abjo or rcj, has three forms: a destination point (2 numbers), a
    /// destination box (4 numbers), or a source box followed by a destination box (8 numbers).
    /// </summary>
    [DomName("drawImage")]
    void DrawImage(abjo p0, double p1, double p2);
    [DomName("drawImage")]
    void DrawImage(rcj p0, double p1, double p2);
    [DomName("drawImage")]
    void DrawImage(abjo p0, double p1, double p2, double p3, double p4);
    [DomName("drawImage")]
    void DrawImage(rcj p0, double p1, double p2, double p3, double p4);
    [DomName("drawImage")]
    void DrawImage(abjo p0, double p1, double p2, double p3, double p4, double p5, double p6, double p7, double p8);
    [DomName("drawImage")]
    void DrawImage(rcj p0, double p1, double p2, double p3, double p4, double p5, double p6, double p7, double p8);
    void SetAttributes(Dictionary<string, string> p0);
    [DomName("removeHitRegion")]
    void RemoveHitRegion(string p0);
    [DomName("clearHitRegions")]
    void ClearHitRegions();
    /// <summary>
    /// CreateImageData builds an IRasterData either from a width and height or from an existing
    /// IRasterData.
    /// </summary>
    [DomName("createImageData")]
    IRasterData CreateImageData(double p0, double p1);
    [DomName("createImageData")]
    IRasterData CreateImageData(IRasterData p0);
    [DomName("getImageData")]
    IRasterData GetImageData(double p0, double p1, double p2, double p3);
    /// <summary>
    /// With two numbers the data is placed at x and y. The six-number form adds a sub-rectangle of
    /// the data to copy.
    /// </summary>
    [DomName("putImageData")]
    void PutImageData(IRasterData p0, double p1, double p2);
    [DomName("putImageData")]
    void PutImageData(IRasterData p0, double p1, double p2, double p3, double p4, double p5, double p6);
}
