using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Font Document Information class.
    /// </summary>
    public class FontDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// No font details are read, so only format, size, the default single page and creation
        /// time are filled.
        /// </summary>
        internal FontDocumentInfo(FileType format, long size) : base(format, size)
        {
        }
    }
}
