namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    using System;
    using clientIO = System.IO;
    using GalnoRas.Editor.HtmlCss.Exceptions;

    /// <summary>
    /// WOFF2 font resource; the check reads only the 16-byte header.
    /// </summary>
    public sealed class Woff2Font : FontResourceBase
    {
        private static readonly FontType _type = FontType.Woff2;

        /// <summary>
        /// 16 bytes reaches through the reserved field at offsets 14 and 15, the last bytes IsValid
        /// reads.
        /// </summary>
        public const int RequiredHeaderSize = 16;



        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public Woff2Font(string name, string contentInBase64)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // Decode content in Base64 and save it into resource stream
            this._binaryContent = new clientIO.MemoryStream();
            // Decoding into a fresh stream means content always starts at position 0 for this
            // constructor.
            Base64Images.WriteBase64(contentInBase64, this._binaryContent, true);

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(this._binaryContent, Woff2Font.RequiredHeaderSize);
            bool isResourceValid = Woff2Font.IsValid(binReader.PeekPrefix(Woff2Font.RequiredHeaderSize)); // Web Open Font Format (.woff - version 2) resource is valid
            if (!isResourceValid)
            {
                this._binaryContent.Dispose();
                throw new InvalidFontFormatException("Content in Base64 is not valid WOFF2 stream."); // Web Open Font Format (.woff - version 2) resource is invalid!
            }

            this._name = clientIO.Path.GetFileNameWithoutExtension(name);
            this._base64TextContent = contentInBase64;
            this._binaryContent.Position = 0L;
            this._streamOrigPosition = 0L;
        }

        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public Woff2Font(string name, clientIO.Stream binaryContent)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            // Content is taken to start at the current position; later reads always rewind here.
            this._streamOrigPosition = binaryContent.Position;

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(binaryContent, Woff2Font.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(Woff2Font.RequiredHeaderSize);

            binaryContent.Position = this._streamOrigPosition;
            bool isResourceValid = Woff2Font.IsValid(fileContent); // Web Open Font Format (.woff - version 2) resource is valid

            if (!isResourceValid)
                throw new InvalidFontFormatException("Content in input binary stream is not valid WOFF2 stream.");

            this._name = clientIO.Path.GetFileNameWithoutExtension(name);
            this._binaryContent = binaryContent;
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(clientIO.Stream binaryContent)
        {
            // Is precondition met?
            StreamValidator.ValidateReadable(binaryContent, true);

            // Check whether content of resource stream is valid Web Open Font Format (.woff - version 2 font) file.
            long originalStreamPosition = binaryContent.Position;

            PeekableReader binReader = new PeekableReader(binaryContent, Woff2Font.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(Woff2Font.RequiredHeaderSize);
            binaryContent.Position = originalStreamPosition;

            return Woff2Font.IsValid(fileContent);
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(string contentInBase64)
        {
            // Unlike the other font types, whitespace-only text throws ArgumentException here
            // rather than failing in FromBase64String.
            if (StringHelpers.IsBlank(contentInBase64))
                throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // NOTE: If the passed content is not in Base64 format, this line should throw the exception too.
            byte[] inputBytes = System.Convert.FromBase64String(contentInBase64);
            if (inputBytes.Length < 16) return false;
            return Woff2Font.IsValid(inputBytes);
        }

        // Basing on https://www.w3.org/TR/WOFF2/#WOFF2Header
        static bool IsValid(byte[] contentBytes)
        {
            // Offset  Size  Description
            // 0       4     Signature 0x774F4632 'wOF2'
            // 4       4     The "sfnt" version of the font.
            // 8       4     Total size of the WOFF file.
            // 12      2     Number of entries in directory of font tables.
            // 14      2     Reserved; set to 0.
            // 16      4     Total size needed for 'glyf' table, when reconstructed.
            // 20      4     Total size needed for 'loca' table, when reconstructed.

            return (
                contentBytes[0x00] == 'w' &&
                contentBytes[0x01] == 'O' &&
                contentBytes[0x02] == 'F' &&
                contentBytes[0x03] == '2' &&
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
