/*
 * Base for text resources that can be created from a string or from a seekable stream and that
 * serve both forms. A string-built resource encodes its bytes on first ByteContent access, and a
 * stream-built one decodes its text on first TextContent access; both use the encoding given at
 * construction. The byte stream is rewound to _streamStart before it is handed out or read, and
 * Save copies from ByteContent. Dispose releases the stream, including a caller's stream passed to
 * the constructor, and raises Disposed once.
 */
using System;
using System.IO;
using System.Text;

namespace GalnoRas.Editor.HtmlCss.Resources.Textual
{
    public abstract class TextResourceBase : IHtmlResource, IAuxDisposable, IDisposable, IEquatable<IHtmlResource>
    {
        private readonly string _name;

        /// <summary>
        /// Offset where the content begins in _binaryContent: the caller's position for stream
        /// input, or 0 once bytes are built from text.
        /// </summary>
        private long _streamStart;
        private Stream _binaryContent;
        private string _textContent;
        private readonly Encoding _encoding;
        private bool _isDisposed;


        protected internal TextResourceBase(string name, string textualContent, Encoding originalEncoding)
        {
            if (StringUtil.IsBlank(name))
            {
                throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080137641)),
                                            nameof(name));
            }

            if (StringUtil.IsBlank(textualContent))
            {
                throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080137684)),
                                            nameof(textualContent));
            }

            if (originalEncoding == null)
            {
                throw new ArgumentNullException(nameof(originalEncoding));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            // Only the text is stored; _binaryContent stays null until ByteContent builds it.
            _textContent = textualContent;
            _encoding = originalEncoding;
        }

        protected internal TextResourceBase(string name, Stream binaryContent, Encoding originalEncoding)
        {
            if (StringUtil.IsBlank(name))
            {
                throw new ArgumentException(string.Format(StringTable.Lookup(2080122290), StringTable.Lookup(2080137641)),
                                            nameof(name));
            }

            if (originalEncoding == null)
            {
                throw new ArgumentNullException(nameof(originalEncoding));
            }

            if (binaryContent == null)
            {
                throw new ArgumentNullException(nameof(binaryContent));
            }

            if (!binaryContent.CanRead)
            {
                throw new ArgumentException(StringTable.Lookup(2080137249),
                                            nameof(binaryContent));
            }

            if (!binaryContent.CanSeek)
            {
                throw new ArgumentException(StringTable.Lookup(2080137292),
                                            nameof(binaryContent));
            }

            if (binaryContent.Length < 1)
            {
                throw new ArgumentException(StringTable.Lookup(2080137339), nameof(binaryContent));
            }

            // At least two bytes must remain after the current position. With Length 5, Position 3
            // passes and Position 4 is rejected, and a one-byte stream always fails.
            if (binaryContent.Position >= binaryContent.Length - 1)
            {
                throw new ArgumentException(StringTable.Lookup(2080137379),
                                            nameof(binaryContent));
            }

            _name = Path.GetFileNameWithoutExtension(name);
            _encoding = originalEncoding;

            // The caller's stream is kept by reference, so Dispose disposes it. The text is not
            // decoded until TextContent is read.
            _binaryContent = binaryContent;
            _streamStart = binaryContent.Position;
        }


        public abstract TextType Type { get; }

        public string Name => _name;

        public string FilenameWithExtension => _name + StringTable.Lookup(2080127476) + Type.FileExtension;

        public Encoding Encoding
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080137432));
                }

                return _encoding;
            }
        }


        public Stream ByteContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080137432));
                }

                if (_binaryContent == null)
                {
                    _binaryContent = new MemoryStream();

                    // fill underlying stream from string
                    var sw = new StreamWriter(_binaryContent, _encoding);
                    // The writer is left undisposed because disposing it would close
                    // _binaryContent. An encoding with a preamble, such as Encoding.UTF8, places
                    // that preamble at the start of the bytes.
                    sw.Write(_textContent);
                    sw.Flush();

                    _binaryContent.Position = 0;
                    // Built bytes start at 0, so the start is reset here for the string-built
                    // case.
                    _streamStart = 0;
                }
                else if (_binaryContent.Position != _streamStart)
                {
                    // rewind back
                    _binaryContent.Position = _streamStart;
                }

                return _binaryContent;
            }
        }

        public string TextContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080137432));
                }

                // Only a stream-built resource reaches this branch, because the string constructor
                // sets the text. The result is cached, so later changes to the caller's stream are
                // not seen.
                if (_textContent == null)
                {
                    // ensure reader is seek always back to current stream position
                    if (_binaryContent.Position != _streamStart)
                    {
                        _binaryContent.Position = _streamStart;
                    }

                    // read with known encoding from current stream position
                    var sr = new StreamReader(_binaryContent, _encoding);   // there's no disposing stream
                    // A byte order mark in the stream takes precedence over _encoding, since
                    // StreamReader detects one by default. Reading runs to the end of the stream,
                    // not to a stored length.
                    _textContent = sr.ReadToEnd();

                    // Rewinds so a later ByteContent reader or Save sees the content from its
                    // start.
                    _binaryContent.Position = _streamStart;
                }

                return _textContent;
            }
        }


        public void Save(string fullPathToFile)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080137432));
            }

            // No full-path check is made here. File.Create overwrites an existing file, and
            // ByteContent supplies the bytes, building them first for a string-built resource.
            using (var outFileStream = File.Create(fullPathToFile))
            {
                StreamHelpers.Copy(ByteContent, outFileStream, true);
            }
        }

        public bool Equals(IHtmlResource other) => ReferenceEquals(this, other);

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            // Disposes a caller-supplied stream as well as a built one.
            if (_binaryContent != null)
            {
                _binaryContent.Dispose();
                _binaryContent = null;
            }

            _textContent = null;
            _isDisposed = true;

            Disposed?.Invoke(this, EventArgs.Empty);
        }


        public bool IsDisposed => _isDisposed;

        public event EventHandler Disposed;

        IResourceType IHtmlResource.Type => Type;
    }
}
