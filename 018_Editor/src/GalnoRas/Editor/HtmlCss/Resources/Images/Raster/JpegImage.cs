/*
 * Builds a JPEG image resource from base64 text or a readable stream. It first checks the
 * start-of-image marker and the following marker code, then walks the marker segments to the first
 * start-of-frame segment to read width and height. The name without extension and the content
 * stream are stored in fields of the base class. The base64 path decodes into a stream it creates
 * and disposes that stream when the signature fails. The stream path peeks and restores the
 * caller's position. The static IsValid overloads run only the signature check.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Raster
{
    /// <summary>
    /// Represents JPEG encoded image.
    /// </summary>
    public sealed class JpegImage : RasterImageResourceBase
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
        public JpegImage(string name, string contentInBase64)
        {
            // Both arguments are checked before any stream is created, so blank input allocates
            // nothing.
            if (StringHelpers.IsBlank(name)) throw new ArgumentException(String.Format("{0} cannot be null or empty.", "name"), "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException(String.Format("{0} cannot be null or empty", "content"), "contentInBase64");

            // The decoded bytes go into this new stream, which the instance holds as its content.
            _binaryContent = new MemoryStream();
            
            Base64Images.WriteBase64(contentInBase64, _binaryContent, true);

            // The dimension walk needs more than a fixed header, so up to the whole content is
            // peeked, capped at 0x40000000 bytes (1 GiB). A 5000-byte image peeks all 5000 bytes.
            int maxRange = _binaryContent.Length < 0x40000000 ? (int) _binaryContent.Length : 0x40000000;
            PeekableReader rbr = new PeekableReader(_binaryContent,  maxRange);
            byte[] headerBytes = rbr.PeekPrefix(maxRange);

            // The signature is tested before the segment walk, so non-JPEG bytes fail here with a
            // clear message.
            if (!AssertImageValidity(headerBytes))
            {
                // Only this stream, created above, is disposed on failure.
                _binaryContent.Dispose();
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            // May throw InvalidImageFormatException when no start-of-frame segment is found or a
            // marker is malformed.
            _linearDimensions = GetDimensions(headerBytes);
            _name = Path.GetFileNameWithoutExtension(name);
            _base64TextContent = contentInBase64;
            // Rewinds the decoded stream so later reads start at the first byte.
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }

        /// <summary>
        /// Initializes a new instance with name and binary content, base64
        /// will be generated when needed the first time to increase performance.
        /// </summary>
        public JpegImage(string name, Stream binaryContent)
        {
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Cannot be null or empty.", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            // The caller's position is saved and restored after peeking.
            _streamOrigPosition = binaryContent.Position;
            // The cap is taken from the full stream Length.
            long maxRange = binaryContent.Length < 0x40000000 ? binaryContent.Length : 0x40000000;
            PeekableReader rbr = new PeekableReader(binaryContent, (int) maxRange);
            byte[] headerBytes = rbr.PeekPrefix((int) maxRange);
            binaryContent.Position = _streamOrigPosition;

            if (!AssertImageValidity(headerBytes))
            {
                throw new InvalidImageFormatException("These bytes does not represent this image type.");
            }

            _linearDimensions = GetDimensions(headerBytes);
            
            _name = Path.GetFileNameWithoutExtension(name);
            // The caller's stream object itself is kept, not a copy.
            _binaryContent = binaryContent;
        }

        #endregion

        #region Static members

        public static bool IsValid(Stream binaryContent)
        {
            StreamValidator.ValidateReadable(binaryContent, true);

            long originalPosition = binaryContent.Position;
            long maxRange = binaryContent.Length < 0x40000000 ? binaryContent.Length : 0x40000000;
            PeekableReader rbr = new PeekableReader(binaryContent, (int) maxRange);
            byte[] headerBytes = rbr.PeekPrefix((int) maxRange);
            binaryContent.Position = originalPosition;
            
            // Fewer than four peeked bytes give false before the signature indexes them.
            return headerBytes.Length >= 4 && AssertImageValidity(headerBytes);
        }

        public static bool IsValid(string contentInBase64)
        {
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Cannot be null or empty");
            
            // Only the first four bytes are checked, so inputs that decode to fewer than four
            // bytes give false.
            byte[] headerBytes = Convert.FromBase64String(contentInBase64);
            return headerBytes.Length >= 4 && AssertImageValidity(headerBytes);
        }

        private static bool AssertImageValidity(byte[] firstBytes)
        {
            // Bytes 0–1 are the start-of-image marker 0xFF 0xD8, byte 2 is 0xFF, and byte 3 must
            // be one of six marker codes.
            return firstBytes[0] == 0xff &&
                   firstBytes[1] == 0xd8 &&
                   firstBytes[2] == 0xff &&

                   (firstBytes[3] == 0xe0 ||
                    firstBytes[3] == 0xe1 ||
                    firstBytes[3] == 0xe2 ||
                    firstBytes[3] == 0xee ||
                    firstBytes[3] == 0xc0 ||
                    firstBytes[3] == 0xdb
                           );
        }

        /// <summary>
        /// Starts at index 4, the length field of the first segment after the signature.
        /// </summary>
        private static Dimensions GetDimensions(byte[] fullData)
        {
            // format specification: http://en.wikipedia.org/wiki/JPEG
            int i = 4;

            // Stops when fewer than nine bytes remain past i, since the frame fields read go up to
            // i + size + 8.
            while (i + 8 < fullData.Length)
            {
                // Big-endian segment length, which counts its own two bytes, so i + size points at
                // the next 0xFF.
                ushort size = (ushort) ((fullData[i] << 8) | fullData[i + 1]);

                // markers
                if (i + size >= fullData.Length) break;
                // Confirms that i + size lands on a 0xFF marker byte.
                AssertValidMarker(fullData, i, size);

                // The marker code right after that 0xFF.
                byte header = fullData[i + size + 1];
                // Codes 0xC0–0xC2 are the start-of-frame markers handled. Others are skipped.
                if (header == 0xc0 || header == 0xc1 || header == 0xc2) // sof
                {
                    // Example: with a 16-byte segment at i = 4, byte 21 is the marker, height is
                    // bytes 25–26 and width is bytes 27–28, both big-endian.
                    ushort height = (ushort) (fullData[i + size + 5] << 8 | fullData[i + size + 5 + 1]);
                    return new Dimensions(
                        (ushort) (fullData[i + size + 5 + 2] << 8 | fullData[i + size + 5 + 1 + 2]), height);
                }
                else
                {
                    // Moves past the 0xFF and marker byte to the next length field; from i = 4
                    // with size 16, i becomes 22.
                    i += (int) size + 2;
                }
            }
            // Reached when the data ends or a length runs past the end before a start-of-frame
            // marker appears.
            throw new InvalidImageFormatException("The jpeg Headers could not be determined.");
        }

        private static void AssertValidMarker(byte[] headers, int i, int size)
        {
            // A length reaching beyond the buffer is rejected.
            if (size > headers.Length - i)
            {
                throw new InvalidImageFormatException("Bad marker size.");
            }
            // The byte where the next marker should start must be 0xFF.
            if (headers[i + size] != 255)
            {
                throw new InvalidImageFormatException("Marker not found.");
            }
        }

        private static readonly ImageType _imageType = ImageType.Jpeg;

        #endregion

        #region ImageResourceBase members

        /// <summary>
        /// All instances report the one shared ImageType.Jpeg value.
        /// </summary>
        public override ImageType Type { get { return _imageType; } }
        #endregion

        /// <summary>
        /// The cast throws InvalidCastException if the base method returns anything but a
        /// JpegImage.
        /// </summary>
        public JpegImage ReduceToNewHeight(ushort targetHeightInPixels)
        {
            return (JpegImage) base.ReduceToNewHeight(targetHeightInPixels);
        }
    }
}
