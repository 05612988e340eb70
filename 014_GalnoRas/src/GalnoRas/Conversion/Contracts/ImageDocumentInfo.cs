using SelneNo;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents Image file information
    /// </summary>
    public class ImageDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Bits per pixels
        /// </summary>
        private int _bitsPerPixel;
        /// <summary>
        /// Image height
        /// </summary>
        private int _height;
        /// <summary>
        /// Image width
        /// </summary>
        private int _width;

        /// <summary>
        /// Initializes a new instance of the ImageDocumentInfo class
        /// </summary>
        internal ImageDocumentInfo(Image image, FileType format, long size)
            : base(format, size)
        {
            // Width and height are always read, for every image format.
            Width = image.Width;
            Height = image.Height;

            // For these formats bits per pixel is not read and BitsPerPixel stays 0.
            if(image.FileFormat != FileFormat.Cdr
                && image.FileFormat != FileFormat.Emf
                && image.FileFormat != FileFormat.Wmf
                && image.FileFormat != FileFormat.Cmx
                && image.FileFormat != FileFormat.Odg
                && image.FileFormat != FileFormat.Otg
                && image.FileFormat != FileFormat.Svg
                && image.FileFormat != FileFormat.Eps)
            {
                BitsPerPixel = image.BitsPerPixel;
            }            
        }

        /// <summary>
        /// Gets bits per pixels
        /// </summary>
        public int BitsPerPixel
        {
            get => _bitsPerPixel;
            private set => _bitsPerPixel = value;
        }

        /// <summary>
        /// Gets image height
        /// </summary>
        public int Height
        {
            get => _height;
            private set => _height = value;
        }

        /// <summary>
        /// Gets image width
        /// </summary>
        public int Width
        {
            get => _width;
            private set => _width = value;
        }
    }
}
