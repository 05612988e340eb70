/*
 * Builds new bitmaps from a source bitmap and an integer array holding one signed difference per
 * colour byte, laid out in rows of Stride entries. GetDestinationImage adds each difference to the
 * matching source byte and clamps the sum to 0–255, which reconstructs the compared image.
 * DifferenceToImage instead paints every changed pixel in one colour and every unchanged pixel in
 * another. Both methods walk pixels as three-byte groups in the 24-bit Blue, Green, Red order.
 * Dispose releases the source bitmap, so each instance owns the bitmap it was given.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DraneZo.Comparison
{
    public sealed class ImagesDifference : IDisposable
    {
        bool disposed;
        private readonly Bitmap sourceImage;
        /// <summary>
        /// One entry per byte of a 24-bit buffer, indexed as row * stride + column * 3 + channel.
        /// The entries are signed so that a channel can be darkened as well as brightened.
        /// </summary>
        private readonly int[] difference;
        private readonly int stride;
        private readonly int height;

        /// <summary>
        /// The bitmap passed in is disposed by this instance's Dispose, so the caller should not
        /// keep using it after disposing this object.
        /// </summary>
        internal ImagesDifference(Bitmap sourceImage, int[] difference, int stide, int height)
        {
            this.sourceImage = sourceImage;
            this.difference = difference;
            this.stride = stide;
            this.height = height;
        }

        /// <summary>
        /// Image from first document
        /// </summary>
        public Bitmap SourceImage
        {
            get { return sourceImage; }
        }

        /// <summary>
        /// Differences between 2 given images
        /// </summary>
        public int[] Difference
        {
            get { return difference; }
        }

        public int Stride
        {
            get { return stride; }
        }

        public int Height
        {
            get { return height; }
        }

        /// <summary>
        /// Get new Bitmap = SourceImage + Difference
        /// </summary>
        /// <returns></returns>
        public Bitmap GetDestinationImage()
        {
            var sourceImage = this.SourceImage;
            var targetImage = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);
            var reportImageData = targetImage.LockBits(new Rectangle(0, 0, targetImage.Width, targetImage.Height),
                                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            var reportImageStride = reportImageData.Stride;

            // Output bytes are built in managed memory first and copied into the locked target in
            // a single step after the loop.
            var reportImageBytes = new byte[reportImageStride * reportImageData.Height];

            var sourceImageData = sourceImage.LockBits(new Rectangle(0, 0, sourceImage.Width, sourceImage.Height),
                                                       ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            var sourceImageLength = sourceImageData.Stride * sourceImageData.Height;
            byte[] sourceImageBytes = new byte[sourceImageLength];

            // Copies the locked source pixels into managed memory so they can be read by index
            // together with the difference array.
            Marshal.Copy(sourceImageData.Scan0, sourceImageBytes, 0, sourceImageLength);

            int b;

            var sourceImageRowCount = sourceImageData.Height;
            var sourceImageColumnCount = sourceImageData.Width;
            var sourceImageStride = sourceImageData.Stride;

            var diff = this.Difference;

            for (var r = 0; r < sourceImageRowCount; r++)
            {
                var sourceRowIndex = r * sourceImageStride;

                for (var c = 0; c < sourceImageColumnCount; c++)
                {
                    // The same index b addresses the source bytes, the difference array and the
                    // output bytes, so all three must share the source's stride layout.
                    b = sourceRowIndex + (c * 3);

                    // Clamping handles overflow in both directions: a source byte of 250 plus a
                    // difference of 20 gives 270 and is stored as 255, while 10 plus -30 gives -20
                    // and is stored as 0.
                    reportImageBytes[b] = (byte)RestrictValue(sourceImageBytes[b] + diff[b], 0, 255);
                    reportImageBytes[b + 1] = (byte)RestrictValue(sourceImageBytes[b + 1] + diff[b + 1], 0, 255);
                    reportImageBytes[b + 2] = (byte)RestrictValue(sourceImageBytes[b + 2] + diff[b + 2], 0, 255);
                }
            }

            Marshal.Copy(reportImageBytes, 0, reportImageData.Scan0, reportImageBytes.Length);

            // Both locks must be released before the new bitmap is returned, because a locked
            // bitmap cannot be drawn or saved.
            sourceImage.UnlockBits(sourceImageData);
            targetImage.UnlockBits(reportImageData);

            return targetImage;
        }

        /// <summary>
        /// Produces a two-colour change mask the size of the source image: color marks changed
        /// pixels and backgroundColor marks unchanged ones.
        /// </summary>
        public Bitmap DifferenceToImage(Color color, Color backgroundColor)
        {
            var sourceImage = this.SourceImage;
            var image = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format24bppRgb);

            var imageData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height),
                                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            var reportImageBytes = new byte[imageData.Stride * imageData.Height];
            var imageRowCount = imageData.Height;
            var imageColumnCount = imageData.Width;
            var imageStride = imageData.Stride;

            var diff = this.Difference;
            int imgRowIndex;
            int i;

            var insertedColor = color.ToRgb();
            var noChangesColor = backgroundColor.ToRgb();

            for (var r = 0; r < imageRowCount; r++)
            {
                imgRowIndex = r * imageStride;

                for (var c = 0; c < imageColumnCount; c++)
                {
                    i = imgRowIndex + (c * 3);

                    // A pixel counts as changed when any of its three channel differences is
                    // nonzero, so a change in a single channel is enough to mark it.
                    if (diff[i] != 0 || diff[i + 1] != 0 || diff[i + 2] != 0)
                    {
                        // The bytes are written in B, G, R order to match the 24bpp memory layout.
                        reportImageBytes[i] = insertedColor.B;
                        reportImageBytes[i + 1] = insertedColor.G;
                        reportImageBytes[i + 2] = insertedColor.R;
                    }
                    else
                    {
                        reportImageBytes[i] = noChangesColor.B;
                        reportImageBytes[i + 1] = noChangesColor.G;
                        reportImageBytes[i + 2] = noChangesColor.R;
                    }
                }
            }

            Marshal.Copy(reportImageBytes, 0, imageData.Scan0, reportImageBytes.Length);

            image.UnlockBits(imageData);

            return image;
        }

        /// <summary>
        /// Returns min for values below the range, max for values above it, and the value itself
        /// otherwise. For example, (300, 0, 255) returns 255.
        /// </summary>
        static int RestrictValue(int original, int min, int max)
        {
            int result = original;
            if (result < min)
            {
                return min;
            }

            return original > max ? max : original;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        void Dispose(bool disposing)
        {
            // The disposed flag turns repeated Dispose calls into no-ops, so the bitmap is
            // disposed at most once.
            if (!disposed)
            {
                if (disposing && SourceImage != null)
                {
                    SourceImage.Dispose();
                }

                disposed = true;
            }
        }
    }
}
