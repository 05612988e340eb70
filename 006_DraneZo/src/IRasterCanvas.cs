/*
 * Disposable raster image with settable double opacity, width and height, an alpha flag, a pixel
 * format source, and conversion to a GDI+ Bitmap.
 */
using System;
using System.Drawing;

internal interface IRasterCanvas : IDisposable
{
	double GetOpacity();

	void SetOpacity(double opacity);

	int GetWidth();

	int GetHeight();

	bool HasAlpha();

	Bitmap ToBitmap();

	IImageSource3 GetPixelFormat();
}
