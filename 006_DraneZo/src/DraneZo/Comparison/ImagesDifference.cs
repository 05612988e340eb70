using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Represents Images Difference
    /// </summary>
    public sealed class ImagesDifference : IDisposable
    {
        /// <summary>
        /// True if object was disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Image of page
        /// </summary>
        private readonly Bitmap _sourceImage;
        /// <summary>
        /// The differnce between images, int array represents bytes from image, 
        /// order: [i] - blue, [i + 1] - green, [i + 2] - red, i += 3
        /// </summary>
        private readonly int[] _difference;

        /// <summary>
        /// The number of bytes in one string of image
        /// </summary>
        private readonly int _stride;

        /// <summary>
        /// Height of image
        /// </summary>
        private readonly int _heigth;

        /// <summary>
        /// Represents <see cref="ImagesDifference"/>
        /// </summary>
        /// <param name="sourceImage">Image of page</param>
        /// <param name="difference">The differnce between images, int array represents bytes from image, </param>
        /// <param name="stride">The number of bytes in one string of image</param>
        /// <param name="heigth">Height of image</param>
        internal ImagesDifference(Bitmap sourceImage, int[] difference, int stride, int heigth)
        {
            // The instance takes ownership of sourceImage: Dispose disposes it, so the caller must
            // not dispose it or use it afterwards. The difference array must hold at least stride
            // * heigth entries, laid out like a 24bpp bitmap of the source size.
            _sourceImage = sourceImage;
            _difference = difference;
            _stride = stride;
            _heigth = heigth;
        }

        /// <summary>
        /// Image of origin page
        /// </summary>
        public Bitmap SourceImage => _sourceImage;

        /// <summary>
        /// The differnce between images, int array represents bytes from image, 
        /// order: [i] - blue, [i + 1] - green, [i + 2] - red, i += 3
        /// </summary>
        public int[] Difference => _difference;

        /// <summary>
        /// The number of bytes in one string of image
        /// </summary>
        public int Stride => _stride;
        
        /// <summary>
        /// Gets the height.
        /// </summary>
        public int Height => _heigth;

        /// <summary>
        /// Gets destination image. Destination image is result of summation source image with difference
        /// </summary>
        /// <returns></returns>
        public Bitmap GetDestinationImage()
        {
            var sourceImage = SourceImage;
            var bitmap = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);
            BitmapData bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            // Indices below are computed with the source stride but written into this buffer. That
            // works because both bitmaps are 24bpp with the same width, so their strides are
            // equal.
            byte[] values = new byte[bmpData.Stride * bmpData.Height];

            // The source is locked as 24bpp whatever its own format, so its bytes come out as
            // blue, green, red triples with rows padded to the stride. This is the same layout the
            // difference array uses.
            var bmpSource = sourceImage.LockBits(new Rectangle(0, 0, sourceImage.Width, sourceImage.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            
            int bytes2 = bmpSource.Stride * bmpSource.Height;
            var sourceImageValues = new byte[bytes2];
            Marshal.Copy(bmpSource.Scan0, sourceImageValues, 0, bytes2);
            int width = bmpSource.Width;
            int height = bmpSource.Height;
            int stride = bmpSource.Stride;

            var differnceValues = Difference;
            // Only width * 3 bytes of each row are visited. The row padding up to the stride stays
            // zero in the output.
            for (int row = 0; row < height; row++)
            {
                var rowIndex = row * stride;
                for (int col = 0; col < width; col++)
                {
                    // For example, width 10 gives 30 bytes per row, padded to a stride of 32. The
                    // pixel at row 2, col 5 then starts at 2 * 32 + 5 * 3 = 79.
                    var i = rowIndex + col * 3;
                    // The difference may be negative or large, so the sum can leave the byte
                    // range: 250 + 10 = 260 becomes 255, and 5 - 20 = -15 becomes 0.
                    values[i] = (byte)Clamp(sourceImageValues[i] + differnceValues[i], 0, 255);
                    values[i + 1] = (byte)Clamp(sourceImageValues[i + 1] + differnceValues[i + 1], 0, 255);
                    values[i + 2] = (byte)Clamp(sourceImageValues[i + 2] + differnceValues[i + 2], 0, 255);
                }
            }

            Marshal.Copy(values, 0, bmpData.Scan0, values.Length);
            // The source must be unlocked before returning, or later LockBits calls on SourceImage
            // would fail while it is still locked.
            sourceImage.UnlockBits(bmpSource);
            bitmap.UnlockBits(bmpData);

            return bitmap;
        }

        /// <summary>
        /// Converts difference to image
        /// </summary>
        /// <param name="color">Draw color for difference</param>
        /// <param name="backgroundColor">Background color</param>
        /// <returns>Image that represents where difference</returns>
        public Bitmap DifferenceToImage(Color color, Color backgroundColor)
        {
            var sourceImage = SourceImage;
            var bitmap = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            byte[] values = new byte[bitmapData.Stride * bitmapData.Height];

            // The difference array is read with this bitmap's stride, so it must have been built
            // for a 24bpp image of the source's size.
            int width = bitmapData.Width;
            int height = bitmapData.Height;
            int stride = bitmapData.Stride;
            var differnceValues = Difference;

            int rowIndex;
            var rgbColor = color.ToRgb();
            var rgbBackgroundColor = backgroundColor.ToRgb();

            for (int row = 0; row < height; row++)
            {
                rowIndex = row * stride;
                for (int col = 0; col < width; col++)
                {
                    var i = rowIndex + col * 3;
                    // A pixel counts as changed when any channel differs, whatever the sign.
                    if (differnceValues[i] != 0 || differnceValues[i + 1] != 0 || differnceValues[i + 2] != 0)
                    {
                        values[i] = rgbColor.B;
                        values[i + 1] = rgbColor.G;
                        values[i + 2] = rgbColor.R;
                    }
                    else
                    {
                        values[i] = rgbBackgroundColor.B;
                        values[i + 1] = rgbBackgroundColor.G;
                        values[i + 2] = rgbBackgroundColor.R;
                    }
                }
            }

            Marshal.Copy(values, 0, bitmapData.Scan0, values.Length);
            bitmap.UnlockBits(bitmapData);
            
            return bitmap;
        }

        /// <summary>
        /// Clamps the specified value.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <returns></returns>
        private static int Clamp(int a, int min, int max)
        {
            // Expects min <= max; the callers here always pass 0 and 255.
            var value = a;
            if (value < min)
            {
                return min;
            }

            if (a > max)
            {
                return max;
            }

            return a;
        }

        /// <summary>
        /// Dispose instance
        /// </summary>
        public void Dispose()
        {
            // This is the only call, so disposing is always true and the source bitmap is always
            // released. Bitmaps returned by GetDestinationImage and DifferenceToImage are separate
            // and stay the caller's to dispose.
            Dispose(true);
        }

        /// <summary>
        /// Dispose instance
        /// </summary>
        /// <param name="disposing">
        /// If true that dispose method was called manually, if false 
        /// that Dispose was called in finalizer
        /// </param>
        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (_disposed)
            {
                return;
            }

            if (disposing && SourceImage != null)
            {
                // dispose managed state (managed objects)
                SourceImage.Dispose();
            }

            _disposed = true;
        }
    }
}
