using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Class representing <c>TTF</c> font file that is generated and used in HTML/CSS output.
    /// See more:
    /// <list type="bullet">
    ///     <item>
    /// 		<see href="https://www.microsoft.com/typography/otspec/ttc.htm"><c>Font Collections Format</c></see>
    /// 	</item>
    /// </list>
    /// </summary>
    /// <seealso cref="FontResourceBase" />
    /// <seealso cref="IHtmlResource" />
    public sealed class TtfFont : FontResourceBase
    {
        #region Public constants

        /// <summary>
        /// The required amount of bytes necessary for header processing
        /// of a TTF font file.
        /// </summary>
        public const int RequiredHeaderSize = 160;
        #endregion



        #region Private fields
        /// <summary>
        /// Static, so every instance reports the same type.
        /// </summary>
        private static readonly FontType _type = FontType.Ttf;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Constructs TTF font instance from its <c>BASE64</c> string.
        /// </summary>
        /// <param name="name">Name of the resource (without extension!).</param>
        /// <param name="contentInBase64">Content of TTF font file, encoded in <c>BASE64</c> format as string.</param>
        /// <exception cref="ArgumentException">
        /// <i>name</i> is null, empty or consists of whitespace characters only;
        /// <i>contentInBase64</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="InvalidBase64ContentException">
        /// <i>contentInBase64</i> is not a valid Base64 string!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>contentInBase64</i> is not a valid TTF font file!
        /// </exception>
        public TtfFont(string name, string contentInBase64)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080143262));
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
                throw new InvalidFontFormatException(StringTable.Lookup(2080142472));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // The input string becomes the Base64 cache, so TextContent returns it unchanged.
            _base64TextContent = contentInBase64;

            // Rewind past the header read; the owned content starts at 0.
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }


        /// <summary>
        /// Constructs TTF font instance from its binary content.
        /// </summary>
        /// <param name="name">Name of the TTF font resource (without extension!).</param>
        /// <param name="binaryContent">Binary content of the TTF font file.</param>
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
        /// <i>binaryContent</i> is not a valid TTF font file!
        /// </exception>
        public TtfFont(string name, Stream binaryContent)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080143269));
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
                throw new InvalidFontFormatException(StringTable.Lookup(2080143280));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // Kept by reference, so disposing this font disposes the caller's stream.
            _binaryContent = binaryContent;
        }
        #endregion



        #region Utilities and verificators

        /// <summary>
        /// Determines whether the specified binary content stream is valid TTF font file.
        /// </summary>
        /// <param name="binaryContent">The content of the TTF font stream.</param>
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
        /// Determines whether the specified <c>TTF</c> font content is valid from
        /// <c>BASE64</c> ASCII binary-to-text scheme encoding processing.
        /// </summary>
        /// <param name="contentInBase64">The <c>TTF</c> font content as a string to check.</param>
        /// <exception cref="ArgumentException"><i>contentInBase64</i> is null or empty.</exception>
        public static bool IsValid(string contentInBase64)
        {
            if (string.IsNullOrEmpty(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // Decodes the whole string, not just the first RequiredHeaderSize bytes.
            var decoded = Convert.FromBase64String(contentInBase64);
            return (decoded.Length >= 16 && IsValidImpl(decoded));
        }

        /// <summary>
        /// As in OtfFont, only 160 bytes are examined, so only the first 9 table records can be
        /// seen.
        /// </summary>
        private static bool IsValidImpl(byte[] headerBytes)
        {
            bool isTrueType = headerBytes[0] == 0 && headerBytes[1] == 1 &&
                              headerBytes[2] == 0 && headerBytes[3] == 0;

            // These are the same four bytes OtfFont requires, so such a font also passes
            // OtfFont.IsValid. Which class wraps it is up to the caller.
            bool isOpenType = headerBytes[0] == 79 && headerBytes[1] == 84 &&
                              headerBytes[2] == 84 && headerBytes[3] == 79;

            // Either leading signature goes on to the same table checks.
            if (!isTrueType && !isOpenType)
            {
                return (false);
            }


            var byte12 = headerBytes[12];
            var byte13 = headerBytes[13];
            var byte14 = headerBytes[14];
            var byte15 = headerBytes[15];

            // Bytes 12..15 hold the first table record's tag, and each must be printable ASCII
            // (0x20..0x7E).
            var isValidAscii = ByteHelper.IsInRange(byte12, 0x20, 0x7E) && ByteHelper.IsInRange(byte13, 0x20, 0x7E) &&
                               ByteHelper.IsInRange(byte14, 0x20, 0x7E) && ByteHelper.IsInRange(byte15, 0x20, 0x7E);

            if (!isValidAscii)
            {
                return (false);
            }


            var chars = new[] { (char)headerBytes[12], (char)headerBytes[13], (char)headerBytes[14], (char)headerBytes[15] };
            var tag = new string(chars);

            // Five tags are accepted, compared case-insensitively. A match accepts the font at
            // once.
            if (tag.Equals(StringTable.Lookup(2080143323), StringComparison.OrdinalIgnoreCase) ||
                tag.Equals(StringTable.Lookup(2080143334), StringComparison.OrdinalIgnoreCase) ||
                tag.Equals(StringTable.Lookup(2080143341), StringComparison.OrdinalIgnoreCase) ||
                tag.Equals(StringTable.Lookup(2080143352), StringComparison.OrdinalIgnoreCase) ||
                tag.Equals(StringTable.Lookup(2080142855), StringComparison.OrdinalIgnoreCase))
            {
                return (true);
            }

            // Otherwise both tables must appear within the examined bytes, with the second found
            // after the first.
            var osTablePos = ByteHelper.IndexOfSequence(headerBytes, new byte[] { (byte)0x4F, (byte)0x53, (byte)0x2F, (byte)0x32 }, 12);
            if (osTablePos < 0)
            {
                return (false);
            }

            // The search starts past the first match, so any hit lies after it, and a miss fails
            // the comparison.
            var cmapTablePos = ByteHelper.IndexOfSequence(headerBytes, new byte[] { (byte)0x63, (byte)0x6D, (byte)0x61, (byte)0x70 }, osTablePos + 4);

            return (cmapTablePos > osTablePos);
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
