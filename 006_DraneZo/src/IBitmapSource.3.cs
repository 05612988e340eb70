/*
 * Wraps a System.Drawing bitmap. It reports width, height, pixel format and length, and gives
 * access to BitmapData after LockBits. It can also decode red, green and blue byte arrays, extract
 * one channel into two arrays, fill from bytes, and reset.
 */
using System;

internal interface IBitmapSource
{
    System.Int32 GetWidth();
    System.Int32 GetHeight();
    System.Drawing.Bitmap GetBitmap();
    void SetBitmap(System.Drawing.Bitmap bitmap);
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData GetBitmapData();
    System.Int64 GetLength();
    void SetLength(System.Int64 length);

    void LockBits();

    void Decode(byte[] red, byte[] green, byte[] blue);

    void Extract(int channel, out byte[] first, out byte[] second);

    void Fill(byte[] data);

    void Reset();
}
