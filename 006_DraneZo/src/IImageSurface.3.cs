/*
 * Disposable image surface with a settable scale, integer width and height, validity check, bitmap
 * export and renderer.
 */
using System;
using System.Drawing;

internal interface IImageSurface : IDisposable
{
	double GetScale();

	void SetScale(double scale);

	int GetWidth();

	int GetHeight();

	bool IsValid();

	Bitmap ToBitmap();

	IGraphicsContext GetRenderer();
}
