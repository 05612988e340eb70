/*
 * Disposable bitmap surface contract: it reports height, width, DPI, pixel format, palette and
 * pixels, and draws by setting a background, copying a region into another surface, filling an
 * area with a resource, applying a filter or building a mask.
 */
using System;
using System.Drawing;

internal interface IBitmapSurface : IDisposable
{
	int GetHeight();

	int GetWidth();

	float GetDpiX();

	float GetDpiY();

	PixelFormatKind GetPixelFormat();

	Color[] GetPalette();

	IRenderResult GetPixels();

	void SetBackground(Color color);

	void CopyRegion(Rectangle source, Rectangle destination, IBitmapSurface target);

	void FillRegion(Rectangle area, IResourceType fill);

	void ApplyFilter(ImageFilter filter);

	IBufferReader CreateMask(bool invert, bool soft);
}
