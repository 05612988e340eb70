/*
 * Disposable drawing surface with getters for integer size, opacity, scale, fill and palette. It
 * also declares fill, copy, draw, clip and shadow operations.
 */
using System;
using System.Drawing;

internal interface IGraphicsContext5 : IDisposable
{
	int GetWidth();

	int GetHeight();

	float GetOpacity();

	float GetScale();

	ColorSet GetFill();

	Color[] GetPalette();

	ImageData GetMetrics();

	void FillColor(Color color);

	/// <summary>
	/// The target parameter is another context of this same interface type.
	/// </summary>
	void CopyRegion(Rectangle source, Rectangle destination, IGraphicsContext5 target);

	void DrawSurface(Rectangle bounds, IFill fill);

	void SetClip(ClipPath2 clip);

	IEncodedContent CreateShadow(bool horizontal, bool vertical);
}
