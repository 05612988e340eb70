using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Class representing <c>WOFF</c> font file that is generated and used in HTML/CSS output.
    /// See more:
    /// <list type="bullet">
    ///     <item>
    /// 		<see href="https://www.w3.org/TR/WOFF2/"><c>WOFF File Format 2.0</c></see>
    /// 	</item>
    /// </list>
    /// </summary>
    /// <seealso cref="FontResourceBase" />
    /// <seealso cref="IHtmlResource" />
    public sealed class WoffFont : FontResourceBase
    {
        #region Public constants
        /// <summary>
        /// The required amount of bytes necessary for header processing
        /// of a WOFF font file.
        /// </summary>
        public const int RequiredHeaderSize = 16;
        #endregion



        #region Private fields
        /// <summary>
        /// Static, so every instance reports the same type.
        /// </summary>
        private static readonly FontType _type = FontType.Woff;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Constructs WOFF font instance from its <c>BASE64</c> string.
        /// </summary>
        /// <param name="name">Name of the resource (without extension!).</param>
        /// <param name="contentInBase64">Content of WOFF font file, encoded in <c>BASE64</c> format as string.</param>
        /// <exception cref="ArgumentException">
        /// <i>name</i> is null, empty or consists of whitespace characters only;
        /// <i>contentInBase64</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="InvalidBase64ContentException">
        /// <i>contentInBase64</i> is not a valid Base64 string!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>contentInBase64</i> is not a valid WOFF font file!
        /// </exception>
        public WoffFont(string name, string contentInBase64)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080142973));
            }

            if (StringUtil.IsNullOrEmptyOrWhitespaces(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // The decoded bytes go into a stream this object owns, with content starting at 0.
            _binaryContent = new MemoryStream();

            Encoder.DecodeFromBase64StringTextContentToStream(contentInBase64, _binaryContent, true);

            var buffer = new BinaryHeaderReader(_binaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            if (!IsValidImpl(headerContent))
            {
                // Dispose the private stream before throwing, since the unfinished object is never
                // returned.
                _binaryContent.Dispose();
                throw new InvalidFontFormatException(StringTable.Lookup(2080142984));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // The input string becomes the Base64 cache, so TextContent returns it unchanged.
            _base64TextContent = contentInBase64;

            // Rewind past the header read; the owned content starts at 0.
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }


        /// <summary>
        /// Constructs WOFF font instance from its binary content.
        /// </summary>
        /// <param name="name">Name of the WOFF font resource (without extension!).</param>
        /// <param name="binaryContent">Binary content of the WOFF font file.</param>
        /// <exception cref="ArgumentException">
        /// <i>name</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <i>binaryContent</i> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// Cannot read from <i>binaryContent</i> stream! Stream is closed!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>binaryContent</i> is not a valid WOFF font file!
        /// </exception>
        public WoffFont(string name, Stream binaryContent)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080143035));
            }

            StreamHelpers.EnsureReadable(binaryContent, true);

            _streamOrigPosition = binaryContent.Position;

            var buffer = new BinaryHeaderReader(binaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            // Restore the caller's position before validating, so a rejected stream is left as
            // found.
            binaryContent.Position = _streamOrigPosition;

            if (!IsValidImpl(headerContent))
            {
                throw new InvalidFontFormatException(StringTable.Lookup(2080143046));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // Kept by reference, so disposing this font disposes the caller's stream.
            _binaryContent = binaryContent;
        }
        #endregion



        #region Utilities and verificators

        /// <summary>
        /// Determines whether the specified binary content stream is valid WOFF font file.
        /// </summary>
        /// <param name="binaryContent">The content of the WOFF font stream.</param>
        /// <exception cref="ArgumentException">
        /// <i>binaryContent</i> is null.
        /// </exception>
        public static bool IsValid(Stream binaryContent)
        {
            StreamHelpers.EnsureReadable(binaryContent, true);

            var origPosition = binaryContent.Position;

            var buffer = new BinaryHeaderReader(binaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            binaryContent.Position = origPosition;

            return IsValidImpl(headerContent);
        }

        /// <summary>
        /// Determines whether the specified <c>WOFF</c> font content is valid from
        /// <c>BASE64</c> ASCII binary-to-text scheme encoding processing.
        /// </summary>
        /// <param name="contentInBase64">The <c>WOFF</c> font content as a string to check.</param>
        /// <exception cref="ArgumentException"><i>contentInBase64</i> is null or empty.</exception>
        public static bool IsValid(string contentInBase64)
        {
            // Only null or empty input is rejected here. A whitespace-only string goes on to
            // Convert.FromBase64String.
            if (string.IsNullOrEmpty(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // Decodes the whole string, not just the first 16 bytes.
            return (IsValidImpl(Convert.FromBase64String(contentInBase64)));
        }

        /// <summary>
        /// Only 16 bytes matter: the four signature bytes, and bytes 14..15, the header's reserved
        /// field, which must be zero.
        /// </summary>
        private static bool IsValidImpl(byte[] headerBytes)
        {
            // This differs from Woff2Font's test only in the fourth byte (0x46 here, 0x32 there),
            // so one stream never passes both.
            return ((headerBytes.Length >= RequiredHeaderSize) &&
                    (headerBytes[0] == 0x77) && (headerBytes[1] == 0x4F) && (headerBytes[2] == 0x46) &&
                    (headerBytes[3] == 0x46) && (headerBytes[14] == 0) && (headerBytes[15] == 0));
        }
        #endregion



        #region Overrides

        /// <summary>
        /// Gets the type of the font.
        /// </summary>
        public override FontType Type => _type;
        #endregion
    }
}
