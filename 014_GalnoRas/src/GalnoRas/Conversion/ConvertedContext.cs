using System.Diagnostics;
using System.IO;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Class describes context of converted type, document or page
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class ConvertedContext
    {
        /// <summary>
        /// Built inside the library for each converted result and passed to the document completed
        /// handler.
        /// </summary>
        internal ConvertedContext(string sourceFileName,
            FileType sourceFormat,
            FileType convertedFormat,
            Stream convertedStream,
            int hierarchyLevel,
            int itemIndex)
        {
            SourceFileName = sourceFileName;
            SourceFormat = sourceFormat;
            ConvertedFormat = convertedFormat;
            // The stream is stored as given, not copied or rewound, so readers must check its
            // position before reading.
            ConvertedStream = convertedStream;
            // HierarchyLevel and ItemIndex locate the result when one source yields several
            // outputs, such as an archive.
            HierarchyLevel = hierarchyLevel;
            ItemIndex = itemIndex;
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
        /// Format of the subordinate file to convert
        /// </summary>
        public FileType ConvertedFormat { get; private set; }

        /// <summary>
        /// Stream of converted file
        /// </summary>
        public Stream ConvertedStream { get; private set; }

        /// <summary>
        /// Archive level of data file to convert
        /// </summary>
        public int HierarchyLevel { get; private set; }

        /// <summary>
        /// Index of converted file to convert
        /// </summary>
        public int ItemIndex { get; private set; }
    }
}
