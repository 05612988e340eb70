using System.Diagnostics;
using System.IO;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Class describes context of the converted page
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class ConvertedPageContext
    {
        /// <summary>
        /// Built inside the library for each converted page and passed to the per page handler.
        /// </summary>
        internal ConvertedPageContext(string sourceFileName,
            FileType sourceFormat,
            int page,
            FileType convertedFormat,
            Stream convertedStream)
        {
            SourceFileName = sourceFileName;
            SourceFormat = sourceFormat;
            // The page number is stored exactly as the caller gave it, with no range check.
            Page = page;
            ConvertedFormat = convertedFormat;
            // The stream is stored as given, not copied or rewound, so readers must check its
            // position before reading.
            ConvertedStream = convertedStream;
        }

        /// <summary>
        /// Original file name
        /// </summary>
        public string SourceFileName { get; private set; }

        /// <summary>
        /// Format of the file to convert
        /// </summary>
        public FileType SourceFormat { get; private set; }

        /// <summary>
        /// Page of the file to convert
        /// </summary>
        public int Page { get; private set; }

        /// <summary>
        /// Format to convert the file to
        /// </summary>
        public FileType ConvertedFormat { get; private set; }

        /// <summary>
        /// Stream of converted file
        /// </summary>
        public Stream ConvertedStream { get; private set; }
    }
}
