/*
 * Exposes a Canvas 2D drawing context to script. Each JsName gives the member's script-side name,
 * and several overloads share one name: fill, clip, drawImage, createPattern, isPointInPath and
 * others. The members cover the state stack, transforms, compositing, fill and stroke styles,
 * gradients, patterns, shadows, rectangles, paths, hit testing, text, images and raw pixel data.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[WebIdl]
[xch]
[InterfaceVersion(VersionKind.Version1)]
internal interface ICanvasContext2D2 : ICanvasContext2D, ICanvasContext
{
	[JsName("canvas")]
	riq Canvas { get; }

	/// <summary>
	/// In the Canvas 2D API, save pushes the drawing state and restore pops it, so the two calls
	/// should come in balanced pairs.
	/// </summary>
	[JsName("save")]
	void Save();

	[JsName("restore")]
	void Restore();

	[JsName("scale")]
	void Scale(double x, double y);

	[JsName("rotate")]
	void Rotate(double angle);

	[JsName("translate")]
	void Translate(double x, double y);

	/// <summary>
	/// Transform multiplies the current matrix by [a c e; b d f; 0 0 1], while SetTransform
	/// replaces the matrix. For example, after transform(2,0,0,2,10,0) the point (1,1) maps to
	/// (2*1+10, 2*1) = (12,2).
	/// </summary>
	[JsName("transform")]
	void Transform(double a, double b, double c, double d, double e, double f);

	[JsName("setTransform")]
	void SetTransform(double a, double b, double c, double d, double e, double f);

	[JsName("resetTransform")]
	void ResetTransform();

	/// <summary>
	/// In the Canvas API, globalAlpha runs from 0 (transparent) to 1 (opaque).
	/// </summary>
	[JsName("globalAlpha")]
	double GlobalAlpha { get; set; }

	[JsName("globalCompositeOperation")]
	string GlobalCompositeOperation { get; set; }

	/// <summary>
	/// The style is typed as object because a Canvas style may be a color string, a gradient or a
	/// pattern.
	/// </summary>
	[JsName("strokeStyle")]
	object StrokeStyle { get; set; }

	[JsName("fillStyle")]
	object FillStyle { get; set; }

	[JsName("imageSmoothingEnabled")]
	bool ImageSmoothingEnabled { get; set; }

	[JsName("createLinearGradient")]
	aaqp CreateLinearGradient(double x0, double y0, double x1, double y1);

	/// <summary>
	/// The gradient runs between the circle (x0,y0,r0) and the circle (x1,y1,r1).
	/// </summary>
	[JsName("createRadialGradient")]
	aaqp CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1);

	/// <summary>
	/// Two createPattern overloads share the script name, one for an hgs image and one for a riq
	/// canvas.
	/// </summary>
	[JsName("createPattern")]
	ITransformable2 CreatePattern(hgs image, string repetition);

	[JsName("createPattern")]
	ITransformable2 CreatePattern(riq canvas_, string repetition_);

	[JsName("shadowOffsetX")]
	double ShadowOffsetX { get; set; }

	[JsName("shadowOffsetY")]
	double ShadowOffsetY { get; set; }

	[JsName("shadowBlur")]
	double ShadowBlur { get; set; }

	[JsName("shadowColor")]
	string ShadowColor { get; set; }

	/// <summary>
	/// clearRect makes the area transparent black, fillRect paints it and strokeRect outlines it;
	/// in the Canvas API, none of them changes the current path.
	/// </summary>
	[JsName("clearRect")]
	void ClearRect(double x, double y, double w, double h);

	[JsName("fillRect")]
	void FillRect(double x, double y, double w, double h);

	[JsName("strokeRect")]
	void StrokeRect(double x, double y, double w, double h);

	/// <summary>
	/// beginPath discards the current path; fill, stroke and clip without a path argument then act
	/// on the path built afterwards.
	/// </summary>
	[JsName("beginPath")]
	void BeginPath();

	[JsName("fill")]
	void Fill();

	/// <summary>
	/// fillRule selects the winding rule, which in the Canvas API is nonzero or evenodd.
	/// </summary>
	[JsName("fill")]
	void Fill(lwk fillRule);

	[JsName("fill")]
	void Fill(msa path);

	[JsName("fill")]
	void Fill(msa path, lwk fillRule);

	[JsName("stroke")]
	void Stroke();

	[JsName("stroke")]
	void Stroke(msa path);

	[JsName("drawFocusIfNeeded")]
	void DrawFocusIfNeeded(NodeRef element);

	[JsName("clip")]
	void Clip();

	[JsName("clip")]
	void Clip(lwk fillRule);

	[JsName("clip")]
	void Clip(msa path, lwk fillRule);

	[JsName("isPointInPath")]
	bool IsPointInPath(double x, double y);

	[JsName("isPointInPath")]
	bool IsPointInPath(double x, double y, lwk fillRule);

	[JsName("isPointInPath")]
	bool IsPointInPath(msa path, double x, double y);

	[JsName("isPointInPath")]
	bool IsPointInPath(msa path, double x, double y, lwk fillRule);

	[JsName("isPointInStroke")]
	bool IsPointInStroke(double x, double y);

	bool IsPointInStroke(msa path, double x, double y);

	[JsName("fillText")]
	void FillText(string text, double x, double y);

	[JsName("fillText")]
	void FillText(string text, double x, double y, double maxWidth);

	[JsName("strokeText")]
	void StrokeText(string text, double x, double y);

	/// <summary>
	/// maxWidth is a nullable double here, so null can be passed.
	/// </summary>
	[JsName("strokeText")]
	void StrokeText(string text, double x, double y, double? maxWidth);

	[JsName("measureText")]
	tjl MeasureText(string text);

	/// <summary>
	/// The drawImage overloads take two (position), four (position and size) or eight coordinates.
	/// The eight-coordinate form copies a source rectangle into a destination rectangle:
	/// (0,0,10,10, 5,5,20,20) draws the top-left 10x10 area scaled to 20x20 at (5,5).
	/// </summary>
	[JsName("drawImage")]
	void DrawImage(hgs image, double x, double y);

	[JsName("drawImage")]
	void DrawImage(riq canvas_, double x, double y);

	[JsName("drawImage")]
	void DrawImage(hgs image, double x, double y, double width, double height);

	[JsName("drawImage")]
	void DrawImage(riq canvas_, double x, double y, double width, double height);

	[JsName("drawImage")]
	void DrawImage(hgs image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

	[JsName("drawImage")]
	void DrawImage(riq canvas_, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);

	void SetAttributes(Dictionary<string, string> control);

	[JsName("removeHitRegion")]
	void RemoveHitRegion(string id);

	[JsName("clearHitRegions")]
	void ClearHitRegions();

	/// <summary>
	/// Creates blank image data either of size sw by sh or of the same size as another image data.
	/// </summary>
	[JsName("createImageData")]
	IBitmapInfo CreateImageData(double sw, double sh);

	[JsName("createImageData")]
	IBitmapInfo CreateImageData(IBitmapInfo imagedata);

	/// <summary>
	/// getImageData reads a rectangle of pixels. The seven-argument putImageData writes back only
	/// the dirty sub-rectangle given.
	/// </summary>
	[JsName("getImageData")]
	IBitmapInfo GetImageData(double sx, double sy, double sw, double sh);

	[JsName("putImageData")]
	void PutImageData(IBitmapInfo imagedata, double dx, double dy);

	[JsName("putImageData")]
	void PutImageData(IBitmapInfo imagedata, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight);
}
