/*
 * Represents an EMF vector image held as a seekable stream, either decoded from Base64 or taken
 * from the caller. MetaImageBase first validates the four-byte signature and sets up the stream.
 * Each constructor here then reads the dimensions through ResourceConverter and records the
 * position that every later read rewinds to. ByteContent, TextContent and Save all seek back to
 * that stored position before use, so the content can be read repeatedly. PNG and SVG conversion
 * is handed to ResourceConverter, which receives the image itself.
 */
using System;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Vector
{
    public sealed class EmfImage : MetaImageBase
    {
        private static readonly ImageType myType = ImageType.Emf;

        public static bool IsValid(Stream binaryContent)
        {
            return IsValidEmf(binaryContent);
        }

        public static bool IsValid(string contentInBase64)
        {
            return IsValidEmf(contentInBase64);
        }


        /// <summary>
        /// Base64 path: the base class has already decoded the input into its own MemoryStream and
        /// cached the Base64 text, so TextContent returns the input unchanged. ByteContent is used
        /// instead of the field because its getter rewinds the stream to 0 first.
        /// </summary>
        public EmfImage(string name, string contentInBase64) : base(name, contentInBase64, false)
        {
            _linearDimensions = ResourceConverter.ConvertToLinearDimensions(ByteContent);
            _aspectRatio = _linearDimensions.AspectRatio;
            _name = Path.GetFileNameWithoutExtension(name);
            // The stored start is the stream's position as the dimension read left it, and
            // ByteContent, TextContent and Save all seek back to this value.
            _streamOrigPosition = _binaryContent.Position;
        }

        /// <summary>
        /// Stream path: the caller's stream is kept by reference rather than copied, so Dispose
        /// later disposes the caller's stream as well.
        /// </summary>
        public EmfImage(string name, Stream binaryContent) : base(name, binaryContent, false)
        {
            _linearDimensions = ResourceConverter.ConvertToLinearDimensions(binaryContent);
            _aspectRatio = _linearDimensions.AspectRatio;
            _name = Path.GetFileNameWithoutExtension(name);
            _streamOrigPosition = binaryContent.Position;
            _binaryContent = binaryContent;
        }


        public override ImageType Type => myType;

        public override Stream ByteContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080139784));
                }

                if (_binaryContent == null)
                {
                    throw new InvalidOperationException(StringTable.Lookup(2080139803));
                }

                // Rewinding on every access lets each consumer read from the image start, even if
                // an earlier reader left the stream at its end.
                _binaryContent.Position = _streamOrigPosition;
                return _binaryContent;
            }
        }

        public override string TextContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080139784));
                }

                if (_textContent != null)
                {
                    return _textContent;
                }

                // The text is built once and cached. For the stream constructor it starts out
                // null, so it is Base64-encoded here from the stored start, and the position is
                // restored for later readers.
                _binaryContent.Position = _streamOrigPosition;
                _textContent = Encoder.ToBase64Text(_binaryContent, true);
                _binaryContent.Position = _streamOrigPosition;

                return _textContent;
            }
        }


        public override void Save(string fullPathToFile)
        {
            if (!ColorNames.IsFullPath(fullPathToFile))
            {
                throw new ArgumentException(
                    StringTable.Lookup(2080140212), nameof(fullPathToFile));
            }

            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080139784));
            }

            using (var OutputFileStream = File.Create(fullPathToFile))
            {
                _binaryContent.Position = _streamOrigPosition;
                StreamHelpers.Copy(_binaryContent, OutputFileStream, true);
            }
        }

        public override void SaveToPng(Stream outputPngContent)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080139784));
            }

            StreamHelpers.ShieldArgumentNull(outputPngContent);

            ResourceConverter.ConvertVectorImageToPng(this, outputPngContent);
        }

        public override void SaveToSvg(Stream outputSvgContent)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080139784));
            }

            StreamHelpers.ShieldArgumentNull(outputSvgContent);

            ResourceConverter.ConvertMetaImageToSvg(this, outputSvgContent);
        }

        public override void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _textContent = null;
            if (_binaryContent != null)
            {
                _binaryContent.Dispose();
                _binaryContent = null;
            }

            _isDisposed = true;
            FireDisposedEvent();
        }
    }
}
