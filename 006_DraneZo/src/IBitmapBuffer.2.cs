/*
 * Contract over a System.Drawing Bitmap that exposes size, pixel format, BitmapData, a settable
 * offset, lock and unlock calls, and per-row source and target spans converted through a ushort
 * palette.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal interface IBitmapBuffer
{
    int Width();
    int Height();
    Bitmap GetBitmap();
    void SetBitmap(Bitmap bitmap);
    PixelFormat GetPixelFormat();
    BitmapData GetBitmapData();
    long GetLength();
    void SetOffset(long offset);
    void Lock();
    void Convert(int row, ushort[] palette, Span<byte> source, Span<byte> target);
    void GetRowSpans(int row, out Span<byte> source, out Span<byte> target);
    void Fill(Span<byte> data);
    void Unlock();
}
