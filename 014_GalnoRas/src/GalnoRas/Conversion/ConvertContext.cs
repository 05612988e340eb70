using System.Diagnostics;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion
{
    /// <summary>
    /// Class describes conversion context
    /// </summary>
    [DebuggerNonUserCode]
    public sealed class ConvertContext
    {
        /// <summary>
        /// Instances are built only inside the library and handed to the convert options provider
        /// for one conversion.
        /// </summary>
        internal ConvertContext(string sourceFileName, FileType sourceFormat)
        {
            SourceFileName = sourceFileName;
            SourceFormat = sourceFormat;
            // The token starts out as None, so the conversion cannot be cancelled until a caller
            // sets it; it is the only property with a public setter.
            CancellationToken = CancellationToken.None;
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
        /// Cancellation request monitor
        /// </summary>
        public CancellationToken CancellationToken { get; set; }
    }
}
