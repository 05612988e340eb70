/*
 * Contract for a disposable raster frame. It reports pixel size, resolution, palette and colors,
 * copies rectangular regions between frames, draws into a TextureHandle, writes itself to an fyk
 * and hands out locks through CreateLock.
 */
using System;
using System.Drawing;

interface IBitmapFrame : IDisposable
{
	int GetWidth();

	int GetHeight();

	float GetHorizontalResolution();

	float GetVerticalResolution();

	yqy GetPalette();

	Color[] GetColors();

	ResponseInfo GetResponseInfo();

	void SetTransparentColor(Color p0);

	void CopyRegion(Rectangle p0, Rectangle p1, IBitmapFrame p2);

	void DrawTo(Rectangle p0, TextureHandle p1);

	void WriteTo(fyk p0);

	hhx CreateLock(bool p0, bool p1);
}
