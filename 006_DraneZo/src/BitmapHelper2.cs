/*
 * Turns GDI+ images into raw pixel byte arrays and converts between packed and 4-byte-aligned
 * scanline layouts. ToBytesFromImage first flattens the image onto a new 24bpp bitmap with
 * ApplyBackground, then hands it to ToPixelBytes. ToPixelBytes locks the bitmap and writes one
 * byte per colorSpace letter for every pixel, can blend alpha against a background, and adds zero
 * bytes at each row end. ToMonochromeBytes reads rows as 1bpp and drops the padding in the lock
 * stride. AlignScanlines pads each packed row up to a multiple of 4 bytes, swapping the first and
 * third byte of every pixel at 24bpp, and StripScanlinePadding removes that padding again without
 * touching byte order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class BitmapHelper2
{
    /// <summary>
    /// Gets a copy of Image in 24bpp pixel format.
    /// </summary>
    /// <param name="image">
    /// Source image.
    /// </param>
    /// <param name="backgroundColor">
    /// Background color for transparent images.
    /// </param>
    /// <returns>
    /// Bitmap in 24bpp pixel format.
    /// </returns>
    public static Bitmap ApplyBackground(Image image, Color backgroundColor)
    {
        // A new 24bpp bitmap is always created, so any alpha in the source is flattened. With an
        // empty background color nothing is cleared, and transparent areas land on the new
        // bitmap's initial pixels.
        var bmp = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
        var gr = Graphics.FromImage(bmp);
        if (!backgroundColor.IsEmpty)
        {
            gr.Clear(backgroundColor);
        }
        // Drawn at the origin with no destination rectangle, unlike the Bitmap overload, which
        // passes an explicit pixel-sized rectangle.
        gr.DrawImage(image, 0, 0);
        return bmp;
    }

    public static Bitmap ApplyBackground(Bitmap source, Color backgroundColor)
    {
        // An empty color returns the source bitmap itself rather than a copy, so the result and
        // the argument may be the same object.
        if (backgroundColor.IsEmpty)
            return source;
        Bitmap map = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb);
        Graphics graphics = Graphics.FromImage(map);
        graphics.Clear(backgroundColor);
        graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
        return map;
    }

    /// <summary>
    /// Get raw data from specified image in pixel format defined by colorSpace.
    /// </summary>
    /// <param name="image">
    /// Source image.
    /// </param>
    /// <param name="backgroundColor">
    /// Background color for transparent images.
    /// </param>
    /// <param name="colorSpace">
    /// Specify color space of returned raw data.
    /// </param>
    /// <param name="interpolate">
    /// Interpolate value.
    /// </param>
    /// <returns>
    /// Raw data of the raster image.
    /// </returns>
    public static byte[] ToBytesFromImage(Image image, Color backgroundColor, string colorSpace, int interpolate)
    {
        // Because image is typed as Image, the Image overload of ApplyBackground is chosen, so
        // ToPixelBytes always receives a new 24bpp bitmap, even for an empty background.
        return ToPixelBytes(ApplyBackground(image, backgroundColor), backgroundColor, colorSpace, interpolate);
    }

    /// <summary>
    /// Get raw data for specified image.
    /// </summary>
    /// <param name="bitmap">
    /// Source 1 bpp image.
    /// </param>
    /// <returns>
    /// Raw data of 1bpp image.
    /// </returns>
    public static byte[] ToMonochromeBytes(Bitmap bitmap)
    {
        BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
            ImageLockMode.ReadOnly,
            PixelFormat.Format1bppIndexed);

        // Bytes per row are the width in bits rounded up to whole bytes: width 10 gives 10 / 8 =
        // 1, plus 1 for the 2 leftover pixels, so 2 bytes.
        int bytes = bitmap.Width / 8;
        if (bitmap.Width % 8 > 0)
            bytes++;

        byte[] raw = new byte[bytes * bitmap.Height];
        // Rows are copied one at a time at Stride offsets, because Stride is padded and copying in
        // one block would carry padding bytes into the packed result.
        for (int i = 0; i < bitmap.Height; i++)
        {
            Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + i * data.Stride), raw, i * bytes, bytes);
        }
        bitmap.UnlockBits(data);
        return raw;
    }

    /// <summary>
    /// Get raw data from specified image in pixel format defined by colorSpace.
    /// </summary>
    /// <param name="bitmap">
    /// Source image.
    /// </param>
    /// <param name="backgroundColor">
    /// Background color for transparent images.
    /// </param>
    /// <param name="colorSpace">
    /// Specify color space of returned raw data.
    /// </param>
    /// <param name="interpolate">
    /// Interpolate value.
    /// </param>
    /// <returns>
    /// Raw data of the raster image.
    /// </returns>
    public static byte[] ToPixelBytes(Bitmap bitmap, Color backgroundColor, string colorSpace, int interpolate)
    {
        // Values below 1 become 1, which also keeps the width % interpolate expressions below from
        // taking a remainder by zero.
        if (interpolate < 1)
            interpolate = 1;
        NormalizeColorSpace(bitmap, colorSpace);
        byte[] data;
        BitmapData bitmapData;
        // A leading '*' requests alpha blending into the color bytes. It is removed so that the
        // remaining letters map one-to-one to output bytes; an empty colorSpace throws on this
        // index.
        bool hasAlpha = colorSpace[0] == '*';
        if (hasAlpha)
            colorSpace = colorSpace.Substring(1); //Delete prex char
        var pixelFormat = bitmap.PixelFormat;
        // Sources of at most 3 bytes per pixel are locked in a format chosen from the letter
        // count: 1 letter gives 8bppIndexed, 4 give 32bppArgb, any other count gives 24bppRgb.
        // Wider sources keep their own format.
        if (Image.GetPixelFormatSize(pixelFormat) / 8 <= 3)  //Our pixel is 3 bytes or less 
        {
            if (colorSpace.Length == 1)
                pixelFormat = PixelFormat.Format8bppIndexed;
            else if (colorSpace.Length == 4)
                pixelFormat = PixelFormat.Format32bppArgb;
            else
                pixelFormat = PixelFormat.Format24bppRgb;
        }
        bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, pixelFormat);

        var width = bitmap.Width;
        var height = bitmap.Height;
        var pixelSize = Image.GetPixelFormatSize(pixelFormat) / 8;
        // The buffer holds pixelSize bytes per pixel plus width % interpolate bytes per row: width
        // 5, height 2, 3-byte pixels and interpolate 4 give 5*2*3 + 1*2 = 32 bytes.
        int index = width * height * pixelSize + width % interpolate * height;
        int dstIndex = 0;
        data = new byte[index];
        var src = bitmapData.Scan0;

        for (int y = 0; y < height; y++)
        {
            // sp walks across one row in pixelSize steps while src jumps by Stride, so padding at
            // the end of each locked row is never read.
            var sp = src;
            for (int x = 0; x < width; x++)
            {
                var pixel = new byte[pixelSize];
                Marshal.Copy(sp, pixel, 0, pixelSize);
                // Blending only happens with the '*' prefix and at least 4 bytes per pixel. Byte 3
                // is the weight: 255 keeps the first three bytes, and 0 replaces them with the
                // background's R, G and B, which default to black when the color is empty.
                if (hasAlpha && pixel.Length > 3)
                {
                    if (backgroundColor.IsEmpty)
                        backgroundColor = Color.Black;
                    double alpha = pixel[3] / 255.0;
                    pixel[0] = (byte)(alpha * pixel[0] + (1 - alpha) * backgroundColor.R);
                    pixel[1] = (byte)(alpha * pixel[1] + (1 - alpha) * backgroundColor.G);
                    pixel[2] = (byte)(alpha * pixel[2] + (1 - alpha) * backgroundColor.B);
                }
                // Each letter yields exactly one output byte, matched case-insensitively. An
                // unknown letter logs to standard error and leaves its byte at zero, while
                // dstIndex still advances.
                for (int i = 0; i < colorSpace.Length; i++, dstIndex++)
                {
                    switch (colorSpace[i])
                    {
                        // Alpha comes from byte 3 for 4-byte pixels and from the only byte of a
                        // 1-byte pixel; it is 255 for other pixel sizes.
                        case 'A':
                        case 'a':
                            if (pixel.Length > 3)
                            {
                                data[dstIndex] = pixel[3];
                            }
                            else if (pixel.Length == 1)
                            {
                                data[dstIndex] = pixel[0];
                            }
                            else
                            {
                                data[dstIndex] = 255;
                            }
                            break;
                        // R, G and B copy bytes 0, 1 and 2 of the locked pixel in the order they
                        // sit in memory.
                        case 'R':
                        case 'r':
                            data[dstIndex] = pixel[0];
                            break;
                        case 'G':
                        case 'g':
                            data[dstIndex] = pixel[1];
                            break;
                        case 'B':
                        case 'b':
                            data[dstIndex] = pixel[2];
                            break;
                        default:
                            Console.Error.WriteLine(typeof(BitmapHelper2).ToString() + StringTable5.Lookup(-844225421) +
                                                    colorSpace + StringTable5.Lookup(-844757569));
                            break;
                    }
                }
                sp = (IntPtr)((long)sp + pixelSize);
            }
            // Each row ends with width % interpolate zero bytes, matching the extra space reserved
            // in the buffer size.
            for (int i = 0; i < width % interpolate; i++)
            {
                data[dstIndex] = 0;
                dstIndex++;
            }
            src += bitmapData.Stride;
        }

        bitmap.UnlockBits(bitmapData);
        return data;
    }

    /// <summary>
    ///  If PDF color space is some default color space, then we should use it default pixel format
    /// </summary>
    private static string NormalizeColorSpace(Bitmap bitmap, string colorSpace)
    {
        // For a 3-byte source and more than 3 letters, the text is cut to its first three letters
        // when a looked-up substring starts at position 3 of its lowercase form; otherwise the
        // first letter is dropped. A 1-byte source yields a fixed looked-up value, and anything
        // else is returned unchanged.
        var bytes = Image.GetPixelFormatSize(bitmap.PixelFormat) / 8;
        if (colorSpace.Length > 3)
        {
            if (bytes == 3)
            {
                if (colorSpace.ToLower().IndexOf(StringTable5.Lookup(-844883722)) == 3)
                    return colorSpace.Substring(0, 3);
                return colorSpace.Substring(1);
            }
        }
        if (bytes == 1)
            return StringTable5.Lookup(-844735328);
        return colorSpace;
    }

    internal static byte[] AlignScanlines(byte[] imageData, int width, int height, int bpp)
    {
        // Packed row size is width*bpp/8, and for depths below 8 one byte is added whenever width
        // % 8 is nonzero: width 10 at 1bpp gives 1 + 1 = 2 bytes. The input must hold exactly
        // height such rows, or an ArgumentException is thrown.
        var fullWidth = (width * bpp) / 8;
        if (bpp < 8)
        {
            if (width % 8 > 0) fullWidth++;
        }
        if (imageData.Length != fullWidth * height)
            throw new ArgumentException(StringTable5.Lookup(-844225527));
        int sourceIndex;
        // Rows are widened to the next multiple of 4 bytes: 2 bytes become 4, and a 5-pixel 24bpp
        // row of 15 bytes becomes 16.
        int padded = fullWidth;
        while (padded % 4 != 0) padded++;
        byte[] res = new byte[padded * height];
        // At 24bpp each 3-byte pixel is written back with its first and third bytes exchanged.
        // sourceIndex is the write position in res, and the loop at each row end only skips the
        // padding bytes, leaving them zero.
        if (bpp == 24)
        {
            var rowBytes = new byte[width * 3];

            sourceIndex = 0;
            for (var row = 0; row < height; row++)
            {
                System.Array.Copy(imageData, row * fullWidth, rowBytes, 0, fullWidth);
                var ptr = 0;
                for (var col = 0; col < width; col++)
                {
                    var r = rowBytes[ptr++];
                    var g = rowBytes[ptr++];
                    var b = rowBytes[ptr++];
                    //flipped r and b
                    res[sourceIndex + 2] = r;
                    res[sourceIndex + 1] = g;
                    res[sourceIndex] = b;
                    sourceIndex += 3;
                }
                for (var i = 0; i < padded - fullWidth; i++)
                {
                    sourceIndex++;
                }
            }
        }
        else
        {
            // Other depths copy each packed row unchanged to the start of its padded row.
            for (var i = 0; i < height; i++)
            {
                System.Array.Copy(imageData, i * fullWidth, res, i * padded, fullWidth);
            }
        }
        return res;
    }

    internal static byte[] StripScanlinePadding(byte[] imageData, int width, int height, int bpp)
    {
        // Uses the same row and padding sizes as AlignScanlines and expects exactly padded*height
        // bytes, then keeps the first fullWidth bytes of each row.
        var fullWidth = (width * bpp) / 8;
        if (bpp < 8)
        {
            if (width % 8 > 0) fullWidth++;
        }
        int padded = fullWidth;
        while (padded % 4 != 0)
            padded++;
        if (imageData.Length != padded * height)
            throw new ArgumentException(StringTable5.Lookup(-844225323));

        byte[] res = new byte[fullWidth * height];
        for (var i = 0; i < height; i++)
        {
            System.Array.Copy(imageData, (i * padded), res, (i * fullWidth), fullWidth);
        }
        return res;
    }
}
