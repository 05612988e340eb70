/*
 * Bitmap-backed pixel store that gives its size, format, Bitmap and BitmapData, and a length. It
 * can write rows of 16-bit samples, set a depth, and reset, flush or release.
 */
using System.Drawing;
using System.Drawing.Imaging;

#pragma warning disable CS1591
internal interface IBitmapSource
{
	int Width();

	int Height();

	Bitmap GetBitmap();

	void SetBitmap(Bitmap bitmap);

	PixelFormat GetPixelFormat();

	BitmapData GetBitmapData();

	long Length();

	void SetLength(long length);

	void WriteRows(int row, ushort[] data);

	void Reset();

	void SetDepth(int depth);

	void Release();

	void Flush();
}
#pragma warning restore CS1591
