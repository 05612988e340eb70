/*
 * Drawing context over a canvas and surface with Save and Restore, layers, clipping, PointF path
 * building, Paint-based fill and stroke, and text and bitmap drawing. It must be disposed.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ExtensionKind(ElementKind.Public)]
internal interface IGraphicsContext2 : IDisposable
{
	Canvas GetCanvas();

	Surface GetSurface();

	void Save();

	void Restore();

	void DrawImage(NodeSource source);

	void BeginLayer();

	void Resize(SizeF size);

	void EndLayer();

	/// <summary>
	/// Unlike Clip, it also takes bounds and reports the outcome as a bool.
	/// </summary>
	bool TryClip(IElement element, RectangleF bounds);

	void Clip(IElement element);

	void ClosePath();

	void MoveTo(PointF point);

	void LineTo(PointF point);

	void AddRectangle(RectangleF rectangle);

	void CurveTo(PointF control1, PointF control2, PointF end);

	void StartFigure();

	void Fill(Paint paint);

	void Stroke(Paint paint);

	void Draw(Paint paint);

	/// <summary>
	/// DrawString and DrawText share the same parameter list.
	/// </summary>
	void DrawString(string text, PointF location);

	void DrawText(string text, PointF location);

	/// <summary>
	/// Takes raw bytes with a BitmapFormat that tells how to read them, plus target bounds.
	/// </summary>
	void DrawBitmap(byte[] data, BitmapFormat format, RectangleF bounds);

	void EndPath();
}
#pragma warning restore CS1591
