using System;
using TextConvert = System.Convert;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    using IO = System.IO;
    using GalnoRas.Editor.HtmlCss.Exceptions;

    /// <summary>
    /// TrueType font resource; besides the TrueType version it accepts an 'OTTO' signature, so OTF
    /// data validates here too.
    /// </summary>
    public sealed class TtfFont : FontResourceBase
    {
        private static readonly FontType _type = FontType.Ttf;

        public const int RequiredHeaderSize = 160;



        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public TtfFont(string name, string contentInBase64)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "resourceName");
            // Blank name throws with parameter name "resourceName", not "name".
            if (StringHelpers.IsBlank(contentInBase64)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // Decode content in Base64 and save it into resource stream
            this._binaryContent = new IO.MemoryStream();
            Base64Images.WriteBase64(contentInBase64, this._binaryContent, true);

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(this._binaryContent, TtfFont.RequiredHeaderSize);
            bool isResourceValid = TtfFont.IsValid(binReader.PeekPrefix(TtfFont.RequiredHeaderSize)); // TrueType (.ttf) resource is valid
            if (!isResourceValid)
            {
                this._binaryContent.Dispose();
                throw new InvalidFontFormatException("Content in Base64 is not valid TTF stream."); // TrueType (.ttf) resource is invalid!
            }

            this._name = IO.Path.GetFileNameWithoutExtension(name);
            this._base64TextContent = contentInBase64;
            this._binaryContent.Position = 0L;
            this._streamOrigPosition = 0L;
        }

        /// <exception cref="ArgumentException" />
        /// <exception cref="InvalidFontFormatException" />
        public TtfFont(string name, IO.Stream binaryContent)
        {
            // Is precondition met?
            if (StringHelpers.IsBlank(name)) throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!", "resourceName");
            StreamValidator.ValidateReadable(binaryContent, true);

            this._streamOrigPosition = binaryContent.Position;

            // Check whether content of resource is valid for the current resource type.
            PeekableReader binReader = new PeekableReader(binaryContent, TtfFont.RequiredHeaderSize);
            // 160 bytes covers the 12-byte header plus nine 16-byte table records for the tag
            // search below.
            byte[] fileContent = binReader.PeekPrefix(TtfFont.RequiredHeaderSize);

            // Restored before validation so the caller's position holds even when an exception
            // follows.
            binaryContent.Position = this._streamOrigPosition;
            bool isResourceValid = TtfFont.IsValid(fileContent); // TrueType (.ttf) resource is valid

            if (!isResourceValid)
                throw new InvalidFontFormatException("Content in input binary stream is not valid TTF stream.");

            this._name = IO.Path.GetFileNameWithoutExtension(name);
            this._binaryContent = binaryContent;
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(IO.Stream binaryContent)
        {
            // Is precondition met?
            StreamValidator.ValidateReadable(binaryContent, true);

            // Check whether content of resource stream is valid TrueType (.ttf font) file.
            long originalStreamPosition = binaryContent.Position;

            PeekableReader binReader = new PeekableReader(binaryContent, TtfFont.RequiredHeaderSize);
            byte[] fileContent = binReader.PeekPrefix(TtfFont.RequiredHeaderSize);
            binaryContent.Position = originalStreamPosition;

            return TtfFont.IsValid(fileContent);
        }

        /// <exception cref="ArgumentException" />
        public static bool IsValid(string contentInBase64)
        {
            // Only null and empty are rejected here; a whitespace-only string reaches
            // FromBase64String, which throws FormatException.
            if (string.IsNullOrEmpty(contentInBase64))
                throw new ArgumentException("Argument cannot be null, empty or composed entirely of whitespace!");

            // NOTE: If the passed content is not in Base64 format, this line should throw the exception too.
            byte[] inputBytes = TextConvert.FromBase64String(contentInBase64);
            if (inputBytes.Length < 16) return false;
            return TtfFont.IsValid(inputBytes);
        }

        // Basing on https://en.wikipedia.org/wiki/TrueType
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

            // Check TrueType font file signature.
            bool signatureBySpecification = (contentBytes[0x00] == 0 && contentBytes[0x01] == 1 && contentBytes[0x02] == 0 && contentBytes[0x03] == 0);

            // Check OpenType font signature.
            bool signatureOtf = (
                contentBytes[0x00] == (byte)'O' &&
                contentBytes[0x01] == (byte)'T' &&
                contentBytes[0x02] == (byte)'T' &&
                contentBytes[0x03] == (byte)'O');

            // Accepts version 0x00010000 or 'OTTO'; any other first four bytes reject at once.
            if (!signatureBySpecification && !signatureOtf) return false;




            byte tag4First = contentBytes[0x0C];
            byte tag4Second = contentBytes[0x0D];
            byte tag4Third = contentBytes[0x0E];
            byte tag4Fourth = contentBytes[0x0F];

            bool tag4SignatureValid = (
                (tag4First >= 0x20  /* 32 */  &&  tag4First <= 0x7E /* 126 */) &&
                (tag4Second >= 0x20 /* 32 */  &&  tag4Second <= 0x7E /* 126 */) &&
                (tag4Third >= 0x20  /* 32 */  &&  tag4Third <= 0x7E /* 126 */) &&
                (tag4Fourth >= 0x20 /* 32 */  &&  tag4Fourth <= 0x7E /* 126 */));

            // Bytes 0 and 1 are not printable, so the "\x0\x1\x0\x0" tag comparison below can
            // never succeed after this check.
            if (!tag4SignatureValid) return false;




            string tag4 = new string(
                new char[]
                {
                    (char)contentBytes[0x0C],
                    (char)contentBytes[0x0D],
                    (char)contentBytes[0x0E],
                    (char)contentBytes[0x0F]
                });



            // TrueType font (signature also occurring within DFON and ttcf files):
            if (tag4.Equals("\x0\x1\x0\x0", StringComparison.OrdinalIgnoreCase)) return true;


            // CFF-based OpenType font variable fonts (occurring within OTTO files too, which are special case of OpenType fonts) -
            // not every font format has such value within specification (e.g. WOFF does not)
            // thus, this block of code is mostly unused.
            if (tag4.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;

            //  CFF-based OpenType font CID fonts (signature also occurring within OTTO files which are special case of OpenType fonts):
            if (tag4.Equals("typ1", StringComparison.OrdinalIgnoreCase)) return true;

            //  TrueType-based OpenType font variable fonts (signature also occurring within OTTO files which are special case of OpenType fonts):
            if (tag4.Equals("open", StringComparison.OrdinalIgnoreCase)) return true;




            //  CFF-based OpenType font or WOFF (all versions)
            // (occurring within OTTO files which are special case of OpenType fonts too):
            if (tag4.Equals("OTTO", StringComparison.OrdinalIgnoreCase)) return true;




            //  CFF-based OpenType font CID fonts and CFF2-based OpenType font variable fonts
            // (occurring within OTTO files which are special case of OpenType fonts too):
            int osCode = MathHelper.IndexOfSequence(contentBytes, new byte[] { (byte)'O', (byte)'S', (byte)'/', (byte)'2' }, 0x0C);
            // Though in this case, there's no need to create stricter condition.

            if (osCode < 0) return false; // No code 'OS/2'?

            // cmap must be found after the OS/2 tag within the peeked prefix; a later result index
            // means the check passed.
            int cmapCode = MathHelper.IndexOfSequence(contentBytes, new byte[] { (byte)'c', (byte)'m', (byte)'a', (byte)'p' }, osCode + 4);
            // There must appear after code 'OS/2' (0x0C, 0x0D, 0x0E, 0x0F)

            return cmapCode > osCode; // Is there code 'cmap' right after code 'OS/2'?
        }

        /// <inheritdoc />
        public override FontType Type
        {
            get { return TtfFont._type; }
        }
    }
}
