/*
 * Represents a WMF vector image stored as a seekable stream, either decoded from Base64 or
 * supplied by the caller. After MetaImageBase has checked the four-byte signature, the
 * constructors take the dimensions from ResourceConverter and fix the stream position that later
 * reads return to. Byte access, Base64 text, saving to a file and PNG or SVG conversion all work
 * from that position. Dispose releases the stream and raises the Disposed event once.
 */
using System;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Vector
{
    public sealed class WmfImage : MetaImageBase
    {
        private static readonly ImageType myType = ImageType.Wmf;

        public static bool IsValid(Stream binaryContent)
        {
            return IsValidWmf(binaryContent);
        }

        public static bool IsValid(string contentInBase64)
        {
            return IsValidWmf(contentInBase64);
        }


        /// <summary>
        /// The base class decoded the Base64 into its own MemoryStream and kept the input text, so
        /// TextContent hands the input back. Reading dimensions through ByteContent rewinds that
        /// stream to 0 first.
        /// </summary>
        public WmfImage(string name, string contentInBase64) : base(name, contentInBase64, true)
        {
            _linearDimensions = ResourceConverter.ConvertToLinearDimensions(ByteContent);
            _aspectRatio = _linearDimensions.AspectRatio;
            _name = Path.GetFileNameWithoutExtension(name);
            // Every later read seeks to the position recorded here, as the dimension read left it.
            _streamOrigPosition = _binaryContent.Position;
        }

        /// <summary>
        /// The caller's stream is stored as is rather than copied, so disposing the image disposes
        /// that stream too.
        /// </summary>
        public WmfImage(string name, Stream binaryContent) : base(name, binaryContent, true)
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
                    throw new ObjectDisposedException(StringTable.Lookup(2080141070));
                }

                if (_binaryContent == null)
                {
                    throw new InvalidOperationException(StringTable.Lookup(2080141081));
                }

                // Seeking to the stored start on each access gives every consumer the whole
                // content, wherever earlier reads stopped.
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
                    throw new ObjectDisposedException(StringTable.Lookup(2080141070));
                }

                if (_textContent != null)
                {
                    return _textContent;
                }

                // The text is built here only for the stream constructor, which leaves it null.
                // The position is restored after encoding so later readers start at the image.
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
                throw new ObjectDisposedException(StringTable.Lookup(2080141070));
            }

            using (var OutputFileStream = File.Create(fullPathToFile))
            {
                // File.Create truncates any existing file. The copy starts from the stored start,
                // not from wherever the stream was left.
                _binaryContent.Position = _streamOrigPosition;
                StreamHelpers.Copy(_binaryContent, OutputFileStream, true);
            }
        }

        public override void SaveToPng(Stream outputPngContent)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080141070));
            }

            StreamHelpers.ShieldArgumentNull(outputPngContent);

            ResourceConverter.ConvertVectorImageToPng(this, outputPngContent);
        }

        public override void SaveToSvg(Stream outputSvgContent)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080141070));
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
