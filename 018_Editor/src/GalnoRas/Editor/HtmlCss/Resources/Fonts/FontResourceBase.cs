using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Fonts
{
    /// <summary>
    /// Base class implementing well-rounded font resource behavior
    /// in HTML/CSS output.
    /// </summary>
    /// <seealso cref="IHtmlResource" />
    public abstract class FontResourceBase : IHtmlResource, IAuxDisposable, IDisposable, IEquatable<IHtmlResource>, IEquatable<FontResourceBase>
    {
        #region Protected fields

        /// <summary>
        /// Name of the resource (without extension!).
        /// </summary>
        protected string _name;

        /// <summary>
        /// Original stream position, it's the start of the content
        /// of the file.
        /// </summary>
        protected long _streamOrigPosition;

        /// <summary>
        /// The binary content of the font, it should be taken into account
        /// to start reading it from a memory stream at the position of
        /// <i>_streamOrigPosition</i> because content may or may not start
        /// at the beginning of the stream.
        /// </summary>
        protected Stream _binaryContent;

        /// <summary>
        /// <c>BASE64</c> encoded string content.
        /// </summary>
        protected string _base64TextContent;
        #endregion



        #region Private fields
        /// <summary>
        /// Private so subclasses cannot clear it. Every public member checks it before touching the
        /// stream.
        /// </summary>
        private bool _isDisposed;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Initializes a new instance of the <see cref="FontResourceBase"/> class.
        /// </summary>
        protected FontResourceBase()
        {
        }
        #endregion



        #region Interface implementation: IHtmlResource

        /// <summary>
        /// Gets the name of the resource (without extension).
        /// </summary>
        public string Name => _name;


        /// <summary>
        /// Gets the filename with extension.
        /// </summary>
        public string FilenameWithExtension => _name + StringTable.Lookup(2080127476) + Type.FileExtension;


        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        IResourceType IHtmlResource.Type => Type;


        /// <summary>
        /// Gets the binary (raw) content.
        /// Uses the <see cref="Stream" /> object type.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// <see cref="FontResourceBase" /> object has been disposed.
        /// </exception>
        public Stream ByteContent
        {
            // Callers all get the same stream, rewound to _streamOrigPosition. Reading from it
            // moves the position for every holder until the next get.
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080142791));
                }

                _binaryContent.Position = _streamOrigPosition;

                return (_binaryContent);
            }
        }

        /// <summary>
        /// Gets the text content of the resource.
        /// In this case the content is encoded in the <c>BASE64</c>
        /// ASCII binary-to-text scheme.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// <see cref="FontResourceBase" /> object has been disposed.
        /// </exception>
        public string TextContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080142791));
                }

                // This holds either the Base64 constructor's input or an earlier encoding, and it
                // is kept until Dispose.
                if (_base64TextContent != null)
                {
                    return (_base64TextContent);
                }

                // Create lazily.
                _binaryContent.Position = _streamOrigPosition;

                // Encoding starts at _streamOrigPosition, so for content starting mid-stream only
                // the bytes from that point on are encoded.
                _base64TextContent = Encoder.ToBase64StringContent(_binaryContent, true);
                // Rewinding again leaves a stream obtained earlier from ByteContent at the content
                // start.
                _binaryContent.Position = _streamOrigPosition;

                return (_base64TextContent);
            }
        }


        /// <summary>
        /// Saves the font to a file.
        /// </summary>
        /// <param name="fullPathToFile">File to use for font data.</param>
        /// <exception cref="ObjectDisposedException">
        /// <see cref="FontResourceBase" /> object has been disposed.
        /// </exception>
        /// <exception cref="NotSupportedException">
        /// The method or operation is not supported.
        /// </exception>
        /// <exception cref="PathTooLongException">
        /// The specified path, file name, or both exceed the system-defined maximum length.
        /// For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.
        /// </exception>
        /// <exception cref="UnauthorizedAccessException">
        /// <paramref name="fullPathToFile" /> specified a directory.
        /// or
        /// The caller does not have the required access.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The UNC name for <paramref name="fullPathToFile" /> is not supported.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="fullPathToFile"/> refers to null value!
        /// </exception>
        /// <exception cref="ArgumentException">
        /// The <paramref name="fullPathToFile" /> is a zero-length string, contains only white space, or contains one or more invalid characters as defined by <see cref="Path.GetInvalidPathChars" />.
        /// or
        /// <paramref name="fullPathToFile" /> refers to a non-file device, such as "con:", "com1:", "lpt1:", etc.
        /// </exception>
        /// <exception cref="IOException">
        /// An I/O error occurred, such as specifying <see cref="FileMode.CreateNew" /> when the file specified by <paramref name="fullPathToFile" /> already exists.
        /// -or-The stream is closed.
        /// </exception>
        /// <exception cref="DirectoryNotFoundException">
        /// The specified path is invalid, such as being on an unmapped drive.
        /// </exception>
        /// <exception cref="System.Security.SecurityException">
        /// The caller does not have the required permission; please use more specific exception messages (UnauthorizedAccessException or IOException or FileNotFoundException or others...) to indicate actual cause.
        /// </exception>
        public void Save(string fullPathToFile)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(StringTable.Lookup(2080142791));
            }

            // File.Create truncates an existing file, and the using block closes it even if the
            // copy throws.
            using (var fileContent = File.Create(fullPathToFile))
            {
                // Rewind, since earlier readers may have moved the position.
                _binaryContent.Position = _streamOrigPosition;
                StreamHelpers.CopyToStream(_binaryContent, fileContent, true);
            }
        }


        /// <summary>
        /// Determines whether the specified <see cref="IHtmlResource" />, is equal to this object.
        /// </summary>
        /// <param name="other">The other object to compare with.</param>
        public bool Equals(IHtmlResource other)
        {
            // Reference identity only, so two fonts with the same name and bytes are unequal.
            // GetHashCode keeps the object default, which agrees with this.
            return ((object)this == (object)other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="FontResourceBase" />, is equal to this object.
        /// </summary>
        /// <param name="other">The <see cref="FontResourceBase" /> to compare with.</param>
        public bool Equals(FontResourceBase other)
        {
            return ((object)this == (object)other);
        }
        #endregion



        #region Interface implementation: IAuxDisposable

        /// <summary>
        /// Releases the content of the font.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here, so Disposed fires at most once.
            if (_isDisposed)
            {
                return;
            }

            // Disposes the stream even when a caller supplied it; the stream constructors hand
            // over ownership.
            _binaryContent.Dispose();
            _base64TextContent = null;
            // The flag is set before Disposed is raised, so handlers see IsDisposed as true and
            // any further access through this object throws.
            _isDisposed = true;

            Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Determines whether this instance has been disposed.
        /// </summary>
        public bool IsDisposed => _isDisposed;

        /// <summary>
        /// Occurs when this instance is disposed.
        /// </summary>
        public event EventHandler Disposed;
        #endregion



        #region Abstract members

        /// <summary>
        /// Gets the type of the font.
        /// </summary>
        public abstract FontType Type { get; }
        #endregion
    }
}
