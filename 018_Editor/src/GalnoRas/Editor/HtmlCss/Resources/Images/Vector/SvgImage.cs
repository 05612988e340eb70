/*
 * Represents an SVG image whose markup is kept as text rather than bytes. Both constructors obtain
 * the markup and run SvgParser.TryParseSvg. On failure they throw InvalidImageFormatException with
 * one of three messages; on success they take the dimensions from the width and height the parser
 * implies. The text returned through the parser's out parameter is stored in _courier and is the
 * single source for XmlContent, Save and the byte stream. ByteContent builds a MemoryStream from
 * that text on first access, and TextContent Base64-encodes those bytes once and caches the
 * result.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using GalnoRas.Editor.HtmlCss.Exceptions;

namespace GalnoRas.Editor.HtmlCss.Resources.Images.Vector
{
    public sealed class SvgImage : VectorImageResourceBase
    {
        /// <summary>
        /// The writer stays open for the object's lifetime because disposing it would also close
        /// the MemoryStream it fills; Dispose releases both.
        /// </summary>
        private StreamWriter _lazyStreamWriter;
        private StreamReader _lazyStreamReader;
        /// <summary>
        /// Markup text handed back by the parser; every output of this class is derived from it.
        /// </summary>
        private readonly string _courier;

        private static readonly ImageType myType = ImageType.Svg;

        /// <summary>
        /// Validity means the full parser succeeds on the text; every parser output is discarded.
        /// </summary>
        public static bool IsValid(string content)
            => SvgParser.TryParseSvg(
                content, out _, out _, out _, out _, out _,
                ReadOnlyItemList.Empty);


        public SvgImage(string name, string content)
        {
            if (StringUtil.IsBlank(name))
            {
                throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080139981)),
                                            nameof(name));
            }

            if (StringUtil.IsBlank(content))
            {
                throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080140020)),
                                            nameof(content));
            }

            // assign imagename
            _name = Path.GetFileNameWithoutExtension(name);

            // The two flags separate the failures: an XML conversion error, an SVG parsing error,
            // or otherwise a generic failure. The image name and the parser's caption message are
            // formatted into whichever message is chosen.
            if (
                !SvgParser.TryParseSvg(
                    content, out GridSize xmlDoc, out bool isExcXmlConversion, out bool isExcSvgParsing, out string excCaptionMessage,
                    out _courier,
                    ReadOnlyItemList.Empty)
            )
            {
                if (isExcXmlConversion)
                {
                    throw new InvalidImageFormatException(
                        string.Format(StringTable.Lookup(2080140596), name,
                                      excCaptionMessage));
                }

                if (isExcSvgParsing)
                {
                    throw new InvalidImageFormatException(
                        string.Format(StringTable.Lookup(2080140665), name,
                                      excCaptionMessage));
                }

                throw new InvalidImageFormatException(
                    string.Format(StringTable.Lookup(2080140745), name, excCaptionMessage));
            }

            _linearDimensions = new Dimensions(xmlDoc.GetImpliedWidthAttribute(), xmlDoc.GetImpliedHeightAttribute());
            _aspectRatio = _linearDimensions.AspectRatio;
            // No stream exists yet; ByteContent creates it lazily, and content then starts at 0.
            _streamOrigPosition = 0;
        }

        public SvgImage(string name, Stream binaryContent)
        {
            if (StringUtil.IsBlank(name))
            {
                throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080139981)),
                                            nameof(name));
            }

            StreamHelpers.ShieldNullOrUnreadableStream(binaryContent, true);

            // assign imagename
            _name = Path.GetFileNameWithoutExtension(name);

            _streamOrigPosition = binaryContent.Position;
            // The reader wraps the caller's stream and is kept in a field, so Dispose disposes it
            // and, with it, the caller's stream. It reads from the current position to the end,
            // honouring a byte order mark if one is present, and the position is set back
            // afterwards.
            _lazyStreamReader = new StreamReader(binaryContent);
            var content = _lazyStreamReader.ReadToEnd();
            binaryContent.Position = _streamOrigPosition;

            if (
                !SvgParser.TryParseSvg(
                    content, out GridSize xmlDoc, out bool isExcXmlConversion, out bool isExcSvgParsing, out string excCaptionMessage,
                    out _courier,
                    ReadOnlyItemList.Empty)
            )
            {
                if (isExcXmlConversion)
                {
                    throw new InvalidImageFormatException(
                        string.Format(StringTable.Lookup(2080140289), name,
                                      excCaptionMessage)
                    );
                }

                if (isExcSvgParsing)
                {
                    throw new InvalidImageFormatException(
                        string.Format(StringTable.Lookup(2080140373), name,
                                      excCaptionMessage)
                    );
                }

                throw new InvalidImageFormatException(
                    string.Format(StringTable.Lookup(2080140468), name,
                                  excCaptionMessage));
            }

            // The caller's stream is never stored as _binaryContent; ByteContent later builds
            // bytes from the parsed text instead.
            _linearDimensions = new Dimensions(xmlDoc.GetImpliedWidthAttribute(), xmlDoc.GetImpliedHeightAttribute());
            _aspectRatio = _linearDimensions.AspectRatio;
        }


        public override ImageType Type => myType;

        public override Stream ByteContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080140528));
                }

                if (_binaryContent == null)
                {
                    // First access writes the markup through a StreamWriter, which uses UTF-8
                    // without a byte order mark by default. It then rewinds and records 0 as the
                    // start, replacing any position saved by the stream constructor.
                    _binaryContent = new MemoryStream();
                    _lazyStreamWriter = new StreamWriter(_binaryContent);
                    _lazyStreamWriter.Write(_courier);
                    _lazyStreamWriter.Flush();
                    _streamOrigPosition = _binaryContent.Position = 0;
                }
                else
                {
                    // Later accesses rewind to the start so each caller reads the whole markup.
                    _binaryContent.Position = _streamOrigPosition;
                }

                return _binaryContent;
            }
        }

        public override string TextContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080140528));
                }

                if (_textContent == null)
                {
                    // Going through ByteContent builds the stream if needed and starts encoding at
                    // offset 0. The result is cached until Dispose.
                    _textContent = Encoder.ToBase64Text(ByteContent, true);
                }

                return _textContent;
            }
        }

        public string XmlContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080140528));
                }

                return _courier;
            }
        }


        public override void Save(string fullPathToFile)
        {
            if (!ColorNames.IsFullPath(fullPathToFile))
            {
                throw new ArgumentException(StringTable.Lookup(2080140212),
                                            nameof(fullPathToFile));
            }

            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080140528));
            }

            // Writes the markup text directly, so no byte stream is created. File.WriteAllText
            // uses UTF-8 without a byte order mark.
            File.WriteAllText(fullPathToFile, _courier);
        }

        public override void SaveToPng(Stream outputPngContent)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080140528));
            }

            StreamHelpers.ShieldArgumentNull(outputPngContent);

            ResourceConverter.ConvertVectorImageToPng(this, outputPngContent);
        }

        public override void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            // The writer is disposed before the stream it wraps. The reader is disposed next,
            // which also closes the stream passed to the stream constructor.
            if (_lazyStreamWriter != null)
            {
                _lazyStreamWriter.Dispose();
                _lazyStreamWriter = null;
            }

            if (_lazyStreamReader != null)
            {
                _lazyStreamReader.Dispose();
                _lazyStreamReader = null;
            }

            if (_binaryContent != null)
            {
                _binaryContent.Dispose();
                _binaryContent = null;
            }

            _textContent = null;
            _isDisposed = true;

            FireDisposedEvent();
        }
    }
}
