/*
 * Converts any image to an 8-bit indexed bitmap by way of a 32-bit ARGB copy. An optional scan
 * pass feeds each pixel to InspectPixel, then subclasses build the palette in BuildPalette, then a
 * mapping pass writes one GetPaletteIndex result per pixel. The scan must run before BuildPalette
 * so a subclass can gather colours first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;

[SecurityCritical]
internal abstract class BitmapQuantizerBase
{
    /// <summary>
    /// When true, the scan pass is skipped, so InspectPixel never runs before BuildPalette.
    /// </summary>
    private bool invert;

    /// <summary>
    /// Four bytes per pixel, matching the Format32bppArgb copy that both pixel loops walk.
    /// </summary>
    private int bytesPerPixel;

    protected abstract byte GetPaletteIndex(Color color);

    protected abstract ColorPalette BuildPalette(ColorPalette palette);

    internal BitmapQuantizerBase(bool invert)
    {
        this.invert = invert;
        bytesPerPixel = 4;
    }

    internal Bitmap ConvertToIndexed(Image image)
    {
        int height = image.Height;
        int width = image.Width;
        Rectangle rect = new Rectangle(0, 0, width, height);
        using Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        Bitmap bitmap2 = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
        // Drawing the source into the 32bpp ARGB bitmap gives both loops one fixed pixel layout,
        // whatever format the source had.
        Graphics graphics = Graphics.FromImage(bitmap);
        try
        {
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.DrawImage(image, rect);
        }
        finally
        {
            graphics?.Dispose();
        }

        BitmapData bitmapData = null;
        try
        {
            bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            if (!invert)
            {
                ScanPixels(bitmapData, width, height);
            }

            // The destination's current palette goes in and the result is assigned back; mapping
            // runs afterwards so the indices refer to the final palette.
            bitmap2.Palette = BuildPalette(bitmap2.Palette);
            ApplyPaletteMapping(bitmapData, bitmap2, width, height, rect);
        }
        finally
        {
            bitmap.UnlockBits(bitmapData);
        }

        return bitmap2;
    }

    protected virtual void ScanPixels(BitmapData bmpData, int width, int height)
    {
        IntPtr intPtr = bmpData.Scan0;
        for (int i = 0; i < height; i++)
        {
            IntPtr ptr = intPtr;
            for (int j = 0; j < width; j++)
            {
                InspectPixel(Color.FromArgb(Marshal.ReadInt32(ptr)));
                ptr = ((nint)ptr + bytesPerPixel);
            }

            // Rows advance by Stride rather than width times bytesPerPixel, since locked rows can
            // be padded.
            intPtr = ((nint)intPtr + bmpData.Stride);
        }
    }

    protected virtual void ApplyPaletteMapping(BitmapData srcBmpData, Bitmap destBmp, int width, int height, Rectangle bounds)
    {
        BitmapData destBmpData = null;
        try
        {
            destBmpData = destBmp.LockBits(bounds, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            IntPtr srcRow = srcBmpData.Scan0;
            IntPtr destRow = destBmpData.Scan0;
            IntPtr cached = srcRow;
            // The first pixel is looked up and written before the loop to seed the cache; the loop
            // then writes it again with the same index.
            byte index = GetPaletteIndex(Color.FromArgb(Marshal.ReadInt32(srcRow)));
            Marshal.WriteByte(destRow, index);
            for (int i = 0; i < height; i++)
            {
                IntPtr scan = srcRow;
                IntPtr ptr = destRow;
                for (int j = 0; j < width; j++)
                {
                    // Only a change in the raw 32-bit value triggers a lookup, so a row A, A, B
                    // costs two GetPaletteIndex calls rather than three.
                    if (Marshal.ReadInt32(cached) != Marshal.ReadInt32(scan))
                    {
                        index = GetPaletteIndex(Color.FromArgb(Marshal.ReadInt32(scan)));
                        cached = scan;
                    }

                    Marshal.WriteByte(ptr, index);
                    scan = ((nint)scan + bytesPerPixel);
                    // The destination is 8bpp, so the write pointer moves one byte per pixel.
                    ptr = ((nint)ptr + 1);
                }

                srcRow = ((nint)srcRow + srcBmpData.Stride);
                destRow = ((nint)destRow + destBmpData.Stride);
            }
        }
        finally
        {
            destBmp.UnlockBits(destBmpData);
        }
    }

    /// <summary>
    /// Does nothing by default; subclasses override it to collect colours during the scan pass.
    /// </summary>
    protected virtual void InspectPixel(Color pixel)
    {
    }
}
