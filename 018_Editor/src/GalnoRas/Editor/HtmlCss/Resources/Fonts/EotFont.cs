using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Class representing <c>EOT</c> font file that is generated and used in HTML/CSS output.
    /// See more:
    /// <list type="bullet">
    ///     <item>
    /// 		<see href="https://www.w3.org/Submission/EOT/"><c>Embedded OpenType (EOT) file format</c></see>
    /// 	</item>
    /// </list>
    /// </summary>
    /// <seealso cref="FontResourceBase" />
    /// <seealso cref="IHtmlResource" />
    public sealed class EotFont : FontResourceBase
    {
        #region Public constants

        /// <summary>
        /// The required amount of bytes necessary for header processing
        /// a EOT font file.
        /// </summary>
        public const int RequiredHeaderSize = 82;
        #endregion


        #region Private fields
        /// <summary>
        /// Static, so every instance reports the same type.
        /// </summary>
        private static readonly FontType _type = FontType.Eot;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Constructs EOT font instance from its Base64 string.
        /// </summary>
        /// <param name="eotName">Name of the resource (without extension!).</param>
        /// <param name="eotContentInBase64">Content of EOT font file, encoded in <c>BASE64</c> format as string.</param>
        /// <exception cref="ArgumentException">
        /// <i>eotName</i> is null, empty or consists of whitespace characters only;
        /// <i>eotContentInBase64</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="InvalidBase64ContentException">
        /// <i>eotContentInBase64</i> is not a valid Base64 string!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>eotContentInBase64</i> is not a valid EOT font file!
        /// </exception>
        public EotFont(string eotName, string eotContentInBase64)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(eotName))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080141988));
            }

            if (StringUtil.IsNullOrEmptyOrWhitespaces(eotContentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142003), StringTable.Lookup(2080142601));
            }

            // The decoded bytes live in a stream this object creates and owns, with content
            // starting at 0.
            _binaryContent = new MemoryStream();

            Encoder.DecodeFromBase64StringTextContentToStream(eotContentInBase64, _binaryContent, true);

            var buffer = new BinaryHeaderReader(_binaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            // Dispose the private stream before throwing, since the unfinished object is never
            // returned.
            if (!IsValidImpl(headerContent))
            {
                _binaryContent.Dispose();
                throw new InvalidFontFormatException(StringTable.Lookup(2080142612));
            }

            _name = Path.GetFileNameWithoutExtension(eotName);
            // The input string becomes the Base64 cache, so TextContent returns it as given
            // instead of re-encoding.
            _base64TextContent = eotContentInBase64;

            // Rewind past the header read; the owned content starts at 0.
            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }

        /// <summary>
        /// Constructs EOT font instance from its binary content.
        /// </summary>
        /// <param name="eotName">Name of the EOT font resource (without extension!).</param>
        /// <param name="eotBinaryContent">Binary content of the EOT font file.</param>
        /// <exception cref="ArgumentException">
        /// <i>eotName</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <i>eotBinaryContent</i> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// Cannot read from <i>eotBinaryContent</i> stream! Stream is closed!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>eotBinaryContent</i> is not a valid EOT font file!
        /// </exception>
        public EotFont(string eotName, Stream eotBinaryContent)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(eotName))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080142662));
            }

            StreamHelpers.EnsureReadable(eotBinaryContent, true);

            _streamOrigPosition = eotBinaryContent.Position;

            var buffer = new BinaryHeaderReader(eotBinaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            // Restore the caller's position before validating, so a rejected stream is left as
            // found.
            eotBinaryContent.Position = _streamOrigPosition;

            if (!IsValidImpl(headerContent))
            {
                throw new InvalidFontFormatException(StringTable.Lookup(2080142669));
            }

            _name = Path.GetFileNameWithoutExtension(eotName);
            // Kept by reference, so disposing this font disposes the caller's stream.
            _binaryContent = eotBinaryContent;
        }
        #endregion



        #region Utilities and verificators

        /// <summary>
        /// Determines whether the specified binary content stream is valid EOT font file.
        /// </summary>
        /// <param name="eotBinaryContent">The content of the EOT font stream.</param>
        /// <exception cref="ArgumentException">
        /// <i>eotBinaryContent</i> is null.
        /// </exception>
        public static bool IsValid(Stream eotBinaryContent)
        {
            StreamHelpers.EnsureReadable(eotBinaryContent, true);

            var origPosition = eotBinaryContent.Position;

            var buffer = new BinaryHeaderReader(eotBinaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            eotBinaryContent.Position = origPosition;

            return IsValidImpl(headerContent);
        }

        /// <summary>
        /// Determines whether the specified EOT font content is valid from
        /// <c>BASE64</c> encoding processing.
        /// </summary>
        /// <param name="eotContentInBase64">The EOT font content as a string to check.</param>
        /// <exception cref="ArgumentException"><i>eotContentInBase64</i> is null or empty.</exception>
        public static bool IsValid(string eotContentInBase64)
        {
            if (string.IsNullOrEmpty(eotContentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            byte[] content;
            try
            {
                content = Convert.FromBase64String(eotContentInBase64);
            }
            catch (FormatException)
            {
                return false;
            }

            // Decodes the whole string, not just the first RequiredHeaderSize bytes.
            return (content.Length >= RequiredHeaderSize && IsValidImpl(content));
        }

        /// <summary>
        /// Expects at least RequiredHeaderSize (82) bytes; the highest index read is 81.
        /// </summary>
        private static bool IsValidImpl(byte[] headerBytes)
        {
            // The accepted values of the version field as read below.
            var validVersions = new List<uint>(3) { 0x00010000, 0x00020001, 0x00020002 };

            // BitConverter reads the four bytes at offsets 8..11 in host byte order.
            var version = BitConverter.ToUInt32(headerBytes, 8);
            // Once the version matches, bytes 34 and 35 must equal 'L' and 'P', and all 18 bytes
            // from 64 to 81 must be zero.
            if (!validVersions.Contains(version))
            {
                return false;
            }

            // ...and empty reserved fields
            return ((headerBytes[34] == (byte)'L') && (headerBytes[35] == (byte)'P') && (headerBytes[64] == 0) &&
                    (headerBytes[65] == 0) && (headerBytes[66] == 0) && (headerBytes[67] == 0) && (headerBytes[68] == 0) &&
                    (headerBytes[69] == 0) && (headerBytes[70] == 0) && (headerBytes[71] == 0) && (headerBytes[72] == 0) &&
                    (headerBytes[73] == 0) && (headerBytes[74] == 0) && (headerBytes[75] == 0) && (headerBytes[76] == 0) &&
                    (headerBytes[77] == 0) && (headerBytes[78] == 0) && (headerBytes[79] == 0) && (headerBytes[80] == 0) &&
                    (headerBytes[81] == 0));
        }
        #endregion



        #region Overrides

        /// <summary>
        /// Gets the type of the font.
        /// </summary>
        public override FontType Type
        {
            get { return (_type); }
        }
        #endregion
    }
}
