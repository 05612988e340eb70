/*
 * Exposes a System.Drawing bitmap with its pixel format and BitmapData, a long position and a top
 * and width, with Lock and Unlock around row operations that read, copy and write rows through
 * spans.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal interface IBitmapSource
{
    int     GetTop();
    int     GetWidth();
    Bitmap   GetBitmap();
    void   SetBitmap(Bitmap bitmap);
    PixelFormat   GetPixelFormat();
    BitmapData   GetBitmapData();
    long     GetPosition();
    void   SetPosition(long position);
    void Lock();
    void CopyRow(byte[] source, Span<byte> first, Span<byte> second);
    /// <summary>
    /// GetRow returns two spans through out parameters, matching the two span targets that CopyRow
    /// fills.
    /// </summary>
    void GetRow(int row, out Span<byte> first, out Span<byte> second);
    void WriteRow(Span<byte> row);
    void Unlock();
}
