/*
 * Wraps a System.Drawing.Imaging BitmapData and exposes its width, height, stride, scan pointer
 * and pixel format through get and set methods. Every setter writes straight into the wrapped
 * object, so a change is seen by anyone else holding that same BitmapData. Pixel formats pass
 * through PixelFormatConversions in both directions, so callers only see PixelFormatKind.
 */
using System;
using System.Drawing.Imaging;

internal sealed class BitmapDataWrapper
{
    private BitmapData bitmapData;

    internal BitmapDataWrapper(BitmapData imageData)
    {
        bitmapData = imageData;
    }

    internal BitmapData GetBitmapData()
    {
        return bitmapData;
    }

    public int GetWidth()
    {
        return bitmapData.Width;
    }

    public void SetWidth(int value)
    {
        bitmapData.Width = value;
    }

    public int GetHeight()
    {
        return bitmapData.Height;
    }

    public void SetHeight(int value)
    {
        bitmapData.Height = value;
    }

    public int GetStride()
    {
        return bitmapData.Stride;
    }

    public void SetStride(int value)
    {
        bitmapData.Stride = value;
    }

    public PixelFormatKind GetPixelFormat()
    {
        return PixelFormatConversions.ToFormat(bitmapData.PixelFormat);
    }

    public void SetPixelFormat(PixelFormatKind value)
    {
        bitmapData.PixelFormat = PixelFormatConversions.ToNative(value);
    }

    public IntPtr GetScan0()
    {
        return bitmapData.Scan0;
    }

    public void SetScan0(IntPtr value)
    {
        bitmapData.Scan0 = value;
    }
}
