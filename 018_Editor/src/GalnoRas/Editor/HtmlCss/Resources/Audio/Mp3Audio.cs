using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Audio
{
    /// <summary>
    /// <c>MP3</c> audio content represented in HTML/CSS output.
    /// </summary>
    /// <seealso cref="IHtmlResource" />
    /// <seealso cref="AudioType.Mp3" />
    public sealed class Mp3Audio : IHtmlResource, IAuxDisposable, IDisposable, IEquatable<IHtmlResource>, IEquatable<Mp3Audio>
    {
        #region Private fields
        /// <summary>
        /// Name without directory or extension; it is set only after the header check passes.
        /// </summary>
        readonly string _name;
        /// <summary>
        /// Stream position at construction. Every read, encode and save rewinds here because the
        /// content may not begin at offset 0 of the caller's stream.
        /// </summary>
        readonly long _streamOrigPosition;
        private readonly AudioType _type = AudioType.Mp3;
        /// <summary>
        /// Lazily filled Base64 cache, cleared on Dispose.
        /// </summary>
        private string _base64TextContent;
        /// <summary>
        /// The caller's stream itself, not a copy. This object disposes it.
        /// </summary>
        private readonly Stream _binaryContent;
        private bool _isDisposed;
        #endregion



        #region Constructor, destructor and such

        /// <summary>
        /// Constructs an audio resource (MP3) from a binary content.
        /// </summary>
        /// <param name="name">Name of the resource (without extension!).</param>
        /// <param name="binaryContent">Binary content of the audio file.</param>
        /// <exception cref="ArgumentException">
        /// <i>binaryContent</i> is null;
        /// or
        /// <i>name</i> is null, empty or consists of whitespace characters only
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// Cannot read from <i>binaryContent</i> stream! Stream is closed!
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Stream content is not a valid MP3 file format!
        /// </exception>
        public Mp3Audio(string name, Stream binaryContent)
        {
            if (StringUtil.IsNullOrEmptyOrWhitespaces(name))
            {
                throw new ArgumentException(StringTable.Lookup(2080141829), StringTable.Lookup(2080141875));
            }

            // The name is checked before the stream, so a bad name fails before the stream is
            // touched.
            StreamHelpers.EnsureReadable(binaryContent, true);

            // Record the position before the header read so the read can be undone.
            _streamOrigPosition = binaryContent.Position;

            var buffer = new BinaryHeaderReader(binaryContent, 3);
            var headerContent = buffer.ReadHeader(3);

            // Restore before validating, so even a rejected stream is left where the caller had
            // it.
            binaryContent.Position = _streamOrigPosition;

            // On rejection the stream is not disposed. Ownership passes only once construction
            // succeeds.
            if (!IsValidImpl(headerContent))
            {
                throw new ArgumentException(StringTable.Lookup(2080141886), StringTable.Lookup(2080141924));
            }

            // Path.GetFileNameWithoutExtension also strips any directory: "media/clip.mp3" gives
            // "clip", and "a.b.mp3" gives "a.b".
            _name = Path.GetFileNameWithoutExtension(name);
            _binaryContent = binaryContent;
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
        public string FilenameWithExtension => _name + StringTable.Lookup(2080127476) + _type.FileExtension;


        /// <summary>
        /// Gets the audio format, where the audio type can be <see cref="AudioType.Mp3" />.
        /// </summary>
        IResourceType IHtmlResource.Type => _type;

        /// <summary>
        /// Gets the type of the audio format.
        /// </summary>
        public AudioType Type => _type;


        /// <summary>
        /// Gets the binary (raw) content.
        /// Uses the <see cref="Stream" /> object type.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// <see cref="Mp3Audio" /> object has been disposed.
        /// </exception>
        public Stream ByteContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080141939));
                }

                // Every get returns the same stream instance, rewound. A holder that reads from it
                // moves the position for all other holders until the next get.
                _binaryContent.Position = _streamOrigPosition;

                return _binaryContent;
            }
        }

        /// <summary>
        /// Gets the text content of the resource.
        /// In this case the content is encoded with the
        /// <c>BASE64</c> ASCII binary-to-text scheme.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        /// <see cref="Mp3Audio" /> object has been disposed.
        /// </exception>
        public string TextContent
        {
            get
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException(StringTable.Lookup(2080141939));
                }

                // The cache stays until Dispose, even if the stream is written to later.
                if (_base64TextContent != null)
                {
                    return _base64TextContent;
                }

                // Create lazily.
                _binaryContent.Position = _streamOrigPosition;

                // Rewinding again afterwards leaves a stream obtained earlier from ByteContent
                // back at the content start.
                _base64TextContent = Encoder.ToBase64StringContent(_binaryContent, true);
                _binaryContent.Position = _streamOrigPosition;

                return _base64TextContent;
            }
        }


        /// <summary>
        /// Saves the audio to a file.
        /// </summary>
        /// <param name="fullPathToFile">File to use for audio data.</param>
        /// <exception cref="ObjectDisposedException">
        /// <see cref="Mp3Audio" /> object has been disposed.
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
                throw new ObjectDisposedException(StringTable.Lookup(2080141939));
            }

            // File.Create overwrites an existing file, and the using block closes it even if the
            // copy throws.
            using (var fileContent = File.Create(fullPathToFile))
            {
                // Rewind, because earlier readers may have left the position anywhere.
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
            // Reference identity only, so two instances over identical bytes are unequal.
            // GetHashCode keeps the object default, which agrees with this.
            return ((object)this == (object)other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="Mp3Audio" />, is equal to this object.
        /// </summary>
        /// <param name="other">The <see cref="Mp3Audio" /> to compare with.</param>
        public bool Equals(Mp3Audio other)
        {
            return ((object)this == (object)other);
        }
        #endregion



        #region Interface implementation: IAuxDisposable

        /// <summary>
        /// Releases the content of the resource.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return here, so Disposed is raised at most once.
            if (_isDisposed)
            {
                return;
            }

            // This also disposes a stream that was supplied by the caller.
            _binaryContent.Dispose();
            _base64TextContent = null;
            // The flag is set before the event, so handlers already see IsDisposed as true.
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



        #region Utilities and verificators

        /// <summary>
        /// Determines whether the specified stream content is valid
        /// for the audio file format type.
        /// </summary>
        /// <param name="binaryContent">The stream content.</param>
        /// <exception cref="ArgumentException">
        /// <i>binaryContent</i> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        /// Cannot read from <i>binaryContent</i> stream! Stream is closed!
        /// </exception>
        public static bool IsValid(Stream binaryContent)
        {
            StreamHelpers.EnsureReadable(binaryContent, true);

            // The stream is left at this position whatever the result.
            var origPosition = binaryContent.Position;

            var buffer = new BinaryHeaderReader(binaryContent, 3);
            var headerContent = buffer.ReadHeader(3);

            binaryContent.Position = origPosition;

            return IsValidImpl(headerContent);
        }

        /// <summary>
        /// Needs at least 3 bytes. The sync test looks only at the first two.
        /// </summary>
        private static bool IsValidImpl(byte[] headerBytes)
        {
            // The first byte must be all ones and the high nibble of the second byte all ones,
            // i.e. the top 12 bits set. For example, 0xFF 0xFB passes and 0xFF 0xE3 fails.
            bool hasMp3Sync = (headerBytes[0] == 255 && ((headerBytes[1] >> 4) == 15));

            // The alternative is three fixed leading bytes that mark a tag block at the start of
            // the file.
            bool hasId3 = (headerBytes[0] == 73 && headerBytes[1] == 68 && headerBytes[2] == 51);

            return (hasMp3Sync || hasId3);
        }
        #endregion
    }
}
