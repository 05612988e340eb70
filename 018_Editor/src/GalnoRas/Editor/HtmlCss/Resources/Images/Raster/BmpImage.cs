using System;
using System.Drawing;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Raster
{
    /// <summary>
    /// Represents Bitmap image.
    /// </summary>
    public sealed class BmpImage : RasterImageResourceBase
    {
        #region Constructors

        /// <summary>
        /// Initializes new instance from base64 content. Its content will be loaded
        /// into the <see cref="RasterImageResourceBase.BinaryContent"/> after construction.
        /// </summary>
        /// <param name="name">Name without extension for the resource. You can access both by <see cref="RasterImageResourceBase.Name"/></param>
        /// <param name="contentInBase64">Base64 content. You can access Base64 content by<see cref="RasterImageResourceBase.Base64Content"/></param>
        /// <remarks>This calls the <see cref="RasterImageResourceBase()">default constructor</see>
        /// first before performing own logic.</remarks>
        public BmpImage(string name, string contentInBase64)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");

            _binaryContent = new MemoryStream();
            // The constructor created this stream, so the instance owns it. The stream constructor
            // sets this flag to false instead.
            _isOwnStream = true;

            // The decoded bytes are read from the start of the stream by the peek below.
            Base64Images.WriteBase64(contentInBase64, _binaryContent, true);

            // Twenty-six bytes covers the "BM" signature plus the 32-bit width at offset 18 and
            // the height at offset 22.
            PeekableReader rbr = new PeekableReader(_binaryContent, 26);
            byte[] headerBytes = rbr.PeekPrefix(26);

            if (!AssertImageValidity(headerBytes))
            {
                // The stream was created here, so it is released before the failure is reported.
                _binaryContent.Dispose();
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            _linearDimensions = GetDimensions(headerBytes);
            _name = Path.GetFileNameWithoutExtension(name);
            _base64TextContent = contentInBase64;
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }

        /// <summary>
        /// Initializes a new instance with name and binary content, base64
        /// will be generated when needed the first time to increase performance.
        /// </summary>
        public BmpImage(string name, Stream binaryContent)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            // The caller's position is remembered and restored after the peek, so the image starts
            // wherever the stream was when it was passed in.
            _streamOrigPosition = binaryContent.Position;
            PeekableReader rbr = new PeekableReader(binaryContent, 26);
            byte[] headerBytes = rbr.PeekPrefix(26);
            binaryContent.Position = _streamOrigPosition;

            if (!AssertImageValidity(headerBytes))
            {
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            _linearDimensions = GetDimensions(headerBytes);
            _name = Path.GetFileNameWithoutExtension(name);
            _binaryContent = binaryContent;
            _isOwnStream = false;
        }

        #endregion

        #region Static members

        public static bool IsValid(Stream binaryContent)
        {
            StreamValidator.ValidateReadable(binaryContent, true);
            
            long originalPosition = binaryContent.Position;
            // Fewer than 26 bytes left gives false rather than an index error in the signature and
            // size reads.
            if (binaryContent.Length - originalPosition < 26) return false;
            PeekableReader rbr = new PeekableReader(binaryContent, 26);
            byte[] headerBytes = rbr.PeekPrefix(26);
            binaryContent.Position = originalPosition;

            return AssertImageValidity(headerBytes);
        }

        public static bool IsValid(string contentInBase64)
        {
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");

            // The whole string is decoded, but only the first two bytes are tested. A decode
            // shorter than two bytes gives false.
            byte[] headerBytes = Convert.FromBase64String(contentInBase64);
            if (headerBytes.Length < 2) return false;

            return AssertImageValidity(headerBytes);
        }

        private static readonly ImageType _imageType = ImageType.Bmp;

        #endregion

        #region Private methods

        private static bool AssertImageValidity(byte[] firstBytes)
        {
            // BMP files start with the ASCII bytes 'B' 'M'.
            return firstBytes[0] == 0x42 && firstBytes[1] == 0x4D;
        }

        private static Dimensions GetDimensions(byte[] firstBytes)
        {
            const int offsetWidth = 18;
            const int offsetHeight = 22;
            // The header fields are little-endian Int32 values. The cast to ushort keeps only the
            // low 16 bits, so a negative height (top-down bitmap) of -100 becomes 65436.
            int width = BitConverter.ToInt32(firstBytes, offsetWidth);
            int height = BitConverter.ToInt32(firstBytes, offsetHeight);
            return new Dimensions((ushort) width, (ushort) height);
        }

        #endregion

        #region ImageResourceBase members

        public override ImageType Type { get { return _imageType; } }
        #endregion

        public BmpImage ReduceToNewHeight(ushort targetHeightInPixels)
        {
            return (BmpImage) base.ReduceToNewHeight(targetHeightInPixels);
        }
    }
}
