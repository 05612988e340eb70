using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Raster
{
    /// <summary>
    /// Represents GIF image.
    /// </summary>
    public sealed class GifImage : RasterImageResourceBase
    {
        private readonly string _gifVersion;

        #region Constructors

        /// <summary>
        /// Initializes new instance from base64 content. Its content will be loaded
        /// into the <see cref="RasterImageResourceBase.BinaryContent"/> after construction.
        /// </summary>
        /// <param name="name">Name without extension for the resource. You can access both by <see cref="RasterImageResourceBase.Name"/></param>
        /// <param name="contentInBase64">Base64 content. You can access Base64 content by<see cref="RasterImageResourceBase.Base64Content"/></param>
        /// <remarks>This calls the <see cref="RasterImageResourceBase()">default constructor</see>
        /// first before performing own logic.</remarks>
        /// <exception cref="InvalidImageFormatException"/> 
        public GifImage(string name, string contentInBase64)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");

            _binaryContent = new MemoryStream();
            _isOwnStream = true;

            Base64Images.WriteBase64(contentInBase64, _binaryContent, true);

            // Ten bytes covers the 3-byte signature, the 3-byte version and the two 16-bit sizes.
            PeekableReader rbr = new PeekableReader(_binaryContent, 10);
            byte[] headerBytes = rbr.PeekPrefix(10);

            if (!AssertImageValidity(headerBytes))
            {
                _binaryContent.Dispose();
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            // The version is the three ASCII characters after the signature, such as "89a".
            _gifVersion = GetGifVersion(headerBytes);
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
        /// <exception cref="InvalidImageFormatException"/> 
        public GifImage(string name, Stream binaryContent)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            _streamOrigPosition = binaryContent.Position;
            PeekableReader rbr = new PeekableReader(binaryContent, 10);
            byte[] headerBytes = rbr.PeekPrefix(10);
            binaryContent.Position = _streamOrigPosition;

            if (!AssertImageValidity(headerBytes))
            {
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            _gifVersion = GetGifVersion(headerBytes);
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
            // A stream with fewer than 10 bytes remaining reports false instead of failing inside
            // the peek.
            if (binaryContent.Length - originalPosition < 10) return false;
            PeekableReader rbr = new PeekableReader(binaryContent, 10);
            byte[] headerBytes = rbr.PeekPrefix(10);
            binaryContent.Position = originalPosition;

            return AssertImageValidity(headerBytes);
        }

        public static bool IsValid(string contentInBase64)
        {
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");

            byte[] headerBytes = Convert.FromBase64String(contentInBase64);
            if (headerBytes.Length < 3) return false;

            return AssertImageValidity(headerBytes);
        }

        #endregion

        #region Data members

        /// <summary>
        /// GIF version might be considered for future development.
        /// </summary>
        public string Version 
        {
            get
            {
                // The value is kept in a field, but access is still refused after disposal to
                // match the other members.
                if (_isDisposed) throw new ObjectDisposedException("GifImage");
                return _gifVersion;
            }
        }

        #endregion

        #region Private methods

        private static bool AssertImageValidity(byte[] firstBytes)
        {
            // GIF header signature
            return firstBytes[0] == 0x47 && firstBytes[1] == 0x49 && firstBytes[2] == 0x46;
        }

        /// <summary>
        /// Each byte is cast directly to a char, which is only meaningful for ASCII bytes.
        /// </summary>
        private static string GetGifVersion(byte[] firstBytes)
        {
            return new string(new[] {(char) firstBytes[3], (char) firstBytes[4], (char) firstBytes[5]});
        }

        private static Dimensions GetDimensions(byte[] firstBytes)
        {
            // width and height are stored with the least significant byte first
            byte low = firstBytes[6];
            // The high byte goes into an int so the shift by 8 does not lose bits. For example,
            // bytes 0x2C 0x01 give 0x012C, which is 300.
            int high = firstBytes[7];
            int width = low | (high << 8);

            low = firstBytes[8];
            high = firstBytes[9];
            int height = low | (high << 8);

            return new Dimensions((ushort) width, (ushort) height);
        }

        private static readonly ImageType _imageType = ImageType.Gif;

        #endregion

        #region ImageResourceBase Members
        public override ImageType Type { get { return _imageType; } }

        #endregion

        public GifImage ReduceToNewHeight(ushort targetHeightInPixels)
        {
            return (GifImage) base.ReduceToNewHeight(targetHeightInPixels);
        }
    }
}
