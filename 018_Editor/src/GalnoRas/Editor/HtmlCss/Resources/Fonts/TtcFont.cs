using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Class representing <c>TTC</c> font file that is generated and used in HTML/CSS output.
    /// See more:
    /// <list type="bullet">
    ///     <item>
    /// 		<see href="https://www.microsoft.com/typography/otspec/ttc.htm"><c>Font Collections Format</c></see>
    /// 	</item>
    /// </list>
    /// </summary>
    /// <seealso cref="FontResourceBase" />
    /// <seealso cref="IHtmlResource" />
    public sealed class TtcFont : FontResourceBase
    {
        #region Public constants
        /// <summary>
        /// The required amount of bytes necessary for header processing
        /// a TTC font file.
        /// </summary>
        public const int RequiredHeaderSize = 48;
        #endregion



        #region Private readonly fields
        /// <summary>
        /// Filled through out arguments in the constructors, which C# allows for readonly fields
        /// only there.
        /// </summary>
        private readonly byte _ttcHeaderVersion;
        private readonly uint _fontsNumber;
        private readonly bool _useDsigTimestamp;
        #endregion



        #region Private static fields
        private static readonly FontType _type = FontType.Ttc;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Constructs TTC font instance from its <c>BASE64</c> string.
        /// </summary>
        /// <param name="name">Name of the resource (without extension!).</param>
        /// <param name="contentInBase64">Content of TTC font file, encoded in <c>BASE64</c> format as string.</param>
        /// <exception cref="ArgumentException">
        /// <i>name</i> is null, empty or consists of whitespace characters only;
        /// <i>contentInBase64</i> is null, empty or consists of whitespace characters only.
        /// </exception>
        /// <exception cref="InvalidBase64ContentException">
        /// <i>contentInBase64</i> is not a valid Base64 string!
        /// </exception>
        /// <exception cref="InvalidFontFormatException">
        /// <i>contentInBase64</i> is not a valid TTC font file!
        /// </exception>
        public TtcFont(string name, string contentInBase64)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080142461));
            }

            if (StringUtil.IsNullOrEmptyOrWhitespaces(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            _binaryContent = new MemoryStream();

            Encoder.DecodeFromBase64StringTextContentToStream(contentInBase64, _binaryContent, true);

            var buffer = new BinaryHeaderReader(_binaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);
            // On failure the parsed values do not matter, because the constructor throws.
            var isValid = (bool)IsValidImpl(headerContent, out _ttcHeaderVersion, out _fontsNumber, out _useDsigTimestamp);

            if (!isValid)
            {
                // Dispose the private stream before throwing, since the unfinished object is never
                // returned.
                _binaryContent.Dispose();
                throw new InvalidFontFormatException(StringTable.Lookup(2080142472));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // The input string becomes the Base64 cache, so TextContent returns it unchanged.
            _base64TextContent = contentInBase64;

            _binaryContent.Position = 0;
            _streamOrigPosition = 0;
        }


        /// <summary>
        /// Constructs TTC font instance from its binary content.
        /// </summary>
        /// <param name="name">Name of the TTC font resource (without extension!).</param>
        /// <param name="binaryContent">Binary content of the TTC font file.</param>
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
        /// <i>binaryContent</i> is not a valid TTC font file!
        /// </exception>
        public TtcFont(string name, Stream binaryContent)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080142522));
            }

            StreamHelpers.EnsureReadable(binaryContent, true);

            _streamOrigPosition = binaryContent.Position;

            var buffer = new BinaryHeaderReader(binaryContent, RequiredHeaderSize);
            var headerContent = buffer.ReadHeader(RequiredHeaderSize);

            binaryContent.Position = _streamOrigPosition;

            // The caller's position is already restored, so a rejected stream is left as found.
            var isValid = (bool)IsValidImpl(headerContent, out _ttcHeaderVersion, out _fontsNumber, out _useDsigTimestamp);

            if (!isValid)
            {
                throw new InvalidFontFormatException(StringTable.Lookup(2080142529));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // Kept by reference, so disposing this font disposes the caller's stream.
            _binaryContent = binaryContent;
        }
        #endregion



        #region Public properties
        /// <summary>
        /// Gets the header version (1.0 or 2.0, <c>TTCF</c>).
        /// </summary>
        public byte HeaderVersion => _ttcHeaderVersion;


        /// <summary>
        /// Gets the number of fonts in the collection.
        /// </summary>
        public uint FontsNumber => _fontsNumber;


        /// <summary>
        /// Determines whether this instance has a <c>DSIG</c> (Digital Signature) table.
        /// </summary>
        public bool HasDsigTable => _useDsigTimestamp;
        #endregion



        #region Utilities and verificators

        /// <summary>
        /// Determines whether the specified binary content stream is valid TTC font file.
        /// </summary>
        /// <param name="binaryContent">The content of the TTC font stream.</param>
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

            // Discards let the same parser serve a plain check without keeping the parsed values.
            return (bool)IsValidImpl(headerContent, out _, out _, out _);
        }

        /// <summary>
        /// Determines whether the specified <c>TTC</c> font content is valid from
        /// <c>BASE64</c> ASCII binary-to-text scheme encoding processing.
        /// </summary>
        /// <param name="contentInBase64">The <c>TTC</c> font content as a string to check.</param>
        /// <exception cref="ArgumentException"><i>contentInBase64</i> is null or empty.</exception>
        public static bool IsValid(string contentInBase64)
        {
            if (string.IsNullOrEmpty(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            byte _;
            uint __;
            bool ___;
            byte[] headerBytes;
            try
            {
                headerBytes = Convert.FromBase64String(contentInBase64);
            }
            catch (FormatException)
            {
                return false;
            }

            if (headerBytes.Length < 12)
            {
                return false;
            }

            var isValid = (bool)IsValidImpl(headerBytes, out _, out __, out ___);

            return isValid;
        }

        /// <summary>
        /// Each rejection returns an Identifier carrying a formatted reason, and only the end
        /// returns Identifier.Unset. The out values keep their defaults unless the tag and both
        /// version checks pass.
        /// </summary>
        private static Identifier IsValidImpl(byte[] headerBytes, out byte headerVersion, out uint fontsNumber, out bool hasDsigTable)
        {
            // C# requires out values to be assigned on every return path, so early rejections
            // leave these zeros.
            headerVersion = 0;
            fontsNumber = 0;
            hasDsigTable = false;

            // 'ttcf' tag
            var isValidTag = (headerBytes[0] == 0x74) && (headerBytes[1] == 0x74) && (headerBytes[2] == 0x63) &&
                             (headerBytes[3] == 0x66);

            if (!isValidTag)
            {
                return (new Identifier(StringTable.Lookup(2080142568)));
            }

            // Major version (1 and 2 supported).
            var ttcMajorVersion = (ushort)((headerBytes[4] << 8) | headerBytes[5]);
            // The major version is big-endian at bytes 4..5: 00 02 gives 2.
            if ((ttcMajorVersion != 0x0001) && (ttcMajorVersion != 0x0002))
            {
                return (new Identifier(string.Format(StringTable.Lookup(2080143134), ttcMajorVersion)));
            }

            // Minor version (must be 0).
            var ttcMinorVersion = (ushort)((headerBytes[6] << 8) | headerBytes[7]);

            // The minor version at bytes 6..7 must be zero.
            if (ttcMinorVersion != 0x000)
            {
                return (new Identifier(string.Format(StringTable.Lookup(2080143198), ttcMinorVersion)));
            }

            // Number of fonts in the collection (4 bytes, big-endian).
            fontsNumber = (uint)((headerBytes[8] << 24) | (headerBytes[9] << 16) | (headerBytes[10] << 8) | headerBytes[11]);

            // fontsNumber is big-endian at bytes 8..11: 00 00 00 03 gives 3. A high first byte
            // makes the int shift negative, but the uint cast keeps the bit pattern. Only version
            // 2 headers are probed for a DSIG tag, so version 1 always reports none.
            if (ttcMajorVersion == 0x0002)
            {
                // DSIG tag follows the table of font offsets (4 bytes each).
                var offset = fontsNumber * 4u;
                // The 4-byte tag follows the offset table at 12 + offset. With 48 header bytes it
                // is read only when offset is at most 32, i.e. at most 8 fonts. For example, 3
                // fonts put it at bytes 24..27. Larger collections report no DSIG table.
                if (offset <= headerBytes.Length - 16)
                {
                    byte ttcDsigOffset0 = headerBytes[12 + offset];
                    byte ttcDsigOffset1 = headerBytes[13 + offset];
                    byte ttcDsigOffset2 = headerBytes[14 + offset];
                    byte ttcDsigOffset3 = headerBytes[15 + offset];

                    hasDsigTable = (ttcDsigOffset0 == 0x44) && (ttcDsigOffset1 == 0x53) && (ttcDsigOffset2 == 0x49) && (ttcDsigOffset3 == 0x47);
                }
            }

            // The major version fits a byte because only 1 or 2 get here.
            headerVersion = (byte)ttcMajorVersion;

            return (Identifier.Unset);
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
