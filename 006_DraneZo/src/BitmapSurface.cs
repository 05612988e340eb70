/*
 * Wraps a System.Drawing Bitmap with size, format and stride accessors. BitmapData from LockBits
 * stays valid only until UnlockBits is called.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal interface BitmapSurface
{
	int Width();
	int Height();
	Bitmap Bitmap();
	void SetBitmap(Bitmap p0);
	PixelFormat PixelFormat();
	BitmapData LockBits();
	long Stride();
	void SetStride(long p0);
	void SetRow(int p0, ushort[] p1);
	void UnlockBits();
	void SetDepth(int p0);
	void Reset();
	void Dispose();
}
