/*
 * Locks the whole bitmap as 32bpp ARGB for reading and writing, then copies stride times height
 * bytes into a managed array. Callers read or replace that array, and CommitToBitmap copies it
 * back into the locked memory. Dispose unlocks the bits, so CommitToBitmap must run before Dispose
 * while scan0 still points at locked memory.
 */
using System;

internal class BitmapPixelBuffer:IDisposable
{
    private System.Drawing.Bitmap bitmap;
    private System.Drawing.Imaging.BitmapData bitmapData;
    private IntPtr scan0;
    private int byteCount;
    private byte[] pixelBytes;

    public BitmapPixelBuffer(System.Drawing.Bitmap bmp)
    {
        bitmap = bmp;
        bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height),
            System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        scan0 = bitmapData.Scan0;
        // With 32bpp each pixel takes 4 bytes, so a 10x5 bitmap gives a stride of 40 and 200 bytes
        // in all.
        byteCount = GetStride() * bitmap.Height;
        pixelBytes = new byte[byteCount];
        System.Runtime.InteropServices.Marshal.Copy(scan0, pixelBytes, 0, byteCount);
    }
    public int GetStride()
    {
        return bitmapData.Stride;
    }

    public byte[] GetPixelBytes()
    {
        return pixelBytes;
    }
    public void SetPixelBytes(byte[] values)
    {
        // The array is kept by reference. CommitToBitmap copies byteCount bytes from it, so it
        // needs at least that many.
        pixelBytes=values;
    }
    public System.Drawing.Bitmap CommitToBitmap()
    {
        System.Runtime.InteropServices.Marshal.Copy(pixelBytes, 0, scan0, byteCount);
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
