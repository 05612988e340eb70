using System;
using TextConvert = System.Convert;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    using IO = System.IO;
    using GalnoRas.Editor.HtmlCss.Exceptions;

    /// <summary>
    /// OpenType font resource; accepted only when the first RequiredHeaderSize bytes pass the
    /// header check in IsValid.
    /// </summary>
    public sealed class OtfFont : FontResourceBase
    {
        private static readonly FontType _type = FontType.Otf;

        /// <summary>
        /// 160 bytes leaves room after the 12-byte header for several 16-byte table records (12 + 9
        /// × 16 = 156), where the OS/2 and cmap tags are searched.
        /// </summary>
        public const int RequiredHeaderSize = 160;



        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public OtfFont(string name, string contentInBase64)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "name");
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // Decode content in Base64 and save it into resource stream
            this._binaryContent = new IO.MemoryStream();
            Base64Images.WriteBase64(contentInBase64, this._binaryContent, true);

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(this._binaryContent, OtfFont.RequiredHeaderSize);
            // The array is indexed directly up to offset 0x0F, so content shorter than 16 bytes
            // depends on PeekPrefix padding or failing.
            bool isResourceValid = OtfFont.IsValid(binReader.PeekPrefix(OtfFont.RequiredHeaderSize)); // OpenType (.otf) resource is valid
            if (!isResourceValid)
            {
                this._binaryContent.Dispose();
                throw new InvalidFontFormatException("Content in Base64 is not valid OTF stream."); // OpenType (.otf) resource is invalid!
            }

            // Any path and extension in the name are dropped; "fonts/a.otf" becomes "a".
            this._name = IO.Path.GetFileNameWithoutExtension(name);
            // Keeps the caller's Base64 text so TextContent need not re-encode.
            this._base64TextContent = contentInBase64;
            this._binaryContent.Position = 0L;
            this._streamOrigPosition = 0L;
        }

        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public OtfFont(string name, IO.Stream binaryContent)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "name");
            StreamValidator.ValidateReadable(binaryContent, true);

            // Content is taken to start at the stream's current position, not at zero; every later
            // read rewinds here.
            this._streamOrigPosition = binaryContent.Position;

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(binaryContent, OtfFont.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(OtfFont.RequiredHeaderSize);
            // Restored before validation so the stream is left where the caller had it even when
            // an exception follows.
            binaryContent.Position = this._streamOrigPosition;
            bool isResourceValid = OtfFont.IsValid(fileContent); // OpenType (.otf) resource is valid

            if (!isResourceValid)
                throw new InvalidFontFormatException("Content in input binary stream is not valid OTF stream.");

            this._name = IO.Path.GetFileNameWithoutExtension(name);
            this._binaryContent = binaryContent;
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(IO.Stream binaryContent)
        {
            // Is precondition met?
            StreamValidator.ValidateReadable(binaryContent, true);

            // Check whether content of resource stream is valid OpenType (.otf font) file.
            long originalStreamPosition = binaryContent.Position;

            PeekableReader binReader = new PeekableReader(binaryContent, OtfFont.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(OtfFont.RequiredHeaderSize);
            binaryContent.Position = originalStreamPosition;

            // Like the constructor, the given stream is left at its original position.
            return OtfFont.IsValid(fileContent);
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(string contentInBase64)
        {
            if (string.IsNullOrEmpty(contentInBase64))
                throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // NOTE: If the passed content is not in Base64 format, this line should throw the exception too.
            byte[] inputBytes = TextConvert.FromBase64String(contentInBase64);
            if (inputBytes.Length < 0x10) return false;
            return OtfFont.IsValid(inputBytes);
        }

        // Basing on https://en.wikipedia.org/wiki/OpenType
        static bool IsValid(byte[] contentBytes)
        {
            // Offset  Size  Description
            // 0x0000  4     sfnt version
            // 0x0004  2     numTables
            // 0x0006  2     searchRange
            // 0x0008  2     entrySelector
            // 0x000A  2     rangeShift
            // 0x000C  4     Tag1
            // 0x0010  4     Offset1
            // 0x0014  4     Length1
            // 0x0018  4     CheckSum1
            // 0x001C  4     Tag2
            // 0x0020  4     Offset2
            // 0x0024  4     Length2
            // 0x0028  4     CheckSum2

            // Check OpenType font file signature.
            bool signature = (
                contentBytes[0x00] == (byte)'O' &&
                contentBytes[0x01] == (byte)'T' &&
                contentBytes[0x02] == (byte)'T' &&
                contentBytes[0x03] == (byte)'O');

            // Only 'OTTO' files are accepted; a file starting with version 0x00010000 is rejected
            // here and belongs to TtfFont.
            if (!signature) return false;




            byte tag4First = contentBytes[0x0C];
            byte tag4Second = contentBytes[0x0D];
            byte tag4Third = contentBytes[0x0E];
            byte tag4Fourth = contentBytes[0x0F];

            // The first table tag must be printable ASCII (0x20 to 0x7E), as table tags are.
            bool tag4SignatureValid = (
                (tag4First >= 0x20  /* 32 */  &&  tag4First <= 0x7E /* 126 */) &&
                (tag4Second >= 0x20 /* 32 */  &&  tag4Second <= 0x7E /* 126 */) &&
                (tag4Third >= 0x20  /* 32 */  &&  tag4Third <= 0x7E /* 126 */) &&
                (tag4Fourth >= 0x20 /* 32 */  &&  tag4Fourth <= 0x7E /* 126 */));

            if (!tag4SignatureValid) return false;




            string tag4 = new string(
                new char[]
                {
                    (char)contentBytes[0x0C],
                    (char)contentBytes[0x0D],
                    (char)contentBytes[0x0E],
                    (char)contentBytes[0x0F]
                });

            // OpenType font consisting of TrueType outlines (signature also occurring within WOFF and WOFF2 files too):
            if (tag4.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;



            //  CFF-based OpenType font CID fonts and CFF2-based OpenType font variable fonts
            // (in other OpenType implementations, there is also a possibility
            // for this integer value to be the character sequence 'OTTO'):
            int osCode = MathHelper.IndexOfSequence(contentBytes, new byte[] { (byte)'O', (byte)'S', (byte)'/', (byte)'2' }, 0x0C);
            // Though in this case, there's no need to create stricter condition.

            if (osCode < 0) return false; // No code 'OS/2'?

            // Search starts after the OS/2 tag, so cmap must appear later in the table records to
            // pass.
            int cmapCode = MathHelper.IndexOfSequence(contentBytes, new byte[] { (byte)'c', (byte)'m', (byte)'a', (byte)'p' }, osCode + 4);
            // There must appear after code 'OS/2' (0x0C, 0x0D, 0x0E, 0x0F)

            return cmapCode > osCode; // Is there code 'cmap' right after code 'OS/2'?
        }

        /// <inheritdoc />
        public override FontType Type
        {
            get { return _type; }
        }
    }
}
