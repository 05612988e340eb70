/*
 * Contract for a bitmap that exposes width, height and pixel format, a LockBits/Unlock pair, a
 * long position with get and set, and row access through byte spans for reading, copying and
 * writing, plus Release.
 */
using System;
using System.Drawing.Imaging;

internal interface IBitmapSource
{
    int GetWidth();
    int GetHeight();
    System.Drawing.Imaging.PixelFormat GetPixelFormat();
    System.Drawing.Imaging.BitmapData LockBits();
    long GetPosition();
    void SetPosition(long position);
    void Unlock();
    void CopyRow(byte[] source, System.Span<byte> first, System.Span<byte> second);
    void GetRow(int row, out System.Span<byte> first, out System.Span<byte> second);
    void WriteRow(System.Span<byte> row);
    void Release();
}
