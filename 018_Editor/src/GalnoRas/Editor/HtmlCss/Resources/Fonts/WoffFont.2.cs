namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    using System;
    using clientIO = System.IO;
    using GalnoRas.Editor.HtmlCss.Exceptions;

    /// <summary>
    /// WOFF 1.0 font resource; the check reads only the 16-byte header.
    /// </summary>
    public sealed class WoffFont : FontResourceBase
    {
        private static readonly FontType _type = FontType.Woff;

        /// <summary>
        /// 16 bytes reaches through the reserved field at offsets 14 and 15, the last bytes IsValid
        /// reads.
        /// </summary>
        public const int RequiredHeaderSize = 16;



        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public WoffFont(string name, string contentInBase64)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // Decode content in Base64 and save it into resource stream
            this._binaryContent = new clientIO.MemoryStream();
            Base64Images.WriteBase64(contentInBase64, this._binaryContent, true);

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(this._binaryContent, WoffFont.RequiredHeaderSize);
            bool isResourceValid = WoffFont.IsValid(binReader.PeekPrefix(WoffFont.RequiredHeaderSize)); // Web Open Font Format (.woff - version 1) resource is valid
            if (!isResourceValid)
            {
                this._binaryContent.Dispose();
                throw new InvalidFontFormatException("Content in Base64 is not valid WOFF stream."); // Web Open Font Format (.woff - version 1) resource is invalid!
            }

            this._name = clientIO.Path.GetFileNameWithoutExtension(name);
            this._base64TextContent = contentInBase64;
            this._binaryContent.Position = 0L;
            this._streamOrigPosition = 0L;
        }

        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public WoffFont(string name, clientIO.Stream binaryContent)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            // Content is taken to start at the current position; later reads always rewind here.
            this._streamOrigPosition = binaryContent.Position;

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(binaryContent, WoffFont.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(WoffFont.RequiredHeaderSize);

            binaryContent.Position = this._streamOrigPosition;
            bool isResourceValid = WoffFont.IsValid(fileContent); // Web Open Font Format (.woff - version 1) resource is valid

            if (!isResourceValid)
                throw new InvalidFontFormatException("Content in input binary stream is not valid WOFF stream.");

            this._name = clientIO.Path.GetFileNameWithoutExtension(name);
            this._binaryContent = binaryContent;
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(clientIO.Stream binaryContent)
        {
            // Is precondition met?
            StreamValidator.ValidateReadable(binaryContent, true);

            // Check whether content of resource stream is valid Web Open Font Format (.woff - version 1 font) file.
            long originalStreamPosition = binaryContent.Position;

            PeekableReader binReader = new PeekableReader(binaryContent, WoffFont.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(WoffFont.RequiredHeaderSize);
            binaryContent.Position = originalStreamPosition;

            return WoffFont.IsValid(fileContent);
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(string contentInBase64)
        {
            // Only null and empty are rejected; whitespace-only text fails in FromBase64String
            // with FormatException instead.
            if (string.IsNullOrEmpty(contentInBase64))
                throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // NOTE: If the passed content is not in Base64 format, this line should throw the exception too.
            byte[] inputBytes = System.Convert.FromBase64String(contentInBase64);
            if (inputBytes.Length < 16) return false;
            return WoffFont.IsValid(inputBytes);
        }

        // Basing on https://www.w3.org/TR/WOFF/#WOFFHeader
        static bool IsValid(byte[] contentBytes)
        {
            // Offset  Size  Description: WOFF Header
            // 0       4     Signature: 0x774F4646 "wOFF"
            // 4       4     The "sfnt" version of the font. Recommendation: Set to 0x00010000 for TrueType flavored fonts (version 1.0) or 0x4F54544F ('OTTO') for CFF flavored fonts (version 2.0). Implementation: Must be set to sfnt version in an sfnt packaged WOFF.
            // 8       4     Total size of the WOFF file.
            // 12      2     Number of entries in directory of font tables.
            // 14      2     Reserved; set to 0.

            return (
                contentBytes[0x00] == 'w' &&
                contentBytes[0x01] == 'O' &&
                contentBytes[0x02] == 'F' &&
                contentBytes[0x03] == 'F' &&
                contentBytes[0x0E] == 0   &&
                contentBytes[0x0F] == 0);
        }

        /// <inheritdoc />
        public override FontType Type
        {
            get { return _type; }
        }
    }
}
