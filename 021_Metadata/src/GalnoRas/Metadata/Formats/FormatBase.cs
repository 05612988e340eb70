using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Tools;

namespace GalnoRas.Metadata.Formats
{
    /// <summary>
    /// Represents base class for document and image formats.
    /// </summary>
    public abstract class FormatBase : IDisposable
    {
        /// <summary>
        /// The file path.
        /// </summary>
        protected string filePath;
        /// <summary>
        /// The stream.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected Stream stream;
        /// <summary>
        /// This is closed in the constructor and disposed again in Dispose.
        /// </summary>
        private readonly Stream originalStream;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? isLicensed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FileFormatChecker formatChecker;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ec reader;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ca logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal cy licenseChecker;
        private Encoding encoding;

        /// <summary>
        /// Gets the type of the document format.
        /// </summary>
        /// <value>The type of the document format.</value>
        public abstract DocumentType Type { get; }

        /// <summary>
        /// This runs once, before any FormatBase is first used.
        /// </summary>
        static FormatBase()
        {
            gd.akc();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatBase" /> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        protected internal FormatBase(string filename)
            : this(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), Encoding.Default)
        {
            // This is set only after the chained constructor has run VerifyFormat and Initialize,
            // so filePath is still null during both.
            filePath = filename;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatBase" /> class.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="encoding">The encoding.</param>
        protected internal FormatBase(string filename, Encoding encoding)
            : this(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), encoding)
        {
            filePath = filename;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatBase" /> class.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="encoding">The encoding.</param>
        protected internal FormatBase(Stream input, Encoding encoding)
        {
            if (input == null)
                throw new ArgumentNullException("input", "The provided stream is null.");
            if (encoding == null)
                throw new ArgumentNullException("encoding", "The provided encoding is null.");
            // A non-seekable stream is refused because the code repositions streams freely.
            if (!input.CanSeek)
                throw new ArgumentException("Stream is not seekable.", "input");

            originalStream = input;
            // From here on everything reads the stream field. The caller's stream is closed and
            // cannot be used after construction.
            stream = fj.ajv(input);
            input.Close();

            stream.Seek(0L, SeekOrigin.Begin);

            // The encoding must be set before reader is created, since reader takes it from
            // GetEncoding.
            SetEncoding(encoding);
            formatChecker = new FileFormatChecker(stream);
            reader = new ec(GetEncoding());

            // logger and licenseChecker must exist before ValidateAndInitialize, because subclass
            // VerifyFormat and Initialize may log or check the license.
            logger = t.ji<ca>();
            licenseChecker = t.ji<cy>();

            // These are virtual calls from the base constructor. Subclass field initializers have
            // run, but subclass constructor bodies have not.
            ValidateAndInitialize();
        }

        internal Encoding GetEncoding()
        {
            return encoding;
        }

        private void SetEncoding(Encoding a)
        {
            encoding = a;
        }

        internal Stream GetStream()
        {
            return stream;
        }

        /// <summary>
        /// The license is queried once and cached. SetLicensed overrides the cached value.
        /// </summary>
        internal bool IsLicensed()
        {
            if (!isLicensed.HasValue)
                isLicensed = new bool?(licenseChecker.__n5ef8f710248ab9fdcb517848());

            return isLicensed.Value;
        }

        internal void SetLicensed(bool a)
        {
            isLicensed = new bool?(a);
        }

        /// <summary>
        /// Gets an array of common metadata objects.
        /// </summary>
        /// <returns>Array of common metadata objects</returns>
        public virtual Metadata[] GetMetadata()
        {
            return new Metadata[0];
        }

        /// <summary>
        /// Saves the document to the specified stream.
        /// </summary>
        /// <param name="outputStream">A stream where the document will be saved.</param>
        public virtual void Save(Stream outputStream)
        {
            if (outputStream == null)
                throw new ArgumentNullException("outputStream");

            // PrepareSave runs before the copy, so subclasses can finish pending changes. The
            // output stream is always closed afterwards.
            try
            {
                PrepareSave();
                fj.sp(stream, outputStream);
            }
            finally
            {
                outputStream.Close();
            }
        }

        /// <summary>
        /// Saves the document to the specified file.
        /// </summary>
        /// <param name="outputPath">The file name where the document will be saved.</param>
        public virtual void Save(string outputPath)
        {
            if (string.IsNullOrEmpty(outputPath))
                throw new ArgumentNullException("outputPath");

            if (File.Exists(outputPath))
            {
                try
                {
                    // An existing file is deleted first. If deletion fails, a plain Exception
                    // without the original error is thrown.
                    File.Delete(outputPath);
                }
                catch
                {
                    throw new Exception("Specified file cannot be overwritten.");
                }
            }
            FileStream fileStream = File.Create(outputPath);
            Save(fileStream);
            // Save(Stream) has already closed the file, and a closed FileStream reports CanRead as
            // false, so this closes it only if it is still open.
            if (fileStream.CanRead)
                fileStream.Close();
        }

        private void ValidateAndInitialize()
        {
            if (!VerifyFormat())
                throw new InvalidFormatException("Cannot initialize the document format instance, probably your file is corrupted or not supported.");

            Initialize();
        }

        internal virtual void Initialize()
        {
        }

        internal virtual bool VerifyFormat()
        {
            return formatChecker.VerifyFormat(Type);
        }

        internal virtual void PrepareSave()
        {
        }

        internal GalnoRasException CreateSaveException()
        {
            return new GalnoRasException("Error in Save operation, cannot open stream or it can't be saved.");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal virtual void Dispose(bool disposing)
        {
            // A call without disposing releases nothing. Disposing originalStream again after its
            // close in the constructor is allowed for streams.
            if (!disposing)
                return;
            if (originalStream != null)
                originalStream.Dispose();

            if (stream != null)
                stream.Dispose();
            if (formatChecker != null)
                formatChecker.Dispose();
        }
    }
}
