namespace GalnoRas.Metadata.Tools
{
    using System;
    using System.IO;

    using GalnoRas.Metadata.Formats;
    using GalnoRas.Metadata.Formats.Document;
    using GalnoRas.Metadata.Formats.Image;
    using GalnoRas.Metadata.License;

    /// <summary>
    /// The Formats' factory to get the format from the input data.
    /// </summary>
    public static class FormatFactory
    {
        /// <summary>
        /// Activates the license once, before any format is recognized.
        /// </summary>
        static FormatFactory()
        {
            MetadataLicense.Activate();
        }

        /// <summary>
        /// Recognizes the format.
        /// </summary>
        /// <param name="path">The path to the document.</param>
        /// <returns>The recognized format, or <c>null</c> if the format is unknown.</returns>
        /// <exception cref="ArgumentNullException">path</exception>
        /// <exception cref="FileNotFoundException">path</exception>
        public static FormatBase RecognizeFormat(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            // File.Exists also returns false for paths that are invalid or that the caller may not
            // access, so those paths also end in FileNotFoundException.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The specified file was not found", path);
            }

            // The stream is closed when this method returns, even though the returned format was
            // constructed over it.
            using (FileStream stream = File.OpenRead(path))
            {
                return DetectFormat(stream);
            }
        }

        /// <summary>
        /// Recognizes the format.
        /// </summary>
        /// <param name="stream">The input stream.</param>
        /// <returns>The recognized format, or <c>null</c> if the format is unknown.</returns>
        /// <exception cref="ArgumentNullException">stream</exception>
        public static FormatBase RecognizeFormat(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream", "Cannot recognize format from null array of bytes");
            }

            return DetectFormat(stream);
        }

        private static FormatBase DetectFormat(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // The checker is deliberately not disposed, because its Dispose would close the stream
            // the returned format is built on.
            FileFormatChecker checker = new FileFormatChecker(stream);
            DocumentType documentType = checker.GetDocumentType();

            if (documentType == DocumentType.Unknown)
            {
                return null;
            }

            // A type that is detected but not handled in this switch also yields null, the same
            // result as Unknown.
            switch (documentType)
            {
                case DocumentType.Xls:
                    return new XlsFormat(stream);
                case DocumentType.Pdf:
                    return new PdfFormat(stream);
                case DocumentType.Ppt:
                    return new PptFormat(stream);
                case DocumentType.Doc:
                    return new DocFormat(stream);
                case DocumentType.Gif:
                    return new GifFormat(stream);
                case DocumentType.Jpeg:
                    return new JpegFormat(stream);
                case DocumentType.Png:
                    return new PngFormat(stream);
            }

            return null;
        }
    }
}
