namespace GalnoRas.Metadata.Tools
{
    using System;
    using System.IO;

    using GalnoRas.Metadata.License;

    /// <summary>
    /// Class that checks the format type of the file.
    /// </summary>
    public sealed class FileFormatChecker : IDisposable
    {
        /// <summary>
        /// The file stream.
        /// </summary>
        private readonly Stream fileStream;

        /// <summary>
        /// The initial document extension.
        /// </summary>
        private readonly string extension;
        
        /// <summary>
        /// Runs once, before the first instance is created, so the license is active before any
        /// format is verified.
        /// </summary>
        static FileFormatChecker()
        {
            MetadataLicense.Activate();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFormatChecker"/> class.
        /// </summary>
        /// <param name="stream">The input stream.</param>
        /// <exception cref="ArgumentNullException">stream</exception>
        /// <exception cref="System.ArgumentException">stream is not seekable</exception>
        public FileFormatChecker(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // GetDocumentType hands this same stream to one director after another, so it has to
            // be seekable.
            if (!stream.CanSeek)
            {
                throw new ArgumentException("stream should be seekable", "stream");
            }

            this.fileStream = stream;

            // Only a FileStream exposes a name. For any other stream the extension stays null, and
            // detection probes every document type.
            if (stream is FileStream)
            {
                FileStream fileStream = (FileStream)stream;
                string extension = Path.GetExtension(fileStream.Name);
                if (extension != null)
                {
                    // For "C:\a\b.xls" this gives "xls". For a name with no extension,
                    // Path.GetExtension returns "", which then fails to parse and leaves the type
                    // Unknown.
                    this.extension = extension.Replace(".", string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets file extension.
        /// </summary>
        internal string Extension
        {
            get { return this.extension; }
        }

        /// <summary>
        /// Gets the type of the document.
        /// </summary>
        /// <returns>The document type.</returns>
        public DocumentType GetDocumentType()
        {
            if (this.extension != null)
            {
                DocumentType resolvedDocumentType = DocumentType.Unknown;

                try
                {
                    // Parsing ignores case, so "XLS" and "xls" both resolve to the same value.
                    resolvedDocumentType = (DocumentType)Enum.Parse(typeof(DocumentType), this.extension, true);
                }
                catch
                {
                    // ignore unknown file extension
                }

                // The extension is only a hint. If the content does not verify, the full scan
                // below still runs.
                if (resolvedDocumentType != DocumentType.Unknown)
                {
                    IConverterDirector director = ConverterDirectorFactory.GetForDocumentType(resolvedDocumentType);
                    if (director != null)
                    {
                        if (director.VerifyFormat(this.fileStream))
                        {
                            return resolvedDocumentType;
                        }
                    }
                }
            }

            // Types are tried in enum declaration order, so when several directors accept the
            // stream, the one declared first wins.
            DocumentType[] sourceDocumentTypeValues = (DocumentType[])Enum.GetValues(typeof(DocumentType));

            foreach (DocumentType sourceDocumentType in sourceDocumentTypeValues)
            {
                IConverterDirector director = ConverterDirectorFactory.GetForDocumentType(sourceDocumentType);
                if (director != null && director.VerifyFormat(this.fileStream))
                {
                    return sourceDocumentType;
                }
            }

            return DocumentType.Unknown;
        }

        /// <summary>
        /// Verifies the format of the input file.
        /// </summary>
        /// <param name="documentType">Type of the document.</param>
        /// <returns><c>true</c> if file stream content matches specified format; otherwise <c>false</c>.</returns>
        public bool VerifyFormat(DocumentType documentType)
        {
            IConverterDirector director = ConverterDirectorFactory.GetForDocumentType(documentType);
            if (director == null)
            {
                return false;
            }

            return director.VerifyFormat(this.fileStream);
        }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            if (this.fileStream != null)
            {
                // This closes the caller's stream, so a checker must not be disposed while the
                // stream is still needed.
                this.fileStream.Close();
            }
        }
    }
}
