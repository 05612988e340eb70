using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Represents the drawing or PDF image that has been processed by PDF library.
    /// </summary>
    public sealed partial class PdfImage : IDisposable
    {
        /// <summary>
        /// PNG encoding of the image, created on first access to BitmapStream.
        /// </summary>
        private Stream _bitmapStream;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Drawing.PdfImage" /> class from the specified stream. 
        /// </summary>
        /// <param name="imageStream"> The stream that contain the image.</param>
        public PdfImage(Stream imageStream)
        {
            // System.Drawing requires the source stream to stay open for as long as the image is
            // used.
            SetImage(System.Drawing.Image.FromStream(imageStream));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DraneZo.Drawing.PdfImage" /> class from the specified image file. 
        /// </summary>
        /// <param name="filename"> The path that contain the image.</param>
        public PdfImage(string filename)
        {
            // System.Drawing keeps the file locked until the image is disposed.
            SetImage(System.Drawing.Image.FromFile(filename));
        }

        internal PdfImage(System.Drawing.Image img)
        {
            SetImage(img);
        }

        internal System.Drawing.Image GetImage()
        {
            return _image;
        }

        internal void SetImage(System.Drawing.Image val)
        {
            _image = val;
        }

        internal System.Drawing.Bitmap GetBitmap()
        {
            // Returns null when the wrapped image is not a Bitmap.
            return _image as System.Drawing.Bitmap;
        }

        /// <summary>
        /// Provides <see cref="System.IO.Stream"/> with the image bitmap ready for saving with any available <see cref="System.Drawing.Imaging.ImageFormat"/>.
        /// To save the <see cref="System.IO.Stream"/> into file use
        /// <code>
        ///     SaveDrawing(this.BitmapStream, ...);
        /// </code>
        /// </summary>
        /// <example>
        /// <code><vbtag>[C#]</vbtag>
		/// using (var image = new PdfImage("image.jpg"))
		/// {
		///   using (var fileStream = new FileStream(@"resultant_file.png", FileMode.Create, FileAccess.Write))
		///   {
		///     image.BitmapStream.CopyTo(fileStream);
		///   }
		/// }</code>
		/// </example>
		/// <seealso cref="System.Drawing.Imaging.ImageFormat"/>
        public Stream BitmapStream
        {
            get
            {
                // Encoded once. Later changes to the image are not reflected, and every caller
                // gets the same stream, whose Position is reset only here.
                if (_bitmapStream == null)
                {
                    _bitmapStream = new MemoryStream();
                    GetImage().Save(_bitmapStream, System.Drawing.Imaging.ImageFormat.Png);
                    _bitmapStream.Position = 0;
                }
                return _bitmapStream;
            }
        }

        /// <summary>
        /// Releases the resources used by the PdfImage
        /// </summary>
        public void Dispose()
        {
            // Only the wrapped image is released. A BitmapStream already returned still holds its
            // encoded bytes.
            GetImage().Dispose();
        }
    }
}
