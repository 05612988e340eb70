/*
 * Exposes a System.Drawing Bitmap with its width, height, pixel format, stride, palette and DPI.
 * It declares LockBits, which returns BitmapData for raw pixel access, next to an Unlock call. It
 * also has Clear and Dispose.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal interface IBitmapSource
{
    int GetWidth();

    int GetHeight();

    Bitmap GetBitmap();

    void SetBitmap(Bitmap image);

    PixelFormat GetPixelFormat();

    BitmapData LockBits();

    long GetStride();

    void SetStride(long dataPtr);

    void SetPalette(int height, ushort[] buff);

    void Unlock();

    void SetDpi(int height);

    void Clear();

    void Dispose();
}
