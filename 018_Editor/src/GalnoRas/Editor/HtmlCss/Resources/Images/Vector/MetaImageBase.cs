/*
 * Provides shared construction and signature checks for the two metafile image kinds. Each
 * constructor rejects a blank name and obtains a seekable stream. It then reads the stream's first
 * four bytes and throws InvalidImageFormatException unless they match the fixed signature for the
 * kind chosen by isWmf. The static IsValid helpers run the same four-byte test on a stream or on
 * Base64 text without building an image, and they leave a stream's position where it was.
 * Subclasses add dimension reading, storage and conversions, including the abstract SaveToSvg.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Vector
{
    public abstract class MetaImageBase : VectorImageResourceBase
    {
        public abstract void SaveToSvg(Stream outputSvgContent);

        protected MetaImageBase(string name, string contentInBase64, bool isWmf)
        {
            if (StringUtil.IsBlank(name))
            {
                throw new ArgumentException(
                    StringTable.Lookup(2080141961), nameof(name));
            }

            if (StringUtil.IsBlank(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // Base64 input is decoded into a new MemoryStream owned by this object, so the content
            // starts at offset 0.
            _binaryContent = new MemoryStream();
            _streamOrigPosition = 0;
            Encoder.ToBinaryStream(contentInBase64, _binaryContent, true);

            var binReader = new BinaryHeaderReader(_binaryContent, 4);
            var headerBytes = binReader.ReadBytes(4);

            if (!(isWmf ? IsValidWmf(headerBytes) : IsValidEmf(headerBytes)))
            {
                // On a bad signature the stream built here is disposed before throwing, because no
                // object will exist afterwards to dispose it.
                _binaryContent.Dispose();
                throw new InvalidImageFormatException(
                    StringTable.Lookup(2080139934) + (isWmf ? StringTable.Lookup(2080139960) : StringTable.Lookup(2080139954)));
            }

            // Keeping the original Base64 text means TextContent never has to re-encode it. The
            // stream is rewound because the header read advanced it.
            _textContent = contentInBase64;
            _binaryContent.Position = 0;
        }

        protected MetaImageBase(string name, Stream binaryContent, bool isWmf)
        {
            if (StringUtil.IsBlank(name))
            {
                throw new ArgumentException(
                    StringTable.Lookup(2080141961), nameof(name));
            }

            StreamHelpers.ShieldNullOrUnreadableStream(binaryContent, true);
            // The caller's current position, not zero, marks the start of the image. It is
            // restored right after the header read so the subclass reads from the same point.
            _streamOrigPosition = binaryContent.Position;

            var binReader = new BinaryHeaderReader(binaryContent, 4);
            var headerBytes = binReader.ReadBytes(4);
            binaryContent.Position = _streamOrigPosition;

            if (!(isWmf ? IsValidWmf(headerBytes) : IsValidEmf(headerBytes)))
            {
                throw new InvalidImageFormatException(
                    StringTable.Lookup(2080139934) + (isWmf ? StringTable.Lookup(2080139960) : StringTable.Lookup(2080139954)));
            }
        }


        protected static bool IsValidWmf(Stream binaryContent)
        {
            StreamHelpers.ShieldNullOrUnreadableStream(binaryContent, true);

            var curPos = binaryContent.Position;
            // If fewer than four bytes remain after the current position, no signature can be
            // present. For example, Length 10 at Position 8 leaves 2 bytes, so the method returns
            // false without reading.
            if (binaryContent.Length - curPos < 4)
            {
                return false;
            }

            var binReader = new BinaryHeaderReader(binaryContent, 4);
            var headerBytes = binReader.ReadBytes(4);
            binaryContent.Position = curPos;

            return IsValidWmf(headerBytes);
        }

        protected static bool IsValidWmf(string contentInBase64)
        {
            if (StringUtil.IsBlank(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // The whole payload is decoded just to look at four bytes. Invalid Base64 throws
            // FormatException, and decoded data shorter than four bytes gives false.
            var decodedBytes = Convert.FromBase64String(contentInBase64);
            return decodedBytes.Length >= 4 && IsValidWmf(decodedBytes);
        }

        /// <summary>
        /// Indexes four bytes without a length check; the Stream and string overloads make sure at
        /// least four are available first.
        /// </summary>
        private static bool IsValidWmf(byte[] headerBytes)
            => headerBytes[0] == 0xD7 && headerBytes[1] == 0xCD && headerBytes[2] == 0xC6 && headerBytes[3] == 0x9A;


        protected static bool IsValidEmf(Stream binaryContent)
        {
            StreamHelpers.ShieldNullOrUnreadableStream(binaryContent, true);

            var curPos = binaryContent.Position;
            if (binaryContent.Length - curPos < 4)
            {
                return false;
            }

            var binReader = new BinaryHeaderReader(binaryContent, 4);
            var headerBytes = binReader.ReadBytes(4);
            binaryContent.Position = curPos;

            return IsValidEmf(headerBytes);
        }

        protected static bool IsValidEmf(string contentInBase64)
        {
            if (StringUtil.IsBlank(contentInBase64))
            {
                throw new ArgumentException(StringTable.Lookup(2080142709));
            }

            // Decodes the same way as the WMF check above. Testing the length first keeps the
            // byte-array comparison from indexing past a short result.
            var decodedBytes = Convert.FromBase64String(contentInBase64);
            return decodedBytes.Length >= 4 && IsValidEmf(decodedBytes);
        }

        private static bool IsValidEmf(byte[] headerBytes)
            => headerBytes[0] == 0x01 && headerBytes[1] == 0x00 && headerBytes[2] == 0x00 && headerBytes[3] == 0x00;
    }
}
