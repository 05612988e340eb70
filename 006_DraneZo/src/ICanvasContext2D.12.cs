/*
 * Declares a script-visible 2D drawing context shaped like the HTML canvas API, where each odl
 * attribute gives the camelCase script name, such as fillRect for FillRect. Callers set drawing
 * state (transform, alpha, styles, shadows), build a path with BeginPath and the inherited
 * ICanvasPath members, and then Fill, Stroke or Clip it. Script names such as fill, drawImage and
 * createPattern each map to several overloads that differ by argument count and type.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Dynamic;

[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[ptc]
[pmt(kar.Declared)]
internal interface ICanvasContext2D : pdh, ICanvasPath // CanvasRenderingContext2D
{
    [odl("canvas")]
    vmz Canvas { get; }
    /// <summary>
    /// Pushes the current drawing state (transform, styles, alpha, clip) so that a later Restore
    /// can pop back to it; calls pair up in stack order.
    /// </summary>
    [odl("save")]
    void Save();
    [odl("restore")]
    void Restore();
    [odl("scale")]
    void Scale(double x, double y);
    [odl("rotate")]
    void Rotate(double angle);
    [odl("translate")]
    void Translate(double x, double y);
    /// <summary>
    /// Multiplies the current matrix by the one with columns (a,b), (c,d) and (e,f), where e and f
    /// translate, so (1,0,0,1,10,5) shifts drawing 10 right and 5 down.
    /// </summary>
    [odl("transform")]
    void Transform(double a, double b, double c, double d, double e, double f);
    /// <summary>
    /// Replaces the current matrix outright with these six values instead of multiplying into it.
    /// </summary>
    [odl("setTransform")]
    void SetTransform(double a, double b, double c, double d, double e, double f);
    [odl("resetTransform")]
    void ResetTransform();
    [odl("globalAlpha")]
    double GlobalAlpha { get; set; }
    [odl("globalCompositeOperation")]
    string GlobalCompositeOperation { get; set; }
    [odl("strokeStyle")]
    object StrokeStyle { get; set; }
    [odl("fillStyle")]
    object FillStyle { get; set; }
    [odl("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled { get; set; }
    [odl("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0, double y0, double x1, double y1);
    /// <summary>
    /// Builds a gradient between a start circle (x0,y0,r0) and an end circle (x1,y1,r1).
    /// </summary>
    [odl("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);
    /// <summary>
    /// Both createPattern overloads share one script name and differ only in the type of the image
    /// argument.
    /// </summary>
    [odl("createPattern")]
    ITransformable2 CreatePattern(Field3 image, string repetition);
    [odl("createPattern")]
    ITransformable2 CreatePattern(vmz image, string repetition);
    [odl("shadowOffsetX")]
    double ShadowOffsetX { get; set; }
    [odl("shadowOffsetY")]
    double ShadowOffsetY { get; set; }
    [odl("shadowBlur")]
    double ShadowBlur { get; set; }
    [odl("shadowColor")]
    string ShadowColor { get; set; }
    [odl("clearRect")]
    void ClearRect(double x, double y, double width, double height);
    [odl("fillRect")]
    void FillRect(double x, double y, double width, double height);
    [odl("strokeRect")]
    void StrokeRect(double x, double y, double width, double height);
    [odl("beginPath")]
    void BeginPath();
    [odl("fill")]
    void Fill();
    /// <summary>
    /// In the canvas API, the fill rule decides which regions of a self-crossing path count as
    /// inside.
    /// </summary>
    [odl("fill")]
    void Fill(cgj fillRule);
    [odl("fill")]
    void Fill(frh path);
    [odl("fill")]
    void Fill(frh path, cgj fillRule);
    [odl("stroke")]
    void Stroke();
    [odl("stroke")]
    void Stroke(frh path);
    [odl("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(Node element);
    [odl("clip")]
    void Clip();
    [odl("clip")]
    void Clip(cgj fillRule);
    [odl("clip")]
    void Clip(frh path, cgj fillRule);
    [odl("isPointInPath")]
    bool IsPointInPath(double x, double y);
    [odl("isPointInPath")]
    bool IsPointInPath(double x, double y, cgj fillRule);
    [odl("isPointInPath")]
    bool IsPointInPath(frh path, double x, double y);
    [odl("isPointInPath")]
    bool IsPointInPath(frh path, double x, double y, cgj fillRule);
    [odl("isPointInStroke")]
    bool IsPointInStroke(double x, double y);
    bool IsPointInStroke(frh path, double x, double y);
    [odl("fillText")]
    void FillText(string text, double x, double y);
    [odl("fillText")]
    void FillText(string text, double x, double y, double maxWidth);
    [odl("strokeText")]
    void StrokeText(string text, double x, double y);
    [odl("strokeText")]
    void StrokeText(string text, double x, double y, double? maxWidth);
    [odl("measureText")]
    zhn MeasureText(string text);
    [odl("drawImage")]
    void DrawImage(Field3 image, double dx, double dy);
    [odl("drawImage")]
    void DrawImage(vmz image, double dx, double dy);
    [odl("drawImage")]
    void DrawImage(Field3 image, double dx, double dy, double dw, double dh);
    [odl("drawImage")]
    void DrawImage(vmz image, double dx, double dy, double dw, double dh);
    /// <summary>
    /// Copies the source rectangle (sx,sy,sw,sh) of the image into the destination rectangle
    /// (dx,dy,dw,dh) and scales it when the sizes differ, so a 10x10 source drawn into 20x20 is
    /// doubled.
    /// </summary>
    [odl("drawImage")]
    void DrawImage(Field3 image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    [odl("drawImage")]
    void DrawImage(vmz image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
    void SetHitRegionOptions(Dictionary<string, string> options);
    [odl("removeHitRegion")]
    void RemoveHitRegion(string id);
    [odl("clearHitRegions")]
    void ClearHitRegions();
    [odl("createImageData")]
    IRasterImage CreateImageData(double width, double height);
    [odl("createImageData")]
    IRasterImage CreateImageData(IRasterImage imageData);
    [odl("getImageData")]
    IRasterImage GetImageData(double sx, double sy, double sw, double sh);
    [odl("putImageData")]
    void PutImageData(IRasterImage imageData, double dx, double dy);
    /// <summary>
    /// Writes only the part of imageData inside the dirty rectangle, which is measured relative to
    /// imageData, with imageData's origin placed at (dx,dy).
    /// </summary>
    [odl("putImageData")]
    void PutImageData(IRasterImage imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
