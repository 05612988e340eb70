using System.IO;
using System;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Represents PDF image.
    /// </summary>
    public sealed partial class PdfImage : IDisposable
    {
        private System.IO.Stream bitmapStream;

        /// <summary>
        /// Creates a new instance of <see cref="PdfImage" />.
        /// </summary>
        /// <param name="imageStream">Stream with bitmap data.</param>
        public PdfImage(System.IO.Stream imageStream)
        {
            // The image is decoded from the stream when this instance is constructed.
            SetImage(System.Drawing.Image.FromStream(imageStream));
        }

        /// <summary>
        /// Creates a new instance of <see cref="PdfImage" />.
        /// </summary>
        /// <param name="filename">File name.</param>
        public PdfImage(string filename)
        {
            SetImage(System.Drawing.Image.FromFile(filename));
        }

        /// <summary>
        /// This instance takes ownership of the given image, and Dispose releases it.
        /// </summary>
        internal PdfImage(System.Drawing.Image image)
        {
            SetImage(image);
        }

        /// <summary>
        /// Gets the System.Drawing.Image.
        /// </summary>
        internal System.Drawing.Image GetImage()
        {
            return hffc;
        }

        /// <summary>
        /// Sets the System.Drawing.Image.
        /// </summary>
        internal void SetImage(System.Drawing.Image image)
        {
            hffc = image;
        }

        /// <summary>
        /// Gets the System.Drawing.Bitmap.
        /// </summary>
        internal System.Drawing.Bitmap GetBitmap()
        {
            // Returns null when the held image is not a Bitmap, such as a metafile.
            return this.hffc as System.Drawing.Bitmap;
        }

        /// <summary>
        /// Gets read-only stream with image.
        /// </summary>
        public System.IO.Stream BitmapStream
        {
            get
            {
                if (bitmapStream == null)
                {
                    bitmapStream = new System.IO.MemoryStream();
                    // Built on first read and cached, so a later SetImage does not change the PNG
                    // data already handed out.
                    GetImage().Save(bitmapStream, System.Drawing.Imaging.ImageFormat.Png);
                    bitmapStream.Position = 0;
                }
                return bitmapStream;
            }
        }

        /// <summary>
        /// Only the image is disposed here; a PNG stream already built stays with this instance.
        /// </summary>
        public void Dispose()
        {
            this.GetImage().Dispose();
        }
    }
}
