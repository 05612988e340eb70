//.net
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;
using System.Drawing.Drawing2D;

/// <summary>
/// Helper class to convert images to one bit per pixel data.
/// </summary>
internal sealed class BitmapThresholder
{
    /// <summary>
    /// Selects the bit polarity in PackRow; each conversion sets it before packing.
    /// </summary>
    bool _invert = false;

    /// <summary>
    /// Convert image to packed one bit per pixel data
    /// </summary>
    /// <param name="image">Input Image</param>
    /// <returns></returns>
    public byte[] ToPackedBytes(Bitmap image)
    {
        _invert = false;
        BitmapPixelBuffer pixls = GetPixelBuffer(image);
        //Now Byte per line is incremented to multiple of 8
        int stride = pixls.GetWidth() / 8 + ((pixls.GetWidth() % 8) > 0 ? 1 : 0);
        return this.PackPixels(pixls, stride);
    }

    /// <summary>
    /// Converts Image to a one bit per pixel bitmap
    /// </summary>
    /// <param name="image"></param>
    /// <returns></returns>
    [SecuritySafeCritical]
    public Bitmap ToMonochrome(Bitmap image)
    {
        // The output index colours treat a set bit the other way, so the sense of the test is
        // reversed.
        _invert = true;
        Bitmap imageFinal;
        BitmapData outBmd;

        //Black and white Image
        Bitmap imageGray = ToBlackAndWhite(image, 128);
        //Get Pixels
        BitmapPixelBuffer pixls = GetPixelBuffer(imageGray);
        imageGray.Dispose();

        imageFinal = new Bitmap(image.Width, image.Height, PixelFormat.Format1bppIndexed);
        imageFinal.SetResolution(image.HorizontalResolution, image.VerticalResolution);
        // The system stride is padded to 4 bytes, so rows are packed with that stride rather than
        // the computed one.
        outBmd = imageFinal.LockBits(new Rectangle(0, 0, imageFinal.Width, imageFinal.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
        //Now Byte per line is incremented to multiple of 8
        byte[] arr = this.PackPixels(pixls, outBmd.Stride);
        Marshal.Copy(arr, 0, outBmd.Scan0, arr.Length);
        imageFinal.UnlockBits(outBmd);

        return imageFinal;
    }

    /// <summary>
    /// Turns every pixel that is not white into black.
    /// </summary>
    /// <param name="bmpSrc"></param>
    /// <param name="IntensityThreshold"></param>
    /// <returns></returns>
    public static Bitmap ToBlackAndWhite(Bitmap bmpSrc, int IntensityThreshold)
    {
        int x, y;

        Bitmap bmpNew = new Bitmap(bmpSrc.Width, bmpSrc.Height);
        for (y = 0; y < bmpSrc.Height; y++)
        {
            for (x = 0; x < bmpSrc.Width; x++)
            {
                Color c = bmpSrc.GetPixel(x, y);

                Color c1 = Color.White;
                // Only opaque pure white (ARGB -1) stays white, and the threshold argument has no
                // effect.
                if (c.ToArgb() != -1)
                {
                    c1 = Color.Black;
                }
                bmpNew.SetPixel(x, y, c1);
            }
        }

        return bmpNew;
    }

    /// <summary>
    /// Whether the image lacks a resolution
    /// </summary>
    /// <param name="img"></param>
    /// <returns></returns>
    internal static bool IsLowResolution(Image img)
    {
        // A resolution of zero or less counts as missing.
        if (img.HorizontalResolution <= 0 || img.VerticalResolution <= 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Makes a grayscale copy
    /// </summary>
    /// <param name="original"></param>
    /// <returns></returns>
    internal static Bitmap ToGrayscale(Bitmap original)
    {
        // create a blank bitmap the same size as original
        Bitmap newBitmap = new Bitmap(original.Width, original.Height, original.PixelFormat);

        // Copying a missing resolution would throw, so the new bitmap keeps its default resolution
        // instead.
        if (!IsLowResolution(original))
        {
            // set the resolution to match the original image.
            newBitmap.SetResolution(original.HorizontalResolution, original.VerticalResolution);
        }

        // get a graphics object from the image so we can draw on it.
        Graphics g = Graphics.FromImage(newBitmap);

        // create the grayscale ColorMatrix
        float[][] colorMatrixElements = {
    new float[]{  0.300f,  0.300f,  0.300f, 0, 0 },
    new float[]{  0.590f,  0.590f,  0.590f, 0, 0 },
    new float[]{  0.110f,  0.110f,  0.110f, 0, 0 },
    new float[]{		0, 		0, 		0, 1, 0 },
    new float[]{		0, 		0, 		0, 0, 1 }
          };

        ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);

        // create some image attributes
        ImageAttributes attributes = new ImageAttributes();

        // set the color matrix attribute
        attributes.SetColorMatrix(colorMatrix);

        // draw the original image on the new image using the grayscale color matrix
        g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height),
           0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

        //dispose the Graphics object
        g.Dispose();
        attributes.Dispose();
        return newBitmap;
    }

    private byte[] PackPixels(BitmapPixelBuffer pix, int stride)
    {
        int output_total_size;
        output_total_size = stride * pix.GetHeight();
        byte[] shortArr = new byte[output_total_size];

        btg outBitStream = new btg(shortArr);

        for (int line = 0; line < pix.GetHeight(); line++)
        {
            // Each source row starts at line times the source stride, and each output row starts
            // at a fresh byte offset.
            int row = line * pix.GetStride();
            outBitStream.sgz(line * stride);

            this.PackRow(pix, outBitStream, row);
        }
        outBitStream.shb();
        return shortArr;
    }

    private void PackRow(BitmapPixelBuffer pix, btg outBitStream, int i)
    {
        for (int pixel = 0; pixel < pix.GetWidth(); pixel++)
        {
            // The sum covers bytes 0 to 2 of each 4-byte pixel, giving a range of 0 to 765; 500 is
            // the cut-off.
            int sum = pix.GetPixels()[i] + pix.GetPixels()[i + 1] + pix.GetPixels()[i + 2];
            bool _bol = _invert ? sum > 500 : sum < 500;
            if (_bol)
            {
                outBitStream.sgz();
            }
            // The position moves on for every pixel, whether or not a bit was set.
            outBitStream.sha();
            i += 4;
        }
    }

    /// <summary>
    /// Convert Image to PixelLines
    /// </summary>
    /// <param name="img"></param>
    /// <returns></returns>
    private static BitmapPixelBuffer GetPixelBuffer(Bitmap img)
    {
        Bitmap clone = null;
        try
        {
            //LockBits need thumbnail pixel type Format32bppArgb.
            if (img.PixelFormat != PixelFormat.Format32bppArgb)
            {
                //Just copy full size size image for example Format8bppIndexed
                //to clone
                clone = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
                clone.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                using (Graphics gr = ImageFormatDetector.CreateGraphics(clone))
                {
                    gr.DrawImageUnscaled(img, 0, 0);
                }
            }
            else
            {
                clone = img;
            }

            // Lock the bitmap's bits.  
            BitmapData data = clone.LockBits(new Rectangle(0, 0, clone.Width,
                clone.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            BitmapPixelBuffer pix = new BitmapPixelBuffer(data);
            // The pixel buffer is built before unlocking, because the locked memory is invalid
            // afterwards.
            clone.UnlockBits(data);
            return pix;
        }
        finally
        {
            // Only the temporary copy is disposed; the caller's bitmap is left open.
            if (clone != img)
            {
                if (clone != null)
                {
                    clone.Dispose();
                }
            }
        }
    }
}
