using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Raster
{
    /// <summary>
    /// Represents Icon.
    /// </summary>
    public sealed class IconImage : RasterImageResourceBase
    {
        private readonly ushort _numberOfImages;

        #region Constructors

        /// <summary>
        /// Initializes new instance from base64 content. Its content will be loaded
        /// into the <see cref="RasterImageResourceBase.BinaryContent"/> after construction.
        /// </summary>
        /// <param name="name">Name without extension for the resource. You can access both by <see cref="RasterImageResourceBase.Name"/></param>
        /// <param name="contentInBase64">Base64 content. You can access Base64 content by<see cref="RasterImageResourceBase.Base64Content"/></param>
        /// <remarks>This calls the <see cref="RasterImageResourceBase()">default constructor</see>
        /// first before performing own logic.</remarks>
        public IconImage(string name, string contentInBase64)
        {
            if (StringHelpers.IsBlank(name))
                throw new ArgumentException("Cannot be null or empty.", "name");
            if (StringHelpers.IsBlank(contentInBase64))
                throw new ArgumentException(String.Format("{0} cannot be null or empty", "content"),
                    "contentInBase64");

            _binaryContent = new MemoryStream();
            _isOwnStream = true;

            Base64Images.WriteBase64(contentInBase64, _binaryContent, true);

            // Eight bytes covers the 4-byte signature, the 16-bit image count and the first
            // entry's width and height bytes.
            PeekableReader rbr = new PeekableReader(_binaryContent, 8);
            byte[] headerBytes = rbr.PeekPrefix(8);

            if (!AssertImageValidity(headerBytes))
            {
                _binaryContent.Dispose();
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            _linearDimensions = GetDimensions(headerBytes);
            // The count comes from the header's 16-bit field at offset 4.
            _numberOfImages = GetSpecificRootLevelByte(headerBytes);
            _name = Path.GetFileNameWithoutExtension(name);
            _base64TextContent = contentInBase64;
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }

        /// <summary>
        /// Initializes a new instance with name and binary content, base64
        /// will be generated when needed the first time to increase performance.
        /// </summary>
        public IconImage(string name, Stream binaryContent)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            _streamOrigPosition = binaryContent.Position;
            PeekableReader rbr = new PeekableReader(binaryContent, 8);
            byte[] headerBytes = rbr.PeekPrefix(8);
            binaryContent.Position = _streamOrigPosition;

            if (!AssertImageValidity(headerBytes))
                throw new InvalidImageFormatException("These bytes does not represent this image type.");

            _linearDimensions = GetDimensions(headerBytes);
            _numberOfImages = GetSpecificRootLevelByte(headerBytes);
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
            // A stream with fewer than 8 bytes remaining reports false instead of an index error.
            if (binaryContent.Length - originalPosition < 8) return false;
            PeekableReader rbr = new PeekableReader(binaryContent, 8);
            byte[] headerBytes = rbr.PeekPrefix(8);
            binaryContent.Position = originalPosition;

            return AssertImageValidity(headerBytes);
        }

        public static bool IsValid(string contentInBase64)
        {
            if (StringHelpers.IsBlank(contentInBase64))
                throw new ArgumentException(
                    String.Format("{0} cannot be null or empty", "content"),
                    "contentInBase64");

            byte[] headerBytes = Convert.FromBase64String(contentInBase64);
            if (headerBytes.Length < 4) return false;

            return AssertImageValidity(headerBytes);
        }

        private static bool AssertImageValidity(byte[] firstBytes)
        {
            // default icon header signature
            return firstBytes[0] == 0x00 && firstBytes[1] == 0x00 && firstBytes[2] == 0x01 && firstBytes[3] == 0x00;
        }

        private static Dimensions GetDimensions(byte[] firstBytes)
        {
            // The width and height of the first directory entry are single bytes, so values from 1
            // to 255 are returned as they stand, and 0 stands for 256.
            return new Dimensions((ushort) (firstBytes[6] == 0 ? 256 : (ushort) firstBytes[6]),
                (ushort) (firstBytes[7] == 0 ? 256 : (ushort) firstBytes[7]));
        }

        private static ushort GetSpecificRootLevelByte(byte[] firstBytes)
        {
            // Little-endian count. A count of 0 is reported as 1, so NumberOfImages is never 0.
            ushort second = BitConverter.ToUInt16(firstBytes, 4);
            return second == 0 ? (ushort) 1 : second;
        }

        private static readonly ImageType _imageType = ImageType.Icon;

        #endregion

        #region ImageResourceBase Members
        public override ImageType Type { get { return _imageType; } }

        #endregion

        public IconImage ReduceToNewHeight(ushort targetHeightInPixels)
        {
            return (IconImage) base.ReduceToNewHeight(targetHeightInPixels);
        }

        /// <summary>
        /// Indicates number of pictures within this icon file.
        /// </summary>
        public ushort NumberOfImages
        {
            get
            {
                if (_isDisposed) throw new ObjectDisposedException("IconImage");
                return _numberOfImages;
            }
        }
    }
}
