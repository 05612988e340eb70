/*
 * Disposable raster surface that reports its width, height, horizontal and vertical resolution,
 * palette, colors and surface info. It fills its background, copies a source rectangle of another
 * surface into a destination rectangle, draws resources into an area, applies effects and creates
 * a context from two flags.
 */
using System;
using System.Drawing;

internal interface IBitmapSurface : IDisposable
{
	int GetWidth();

	int GetHeight();

	float GetHorizontalResolution();

	float GetVerticalResolution();

	dss GetPalette();

	Color[] GetColors();

	mtn GetSurfaceInfo();

	void SetBackground(Color color);

	void DrawSurface(Rectangle destination, Rectangle source, IBitmapSurface surface);

	void DrawRegion(Rectangle area, ITypedResource resource);

	void ApplyEffect(ug effect);

	ICryptoParams CreateContext(bool first, bool second);
}
