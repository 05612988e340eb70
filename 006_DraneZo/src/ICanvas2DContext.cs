/*
 * Declares a COM-visible 2D drawing context that also inherits ICanvasStyle and IPathBuilder7. It
 * covers save and restore, transforms, styles and shadows, rectangles, paths with fill, stroke and
 * clip, point tests, text, images, hit regions and pixel data. Many members are overloads that
 * share one ScriptName, such as the four fill forms, so an implementation must handle each
 * signature under that one name.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[AccessHint]
[Stable]
[ComInterfaceType(ComponentPriority.Normal)]
internal interface ICanvas2DContext:ICanvasStyle,IPathBuilder7{[ScriptName("canvas")]
    ICanvasElement Canvas{
        get;
    }
    [ScriptName("save")]
    void Save();
    [ScriptName("restore")]
    void Restore();
    [ScriptName("scale")]
    void Scale(double x,double y);
    [ScriptName("rotate")]
    void Rotate(double angle);
    [ScriptName("translate")]
    void Translate(double x,double y);
    /// <summary>
    /// Transform and SetTransform share the same six-value signature, so only the member chosen
    /// tells the two calls apart.
    /// </summary>
    [ScriptName("transform")]
    void Transform(double a,double b,double c,double d,double e,double f);
    [ScriptName("setTransform")]
    void SetTransform(double a,double b,double c,double d,double e,double f);
    [ScriptName("resetTransform")]
    void ResetTransform();
    [ScriptName("globalAlpha")]
    double GlobalAlpha{
        get;
        set;
    }
    [ScriptName("globalCompositeOperation")]
    string GlobalCompositeOperation{
        get;
        set;
    }
    [ScriptName("strokeStyle")]
    object StrokeStyle{
        get;
        set;
    }
    [ScriptName("fillStyle")]
    object FillStyle{
        get;
        set;
    }
    [ScriptName("imageSmoothingEnabled")]
    bool ImageSmoothingEnabled{
        get;
        set;
    }
    [ScriptName("createLinearGradient")]
    ICanvasGradient CreateLinearGradient(double x0,double y0,double x1,double y1);
    /// <summary>
    /// The radial form takes two circles, each given as centre x, centre y and radius: x0, y0, r0,
    /// then x1, y1, r1.
    /// </summary>
    [ScriptName("createRadialGradient")]
    ICanvasGradient CreateRadialGradient(double x0,double y0,double r0,double x1,double y1,double r1);
    /// <summary>
    /// Both createPattern overloads return ICanvasTransform and differ only in the source, an image
    /// element or a canvas element.
    /// </summary>
    [ScriptName("createPattern")]
    ICanvasTransform CreatePattern(IImageElement image,string repetition);
    [ScriptName("createPattern")]
    ICanvasTransform CreatePattern(ICanvasElement canvas,string repetition);
    [ScriptName("shadowOffsetX")]
    double ShadowOffsetX{
        get;
        set;
    }
    [ScriptName("shadowOffsetY")]
    double ShadowOffsetY{
        get;
        set;
    }
    [ScriptName("shadowBlur")]
    double ShadowBlur{
        get;
        set;
    }
    [ScriptName("shadowColor")]
    string ShadowColor{
        get;
        set;
    }
    [ScriptName("clearRect")]
    void ClearRect(double x,double y,double width,double height);
    [ScriptName("fillRect")]
    void FillRect(double x,double y,double width,double height);
    [ScriptName("strokeRect")]
    void StrokeRect(double x,double y,double width,double height);
    [ScriptName("beginPath")]
    void BeginPath();
    /// <summary>
    /// The four fill overloads cover each mix of an optional IPath2D and an optional fill rule;
    /// stroke has no fill-rule form.
    /// </summary>
    [ScriptName("fill")]
    void Fill();
    [ScriptName("fill")]
    void Fill(CanvasFillRule fillRule);
    [ScriptName("fill")]
    void Fill(IPath2D path);
    [ScriptName("fill")]
    void Fill(IPath2D path,CanvasFillRule fillRule);
    [ScriptName("stroke")]
    void Stroke();
    [ScriptName("stroke")]
    void Stroke(IPath2D path);
    [ScriptName("drawFocusIfNeeded")]
    void DrawFocusIfNeeded(ColorSpaceInput element);
    [ScriptName("clip")]
    void Clip();
    [ScriptName("clip")]
    void Clip(CanvasFillRule fillRule);
    /// <summary>
    /// This is the only clip form that takes a path, and it also requires a fill rule.
    /// </summary>
    [ScriptName("clip")]
    void Clip(IPath2D path,CanvasFillRule fillRule);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(double x,double y);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(double x,double y,CanvasFillRule fillRule);
    /// <summary>
    /// The path overloads put the IPath2D first and the x, y point after it.
    /// </summary>
    [ScriptName("isPointInPath")]
    bool IsPointInPath(IPath2D path,double x,double y);
    [ScriptName("isPointInPath")]
    bool IsPointInPath(IPath2D path,double x,double y,CanvasFillRule fillRule);
    [ScriptName("isPointInStroke")]
    bool IsPointInStroke(double x,double y);
    bool IsPointInStroke(IPath2D path,double x,double y);
    [ScriptName("fillText")]
    void FillText(string text,double x,double y);
    [ScriptName("fillText")]
    void FillText(string text,double x,double y,double maxWidth);
    [ScriptName("strokeText")]
    void StrokeText(string text,double x,double y);
    /// <summary>
    /// Here maxWidth is a nullable double, so null may be passed, unlike the plain double in the
    /// matching fillText form.
    /// </summary>
    [ScriptName("strokeText")]
    void StrokeText(string text,double x,double y,double?maxWidth);
    [ScriptName("measureText")]
    ITextMetrics MeasureText(string text);
    [ScriptName("drawImage")]
    void DrawImage(IImageElement image,double dx,double dy);
    [ScriptName("drawImage")]
    void DrawImage(ICanvasElement image,double dx,double dy);
    [ScriptName("drawImage")]
    void DrawImage(IImageElement image,double dx,double dy,double dw,double dh);
    [ScriptName("drawImage")]
    void DrawImage(ICanvasElement image,double dx,double dy,double dw,double dh);
    /// <summary>
    /// For each source type, drawImage has three forms: a destination point, a destination point
    /// with size, and a source rectangle sx, sy, sw, sh followed by a destination rectangle.
    /// </summary>
    [ScriptName("drawImage")]
    void DrawImage(IImageElement image,double sx,double sy,double sw,double sh,double dx,double dy,double dw,double dh);
    [ScriptName("drawImage")]
    void DrawImage(ICanvasElement image,double sx,double sy,double sw,double sh,double dx,double dy,double dw,double dh);
    /// <summary>
    /// Hit-region options arrive as a string-to-string dictionary, while removal takes only the
    /// region id.
    /// </summary>
    void AddHitRegion(Dictionary<string,string>options);
    [ScriptName("removeHitRegion")]
    void RemoveHitRegion(string id);
    [ScriptName("clearHitRegions")]
    void ClearHitRegions();
    [ScriptName("createImageData")]
    IImageInfo CreateImageData(double width,double height);
    [ScriptName("createImageData")]
    IImageInfo CreateImageData(IImageInfo imageData);
    [ScriptName("getImageData")]
    IImageInfo GetImageData(double sx,double sy,double sw,double sh);
    [ScriptName("putImageData")]
    void PutImageData(IImageInfo imageData,double dx,double dy);
    /// <summary>
    /// The longer putImageData form adds a dirty rectangle, given as dirtyX, dirtyY, dirtyWidth and
    /// dirtyHeight, after the destination point.
    /// </summary>
    [ScriptName("putImageData")]
    void PutImageData(IImageInfo imageData,double dx,double dy,double dirtyX,double dirtyY,double dirtyWidth,double dirtyHeight);
}
