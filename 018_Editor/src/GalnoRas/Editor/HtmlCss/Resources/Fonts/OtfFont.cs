using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Class representing <c>OTF</c> font file that is generated and used in HTML/CSS output.
    /// See more:
    /// <list type="bullet">
    ///     <item>
    /// 		<see href="https://www.microsoft.com/typography/otspec/ttc.htm"><c>Font Collections Format</c></see>
    /// 	</item>
    /// </list>
    /// </summary>
    /// <seealso cref="FontResourceBase" />
    /// <seealso cref="IHtmlResource" />
    public sealed class OtfFont : FontResourceBase
    {
        #region Public constants
        /// <summary>
        /// The required amount of bytes necessary for header processing
        /// a OTF font file.
        /// </summary>
        public const int RequiredHeaderSize = 160;
        #endregion



        #region Private fields
        /// <summary>
        /// Static, so every instance reports the same type.
        /// </summary>
        private static readonly FontType _type = FontType.Otf;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Constructs OTF font instance from its <c>BASE64</c> string.
        /// </summary>
        /// <param name="name">Name of the resource (without extension!).</param>
        /// <param name="contentInBase64">Content of OTF font file, encoded in <c>BASE64</c> format as string.</param>
        /// <exception cref="ArgumentException">
        /// <i>name</i> is null, empty or consists of whitespace characters only;
        /// <i>contentInBase64</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="InvalidBase64ContentException">
        /// <i>contentInBase64</i> is not a valid Base64 string!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>contentInBase64</i> is not a valid OTF font file!
        /// </exception>
        public OtfFont(string name, string contentInBase64)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080142344));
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
                throw new InvalidFontFormatException(StringTable.Lookup(2080142359));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // The input string becomes the Base64 cache, so TextContent returns it unchanged.
            _base64TextContent = contentInBase64;

            // Rewind past the header read; the owned content starts at 0.
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }


        /// <summary>
        /// Constructs OTF font instance from its binary content.
        /// </summary>
        /// <param name="name">Name of the OTF font resource (without extension!).</param>
        /// <param name="binaryContent">Binary content of the OTF font file.</param>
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
        /// <i>binaryContent</i> is not a valid OTF font file!
        /// </exception>
        public OtfFont(string name, Stream binaryContent)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080142401));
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
                throw new InvalidFontFormatException(StringTable.Lookup(2080142412));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // Kept by reference, so disposing this font disposes the caller's stream.
            _binaryContent = binaryContent;
        }
        #endregion



        #region Utilities and verificators


        /// <summary>
        /// Determines whether the specified binary content stream is valid OTF font file.
        /// </summary>
        /// <param name="binaryContent">The content of the OTF font stream.</param>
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
        /// Determines whether the specified <c>OTF</c> font content is valid from
        /// <c>BASE64</c> ASCII binary-to-text scheme encoding processing.
        /// </summary>
        /// <param name="contentInBase64">The OTF font content as a string to check.</param>
        /// <exception cref="ArgumentException"><i>contentInBase64</i> is null or empty.</exception>
        public static bool IsValid(string contentInBase64)
        {
            if (string.IsNullOrEmpty(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // Decodes the whole string, not just the first RequiredHeaderSize bytes.
            return (IsValidImpl(Convert.FromBase64String(contentInBase64)));
        }

        /// <summary>
        /// Only 160 bytes are examined. After the 12-byte offset table that leaves 148 bytes, room
        /// for 9 whole 16-byte table records, so tables listed later are never seen.
        /// </summary>
        private static bool IsValidImpl(byte[] headerBytes)
        {
            if (headerBytes.Length < 16)
            {
                return (false);
            }

            // Four fixed leading bytes are required. Anything else is rejected before the tag
            // checks.
            var isValidVersion = (headerBytes[0] == 79) && (headerBytes[1] == 84) && (headerBytes[2] == 84) &&
                                 (headerBytes[3] == 79);

            if (!isValidVersion)
            {
                return (false);
            }

            var byte12 = headerBytes[12];
            var byte13 = headerBytes[13];
            var byte14 = headerBytes[14];
            var byte15 = headerBytes[15];

            // Bytes 12..15 hold the first table record's tag. Each byte must be printable ASCII
            // (0x20..0x7E) before it is turned into a string.
            var isValidAscii = ByteHelper.IsInRange(byte12, 0x20, 0x7E) && ByteHelper.IsInRange(byte13, 0x20, 0x7E) &&
                               ByteHelper.IsInRange(byte14, 0x20, 0x7E) && ByteHelper.IsInRange(byte15, 0x20, 0x7E);

            if (!isValidAscii)
            {
                return (false);
            }

            var chars = new[] { (char)headerBytes[12], (char)headerBytes[13], (char)headerBytes[14], (char)headerBytes[15] };
            var tag = new string(chars);

            // A case-insensitive match of the first tag accepts the font at once.
            if (tag.Equals(StringTable.Lookup(2080142455), StringComparison.OrdinalIgnoreCase))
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

            // The search starts past the first match, so any hit lies after it. A miss gives a
            // negative index and fails the comparison.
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
