/*
 * Script-visible 2D drawing context whose BindingName values use the HTML canvas 2D API names,
 * such as fillRect and drawImage. It extends ICanvasStyle and ICanvasPath and groups members into
 * the state stack, transforms, compositing, styles, shadows, rectangles, paths, text, images, hit
 * regions and pixel data. Several C# overloads share one script name and differ in argument count
 * or parameter type, so one script name maps to several signatures.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true), ComVisible, Scriptable, ElementType(ElementKind.Interface)]
internal interface ICanvasContext2D : ICanvasStyle, ICanvasPath
{
	/// <summary>
	/// Read-only, since only a getter is declared for the owning canvas.
	/// </summary>
	[BindingName("canvas")] tth Canvas{get;
}

	// Context state
	[BindingName("save")] void Save();
    /// <summary>
    /// In the canvas API these names bind to, save pushes the drawing state and restore pops the
    /// most recently saved one; a restore with nothing saved does nothing.
    /// </summary>
    [BindingName("restore")] void Restore();

    // Transformations
    [BindingName("scale")] void Scale(double x, double y);

    /// <summary>
    /// In the canvas API, the angle is given in radians.
    /// </summary>
    [BindingName("rotate")] void Rotate(double angle);

    [BindingName("translate")] void Translate(double x, double y);

    /// <summary>
    /// Arguments a to f form the canvas matrix [a c e; b d f; 0 0 1], which transform multiplies
    /// onto the current matrix; transform(1,0,0,1,10,20) shifts later drawing by 10 and 20.
    /// </summary>
    [BindingName("transform")] void Transform(double a, double b, double c, double d, double e, double f);

    /// <summary>
    /// Replaces the current matrix rather than multiplying it; setTransform(1,0,0,1,0,0) gives the
    /// same identity that resetTransform sets.
    /// </summary>
    [BindingName("setTransform")] void SetTransform(double a, double b, double c, double d, double e, double f);

    [BindingName("resetTransform")] void ResetTransform();

    // Compositing
    [BindingName("globalAlpha")] double GlobalAlpha{get; set; }

    /// <summary>
    /// Takes an operation name string, such as source-over, which is the canvas default.
    /// </summary>
    [BindingName("globalCompositeOperation")] string GlobalCompositeOperation{get; set; }

    // Colors and styles
    [BindingName("strokeStyle")] object StrokeStyle{get; set; }

    /// <summary>
    /// Typed as object because a style may be a colour string or a gradient or pattern object
    /// returned by the create methods below.
    /// </summary>
    [BindingName("fillStyle")] object FillStyle{get; set; }

    [BindingName("imageSmoothingEnabled")] bool ImageSmoothingEnabled{get; set; }

    [BindingName("createLinearGradient")] IGradientStop CreateLinearGradient(double x0, double y0, double x1, double y1);

    /// <summary>
    /// The radial form takes a start circle and an end circle, each given as a centre and a radius.
    /// </summary>
    [BindingName("createRadialGradient")] IGradientStop CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

    /// <summary>
    /// The repetition string takes canvas values such as repeat or no-repeat; the two overloads
    /// differ only in the image source type.
    /// </summary>
    [BindingName("createPattern")] ICanvasTransform CreatePattern(ood image, string repetition);

    [BindingName("createPattern")] ICanvasTransform CreatePattern(tth canvas, string repetition);

    // Shadows
    [BindingName("shadowOffsetX")] double ShadowOffsetX{get; set; }

    [BindingName("shadowOffsetY")] double ShadowOffsetY{get; set; }

    [BindingName("shadowBlur")] double ShadowBlur{get; set; }

    /// <summary>
    /// Holds a CSS colour string.
    /// </summary>
    [BindingName("shadowColor")] string ShadowColor{get; set; }

    // Rectangles
    [BindingName("clearRect")] void ClearRect(double x, double y, double width, double height);

    [BindingName("fillRect")] void FillRect(double x, double y, double width, double height);

    [BindingName("strokeRect")] void StrokeRect(double x, double y, double width, double height);

    // Paths
    [BindingName("beginPath")] void BeginPath();

    /// <summary>
    /// With no argument, fill uses the current path and the default nonzero rule; the overloads
    /// with fillRule choose the rule, and those with path fill the given path instead.
    /// </summary>
    [BindingName("fill")] void Fill();

    [BindingName("fill")] void Fill(glr fillRule);

    [BindingName("fill")] void Fill(wly path);

    [BindingName("fill")] void Fill(wly path, glr fillRule);

    [BindingName("stroke")] void Stroke();

    [BindingName("stroke")] void Stroke(wly path);

    [BindingName("drawFocusIfNeeded")] void DrawFocusIfNeeded(DomElement element);

    /// <summary>
    /// In the canvas API, clip intersects the clipping region with the path, and the region
    /// persists until a restore undoes it.
    /// </summary>
    [BindingName("clip")] void Clip();

    [BindingName("clip")] void Clip(glr fillRule);

    [BindingName("clip")] void Clip(wly path, glr fillRule);

    /// <summary>
    /// The point is tested against the current path unless a path is passed in.
    /// </summary>
    [BindingName("isPointInPath")] bool IsPointInPath(double x, double y);

    [BindingName("isPointInPath")] bool IsPointInPath(double x, double y, glr fillRule);

    [BindingName("isPointInPath")] bool IsPointInPath(wly path, double x, double y);

    [BindingName("isPointInPath")] bool IsPointInPath(wly path, double x, double y, glr fillRule);

    [BindingName("isPointInStroke")] bool IsPointInStroke(double x, double y);

    bool IsPointInStroke(wly path, double x, double y);

    // Text
    [BindingName("fillText")] void FillText(string text, double x, double y);

    /// <summary>
    /// In the canvas API, maxWidth squeezes the text narrower so it fits that width.
    /// </summary>
    [BindingName("fillText")] void FillText(string text, double x, double y, double maxWidth);

    [BindingName("strokeText")] void StrokeText(string text, double x, double y);

    [BindingName("strokeText")] void StrokeText(string text, double x, double y, double? maxWidth);

    [BindingName("measureText")] jry MeasureText(string text);

    // Drawing images
    [BindingName("drawImage")] void DrawImage(ood image, double dx, double dy);

    [BindingName("drawImage")] void DrawImage(tth canvas, double dx, double dy);

    /// <summary>
    /// The five-argument form scales the whole source into a dw by dh box placed at dx, dy.
    /// </summary>
    [BindingName("drawImage")] void DrawImage(ood image, double dx, double dy, double dw, double dh);

    [BindingName("drawImage")] void DrawImage(tth canvas, double dx, double dy, double dw, double dh);

    /// <summary>
    /// The nine-argument form copies the source rectangle sx, sy, sw, sh into the destination
    /// rectangle dx, dy, dw, dh; copying 0,0,50,50 into 10,10,100,100 doubles a 50-pixel corner.
    /// </summary>
    [BindingName("drawImage")] void DrawImage(ood image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    [BindingName("drawImage")] void DrawImage(tth canvas, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

    // Hit regions
    void SetAttributes(Dictionary<string, string> attributes);

    [BindingName("removeHitRegion")] void RemoveHitRegion(string id);

    [BindingName("clearHitRegions")] void ClearHitRegions();

    // Pixel manipulation
    [BindingName("createImageData")] IImageData CreateImageData(double width, double height);

    /// <summary>
    /// In the canvas API, this takes only the dimensions of the given image data and returns a
    /// blank buffer of that size.
    /// </summary>
    [BindingName("createImageData")] IImageData CreateImageData(IImageData imageData);

    [BindingName("getImageData")] IImageData GetImageData(double x, double y, double width, double height);

    /// <summary>
    /// In the canvas API, pixels are written as they are, unaffected by the transform, global alpha
    /// or compositing.
    /// </summary>
    [BindingName("putImageData")] void PutImageData(IImageData imageData, double dx, double dy);

    /// <summary>
    /// The dirty rectangle, relative to the image data, limits which pixels are written; 0,0 with
    /// the full size matches the three-argument form.
    /// </summary>
    [BindingName("putImageData")] void PutImageData(IImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
