/*
 * Gives byte-level access to a bitmap's pixels by copying them into a packed managed array and
 * writing them back. Lock must run first, because it fills the size, depth and buffer fields that
 * GetPixel and SetPixelArgb rely on. Unlock must follow to release the bitmap, and it copies the
 * array back only if a setter has run. Only 8, 24 and 32 bits per pixel are accepted.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapLock
{
    private Bitmap bitmap;

    /// <summary>
    /// Set by either setter; Unlock checks it to decide whether the buffer is copied back into the
    /// bitmap.
    /// </summary>
    private bool modified;

    private BitmapData bitmapData;

    /// <summary>
    /// Rows are packed with no padding, so pixel (x, y) starts at byte (y * width + x) *
    /// bytesPerPixel.
    /// </summary>
    private byte[] pixels;

    private int bitsPerPixel;

    private int width;

    private int height;

    private IntPtr scan0 = IntPtr.Zero;

    public BitmapLock(Bitmap bitmap)
    {
        this.bitmap = bitmap;
    }

    public byte[] PixelBuffer()
    {
        return pixels;
    }

    public void PixelBuffer(byte[] value)
    {
        pixels = value;
    }

    public int BitsPerPixel()
    {
        return bitsPerPixel;
    }

    public int Width()
    {
        return width;
    }

    public int Height()
    {
        return height;
    }

    public void Lock()
    {
        width = bitmap.Width;
        height = bitmap.Height;
        bitsPerPixel = Image.GetPixelFormatSize(bitmap.PixelFormat);
        if (bitsPerPixel != 8 && bitsPerPixel != 24 && bitsPerPixel != 32)
        {
            throw new ArgumentException(StringTable.Get(-301418525));
        }
        // The buffer holds width times height pixels; a bitmap 4 by 3 at 24 bits needs 36 bytes.
        int pixelCount = width * height;
        int bytesPerPixel = bitsPerPixel / 8;
        pixels = new byte[pixelCount * bytesPerPixel];
        Rectangle area = new Rectangle(0, 0, Width(), Height());
        bitmapData = bitmap.LockBits(area, ImageLockMode.ReadWrite, bitmap.PixelFormat);
        scan0 = bitmapData.Scan0;
        // Stride can exceed the packed row length because bitmap rows may be padded, so each row
        // is copied on its own from its stride offset. At width 3 and 24 bits, 9 bytes are copied
        // per row while Stride is 12.
        int rowBytes = width * bytesPerPixel;
        for (int row = 0; row < height; row++)
        {
            Marshal.Copy(IntPtr.Add(scan0, row * bitmapData.Stride), pixels, row * rowBytes, rowBytes);
        }
    }

    public void Unlock()
    {
        // Without a prior SetPixel or SetPixelArgb, the bitmap memory is left as it was and is
        // only unlocked.
        if (modified)
        {
            int rowBytes = width * (bitsPerPixel / 8);
            for (int row = 0; row < height; row++)
            {
                Marshal.Copy(pixels, row * rowBytes, IntPtr.Add(scan0, row * bitmapData.Stride), rowBytes);
            }
        }
        bitmap.UnlockBits(bitmapData);
    }

    public Color GetPixel(int x, int y)
    {
        Color color = Color.Empty;
        int bytesPerPixel = BitsPerPixel() / 8;
        // Example: at 32 bits in a bitmap 10 pixels wide, pixel (3, 2) starts at byte (2*10+3)*4 =
        // 92.
        int offset = (y * Width() + x) * bytesPerPixel;
        if (offset > pixels.Length - bytesPerPixel)
        {
            throw new IndexOutOfRangeException();
        }
        // 32- and 24-bit pixels are stored blue, green, red, with alpha last at 32 bits, so the
        // bytes are read in reverse RGB order. An 8-bit value comes back as a gray with equal red,
        // green and blue.
        if (BitsPerPixel() == 32)
        {
            byte blue = pixels[offset];
            byte green = pixels[offset + 1];
            byte red = pixels[offset + 2];
            color = Color.FromArgb(pixels[offset + 3], red, green, blue);
        }
        if (BitsPerPixel() == 24)
        {
            byte blue = pixels[offset];
            byte green = pixels[offset + 1];
            color = Color.FromArgb(pixels[offset + 2], green, blue);
        }
        if (BitsPerPixel() == 8)
        {
            byte gray = pixels[offset];
            color = Color.FromArgb(gray, gray, gray);
        }
        return color;
    }

    public void SetPixel(int x, int y, Color color)
    {
        modified = true;
        SetPixelArgb(x, y, color.A, color.R, color.G, color.B);
    }

    public void SetPixelArgb(int x, int y, int alpha, int red, int green, int blue)
    {
        modified = true;
        int bytesPerPixel = bitsPerPixel / 8;
        int offset = (y * Width() + x) * bytesPerPixel;
        if (bitsPerPixel == 32)
        {
            pixels[offset] = (byte)blue;
            pixels[offset + 1] = (byte)green;
            pixels[offset + 2] = (byte)red;
            pixels[offset + 3] = (byte)alpha;
        }
        if (bitsPerPixel == 24)
        {
            pixels[offset] = (byte)blue;
            pixels[offset + 1] = (byte)green;
            pixels[offset + 2] = (byte)red;
        }
        // At 8 bits a single byte is kept and the blue channel is the one written; red, green and
        // alpha are dropped.
        if (bitsPerPixel == 8)
        {
            pixels[offset] = (byte)blue;
        }
    }
}
