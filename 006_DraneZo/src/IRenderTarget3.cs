/*
 * Disposable render target with an integer origin, float scales, a brush, a palette and an inner
 * target. It draws images, text and qfk items and creates an IImageData.
 */
using System;
using System.Drawing;

internal interface IRenderTarget3 : IDisposable
{
	int GetLeft();

	int GetTop();

	float GetScaleX();

	float GetScaleY();

	pij GetBrush();

	Color[] GetPalette();

	IRenderTarget2 GetTarget();

	void SetColor(Color p0);

	/// <summary>
	/// Takes two rectangles and another IRenderTarget3 as the image source.
	/// </summary>
	void DrawImage(Rectangle p0, Rectangle p1, IRenderTarget3 p2);

	void DrawText(Rectangle p0, ITypedResource p1);

	void Render(qfk p0);

	IImageData CreateContext(bool p0, bool p1);
}
