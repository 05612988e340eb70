using GalnoRas.Editor.HtmlCss.Exceptions;
using System;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Raster
{
    /// <summary>
    /// Represents a PNG image.
    /// </summary>
    public sealed class PngImage : RasterImageResourceBase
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
        public PngImage(string name, string contentInBase64)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");

            _binaryContent = new MemoryStream();
            _isOwnStream = true;

            Base64Images.WriteBase64(contentInBase64, _binaryContent, true);

            // Twenty-four bytes covers the 8-byte signature plus the IHDR width at offset 16 and
            // the height at offset 20.
            PeekableReader rbr = new PeekableReader(_binaryContent, 24);
            byte[] headerBytes = rbr.PeekPrefix(24);

            if (!AssertImageValidity(headerBytes))
            {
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
        public PngImage(string name, Stream binaryContent)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            _streamOrigPosition = binaryContent.Position;
            _isOwnStream = false;

            PeekableReader rbr = new PeekableReader(binaryContent, 24);
            byte[] headerBytes = rbr.PeekPrefix(24);
            binaryContent.Position = _streamOrigPosition;

            if (!AssertImageValidity(headerBytes))
            {
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            _linearDimensions = GetDimensions(headerBytes);
            _name = Path.GetFileNameWithoutExtension(name);
            _binaryContent = binaryContent;
        }

        #endregion

        #region Class members

        public static bool IsValid(Stream binaryContent)
        {
            StreamValidator.ValidateReadable(binaryContent, true);

            long originalPosition = binaryContent.Position;
            // Fewer than 24 bytes cannot hold the signature and IHDR sizes, so the method returns
            // false.
            if (binaryContent.Length - originalPosition < 24) return false; // image smaller than 1x1 cannot be
            PeekableReader rbr = new PeekableReader(binaryContent, 24);
            byte[] headerBytes = rbr.PeekPrefix(24);
            binaryContent.Position = originalPosition;

            return AssertImageValidity(headerBytes);
        }

        public static bool IsValid(string contentInBase64)
        {
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");

            byte[] headerBytes = Convert.FromBase64String(contentInBase64);
            if (headerBytes.Length < 8) return false;

            return AssertImageValidity(headerBytes);
        }

        private static bool AssertImageValidity(byte[] firstBytes)
        {
            // This is the fixed 8-byte PNG signature.
            return firstBytes[0] == 0x89 && firstBytes[1] == 0x50 &&
                   firstBytes[2] == 0x4e && firstBytes[3] == 0x47 &&
                   firstBytes[4] == 0x0d && firstBytes[5] == 0x0a &&
                   firstBytes[6] == 0x1a && firstBytes[7] == 0x0a;
        }

        private static Dimensions GetDimensions(byte[] firstBytes)
        {
            // width and height are big-endian 32-bit values of the IHDR chunk
            int width = (((0 | firstBytes[16]) << 8 | firstBytes[17]) << 8 | firstBytes[18]) << 8 | firstBytes[19];

            int height = (((0 | firstBytes[20]) << 8 | firstBytes[21]) << 8 | firstBytes[22]) << 8 | firstBytes[23];

            return new Dimensions((ushort) width, (ushort) height);
        }

        private static readonly ImageType _imageType = ImageType.Png;

        #endregion

        #region ImageResourceBase members
        public override ImageType Type { get { return _imageType; } }
        #endregion

        public PngImage ReduceToNewHeight(ushort targetHeightInPixels)
        {
            return (PngImage) base.ReduceToNewHeight(targetHeightInPixels);
        }
    }
}
