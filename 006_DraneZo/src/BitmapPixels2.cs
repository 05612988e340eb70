/*
 * Locks the whole bitmap for read-write access as 32-bit ARGB and copies its bytes into a managed
 * array that callers edit in place or replace with SetPixels. CommitToBitmap writes the array back
 * to the locked memory, and Dispose unlocks the bitmap. Commit must come before Dispose, because
 * the scan0 address is only valid while the lock is held.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapPixels2 : IDisposable
{
    private Bitmap bitmap;

    private BitmapData bitmapData;

    private IntPtr scan0;

    private int byteCount;

    private byte[] pixels;

    public BitmapPixels2(Bitmap bitmap)
    {
        this.bitmap = bitmap;
        bitmapData = this.bitmap.LockBits(new Rectangle(0, 0, this.bitmap.Width, this.bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
        scan0 = bitmapData.Scan0;
        // Covers every row at the locked stride; e.g. a 100-pixel row at 4 bytes per pixel has
        // stride 400, so a height of 3 gives 1200 bytes.
        byteCount = GetStride() * this.bitmap.Height;
        pixels = new byte[byteCount];
        Marshal.Copy(scan0, pixels, 0, byteCount);
    }

    public int GetStride()
    {
        return bitmapData.Stride;
    }

    public byte[] GetPixels()
    {
        return pixels;
    }

    public void SetPixels(byte[] value)
    {
        pixels = value;
    }

    public Bitmap CommitToBitmap()
    {
        // Copies byteCount bytes, so an array passed to SetPixels must be at least that long or
        // Marshal.Copy throws.
        Marshal.Copy(pixels, 0, scan0, byteCount);
        return bitmap;
    }

    public void Dispose()
    {
        bitmap.UnlockBits(bitmapData);
    }

    public int GetWidth()
    {
        return bitmapData.Width;
    }

    public int GetHeight()
    {
        return bitmapData.Height;
    }
}
