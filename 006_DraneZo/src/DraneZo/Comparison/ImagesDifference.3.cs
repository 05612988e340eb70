using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using DraneZo.Drawing;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Represents the pixel-wise difference between two PDF page images.
    /// Provides a <see cref="PdfImage"/> for visual inspection and raw difference
    /// data for programmatic analysis.
    /// </summary>
    public sealed class ImagesDifference : IDisposable
    {
        /// <summary>
        /// Indicates whether the object has been disposed.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The source image the difference values are applied to.
        /// </summary>
        private readonly PdfImage _sourceImage;

        /// <summary>
        /// Array storing the pixel difference values between two images.
        /// Each element represents the comparison result for a corresponding pixel channel.
        /// </summary>
        private readonly int[] _difference;

        /// <summary>
        /// The stride (number of bytes per row) of the image data buffer.
        /// </summary>
        private readonly int _stride;

        /// <summary>
        /// The height of the image in pixels.
        /// </summary>
        private readonly int _height;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImagesDifference"/> class
        /// with transferred ownership of the image and difference data.
        /// </summary>
        internal ImagesDifference(Bitmap sourceImage, int[] difference, int stride, int height)
        {
            // The difference array is stored by reference, not copied. Later writes to it,
            // including writes through Difference, change what both image methods produce.
            _sourceImage = new PdfImage(sourceImage);
            _difference = difference;
            _stride = stride;
            _height = height;
        }

        /// <summary>
        /// Gets the source <see cref="PdfImage"/>.
        /// It is disposed together with this object.
        /// </summary>
        public PdfImage SourceImage
        {
            get { return _sourceImage; }
        }

        /// <summary>
        /// Gets the raw pixel difference data.
        /// Each element represents the difference value for the corresponding pixel channel.
        /// </summary>
        public int[] Difference
        {
            // Returns the stored array itself rather than a copy.
            get { return _difference; }
        }

        /// <summary>
        /// Gets the stride (number of bytes per row) of the difference data buffer.
        /// </summary>
        public int Stride
        {
            get { return _stride; }
        }

        /// <summary>
        /// Gets the height of the image in pixels.
        /// </summary>
        public int Height
        {
            get { return _height; }
        }

        /// <summary>
        /// Creates a <see cref="PdfImage"/> representing the destination image.
        /// </summary>
        public PdfImage GetDestinationImage()
        {
            // Adds each signed difference to the matching source byte and clamps the sum to
            // 0..255. For example, 250 + 20 gives 255 and 10 + (-30) gives 0. Difference is
            // indexed with the stride of the source locked as 24bpp, so it must use that layout
            // and hold at least stride * height values.
            int address;
            BitmapData bitmapData;

            Bitmap sourceBitmap = SourceImage.GetBitmap();
            Bitmap destinationBitmap = new Bitmap(sourceBitmap.Width, sourceBitmap.Height, PixelFormat.Format24bppRgb);

            BitmapData destinationData = destinationBitmap.LockBits(
                new System.Drawing.Rectangle(0, 0, destinationBitmap.Width, destinationBitmap.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format24bppRgb);

            // A new array starts at zero, and the loops write only the width * 3 pixel bytes of
            // each row. Row padding is therefore written out as zero. For example, width 5 gives
            // 15 pixel bytes in a 16-byte stride.
            byte[] destinationBytes = new byte[destinationData.Stride * destinationData.Height];

            bitmapData = sourceBitmap.LockBits(
                new System.Drawing.Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format24bppRgb);

            int numBytes = bitmapData.Stride * bitmapData.Height;
            var sourceBytes = new byte[numBytes];
            Marshal.Copy(bitmapData.Scan0, sourceBytes, 0, numBytes);

            int width = bitmapData.Width;
            int height = bitmapData.Height;
            int stride = bitmapData.Stride;

            var currentDifference = Difference;

            for (int row = 0; row < height; row++)
            {
                int rowOffset = row * stride;

                for (int column = 0; column < width; column++)
                {
                    // Each pixel takes three bytes in 24bpp layout. Each channel is adjusted on
                    // its own, so channel order does not matter here.
                    address = rowOffset + column * 3;

                    destinationBytes[address] =
                        (byte)Clamp((int)sourceBytes[address] + currentDifference[address], 0, 255);
                    destinationBytes[address + 1] =
                        (byte)Clamp((int)sourceBytes[address + 1] + currentDifference[address + 1], 0, 255);
                    destinationBytes[address + 2] =
                        (byte)Clamp((int)sourceBytes[address + 2] + currentDifference[address + 2], 0, 255);
                }
            }

            // Copy back before UnlockBits, because Scan0 is only valid while the bits are locked.
            Marshal.Copy(destinationBytes, 0, destinationData.Scan0, destinationBytes.Length);

            sourceBitmap.UnlockBits(bitmapData);
            destinationBitmap.UnlockBits(destinationData);

            return new PdfImage(destinationBitmap);
        }

        /// <summary>
        /// Creates an image highlighting only the differing pixels.
        /// Identical pixels are drawn with <paramref name="backgroundColor"/>,
        /// while modified pixels are drawn with <paramref name="color"/>.
        /// </summary>
        /// <param name="color">
        /// The color used to highlight modified pixels.
        /// </param>
        /// <param name="backgroundColor">
        /// The color used to highlight pixels that are identical in both images.
        /// </param>
        /// <returns>
        /// A <see cref="PdfImage"/> representing the visual difference overlay.
        /// </returns>
        public PdfImage DifferenceToImage(Color color, Color backgroundColor)
        {
            // Only the source size is used here. Source pixel values are never read; only the
            // difference values decide each pixel.
            int address;
            BitmapData bitmapData;
            Bitmap image;
            int width, height;
            int stride;
            int[] currentDifference;
            byte[] pixels;
            byte red, green, blue;

            Bitmap sourceImage = SourceImage.GetBitmap();
            image = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);

            bitmapData = image.LockBits(
                new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format24bppRgb);

            pixels = new byte[bitmapData.Stride * bitmapData.Height];

            width = bitmapData.Width;
            height = bitmapData.Height;
            stride = bitmapData.Stride;

            currentDifference = Difference;

            int rowOffset;

            var diffColor = color.ToRgb();
            var backgroundColor1 = backgroundColor.ToRgb();

            for (int row = 0; row < height; row++)
            {
                rowOffset = row * stride;

                for (int column = 0; column < width; column++)
                {
                    address = rowOffset + column * 3;

                    // A pixel counts as changed when any one of its three channel differences is
                    // nonzero. For example, (0, 0, 1) is drawn in color.
                    if (currentDifference[address] != 0 ||
                        currentDifference[address + 1] != 0 ||
                        currentDifference[address + 2] != 0)
                    {
                        red = diffColor.G;
                        green = diffColor.B;
                        blue = diffColor.R;
                    }
                    else
                    {
                        red = backgroundColor1.G;
                        green = backgroundColor1.B;
                        blue = backgroundColor1.R;
                    }

                    pixels[address] = green;
                    pixels[address + 1] = red;
                    pixels[address + 2] = blue;
                }
            }

            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            image.UnlockBits(bitmapData);

            return new PdfImage(image);
        }

        /// <summary>
        /// Keeps the sum of a byte and a signed difference within byte range before the cast. An
        /// unclamped cast would wrap, for example 270 to 14.
        /// </summary>
        private static int Clamp(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls return here, so SourceImage is disposed at most once. This class only
            // calls Dispose(bool) with true.
            if (_disposed)
            {
                return;
            }

            if (disposing && SourceImage != null)
            {
                SourceImage.Dispose();
            }

            _disposed = true;
        }
    }
}
