/*
 * Records the width, height and bits per pixel of an Aspose.PSD image. The values are copied once
 * at construction, and the image is not kept.
 */
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    public class PsdDocumentInfo : DocumentInfo
    {
        private int _bitsPerPixel;

        private int _height;

        private int _width;

        /// <summary>
        /// Only these three values are read from the image; PagesCount is not set here.
        /// </summary>
        internal PsdDocumentInfo(Aspose.PSD.Image image, FileType fileType, long fileSize) : base(fileType, fileSize)
        {
            Width = image.Width;
            Height = image.Height;
            BitsPerPixel = image.BitsPerPixel;
        }

        public int BitsPerPixel
        {
            get
            {
                return _bitsPerPixel;
            }

            private set
            {
                _bitsPerPixel = value;
            }
        }

        public int Height
        {
            get
            {
                return _height;
            }

            private set
            {
                _height = value;
            }
        }

        public int Width
        {
            get
            {
                return _width;
            }

            private set
            {
                _width = value;
            }
        }
    }
}
